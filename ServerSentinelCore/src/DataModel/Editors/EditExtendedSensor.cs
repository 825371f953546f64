/*
 * A Windows Forms editor for one Sensor. It shows the sensor's comment in a text box and passes
 * the same sensor to a general-settings child control. Assigning SentinelObject moves the
 * PropertyChanged and SettingsChanged subscriptions from the old sensor to the new one, then
 * refreshes the text and reports validity. Typing in the text box writes the comment back to the
 * sensor, and CheckSettingsValid then raises SettingsChangedValid or SettingsChangedInvalid.
 * SuppressUiChangeEvents keeps programmatic text updates from being written back.
 */
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Utils;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Cysaren.DataModel.Editors
{
    [System.Runtime.InteropServices.Guid("2A6E8904-D1CF-4810-A3A1-1CD5FF42DC96")]
    public class EditExtendedSensor : UserControl, IEditSentinelObject<Sensor>, INotifyValidSettings, IRequireReturnKey
    {
        public const string cPropertyInitial = "initial";
        public const string cUnassigned = "<no sensor assigned>";

        /// <summary>
        /// The same stored delegate is used both to subscribe and to unsubscribe from sensors.
        /// </summary>
        private readonly PropertyChangedEventHandler m_SensorPropertyChangedHandler;

        /// <summary>
        /// Tracks whether the last check was not Valid. A later valid result can then be reported
        /// once after the change back to valid.
        /// </summary>
        private bool m_LastSettingsInvalid;
        /// <summary>
        /// The SettingsValidDeactivateTest value seen at the last reported valid check. Any change
        /// in it forces a new pass through the valid branch.
        /// </summary>
        private bool m_LastSettingDeactivateTest;

        private Sensor m_Sensor;

        private string FoldingInfoText
        {
            // Converts the check interval from milliseconds to seconds, so 30000 gives "Test every
            // 30 sec.". It needs a sensor to be assigned.
            get { return string.Format(CultureInfo.CurrentCulture, "Test every {0} sec.", SentinelObject.CheckIntervalMillis / 1000); }
        }

        protected bool SuppressUiChangeEvents { get; set; }

        public EditExtendedSensor()
        {
            m_SensorPropertyChangedHandler = OnSensorPropertyChanged;
            InitializeComponent();
        }

        #region IEditSentinelObject Members

        public virtual Control[] SentinelControls
        {
            get { return new Control[] { extendedPanelSensorBase, extendedPanelFurtherOptions }; }
        }

        public virtual Sensor SentinelObject
        {
            get { return m_Sensor; }
            set
            {
                // Detaches from the previous sensor first, so its later changes no longer refresh
                // this editor.
                if (m_Sensor != null)
                {
                    m_Sensor.PropertyChanged -= m_SensorPropertyChangedHandler;
                    m_Sensor.SettingsChanged -= OnSensorSettingsChanged;
                }
                m_Sensor = value;
                // The child control receives the same sensor, including null.
                sensorGeneralSettingsUserControl1.SentinelObject = m_Sensor;
                if (m_Sensor != null)
                {
                    m_Sensor.PropertyChanged += m_SensorPropertyChangedHandler;
                    m_Sensor.SettingsChanged += OnSensorSettingsChanged;
                    // Raising the change as "Tests" refreshes the description and checks validity
                    // without regard to the previous result.
                    OnSensorPropertyChanged(this, new PropertyChangedEventArgs("Tests"));
                    CheckSettingsValid(false);
                }
                else
                {
                    // Setting the text here fires TextChanged. The handler ignores it because
                    // m_Sensor is already null.
                    textBoxDescription.Text = string.Empty;
                }
                UpdateControlsState();
            }
        }

        #endregion IEditSentinelObject Members

        #region INotifyValidSettings Members

        public event SettingsChangedEventHandler SettingsChangedValid;

        public event SettingsChangedEventHandler SettingsChangedInvalid;

        #endregion

        /// <summary>
        /// Empty hook that subclasses override to react to sensor settings changes.
        /// </summary>
        protected virtual void OnSensorSettingsChanged(object pSender, SettingsChangedEventArgs pArgs)
        {
        }

        protected virtual void OnUserChangeThroughUI(object pSender)
        {
            // The base class maps only the description box. Subclasses handle their own controls
            // and call this for the rest.
            if (pSender == textBoxDescription)
            {
                SentinelObject.CommentAsString = textBoxDescription.Text;
            }
        }

        protected virtual void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
        {
            if (!SuppressUiChangeEvents && SentinelObject != null)
            {
                OnUserChangeThroughUI(pSender);
                CheckSettingsValid(true);
            }
        }

        /// <summary>
        /// Same as OnUserChangeThroughUIControl, but it skips the validity check.
        /// </summary>
        protected virtual void OnUserChangeThroughUIControlWithoutCheck(object pSender, EventArgs pArgs)
        {
            if (!SuppressUiChangeEvents && SentinelObject != null)
            {
                OnUserChangeThroughUI(pSender);
            }
        }

        private void OnTextBoxDescriptionEnter(object pSender, EventArgs pArgs)
        {
            // While the description box has focus, the host is told the Return key belongs to the
            // input. Leave reverses this.
            if (KeyEnterRequiredForInput != null)
            {
                KeyEnterRequiredForInput(pSender, pArgs);
            }
        }

        private void OnTextBoxDescriptionLeave(object pSender, EventArgs pArgs)
        {
            if (KeyEnterNoMoreRequired != null)
            {
                KeyEnterNoMoreRequired(pSender, pArgs);
            }
        }

        protected virtual void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            // A "Tests" change passes false, so a valid result is reported even without a prior
            // invalid state. Other properties report valid only after a change from invalid.
            bool lPropertyTestsChanged = "Tests".Equals(pArgs.PropertyName);
            SetTextBoxDescription();
            CheckSettingsValid(!lPropertyTestsChanged);
        }

        protected virtual void SetTextBoxDescription()
        {
            // The flag makes the TextChanged caused by this assignment skip writing back to the
            // sensor.
            SuppressUiChangeEvents = true;
            textBoxDescription.Text = SentinelObject.CommentAsString;
            SuppressUiChangeEvents = false;
        }

        protected virtual void UpdateControlsState()
        {
            textBoxDescription.Enabled = !(m_Sensor == null);
        }

        #region IRequireReturnKey Members

        public event EventHandler KeyEnterRequiredForInput;

        public event EventHandler KeyEnterNoMoreRequired;

        #endregion

        protected void CheckSettingsValid(bool pConsiderLastValidity)
        {
            if (SentinelObject == null)
            {
                return;
            }
            // Warning raises the invalid event with false. Any other non-Valid status uses the
            // default arguments.
            if (SentinelObject.SettingsInvalid != SettingsStatus.Valid)
            {
                if (SentinelObject.SettingsInvalid == SettingsStatus.Warning)
                {
                    SettingsChangedInvalid?.Invoke(this, new SettingsChangedEventArgs(false));
                }
                else
                {
                    SettingsChangedInvalid?.Invoke(this, new SettingsChangedEventArgs());
                }
                m_LastSettingsInvalid = true;
            }
            else
            {
                // Example with true: the first valid check after an invalid one enters this
                // branch, but a second consecutive one does not unless the deactivate flag
                // changed.
                if ((SettingsChangedValid != null && (!pConsiderLastValidity || m_LastSettingsInvalid)) || SentinelObject.SettingsValidDeactivateTest != m_LastSettingDeactivateTest)
                {
                    m_LastSettingDeactivateTest = SentinelObject.SettingsValidDeactivateTest;
                    // While SettingsValidDeactivateTest is true, the valid state is recorded but
                    // SettingsChangedValid is not raised.
                    if (!SentinelObject.SettingsValidDeactivateTest)
                    {
                        SettingsChangedValid?.Invoke(this, new SettingsChangedEventArgs());
                    }
                }
                m_LastSettingsInvalid = false;
            }
        }

        #region UI-related code

        #region Infrastructure

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // The container owns the tooltip created in InitializeComponent.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        #region Designer-generated code

        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.ToolTip toolTipSensor;
        private Cysaren.Forms.ExtendedPanel extendedPanelSensorBase;
        private Cysaren.Forms.ExtendedPanel extendedPanelFurtherOptions;
        private SentinelHelpProvider sentinelHelpProvider;
        private Cysaren.DataModel.sensorcontrols.SensorGeneralSettingsUserControl sensorGeneralSettingsUserControl1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditExtendedSensor));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = new System.Drawing.Drawing2D.GraphicsPath();
            this.toolTipSensor = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.extendedPanelFurtherOptions = new Cysaren.Forms.ExtendedPanel();
            this.extendedPanelSensorBase = new Cysaren.Forms.ExtendedPanel();
            this.sensorGeneralSettingsUserControl1 = new Cysaren.DataModel.sensorcontrols.SensorGeneralSettingsUserControl();
            this.sentinelHelpProvider = new Cysaren.DataModel.SentinelHelpProvider();
            this.extendedPanelFurtherOptions.SuspendLayout();
            this.extendedPanelSensorBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxDescription
            // 
            resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
            this.sentinelHelpProvider.SetHelpKeyword(this.textBoxDescription, "NetSentinel2.chm::/edit_sensor_data.htm#SensorDescription");
            this.sentinelHelpProvider.SetHelpNavigator(this.textBoxDescription, System.Windows.Forms.HelpNavigator.Topic);
            this.textBoxDescription.Name = "textBoxDescription";
            this.sentinelHelpProvider.SetShowHelp(this.textBoxDescription, true);
            this.toolTipSensor.SetToolTip(this.textBoxDescription, resources.GetString("textBoxDescription.ToolTip"));
            this.textBoxDescription.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.textBoxDescription.Enter += new System.EventHandler(this.OnTextBoxDescriptionEnter);
            this.textBoxDescription.Leave += new System.EventHandler(this.OnTextBoxDescriptionLeave);
            // 
            // extendedPanelFurtherOptions
            // 
            resources.ApplyResources(this.extendedPanelFurtherOptions, "extendedPanelFurtherOptions");
            this.extendedPanelFurtherOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelFurtherOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.BottomRight;
            this.extendedPanelFurtherOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelFurtherOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelFurtherOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelFurtherOptions.CaptionSize = 20;
            this.extendedPanelFurtherOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelFurtherOptions.Controls.Add(this.textBoxDescription);
            this.extendedPanelFurtherOptions.cornerSquare = 13;
            this.extendedPanelFurtherOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelFurtherOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            this.sentinelHelpProvider.SetHelpKeyword(this.extendedPanelFurtherOptions, "NetSentinel2.chm::/edit_sensor_generic.htm#GenericSettings");
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelFurtherOptions.graphicPath = graphicsPath2;
            this.sentinelHelpProvider.SetHelpNavigator(this.extendedPanelFurtherOptions, System.Windows.Forms.HelpNavigator.Topic);
            this.extendedPanelFurtherOptions.Name = "extendedPanelFurtherOptions";
            this.extendedPanelFurtherOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelFurtherOptions.regionPath = graphicsPath1;
            this.sentinelHelpProvider.SetShowHelp(this.extendedPanelFurtherOptions, true);
            this.extendedPanelFurtherOptions.State = Cysaren.Forms.ExtendedPanelState.Extended;
            // 
            // extendedPanelSensorBase
            // 
            resources.ApplyResources(this.extendedPanelSensorBase, "extendedPanelSensorBase");
            this.extendedPanelSensorBase.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelSensorBase.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.BottomRight;
            this.extendedPanelSensorBase.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelSensorBase.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelSensorBase.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelSensorBase.CaptionSize = 20;
            this.extendedPanelSensorBase.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelSensorBase.Controls.Add(this.sensorGeneralSettingsUserControl1);
            this.extendedPanelSensorBase.cornerSquare = 13;
            this.extendedPanelSensorBase.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelSensorBase.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            this.sentinelHelpProvider.SetHelpKeyword(this.extendedPanelSensorBase, "VirtusAdmin2.chm::/edit_sensor_generic.htm");
            graphicsPath4.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelSensorBase.graphicPath = graphicsPath4;
            this.sentinelHelpProvider.SetHelpNavigator(this.extendedPanelSensorBase, System.Windows.Forms.HelpNavigator.Topic);
            this.extendedPanelSensorBase.Name = "extendedPanelSensorBase";
            this.extendedPanelSensorBase.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath3.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelSensorBase.regionPath = graphicsPath3;
            this.sentinelHelpProvider.SetShowHelp(this.extendedPanelSensorBase, true);
            // 
            // sensorGeneralSettingsUserControl1
            // 
            resources.ApplyResources(this.sensorGeneralSettingsUserControl1, "sensorGeneralSettingsUserControl1");
            this.sentinelHelpProvider.SetHelpKeyword(this.sensorGeneralSettingsUserControl1, "NetSentinel2.chm::/edit_sensor_generic.htm");
            this.sentinelHelpProvider.SetHelpNavigator(this.sensorGeneralSettingsUserControl1, System.Windows.Forms.HelpNavigator.Topic);
            this.sensorGeneralSettingsUserControl1.Name = "sensorGeneralSettingsUserControl1";
            this.sensorGeneralSettingsUserControl1.SentinelObject = null;
            this.sentinelHelpProvider.SetShowHelp(this.sensorGeneralSettingsUserControl1, true);
            // 
            // sentinelHelpProvider
            // 
            this.sentinelHelpProvider.HelpNamespace = "NetSentinel2.chm";
            // 
            // EditExtendedSensor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelFurtherOptions);
            this.Controls.Add(this.extendedPanelSensorBase);
            this.sentinelHelpProvider.SetHelpKeyword(this, "NetSentinel2.chm::/edit_sensor_list.htm");
            this.sentinelHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.MinimumSize = new System.Drawing.Size(198, 493);
            this.Name = "EditExtendedSensor";
            this.sentinelHelpProvider.SetShowHelp(this, true);
            this.extendedPanelFurtherOptions.ResumeLayout(false);
            this.extendedPanelFurtherOptions.PerformLayout();
            this.extendedPanelSensorBase.ResumeLayout(false);
            this.extendedPanelSensorBase.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Designer-generated code

        #endregion Infrastructure

        #endregion UI-related code
    }
}
