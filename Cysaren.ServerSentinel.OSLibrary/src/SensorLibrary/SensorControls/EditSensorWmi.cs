/*
 * Shows and edits a WmiSensor's host, management path, query and credentials inside the options
 * panel of an extended sensor editor. Sensor values flow into the controls through
 * OnSensorPropertyChanged, with SuppressUiChangeEvents set so the writes are not echoed back. UI
 * edits flow into the sensor through OnUserChangeThroughUI, which picks the target property by
 * comparing the sender with each control. Both directions end in AdaptTextBoxes, which disables
 * and clears the credential fields whenever the host counts as the local machine. Leaving the host
 * or credential fields raises an UncHost change and rechecks the settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.UserControls;
using Cysaren.ServerSentinel.OSLibrary.Sensors;

namespace Cysaren.SensorLibrary.SensorControls
{
    /// <summary>
    /// Edit control for a <see cref="WmiSensor"/>.
    /// </summary>
    public class EditSensorWmi : EditExtendedSensor
    {
        /// <summary>
        /// Returns the sentinel controls.
        /// </summary>
        /// <value>The sentinel controls.</value>
        public override Control[] SentinelControls
        {
            get
            {
                // The array is built on first use by copying the base controls once, so later
                // changes to base.SentinelControls are not picked up; for example, three base
                // controls give a four-slot array with the WMI panel in slot 3.
                if (null == m_SentinelControls)
                {
                    m_SentinelControls = new Control[base.SentinelControls.Length + 1];
                    Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
                }
                // The last slot is assigned on every get, so it always holds the current options
                // panel.
                m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelWmiOptions;
                return m_SentinelControls;
            }
        }

        /// <summary>
        /// Show management path static text and test boxes.
        /// Design is not save to set this property, use it
        /// only as a development switch.
        /// </summary>
        /// <value>Whether to show management path.</value>
        public bool ShowManagementPath
        {
            get
            {
                return m_ShowManagementPath;
            }
            set
            {
                m_ShowManagementPath = value;
                if (m_ShowManagementPath)
                {
                    TextBoxManagementPath.Visible = true;
                    labelManagementPath.Visible = true;
                    TextBoxObjectQuery.Visible = true;
                    labelObjectQuery.Visible = true;
                }
                else
                {
                    TextBoxManagementPath.Visible = false;
                    labelManagementPath.Visible = false;
                    TextBoxObjectQuery.Visible = false;
                    labelObjectQuery.Visible = false;
                }
                // Switching AutoSize on makes the panel take its preferred height with the hidden
                // rows left out. Switching it off again and setting that height fixes the panel at
                // the measured size while keeping its width.
                extendedPanelWmiOptions.AutoSize = true;
                int nHeight = extendedPanelWmiOptions.Height;
                extendedPanelWmiOptions.AutoSize = false;
                extendedPanelWmiOptions.Size = new Size(extendedPanelWmiOptions.Width, nHeight);
            }
        }

        /// <summary>
        /// WMI objectQuery text box form property integration.
        /// </summary>
        /// <value>The WMI objectQuery text box.</value>
        protected TextBox TextBoxObjectQuery
        {
            get
            {
                return textBoxObjectQuery;
            }
        }

        /// <summary>
        /// WMI managementPath text box form property integration.
        /// </summary>
        /// <value>The WMI managementPath text box.</value>
        protected TextBox TextBoxManagementPath
        {
            get
            {
                return textBoxManagementPath;
            }
        }

        /// <summary>
        /// WMI server host combo box form property integration.
        /// </summary>
        /// <value>The WMI server host combo box.</value>
        public ServerComputerComboBox ComboBoxHost
        {
            get
            {
                return m_ComboBoxUncHost;
            }
        }

        /// <summary>
        /// Occurs when the bound sensor property changes.
        /// </summary>
        /// <param name="pSender">The sender.</param>
        /// <param name="pArgs">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            // The base handler runs first, even when no WmiSensor is bound.
            base.OnSensorPropertyChanged(pSender, pArgs);

            WmiSensor sensor = SentinelObject as WmiSensor;
            if (null == sensor)
            {
                return;
            }

            // Assigning Text below raises TextChanged on each control, and this flag keeps those
            // events from writing the same values back into the sensor.
            SuppressUiChangeEvents = true;

            // A null host leaves the combo box text as it was.
            if (null != sensor.UncHost)
            {
                // A leading double backslash of a UNC name is stripped for display, so "\\server"
                // becomes "server".
                if (sensor.UncHost.StartsWith("\\\\", StringComparison.CurrentCultureIgnoreCase))
                {
                    m_ComboBoxUncHost.Text = sensor.UncHost.Substring(2, sensor.UncHost.Length - 2);
                }
                else
                {
                    m_ComboBoxUncHost.Text = sensor.UncHost;
                }
            }
            textBoxManagementPath.Text = sensor.ManagementPath;
            textBoxObjectQuery.Text = sensor.Query;
            textBoxUsername.Text = sensor.Username;
            textBoxPassword.Text = sensor.PasswordPlain;
            domainTextBox.Text = sensor.Domain;

            // Runs while suppression is still on, so clearing the credential boxes for a local
            // host is not fed back as a user edit.
            AdaptTextBoxes(sensor);

            // If any assignment above throws, this line is not reached and the flag stays set.
            SuppressUiChangeEvents = false;
        }

        /// <summary>
        /// Occurs when the management of the element has been changed through the UI.
        /// </summary>
        /// <param name="pSender">The sender of this event.</param>
        protected override void OnUserChangeThroughUI(object pSender)
        {
            base.OnUserChangeThroughUI(pSender);

            WmiSensor sensor = SentinelObject as WmiSensor;
            // Edits made while the sensor is being loaded into the controls are ignored here.
            if (SuppressUiChangeEvents)
            {
                return;
            }
            if (null == sensor)
            {
                return;
            }
            // The sender is matched by reference against each control. A sender that matches none
            // writes nothing, but AdaptTextBoxes still runs.
            if (pSender == m_ComboBoxUncHost)
            {
                sensor.UncHost = m_ComboBoxUncHost.Text;
            }
            else if (pSender == textBoxManagementPath)
            {
                sensor.ManagementPath = textBoxManagementPath.Text;
            }
            else if (pSender == textBoxObjectQuery)
            {
                sensor.Query = textBoxObjectQuery.Text;
            }
            else if (pSender == textBoxUsername)
            {
                sensor.Username = textBoxUsername.Text;
            }
            else if (pSender == textBoxPassword)
            {
                sensor.PasswordPlain = textBoxPassword.Text;
            }
            else if (pSender == domainTextBox)
            {
                sensor.Domain = domainTextBox.Text;
            }
            // Re-evaluating after every edit means switching the host to the local machine
            // immediately disables the credential fields and clears the sensor's username,
            // password and domain.
            AdaptTextBoxes(sensor);
        }

        /// <summary>
        /// Occurs when an element in the UI has been changed (used for elements that are not managed by the databinding system).
        /// </summary>
        /// <param name="pSender">The sender of this event.</param>
        /// <param name="pArgs">The eventargs.</param>
        protected override void OnUserChangeThroughUIControl(Object pSender, EventArgs pArgs)
        {
            base.OnUserChangeThroughUIControl(pSender, pArgs);
        }

        /// <summary>
        /// Overrides the combo box handling of enter key.
        /// Instead of moving to the next control, the framework 
        /// reacts again as if the combo box had been exited.
        /// </summary>
        /// <param name="pSender">The sender of the key event.</param>
        /// <param name="pArgs">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void OnTextBoxUncHostKeyUp(object pSender, KeyEventArgs pArgs)
        {
            // Only Return is handled; it commits the sender's text to the sensor the same way a
            // regular UI change does.
            if (pArgs.KeyCode != Keys.Return)
            {
                return;
            }
            OnUserChangeThroughUI(pSender);
        }

        #region Private members

        /// <summary>
        /// Cache filled by the first SentinelControls get.
        /// </summary>
        private Control[] m_SentinelControls;
        /// <summary>
        /// Starts true, matching the value the constructor applies.
        /// </summary>
        private bool m_ShowManagementPath = true;
        
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EditSensorWmi"/> class.
        /// </summary>
        public EditSensorWmi()
        {
            InitializeComponent();

            // This must follow InitializeComponent, because the setter changes the visibility of
            // controls created there and measures the options panel.
            ShowManagementPath = true;
        }

        /// <summary>
        /// Since we need a text box in the visual designer, we need to
        /// clean up passwords, if it is not needed.
        /// </summary>
        /// <param name="pWmiSensor">Wmi-sensor.</param>
        private void AdaptTextBoxes(WmiSensor pWmiSensor)
        {
            // Remote hosts need credentials, so the three fields are enabled; a local host gets
            // them disabled and emptied.
            if (!Net.Network.IsLocalHost(pWmiSensor.UncHost, true))
            {
                textBoxUsername.Enabled = true;
                textBoxPassword.Enabled = true;
                domainTextBox.Enabled = true;
            }
            else
            {
                textBoxUsername.Enabled = false;
                textBoxPassword.Enabled = false;
                domainTextBox.Enabled = false;

                // Both the boxes and the sensor are cleared, so no stale credentials remain stored
                // for a local host. Note that the sensor's Password is cleared here, while the box
                // is loaded from PasswordPlain.
                textBoxPassword.Text = String.Empty;
                textBoxUsername.Text = String.Empty;
                domainTextBox.Text = String.Empty;

                pWmiSensor.Username = String.Empty;
                pWmiSensor.Password = String.Empty;
                pWmiSensor.Domain = String.Empty;
            }
        }

        /// <summary>
        /// Called when [combo uncHost selected index changed].
        /// </summary>
        /// <param name="pSender">The sender.</param>
        /// <param name="pArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnComboBoxUncHostSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            WmiSensor WMISensor = SentinelObject as WmiSensor;
            if (null != WMISensor)
            {
                // An empty property name means, by the INotifyPropertyChanged convention, that all
                // properties changed, so listeners refresh everything after a host is picked from
                // the list.
                WMISensor.OnPropertyChanged(String.Empty);
            }
        }

        /// <summary>
        /// Control has been left. This is managed to check if the configuration
        /// is still valid.
        /// </summary>
        /// <param name="pSender">Sender control.</param>
        /// <param name="pArgs">Parameters relating to event.</param>
        private void OnControlLeave(object pSender, EventArgs pArgs)
        {
            WmiSensor WMISensor = SentinelObject as WmiSensor;
            if (null != WMISensor)
            {
                // Raises a change for UncHost when the host or a credential field loses focus,
                // then asks the base to recheck whether the configuration is valid.
                WMISensor.OnPropertyChanged("UncHost");
            }
            CheckSettingsValid(false);
        }

        #region Component Designer generated code

        /// <summary>
        /// Releases the unmanaged ressources on application shutdown.
        /// </summary>
        /// <param name="disposing">Specifies, if we are currently releasing resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container, which owns the tooltip, is disposed here. The rest of
            // the cleanup is left to the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (EditSensorWmi));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            extendedPanelWmiOptions = new Cysaren.Forms.ExtendedPanel();
            tableLayoutPanelWMIOptions = new System.Windows.Forms.TableLayoutPanel();
            m_ComboBoxUncHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            labelUncHost = new System.Windows.Forms.Label();
            textBoxObjectQuery = new System.Windows.Forms.TextBox();
            domainTextBox = new System.Windows.Forms.TextBox();
            labelObjectQuery = new System.Windows.Forms.Label();
            textBoxManagementPath = new System.Windows.Forms.TextBox();
            labelManagementPath = new System.Windows.Forms.Label();
            domainLabel = new System.Windows.Forms.Label();
            labelUsername = new System.Windows.Forms.Label();
            textBoxPassword = new System.Windows.Forms.TextBox();
            textBoxUsername = new System.Windows.Forms.TextBox();
            labelPassword = new System.Windows.Forms.Label();
            toolTipWmi = new System.Windows.Forms.ToolTip(components);
            extendedPanelWmiOptions.SuspendLayout();
            tableLayoutPanelWMIOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (m_ComboBoxUncHost)).BeginInit();
            SuspendLayout();
            // 
            // extendedPanelWmiOptions
            // 
            resources.ApplyResources(extendedPanelWmiOptions, "extendedPanelWmiOptions");
            extendedPanelWmiOptions.BorderColor = System.Drawing.Color.Gray;
            extendedPanelWmiOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Surpress;
            extendedPanelWmiOptions.CaptionColorOne = System.Drawing.Color.White;
            extendedPanelWmiOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int) (((byte) (200)))), ((int) (((byte) (213)))), ((int) (((byte) (247)))));
            extendedPanelWmiOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            extendedPanelWmiOptions.CaptionSize = 20;
            extendedPanelWmiOptions.CaptionTextColor = System.Drawing.Color.Black;
            extendedPanelWmiOptions.Controls.Add(tableLayoutPanelWMIOptions);
            extendedPanelWmiOptions.cornerSquare = 21;
            extendedPanelWmiOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            extendedPanelWmiOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            extendedPanelWmiOptions.graphicPath = graphicsPath1;
            extendedPanelWmiOptions.Name = "extendedPanelWmiOptions";
            extendedPanelWmiOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            extendedPanelWmiOptions.regionPath = graphicsPath2;
            // 
            // tableLayoutPanelWMIOptions
            // 
            resources.ApplyResources(tableLayoutPanelWMIOptions, "tableLayoutPanelWMIOptions");
            tableLayoutPanelWMIOptions.Controls.Add(m_ComboBoxUncHost, 0, 1);
            tableLayoutPanelWMIOptions.Controls.Add(labelUncHost, 0, 0);
            tableLayoutPanelWMIOptions.Controls.Add(textBoxObjectQuery, 0, 11);
            tableLayoutPanelWMIOptions.Controls.Add(domainTextBox, 0, 7);
            tableLayoutPanelWMIOptions.Controls.Add(labelObjectQuery, 0, 10);
            tableLayoutPanelWMIOptions.Controls.Add(textBoxManagementPath, 0, 9);
            tableLayoutPanelWMIOptions.Controls.Add(labelManagementPath, 0, 8);
            tableLayoutPanelWMIOptions.Controls.Add(domainLabel, 0, 6);
            tableLayoutPanelWMIOptions.Controls.Add(labelUsername, 0, 2);
            tableLayoutPanelWMIOptions.Controls.Add(textBoxPassword, 0, 5);
            tableLayoutPanelWMIOptions.Controls.Add(textBoxUsername, 0, 3);
            tableLayoutPanelWMIOptions.Controls.Add(labelPassword, 0, 4);
            tableLayoutPanelWMIOptions.Name = "tableLayoutPanelWMIOptions";
            // 
            // m_ComboBoxUncHost
            // 
            resources.ApplyResources(m_ComboBoxUncHost, "m_ComboBoxUncHost");
            m_ComboBoxUncHost.DropDownWidthAutoAdjust = false;
            m_ComboBoxUncHost.FormattingEnabled = true;
            m_ComboBoxUncHost.LowerCase = true;
            m_ComboBoxUncHost.Name = "m_ComboBoxUncHost";
            m_ComboBoxUncHost.Sorted = true;
            m_ComboBoxUncHost.TextChanged += new EventHandler(OnUserChangeThroughUIControl);
            m_ComboBoxUncHost.SelectedIndexChanged += new EventHandler(OnComboBoxUncHostSelectedIndexChanged);
            m_ComboBoxUncHost.Leave += new EventHandler(OnControlLeave);
            // 
            // labelUncHost
            // 
            resources.ApplyResources(labelUncHost, "labelUncHost");
            labelUncHost.Name = "labelUncHost";
            // 
            // textBoxObjectQuery
            // 
            textBoxObjectQuery.AcceptsReturn = true;
            textBoxObjectQuery.AcceptsTab = true;
            resources.ApplyResources(textBoxObjectQuery, "textBoxObjectQuery");
            textBoxObjectQuery.Name = "textBoxObjectQuery";
            toolTipWmi.SetToolTip(textBoxObjectQuery, resources.GetString("textBoxObjectQuery.ToolTip"));
            textBoxObjectQuery.TextChanged += new EventHandler(OnUserChangeThroughUIControl);
            // 
            // domainTextBox
            // 
            resources.ApplyResources(domainTextBox, "domainTextBox");
            domainTextBox.Name = "domainTextBox";
            domainTextBox.TextChanged += new EventHandler(OnUserChangeThroughUIControl);
            // 
            // labelObjectQuery
            // 
            resources.ApplyResources(labelObjectQuery, "labelObjectQuery");
            labelObjectQuery.Name = "labelObjectQuery";
            // 
            // textBoxManagementPath
            // 
            resources.ApplyResources(textBoxManagementPath, "textBoxManagementPath");
            textBoxManagementPath.Name = "textBoxManagementPath";
            toolTipWmi.SetToolTip(textBoxManagementPath, resources.GetString("textBoxManagementPath.ToolTip"));
            textBoxManagementPath.TextChanged += new EventHandler(OnUserChangeThroughUIControl);
            // 
            // labelManagementPath
            // 
            resources.ApplyResources(labelManagementPath, "labelManagementPath");
            labelManagementPath.Name = "labelManagementPath";
            // 
            // domainLabel
            // 
            resources.ApplyResources(domainLabel, "domainLabel");
            domainLabel.Name = "domainLabel";
            // 
            // labelUsername
            // 
            resources.ApplyResources(labelUsername, "labelUsername");
            labelUsername.Name = "labelUsername";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(textBoxPassword, "textBoxPassword");
            textBoxPassword.Name = "textBoxPassword";
            toolTipWmi.SetToolTip(textBoxPassword, resources.GetString("textBoxPassword.ToolTip"));
            textBoxPassword.TextChanged += new EventHandler(OnUserChangeThroughUIControl);
            textBoxPassword.Leave += new EventHandler(OnControlLeave);
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(textBoxUsername, "textBoxUsername");
            textBoxUsername.Name = "textBoxUsername";
            toolTipWmi.SetToolTip(textBoxUsername, resources.GetString("textBoxUsername.ToolTip"));
            textBoxUsername.TextChanged += new EventHandler(OnUserChangeThroughUIControl);
            textBoxUsername.Leave += new EventHandler(OnControlLeave);
            // 
            // labelPassword
            // 
            resources.ApplyResources(labelPassword, "labelPassword");
            labelPassword.Name = "labelPassword";
            // 
            // EditSensorWmi
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(extendedPanelWmiOptions);
            Name = "EditSensorWmi";
            Controls.SetChildIndex(extendedPanelWmiOptions, 0);
            extendedPanelWmiOptions.ResumeLayout(false);
            extendedPanelWmiOptions.PerformLayout();
            tableLayoutPanelWMIOptions.ResumeLayout(false);
            tableLayoutPanelWMIOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (m_ComboBoxUncHost)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Container that owns toolTipWmi and disposes it in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Panel appended as the last entry of SentinelControls and resized by ShowManagementPath.
        /// </summary>
        private Forms.ExtendedPanel extendedPanelWmiOptions;
        private ToolTip toolTipWmi;
        private TableLayoutPanel tableLayoutPanelWMIOptions;
        private Label labelUncHost;
        /// <summary>
        /// Hidden, together with its label, when ShowManagementPath is false.
        /// </summary>
        private TextBox textBoxObjectQuery;
        private Label labelObjectQuery;
        /// <summary>
        /// Hidden, together with its label, when ShowManagementPath is false.
        /// </summary>
        private TextBox textBoxManagementPath;
        private Label labelManagementPath;
        private Label domainLabel;
        private Label labelUsername;
        private Label labelPassword;
        /// <summary>
        /// The host combo box, also returned by ComboBoxHost. Its Text and SelectedIndexChanged
        /// events drive updates of the sensor's UncHost.
        /// </summary>
        protected ServerComputerComboBox m_ComboBoxUncHost;
        /// <summary>
        /// Disabled and cleared by AdaptTextBoxes for local hosts, like the username and password
        /// boxes below.
        /// </summary>
        protected System.Windows.Forms.TextBox domainTextBox;
        /// <summary>
        /// Loaded from and written to the sensor's PasswordPlain; leaving it triggers
        /// OnControlLeave.
        /// </summary>
        protected System.Windows.Forms.TextBox textBoxPassword;
        protected System.Windows.Forms.TextBox textBoxUsername;

        #endregion
    }
}
