/*
 * Edits a file sensor's scan path and persist-content flag through a path editor and a check box
 * inside an options panel. When the sensor reports a property change, both controls are refilled
 * from the FileSensor while UI change events are suppressed. When the user changes a control, the
 * value goes back to the matching sensor property.
 */
using System;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Sensors;
using ComponentModel = System.ComponentModel;

namespace Cysaren.DataModel.sensorcontrols
{
    public partial class EditSensorFile : Editors.EditExtendedSensor
    {
        #region Private/protected attributes        

        private const string cDefaultPath = @"C:\";
        private Control[] m_SentinelControls;

        #endregion

        #region Public functions

        public EditSensorFile()
        {
            InitializeComponent();
        }

        #endregion

        #region Public properties

        public override Control[] SentinelControls
        {
            get
            {
                if (m_SentinelControls == null)
                {
                    // Built on first access only and cached afterwards: the inherited controls are
                    // copied and the options panel goes last, so three base controls give an array
                    // of four with the panel at index 3.
                    m_SentinelControls = new Control[base.SentinelControls.Length + 1];
                    Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
                    m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelOptions;
                }

                return m_SentinelControls;
            }
        }

        #endregion

        #region Event handling functions

        protected override void OnSensorPropertyChanged(object pSender, System.ComponentModel.PropertyChangedEventArgs pArgs)
        {
            base.OnSensorPropertyChanged(pSender, pArgs);

            var fileSensor = SentinelObject as FileSensor;
            // If the edited object is not a FileSensor, the controls keep their current values.
            if (fileSensor == null)
                return;

            {
                // Filling the controls fires their change events, and the flag makes
                // OnUserChangeThroughUI return early, so the values are not written back to the
                // sensor.
                SuppressUiChangeEvents = true;
                selectedPath.TextBox.Text = fileSensor.ScanPath;
                checkBoxPersistContent.Checked = fileSensor.PersistContent;
            }
            SuppressUiChangeEvents = false;
        }

        private void OnTextBoxKeyUp(object pSender, KeyEventArgs pArgs)
        {
            if (pArgs.KeyCode != Keys.Return)
                return;

            OnUserChangeThroughUI(pSender);
        }

        protected override void OnUserChangeThroughUI(object pSender)
        {
            base.OnUserChangeThroughUI(pSender);

            var fileSensor = SentinelObject as FileSensor;
            // The base handler has already run, so only the file-specific write is skipped while
            // suppressed or for non-file sensors.
            if (SuppressUiChangeEvents || fileSensor == null)
                return;

            // The sending control decides which property is written, and any other sender changes
            // nothing here.
            if (pSender == selectedPath)
                fileSensor.ScanPath = selectedPath.TextBox.Text;
            else if (pSender == checkBoxPersistContent)
                fileSensor.PersistContent = checkBoxPersistContent.Checked;
        }

        protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
        {
            base.OnUserChangeThroughUIControl(pSender, pArgs);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

    }


}
