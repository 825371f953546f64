/*
 * Edits a mail flow sensor's outgoing SMTP settings and incoming POP3 or IMAP mailbox settings in
 * two collapsible panels, and keeps them in sync with the sensor in both directions.
 * OnSensorPropertyChanged copies every sensor value into the controls while SuppressUiChangeEvents
 * is set, so the change events those assignments raise are not written back. OnUserChangeThroughUI
 * does the reverse for one control at a time, identified by the sender, and resets the port to a
 * well-known default whenever an encryption mode or protocol choice changes. SentinelControls
 * hands both panels to the base editor after its own controls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Cysaren.DataModel.Sensors;
using LumiSoft.Net;
using Cysaren.ServerSentinel.MailLibrary.Sensors;
using Cysaren.ServerSentinel.MailLibrary.Resources;
using Cysaren.DataModel;
using Cysaren.DataModel.Editors;
using Cysaren.Net;
using MailFlowSensor = Cysaren.ServerSentinel.MailLibrary.Sensors.MailFlowSensor;
using Pop3Sensor = Cysaren.ServerSentinel.MailLibrary.Resources.Pop3Sensor;

namespace Cysaren.ServerSentinel.MailLibrary.SensorControls
{
    public class MailFlowSensorEditor : EditExtendedSensor
    {
        /// <summary>
        /// Cached result of SentinelControls, allocated on the first get and refilled on every get.
        /// </summary>
        private Control[] m_SentinelControls;

        /// <summary>
        /// Owns the tool tip created in InitializeComponent and is disposed with the editor.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Cysaren.Forms.ExtendedPanel extendedPanelInbox;
        private System.Windows.Forms.Label labelInboxProtocol;
        private System.Windows.Forms.Label labelInboxPort;
        private System.Windows.Forms.Label labelInboxServer;
        private System.Windows.Forms.Label labelInboxEmailAddress;
        private System.Windows.Forms.Label labelInboxUsername;
        private System.Windows.Forms.Label labelInboxPassword;
        private System.Windows.Forms.Label labelInboxEncryption;
        private Cysaren.Forms.EnumComboBox enumComboBoxProtocol;
        private Cysaren.DataModel.UserControls.ServerComputerComboBox serverComputerComboBoxInboxServer;
        private Cysaren.Forms.EnumComboBox enumComboBoxInboxEncryption;
        private System.Windows.Forms.TextBox textBoxInboxPassword;
        private System.Windows.Forms.TextBox textBoxInboxUsername;
        private System.Windows.Forms.TextBox textBoxInboxEmail;
        private System.Windows.Forms.NumericUpDown numericUpDownInboxPort;
        private Cysaren.Forms.ExtendedPanel extendedPanelSMTPOptions;
        internal System.Windows.Forms.Label labelSslMode;
        internal Cysaren.Forms.EnumComboBox enumComboBoxSMTPSslMode;
        internal System.Windows.Forms.TextBox textBoxSMTPUsername;
        internal System.Windows.Forms.CheckBox checkBoxSMTPUseAuthentication;
        internal System.Windows.Forms.TextBox textBoxSMTPPassword;
        internal System.Windows.Forms.Label labelUsername;
        internal System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelRemotePort;
        internal System.Windows.Forms.NumericUpDown numericUpDownSMTPPort;
        private System.Windows.Forms.Label labelRemoteHost;
        internal Cysaren.DataModel.UserControls.ServerComputerComboBox comboBoxSMTPServer;
        private System.Windows.Forms.TextBox textBoxSMTPEmail;
        private System.Windows.Forms.Label labelSMTPMailAddress;
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// Limited to 15 through 600 with a default of 30 by InitializeComponent.
        /// </summary>
        private System.Windows.Forms.NumericUpDown incomingMailServerTimeoutNumericUpDown;
        private System.Windows.Forms.Label incomingMailServerTimeoutLabel;

        public override Control[] SentinelControls
        {
            get
            {
                if (this.m_SentinelControls == null)
                {
                    // Sized for the base controls plus the two panels; for example, three base
                    // controls give an array of five, with the SMTP panel at index 3 and the inbox
                    // panel at index 4.
                    this.m_SentinelControls = new Control[base.SentinelControls.Length + 2];
                }
                Array.Copy(base.SentinelControls, this.m_SentinelControls, base.SentinelControls.Length);
                this.m_SentinelControls[base.SentinelControls.Length] = this.extendedPanelSMTPOptions;
                this.m_SentinelControls[base.SentinelControls.Length + 1] = this.extendedPanelInbox;
                return this.m_SentinelControls;
            }
        }

        /// <summary>
        /// Refreshes every control from the sensor, whichever property changed, and does nothing
        /// when the edited object is not a MailFlowSensor.
        /// </summary>
        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            base.OnSensorPropertyChanged(pSender, pArgs);
            MailFlowSensor vMailFlowSensor = this.SentinelObject as MailFlowSensor;
            if (vMailFlowSensor == null)
            {
                return;
            }
            // While this is true, OnUserChangeThroughUI ignores the control events fired by the
            // assignments below, so loading values does not write them back into the sensor.
            base.SuppressUiChangeEvents = true;
            if (string.IsNullOrEmpty(vMailFlowSensor.SmtpHost))
            {
                // Normalises a null host to an empty string before it reaches the combo box text.
                vMailFlowSensor.SmtpHost = string.Empty;
            }
            this.comboBoxSMTPServer.Text = vMailFlowSensor.SmtpHost;
            // NumericUpDown.Value throws when given a value outside Minimum and Maximum, so the
            // sensor's ports must lie in 0 to 65535 and its timeout in 15 to 600.
            this.numericUpDownSMTPPort.Value = vMailFlowSensor.SmtpPort;
            // Authentication is not stored as a flag; it is inferred from a non-empty SMTP user
            // name, and the credential boxes are enabled to match.
            this.checkBoxSMTPUseAuthentication.Checked = !string.IsNullOrEmpty(vMailFlowSensor.SmtpUsername);
            bool useAuthentication = (this.textBoxSMTPUsername.Enabled = this.checkBoxSMTPUseAuthentication.Checked);
            this.textBoxSMTPPassword.Enabled = useAuthentication;
            this.textBoxSMTPEmail.Text = vMailFlowSensor.SenderEmailAddress;
            this.textBoxSMTPUsername.Text = vMailFlowSensor.SmtpUsername;
            this.textBoxSMTPPassword.Text = vMailFlowSensor.SmtpPasswordPlain;
            this.enumComboBoxSMTPSslMode.SelectedEnum = vMailFlowSensor.SmtpSslMode;
            this.serverComputerComboBoxInboxServer.Text = vMailFlowSensor.RemoteHost;
            this.enumComboBoxProtocol.SelectedEnum = vMailFlowSensor.IncomingMailServerProtocol;
            this.numericUpDownInboxPort.Value = vMailFlowSensor.RemotePort;
            this.textBoxInboxEmail.Text = vMailFlowSensor.RecipientEmailAddress;
            this.textBoxInboxUsername.Text = vMailFlowSensor.Username;
            this.textBoxInboxPassword.Text = vMailFlowSensor.PasswordPlain;
            this.enumComboBoxInboxEncryption.SelectedEnum = vMailFlowSensor.IncomingMailServerSslMode;
            this.incomingMailServerTimeoutNumericUpDown.Value = vMailFlowSensor.IncomingMailServerTimeout;
            base.SuppressUiChangeEvents = false;
        }

        /// <summary>
        /// Writes back only the setting tied to the sender control, and only when the event was not
        /// raised during a load from the sensor.
        /// </summary>
        protected override void OnUserChangeThroughUI(object pSender)
        {
            base.OnUserChangeThroughUI(pSender);
            MailFlowSensor vMailFlowSensor = this.SentinelObject as MailFlowSensor;
            if (vMailFlowSensor == null)
            {
                return;
            }
            if (!base.SuppressUiChangeEvents && pSender != null)
            {
                if (pSender == this.comboBoxSMTPServer)
                {
                    vMailFlowSensor.SmtpHost = this.comboBoxSMTPServer.Text;
                }
                if (pSender == this.numericUpDownSMTPPort)
                {
                    vMailFlowSensor.SmtpPort = (int)this.numericUpDownSMTPPort.Value;
                }
                if (pSender == this.textBoxSMTPEmail)
                {
                    vMailFlowSensor.SenderEmailAddress = this.textBoxSMTPEmail.Text;
                }
                if (pSender == this.checkBoxSMTPUseAuthentication)
                {
                    bool useAuthentication = (this.textBoxSMTPUsername.Enabled = this.checkBoxSMTPUseAuthentication.Checked);
                    this.textBoxSMTPPassword.Enabled = useAuthentication;
                    // Unchecking clears the stored SMTP credentials but leaves the text boxes
                    // filled, so checking the box again restores the typed values into the sensor.
                    vMailFlowSensor.SmtpUsername = useAuthentication ? this.textBoxSMTPUsername.Text : string.Empty;
                    vMailFlowSensor.SmtpPasswordPlain = useAuthentication ? this.textBoxSMTPPassword.Text : string.Empty;
                }
                if (pSender == this.textBoxSMTPUsername)
                {
                    vMailFlowSensor.SmtpUsername = this.textBoxSMTPUsername.Text;
                }
                if (pSender == this.textBoxSMTPPassword)
                {
                    vMailFlowSensor.SmtpPasswordPlain = this.textBoxSMTPPassword.Text;
                }
                if (pSender == this.enumComboBoxSMTPSslMode)
                {
                    // Any mode other than SSL selects the plain SMTP port; SSL selects the SMTP
                    // SSL port, which replaces any port the user typed.
                    vMailFlowSensor.SmtpSslMode = (SslMode)this.enumComboBoxSMTPSslMode.SelectedEnum;
                    if (vMailFlowSensor.SmtpSslMode != SslMode.SSL)
                    {
                        vMailFlowSensor.SmtpPort = WellKnownPorts.SMTP;
                    }
                    else
                    {
                        vMailFlowSensor.SmtpPort = WellKnownPorts.SMTP_SSL;
                    }
                    // Setting the spinner raises its ValueChanged, which stores the same port in
                    // the sensor a second time.
                    this.numericUpDownSMTPPort.Value = vMailFlowSensor.SmtpPort;
                }
                if (pSender == this.serverComputerComboBoxInboxServer)
                {
                    vMailFlowSensor.RemoteHost = this.serverComputerComboBoxInboxServer.Text;
                }
                if (pSender == this.numericUpDownInboxPort)
                {
                    vMailFlowSensor.RemotePort = (int)this.numericUpDownInboxPort.Value;
                }
                if (pSender == this.textBoxInboxEmail)
                {
                    vMailFlowSensor.RecipientEmailAddress = this.textBoxInboxEmail.Text;
                }
                if (pSender == this.textBoxInboxUsername)
                {
                    vMailFlowSensor.Username = this.textBoxInboxUsername.Text;
                }
                if (pSender == this.textBoxInboxPassword)
                {
                    vMailFlowSensor.PasswordPlain = this.textBoxInboxPassword.Text;
                }
                // Either combo box re-reads both selections, because the default port depends on
                // the pair together.
                if (pSender == this.enumComboBoxInboxEncryption || pSender == this.enumComboBoxProtocol)
                {
                    vMailFlowSensor.IncomingMailServerProtocol = (InboxProtocol)this.enumComboBoxProtocol.SelectedEnum;
                    vMailFlowSensor.IncomingMailServerSslMode = (SslMode)this.enumComboBoxInboxEncryption.SelectedEnum;
                    if (vMailFlowSensor.IncomingMailServerSslMode != SslMode.SSL)
                    {
                        // Example: POP3 without SSL gives WellKnownPorts.POP3 and IMAP without SSL
                        // gives IMAP4; any protocol other than POP3 is treated as IMAP.
                        vMailFlowSensor.RemotePort = ((vMailFlowSensor.IncomingMailServerProtocol == InboxProtocol.POP3) ? WellKnownPorts.POP3 : WellKnownPorts.IMAP4);
                    }
                    else
                    {
                        // Example: POP3 with SSL gives POP3_SSL and IMAP with SSL gives IMAP4_SSL.
                        vMailFlowSensor.RemotePort = ((vMailFlowSensor.IncomingMailServerProtocol == InboxProtocol.POP3) ? WellKnownPorts.POP3_SSL : WellKnownPorts.IMAP4_SSL);
                    }
                    this.numericUpDownInboxPort.Value = vMailFlowSensor.RemotePort;
                }
                if (pSender == this.incomingMailServerTimeoutNumericUpDown)
                {
                    vMailFlowSensor.IncomingMailServerTimeout = (int)this.incomingMailServerTimeoutNumericUpDown.Value;
                }
            }
        }

        /// <summary>
        /// The enum types must be set after InitializeComponent, which sets them to null, and
        /// before any sensor values are loaded into the combo boxes.
        /// </summary>
        public MailFlowSensorEditor()
        {
            this.InitializeComponent();
            this.enumComboBoxSMTPSslMode.EnumType = typeof(SslMode);
            this.enumComboBoxInboxEncryption.EnumType = typeof(SslMode);
            this.enumComboBoxProtocol.EnumType = typeof(InboxProtocol);
        }

        /// <summary>
        /// Disposes the component container, and with it the tool tip, only on an explicit dispose,
        /// then lets the base class release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the inbox panel and the SMTP panel, takes each control's layout and text from the
        /// resources, and attaches tool tips and value ranges. Every editable control sends its
        /// change event to OnUserChangeThroughUIControl. The final SetChildIndex calls place the
        /// SMTP panel at index 0 and the inbox panel at index 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(MailFlowSensorEditor));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = new System.Drawing.Drawing2D.GraphicsPath();
            this.extendedPanelInbox = new Cysaren.Forms.ExtendedPanel();
            this.incomingMailServerTimeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.incomingMailServerTimeoutLabel = new System.Windows.Forms.Label();
            this.serverComputerComboBoxInboxServer = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.enumComboBoxInboxEncryption = new Cysaren.Forms.EnumComboBox();
            this.textBoxInboxPassword = new System.Windows.Forms.TextBox();
            this.textBoxInboxUsername = new System.Windows.Forms.TextBox();
            this.numericUpDownInboxPort = new System.Windows.Forms.NumericUpDown();
            this.enumComboBoxProtocol = new Cysaren.Forms.EnumComboBox();
            this.labelInboxEncryption = new System.Windows.Forms.Label();
            this.labelInboxPassword = new System.Windows.Forms.Label();
            this.labelInboxUsername = new System.Windows.Forms.Label();
            this.labelInboxPort = new System.Windows.Forms.Label();
            this.labelInboxServer = new System.Windows.Forms.Label();
            this.labelInboxProtocol = new System.Windows.Forms.Label();
            this.textBoxInboxEmail = new System.Windows.Forms.TextBox();
            this.labelInboxEmailAddress = new System.Windows.Forms.Label();
            this.extendedPanelSMTPOptions = new Cysaren.Forms.ExtendedPanel();
            this.textBoxSMTPEmail = new System.Windows.Forms.TextBox();
            this.labelSMTPMailAddress = new System.Windows.Forms.Label();
            this.labelSslMode = new System.Windows.Forms.Label();
            this.enumComboBoxSMTPSslMode = new Cysaren.Forms.EnumComboBox();
            this.textBoxSMTPUsername = new System.Windows.Forms.TextBox();
            this.checkBoxSMTPUseAuthentication = new System.Windows.Forms.CheckBox();
            this.textBoxSMTPPassword = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelRemotePort = new System.Windows.Forms.Label();
            this.numericUpDownSMTPPort = new System.Windows.Forms.NumericUpDown();
            this.labelRemoteHost = new System.Windows.Forms.Label();
            this.comboBoxSMTPServer = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.extendedPanelInbox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.incomingMailServerTimeoutNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverComputerComboBoxInboxServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInboxPort)).BeginInit();
            this.extendedPanelSMTPOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSMTPPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSMTPServer)).BeginInit();
            base.SuspendLayout();
            this.extendedPanelInbox.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelInbox.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Round;
            this.extendedPanelInbox.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelInbox.CaptionColorTwo = System.Drawing.Color.FromArgb(200, 213, 247);
            this.extendedPanelInbox.CaptionFont = new System.Drawing.Font(Pop3Sensor.Ⴀ(null, 1, 1333388552), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.extendedPanelInbox.CaptionSize = 20;
            componentResourceManager.ApplyResources(this.extendedPanelInbox, Pop3Sensor.Ⴀ(null, 0, 1333387865));
            this.extendedPanelInbox.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelInbox.Controls.Add(this.incomingMailServerTimeoutNumericUpDown);
            this.extendedPanelInbox.Controls.Add(this.incomingMailServerTimeoutLabel);
            this.extendedPanelInbox.Controls.Add(this.serverComputerComboBoxInboxServer);
            this.extendedPanelInbox.Controls.Add(this.enumComboBoxInboxEncryption);
            this.extendedPanelInbox.Controls.Add(this.textBoxInboxPassword);
            this.extendedPanelInbox.Controls.Add(this.textBoxInboxUsername);
            this.extendedPanelInbox.Controls.Add(this.numericUpDownInboxPort);
            this.extendedPanelInbox.Controls.Add(this.enumComboBoxProtocol);
            this.extendedPanelInbox.Controls.Add(this.labelInboxEncryption);
            this.extendedPanelInbox.Controls.Add(this.labelInboxPassword);
            this.extendedPanelInbox.Controls.Add(this.labelInboxUsername);
            this.extendedPanelInbox.Controls.Add(this.labelInboxPort);
            this.extendedPanelInbox.Controls.Add(this.labelInboxServer);
            this.extendedPanelInbox.Controls.Add(this.labelInboxProtocol);
            this.extendedPanelInbox.cornerSquare = 14;
            this.extendedPanelInbox.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelInbox.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelInbox.graphicPath = graphicsPath;
            this.extendedPanelInbox.Name = Pop3Sensor.Ⴀ(null, 8, 1333387857);
            this.extendedPanelInbox.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelInbox.regionPath = graphicsPath2;
            componentResourceManager.ApplyResources(this.incomingMailServerTimeoutNumericUpDown, Pop3Sensor.Ⴀ(null, 1, 1333387955));
            this.incomingMailServerTimeoutNumericUpDown.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.incomingMailServerTimeoutNumericUpDown.Minimum = new decimal(new int[] { 15, 0, 0, 0 });
            this.incomingMailServerTimeoutNumericUpDown.Name = Pop3Sensor.Ⴀ(null, 7, 1333387957);
            this.toolTip.SetToolTip(this.incomingMailServerTimeoutNumericUpDown, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 4, 1333387935)));
            this.incomingMailServerTimeoutNumericUpDown.Value = new decimal(new int[] { 30, 0, 0, 0 });
            this.incomingMailServerTimeoutNumericUpDown.ValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this.incomingMailServerTimeoutLabel, Pop3Sensor.Ⴀ(null, 3, 1333388011));
            this.incomingMailServerTimeoutLabel.Name = Pop3Sensor.Ⴀ(null, 6, 1333388014);
            componentResourceManager.ApplyResources(this.serverComputerComboBoxInboxServer, Pop3Sensor.Ⴀ(null, 3, 1333387978));
            this.serverComputerComboBoxInboxServer.FormattingEnabled = true;
            this.serverComputerComboBoxInboxServer.LowerCase = true;
            this.serverComputerComboBoxInboxServer.Name = Pop3Sensor.Ⴀ(null, 5, 1333387980);
            this.serverComputerComboBoxInboxServer.Sorted = true;
            this.toolTip.SetToolTip(this.serverComputerComboBoxInboxServer, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 2, 1333388079)));
            this.serverComputerComboBoxInboxServer.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.enumComboBoxInboxEncryption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enumComboBoxInboxEncryption.EnumType = null;
            this.enumComboBoxInboxEncryption.FormattingEnabled = true;
            componentResourceManager.ApplyResources(this.enumComboBoxInboxEncryption, Pop3Sensor.Ⴀ(null, 2, 1333388155));
            this.enumComboBoxInboxEncryption.Name = Pop3Sensor.Ⴀ(null, 8, 1333388145);
            this.enumComboBoxInboxEncryption.RemoteResource = null;
            this.enumComboBoxInboxEncryption.SelectedEnumAsText = null;
            this.toolTip.SetToolTip(this.enumComboBoxInboxEncryption, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 3, 1333388120)));
            this.enumComboBoxInboxEncryption.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this.textBoxInboxPassword, Pop3Sensor.Ⴀ(null, 3, 1333388222));
            this.textBoxInboxPassword.Name = Pop3Sensor.Ⴀ(null, 5, 1333388216);
            this.toolTip.SetToolTip(this.textBoxInboxPassword, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 6, 1333388178)));
            this.textBoxInboxPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this.textBoxInboxUsername, Pop3Sensor.Ⴀ(null, 6, 1333388273));
            this.textBoxInboxUsername.Name = Pop3Sensor.Ⴀ(null, 1, 1333388278);
            this.toolTip.SetToolTip(this.textBoxInboxUsername, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 8, 1333388262)));
            this.textBoxInboxUsername.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this.numericUpDownInboxPort, Pop3Sensor.Ⴀ(null, 8, 1333388225));
            this.numericUpDownInboxPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDownInboxPort.Name = Pop3Sensor.Ⴀ(null, 0, 1333388233);
            this.toolTip.SetToolTip(this.numericUpDownInboxPort, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 0, 1333387302)));
            this.numericUpDownInboxPort.ValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.enumComboBoxProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enumComboBoxProtocol.EnumType = null;
            this.enumComboBoxProtocol.FormattingEnabled = true;
            componentResourceManager.ApplyResources(this.enumComboBoxProtocol, Pop3Sensor.Ⴀ(null, 7, 1333387264));
            this.enumComboBoxProtocol.Name = Pop3Sensor.Ⴀ(null, 4, 1333387267);
            this.enumComboBoxProtocol.RemoteResource = null;
            this.enumComboBoxProtocol.SelectedEnumAsText = null;
            this.toolTip.SetToolTip(this.enumComboBoxProtocol, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 8, 1333387382)));
            this.enumComboBoxProtocol.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this.labelInboxEncryption, Pop3Sensor.Ⴀ(null, 1, 1333387352));
            this.labelInboxEncryption.Name = Pop3Sensor.Ⴀ(null, 6, 1333387359);
            componentResourceManager.ApplyResources(this.labelInboxPassword, Pop3Sensor.Ⴀ(null, 3, 1333387443));
            this.labelInboxPassword.Name = Pop3Sensor.Ⴀ(null, 0, 1333387440);
            componentResourceManager.ApplyResources(this.labelInboxUsername, Pop3Sensor.Ⴀ(null, 4, 1333387425));
            this.labelInboxUsername.Name = Pop3Sensor.Ⴀ(null, 8, 1333387437);
            componentResourceManager.ApplyResources(this.labelInboxPort, Pop3Sensor.Ⴀ(null, 6, 1333387416));
            this.labelInboxPort.Name = Pop3Sensor.Ⴀ(null, 6, 1333387416);
            componentResourceManager.ApplyResources(this.labelInboxServer, Pop3Sensor.Ⴀ(null, 1, 1333387406));
            this.labelInboxServer.Name = Pop3Sensor.Ⴀ(null, 0, 1333387407);
            componentResourceManager.ApplyResources(this.labelInboxProtocol, Pop3Sensor.Ⴀ(null, 6, 1333387492));
            this.labelInboxProtocol.Name = Pop3Sensor.Ⴀ(null, 0, 1333387490);
            componentResourceManager.ApplyResources(this.textBoxInboxEmail, Pop3Sensor.Ⴀ(null, 5, 1333387474));
            this.textBoxInboxEmail.Name = Pop3Sensor.Ⴀ(null, 2, 1333387477);
            this.toolTip.SetToolTip(this.textBoxInboxEmail, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 8, 1333387459)));
            this.textBoxInboxEmail.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this.labelInboxEmailAddress, Pop3Sensor.Ⴀ(null, 8, 1333387567));
            this.labelInboxEmailAddress.Name = Pop3Sensor.Ⴀ(null, 7, 1333387552);
            this.extendedPanelSMTPOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelSMTPOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Round;
            this.extendedPanelSMTPOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelSMTPOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(200, 213, 247);
            this.extendedPanelSMTPOptions.CaptionFont = new System.Drawing.Font(Pop3Sensor.Ⴀ(null, 5, 1333388556), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.extendedPanelSMTPOptions.CaptionSize = 20;
            componentResourceManager.ApplyResources(this.extendedPanelSMTPOptions, Pop3Sensor.Ⴀ(null, 7, 1333387547));
            this.extendedPanelSMTPOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelSMTPOptions.Controls.Add(this.textBoxSMTPEmail);
            this.extendedPanelSMTPOptions.Controls.Add(this.labelSMTPMailAddress);
            this.extendedPanelSMTPOptions.Controls.Add(this.labelSslMode);
            this.extendedPanelSMTPOptions.Controls.Add(this.enumComboBoxSMTPSslMode);
            this.extendedPanelSMTPOptions.Controls.Add(this.textBoxInboxEmail);
            this.extendedPanelSMTPOptions.Controls.Add(this.textBoxSMTPUsername);
            this.extendedPanelSMTPOptions.Controls.Add(this.checkBoxSMTPUseAuthentication);
            this.extendedPanelSMTPOptions.Controls.Add(this.textBoxSMTPPassword);
            this.extendedPanelSMTPOptions.Controls.Add(this.labelUsername);
            this.extendedPanelSMTPOptions.Controls.Add(this.labelPassword);
            this.extendedPanelSMTPOptions.Controls.Add(this.labelRemotePort);
            this.extendedPanelSMTPOptions.Controls.Add(this.labelInboxEmailAddress);
            this.extendedPanelSMTPOptions.Controls.Add(this.numericUpDownSMTPPort);
            this.extendedPanelSMTPOptions.Controls.Add(this.labelRemoteHost);
            this.extendedPanelSMTPOptions.Controls.Add(this.comboBoxSMTPServer);
            this.extendedPanelSMTPOptions.cornerSquare = 14;
            this.extendedPanelSMTPOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelSMTPOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath3.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelSMTPOptions.graphicPath = graphicsPath3;
            this.extendedPanelSMTPOptions.Name = Pop3Sensor.Ⴀ(null, 3, 1333387551);
            this.extendedPanelSMTPOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath4.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelSMTPOptions.regionPath = graphicsPath4;
            componentResourceManager.ApplyResources(this.textBoxSMTPEmail, Pop3Sensor.Ⴀ(null, 5, 1333387646));
            this.textBoxSMTPEmail.Name = Pop3Sensor.Ⴀ(null, 6, 1333387645);
            this.toolTip.SetToolTip(this.textBoxSMTPEmail, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 8, 1333387622)));
            this.textBoxSMTPEmail.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this.labelSMTPMailAddress, Pop3Sensor.Ⴀ(null, 2, 1333387591));
            this.labelSMTPMailAddress.Name = Pop3Sensor.Ⴀ(null, 2, 1333387591);
            componentResourceManager.ApplyResources(this.labelSslMode, Pop3Sensor.Ⴀ(null, 8, 1333388521));
            this.labelSslMode.Name = Pop3Sensor.Ⴀ(null, 4, 1333388517);
            this.enumComboBoxSMTPSslMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enumComboBoxSMTPSslMode.EnumType = null;
            this.enumComboBoxSMTPSslMode.FormattingEnabled = true;
            componentResourceManager.ApplyResources(this.enumComboBoxSMTPSslMode, Pop3Sensor.Ⴀ(null, 5, 1333387705));
            this.enumComboBoxSMTPSslMode.Name = Pop3Sensor.Ⴀ(null, 0, 1333387708);
            this.enumComboBoxSMTPSslMode.RemoteResource = null;
            this.enumComboBoxSMTPSslMode.SelectedEnumAsText = null;
            this.toolTip.SetToolTip(this.enumComboBoxSMTPSslMode, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 0, 1333387674)));
            this.enumComboBoxSMTPSslMode.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this.textBoxSMTPUsername, Pop3Sensor.Ⴀ(null, 0, 1333387768));
            this.textBoxSMTPUsername.Name = Pop3Sensor.Ⴀ(null, 0, 1333387768);
            this.toolTip.SetToolTip(this.textBoxSMTPUsername, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 6, 1333387732)));
            this.textBoxSMTPUsername.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this.checkBoxSMTPUseAuthentication, Pop3Sensor.Ⴀ(null, 7, 1333387723));
            this.checkBoxSMTPUseAuthentication.Name = Pop3Sensor.Ⴀ(null, 3, 1333387727);
            this.toolTip.SetToolTip(this.checkBoxSMTPUseAuthentication, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 5, 1333390889)));
            this.checkBoxSMTPUseAuthentication.UseVisualStyleBackColor = true;
            this.checkBoxSMTPUseAuthentication.CheckedChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this.textBoxSMTPPassword, Pop3Sensor.Ⴀ(null, 2, 1333390966));
            this.textBoxSMTPPassword.Name = Pop3Sensor.Ⴀ(null, 2, 1333390966);
            this.toolTip.SetToolTip(this.textBoxSMTPPassword, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 1, 1333390959)));
            this.textBoxSMTPPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this.labelUsername, Pop3Sensor.Ⴀ(null, 2, 1333388571));
            this.labelUsername.Name = Pop3Sensor.Ⴀ(null, 5, 1333388572);
            componentResourceManager.ApplyResources(this.labelPassword, Pop3Sensor.Ⴀ(null, 1, 1333388584));
            this.labelPassword.Name = Pop3Sensor.Ⴀ(null, 2, 1333388587);
            componentResourceManager.ApplyResources(this.labelRemotePort, Pop3Sensor.Ⴀ(null, 2, 1333388487));
            this.labelRemotePort.Name = Pop3Sensor.Ⴀ(null, 7, 1333388482);
            componentResourceManager.ApplyResources(this.numericUpDownSMTPPort, Pop3Sensor.Ⴀ(null, 6, 1333390926));
            this.numericUpDownSMTPPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDownSMTPPort.Name = Pop3Sensor.Ⴀ(null, 1, 1333390921);
            this.toolTip.SetToolTip(this.numericUpDownSMTPPort, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 8, 1333391016)));
            this.numericUpDownSMTPPort.ValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this.labelRemoteHost, Pop3Sensor.Ⴀ(null, 0, 1333388603));
            this.labelRemoteHost.Name = Pop3Sensor.Ⴀ(null, 8, 1333388595);
            componentResourceManager.ApplyResources(this.comboBoxSMTPServer, Pop3Sensor.Ⴀ(null, 2, 1333390978));
            this.comboBoxSMTPServer.FormattingEnabled = true;
            this.comboBoxSMTPServer.LowerCase = true;
            this.comboBoxSMTPServer.Name = Pop3Sensor.Ⴀ(null, 3, 1333390979);
            this.comboBoxSMTPServer.Sorted = true;
            this.toolTip.SetToolTip(this.comboBoxSMTPServer, componentResourceManager.GetString(Pop3Sensor.Ⴀ(null, 8, 1333391101)));
            this.comboBoxSMTPServer.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            componentResourceManager.ApplyResources(this, Pop3Sensor.Ⴀ(null, 0, 1333388639));
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.extendedPanelSMTPOptions);
            base.Controls.Add(this.extendedPanelInbox);
            base.Name = Pop3Sensor.Ⴀ(null, 3, 1333391061);
            base.Controls.SetChildIndex(this.extendedPanelInbox, 0);
            base.Controls.SetChildIndex(this.extendedPanelSMTPOptions, 0);
            this.extendedPanelInbox.ResumeLayout(false);
            this.extendedPanelInbox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.incomingMailServerTimeoutNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverComputerComboBoxInboxServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInboxPort)).EndInit();
            this.extendedPanelSMTPOptions.ResumeLayout(false);
            this.extendedPanelSMTPOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSMTPPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSMTPServer)).EndInit();
            base.ResumeLayout(false);
        }
    }
}
