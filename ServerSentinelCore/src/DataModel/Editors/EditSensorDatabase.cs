#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Cysaren.Data;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;

#endregion

namespace Cysaren.DataModel.Editors
{
    public partial class EditSensorDatabase : EditExtendedSensor
    {
        #region Private members

        private Control[] m_SentinelControls;

        #endregion

        #region Constructors
        public EditSensorDatabase()
        {
            InitializeComponent();

            comboBoxIsolationLevel.EnumType = typeof(IsolationLevel);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets all controls responsible controlling the interface elements on this TabPage that represent the <see cref="SensorBase"/>.
        /// </summary>
        public override Control[] SentinelControls
        {
            get
            {
                if (m_SentinelControls == null)
                {
                    m_SentinelControls = new Control[base.SentinelControls.Length+1];
                    Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
                    m_SentinelControls[m_SentinelControls.Length-1] = extendedPanelDatabase;
                }
                return m_SentinelControls;
            }
        }
        #endregion

        #region Event raising
        /// <summary>
        /// Raise event when a sensor propterty has changed.
        /// </summary>
        /// <param name="pSender">Sender of this event.</param>
        /// <param name="pArgs">Event arguments.</param>
        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            base.OnSensorPropertyChanged(pSender, pArgs);

            DatabaseSensor Sensor = SentinelObject as DatabaseSensor;
            if(Sensor == null)
                return;

            SuppressUiChangeEvents = true;
            textBoxConnectionString.Text = Sensor.ConnectionString;
            textBoxSqlStatement.Text     = Sensor.SqlStatement;
            comboBoxIsolationLevel.SelectedEnum = Sensor.IsolationLevel;
            SuppressUiChangeEvents = false;
        }

        /// <summary>
        /// Raise event when user change something through the form - either using UI controls (buttons, textboxes ...)
        /// or Drag'n'Drop.
        /// </summary>
        /// <param name="pSender">Sender of this event.</param>
        /// <param name="pArgs">Event arguments.</param>
        protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
        {
            base.OnUserChangeThroughUIControl(pSender, pArgs);
        }

        /// <summary>
        /// Raise event when user change something through the form - either using UI controls (buttons, textboxes ...)
        /// or Drag'n'Drop.
        /// </summary>
        /// <param name="pSender">Sender of this event.</param>
        protected override void OnUserChangeThroughUI(object pSender)
        {
            base.OnUserChangeThroughUI(pSender);
            DatabaseSensor Sensor = SentinelObject as DatabaseSensor;
            if(SuppressUiChangeEvents || Sensor == null)
                return;

            if(pSender == textBoxConnectionString)     Sensor.ConnectionString = textBoxConnectionString.Text;
            else if(pSender == textBoxSqlStatement)    Sensor.SqlStatement     = textBoxSqlStatement.Text;
            else if(pSender == comboBoxIsolationLevel) Sensor.IsolationLevel   = (IsolationLevel)comboBoxIsolationLevel.SelectedEnum;

        }
        #endregion

        #region Event handlers
        private void OnButtonShowConnectionDialogClick(object pSender, EventArgs pArgs)
        {
            DatabaseSensor Sensor = SentinelObject as DatabaseSensor;
            if(Sensor == null)
                return;

            try
            {
                buttonShowConnectionStringDialog.Enabled = false;
                this.textBoxConnectionString.Text = Sensor.ConnectionString = OleDatabase.PromptDataSource(Sensor.ConnectionString);
            }
            catch(Exception Exception)
            {
                MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Properties.Resources.Cysaren_DataModel_Sensors_Database_DatabaseSensor_UnableToOpenConnectionStringDialog, Exception.Message), Cysaren.ServerSentinel.Core.Properties.Resources.CommonError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                buttonShowConnectionStringDialog.Enabled = true;
            }
        }
        #endregion
    }
}
