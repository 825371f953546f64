/*
 * Edits the SMTP account settings of an ActionNotificationEmail (server, port, user name, password
 * and SSL mode) as one step of an assistance wizard. Setting EditObject copies the object's five
 * values into the controls, and ApplySettings writes the same five back, so both must be changed
 * together. Picking an SSL mode moves the port between 25 and 465 when it still holds the other
 * mode's usual port. The test button opens a live SMTP session with the entered values and reports
 * the server greeting and its SASL methods, or the error, in a message box.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Net;
using System.Globalization;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

using LumiSoft.Net.Dns.Client;
using LumiSoft.Net.MIME;
using LumiSoft.Net.SMTP;
using LumiSoft.Net.SMTP.Client;
using LumiSoft.Net.SMTP.Sender;
using LumiSoft.Net.TCP;
using LumiSoft.Net;

using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Utils;
using Cysaren.Utils;
using CysarenLib = Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Properties;

using Cysaren.Forms;

namespace Cysaren.DataModel.actioncontrols
{
    public class AssistanceStepEmail1Account : Cysaren.Utils.Forms.AssistanceStep
    {
        public override string Title
        {
            get { return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepEmailAccountTitle ; }
        }

        public override string SubTitle
        {
            get { return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepEmailAccountSubTitle; }
        }

        /// <summary>
        /// Only the server text is required to continue. Port, credentials and SSL mode may stay as
        /// they are, and an empty or null server text blocks the step.
        /// </summary>
        public override bool ValidToGoOn
        {
            get
            {
                if (String.IsNullOrEmpty(this.textBoxSmtpServer.Text))
                    return false;
                return true;
            }
        }

        public override object EditObject
        {
            get
            {
                return base.EditObject;
            }
            set
            {
                // The base is given the value first, so it holds any object. For anything other
                // than an ActionNotificationEmail the controls are left unchanged.
                base.EditObject= value;
                ActionNotificationEmail a = value as ActionNotificationEmail;
                if(a == null)
                    return;

                this.textBoxSmtpServer.Text = a.SMTPServer;
                // NumericUpDown throws ArgumentOutOfRangeException for a value outside its
                // designer range of 22 to 65535, so a stored port of 0 makes this setter fail.
                this.numericUpDownSmtpPort.Value = a.SMTPPort;
                this.textBoxSmtpUsername.Text = a.SMTPUsername;
                this.textBoxSmtpPassword.Text = a.Password;
                this.enumComboBoxSslMode.SelectedEnum = a.SslMode;
            }
        }

        public AssistanceStepEmail1Account()
        {
            this.InitializeComponent();
            // InitializeComponent leaves EnumType null, so the combo box gets its SslMode values
            // only here. The next line also replaces the designer's local remoteResource with the
            // shared instance.
            this.enumComboBoxSslMode.EnumType = typeof(LumiSoft.Net.SslMode);
            this.enumComboBoxSslMode.RemoteResource = Cysaren.DataModel.Utils.RemoteResourceHelper.RemoteResourceInstance;
        }

        public override void ApplySettings(object pEditObject)
        {
            // Same order as the EditObject setter: the base is updated before the type check, and
            // any other type is ignored.
            base.ApplySettings(pEditObject);

            ActionNotificationEmail a = pEditObject as ActionNotificationEmail;
            if(a == null)
                return;

            a.SMTPServer = this.textBoxSmtpServer.Text;
            // The decimal-to-int cast cannot overflow because the control's range ends at 65535.
            a.SMTPPort = (int)this.numericUpDownSmtpPort.Value;
            a.SMTPUsername = this.textBoxSmtpUsername.Text;
            a.Password = this.textBoxSmtpPassword.Text;
            a.SslMode = (LumiSoft.Net.SslMode)this.enumComboBoxSslMode.SelectedEnum;
        }

        /// <summary>
        /// Only the two usual ports are swapped. For example, choosing SSL while the port is 25
        /// sets 465, and choosing TLS or None while it is 465 sets 25. A custom port such as 587 is
        /// kept in every case.
        /// </summary>
        private void OnEnumComboBoxSslModeSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            switch ((LumiSoft.Net.SslMode)this.enumComboBoxSslMode.SelectedEnum)
            {
                case LumiSoft.Net.SslMode.SSL :
                    if(this.numericUpDownSmtpPort.Value == 25)
                        this.numericUpDownSmtpPort.Value = 465;
                    break;
                case LumiSoft.Net.SslMode.TLS:
                    if(this.numericUpDownSmtpPort.Value == 465)
                        this.numericUpDownSmtpPort.Value = 25;
                    break;
                case LumiSoft.Net.SslMode.None:
                    if(this.numericUpDownSmtpPort.Value == 465)
                        this.numericUpDownSmtpPort.Value = 25;
                    break;
                default:
                    break;
            }
        }

        //---------------------------------------------- Test Smtp Settings

        protected virtual bool ValidateRemoteCertificate(object pSender,
            X509Certificate pCertificate,
            X509Chain pChain,
            SslPolicyErrors pPolicyErrors)
        {
            // A certificate is accepted only when the platform reports no policy error. The method
            // is virtual, so a subclass can relax the check.
            return pPolicyErrors == SslPolicyErrors.None;
        }

        private void OnButtonTestSettingsClick(object pSender, EventArgs pArgs)
        {
            using(CursorSwitch cs = new CursorSwitch())
            {
                string sGreetingText = null;
                string sSaslAuthMethods = null;
                string sTitle = Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceTestSettingsResultCaption;
                try
                {
                    using (SMTP_Client oSmtp = new SMTP_Client())
                    {
                        // Every certificate the server presents during this test goes through
                        // ValidateRemoteCertificate.
                        oSmtp.ValidateCertificateCallback = new RemoteCertificateValidationCallback(this.ValidateRemoteCertificate);
                        LumiSoft.Net.SslMode sslmode = ((LumiSoft.Net.SslMode)this.enumComboBoxSslMode.SelectedEnum);
                        // Only SslMode.SSL negotiates TLS right at connect. TLS mode connects in
                        // plain text and upgrades with STARTTLS below.
                        oSmtp.Connect(this.textBoxSmtpServer.Text, (int)this.numericUpDownSmtpPort.Value, sslmode == SslMode.SSL);
                        oSmtp.EhloHelo(Dns.GetHostName());
                        try
                        {
                            if (sslmode == SslMode.TLS)
                            {
                                oSmtp.StartTLS();
                                // SMTP requires EHLO to be sent again after STARTTLS, and the
                                // capability list, including the offered auth methods, can differ
                                // once the channel is encrypted.
                                oSmtp.EhloHelo(Dns.GetHostName());
                            }
                            // Authentication is tried only when a user name is given; an empty
                            // password is still sent as entered.
                            if (!string.IsNullOrEmpty(this.textBoxSmtpUsername.Text))
                            {
                                oSmtp.Auth(oSmtp.AuthGetStrongestMethod(this.textBoxSmtpUsername.Text, this.textBoxSmtpPassword.Text));
                            }
                            // The greeting and auth methods are read only after every earlier step
                            // succeeded. Any exception skips them and goes to the outer catch.
                            sGreetingText = oSmtp.GreetingText;
                            sSaslAuthMethods = Cysaren.DataModel.Utils.Extensions.Shrink(oSmtp.SaslAuthMethods, "");
                        }
                        finally
                        {
                            // The session is closed even when STARTTLS or Auth throws, before the
                            // using block disposes the client.
                            oSmtp.Disconnect();
                        }
                    }
                    // Without an exception the greeting is null only if the client reported none,
                    // which leads to the unknown-problem message.
                    if (sGreetingText != null)
                    {
                        MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Resources.AssistanceTestSettingsResultOk, sGreetingText, sSaslAuthMethods), sTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(Resources.AssistanceTestSettingsResultUnknownProblem, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text is shown under the localized lead-in, so a refused
                    // connection or failed login appears to the user as is.
                    MessageBox.Show(Resources.AssistanceTestSettingsResultProblemTryingToConnect + Environment.NewLine + ex.Message, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        private void OnRemoteResolveAssembly(object pSender,
            CysarenLib.RemoteResource.RemoteAssemblyEventArgs pArgs)
        {
            // The remote resource looks up its strings in the assembly that holds this class.
            pArgs.RemoteAssembly = typeof(AssistanceStepEmail1Account).Assembly;
        }

        private void OnTextBoxesTextChanged(object pSender, EventArgs pArgs)
        {
            // An empty property name in PropertyChangedEventArgs means that all properties may
            // have changed, including ValidToGoOn.
            this.OnPropertyChanged(new PropertyChangedEventArgs(String.Empty));
        }

        private void OnAdMailAddressesComboBoxRecipientsSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(String.Empty));
        }

        private void OnAdMailAddressesComboBoxRecipientsCCSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(String.Empty));
        }

        private void OnAdMailAddressesComboBoxRecipientsTextChanged(object pSender, EventArgs pArgs)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(String.Empty));
        }

        private void tableLayoutPanelAccountInformation_Paint(object sender, PaintEventArgs e)
        {

        }

        #region Vom Designer generiert:

        private IContainer components;
        private Label labelTestSettings;
        private TextBox textBoxSmtpUsername;
        private Label labelUsername;
        private TextBox textBoxSmtpPassword;
        private Label labelPassword;
        private Label labelServer;
        private Button buttonTestSettings;
        private Label labelTestHint;
        /// <summary>
        /// Designer range is 22 to 65535, with 25 as the starting port.
        /// </summary>
        private NumericUpDown numericUpDownSmtpPort;
        private Label labelSslMode;
        private EnumComboBox enumComboBoxSslMode;
        private ToolTip toolTip1;
        /// <summary>
        /// Despite its name this is a ServerComputerComboBox with LowerCase set. Its Text is the
        /// server name used by ValidToGoOn, ApplySettings and the test.
        /// </summary>
        private Cysaren.DataModel.UserControls.ServerComputerComboBox textBoxSmtpServer;

        private Cysaren.Utils.RemoteResource remoteResource;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelServerInformation;
        private System.Windows.Forms.GroupBox groupBoxAccountInformation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelAccountInformation;
        private System.Windows.Forms.GroupBox groupBoxServerInformation;
        private Label portLabel;

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void Dispose(bool disposing)
        {
            // Only the components container is freed here; it owns the tooltip. The child controls
            // are released by base.Dispose.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cysaren.DataModel.actioncontrols.AssistanceStepEmail1Account));
            this.labelTestSettings = new System.Windows.Forms.Label();
            this.textBoxSmtpUsername = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.textBoxSmtpPassword = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelServer = new System.Windows.Forms.Label();
            this.buttonTestSettings = new System.Windows.Forms.Button();
            this.labelTestHint = new System.Windows.Forms.Label();
            this.numericUpDownSmtpPort = new System.Windows.Forms.NumericUpDown();
            this.labelSslMode = new System.Windows.Forms.Label();
            this.enumComboBoxSslMode = new Cysaren.Forms.EnumComboBox();
            this.remoteResource = new Cysaren.Utils.RemoteResource();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxSmtpServer = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.groupBoxAccountInformation = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelAccountInformation = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelServerInformation = new System.Windows.Forms.TableLayoutPanel();
            this.portLabel = new System.Windows.Forms.Label();
            this.groupBoxServerInformation = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSmtpPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSmtpServer)).BeginInit();
            this.groupBoxAccountInformation.SuspendLayout();
            this.tableLayoutPanelAccountInformation.SuspendLayout();
            this.tableLayoutPanelServerInformation.SuspendLayout();
            this.groupBoxServerInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTestSettings
            // 
            resources.ApplyResources(this.labelTestSettings, "labelTestSettings");
            this.labelTestSettings.Name = "labelTestSettings";
            // 
            // textBoxSmtpUsername
            // 
            resources.ApplyResources(this.textBoxSmtpUsername, "textBoxSmtpUsername");
            this.tableLayoutPanelAccountInformation.SetColumnSpan(this.textBoxSmtpUsername, 2);
            this.textBoxSmtpUsername.Name = "textBoxSmtpUsername";
            // 
            // labelUsername
            // 
            this.tableLayoutPanelAccountInformation.SetColumnSpan(this.labelUsername, 2);
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            // 
            // textBoxSmtpPassword
            // 
            resources.ApplyResources(this.textBoxSmtpPassword, "textBoxSmtpPassword");
            this.tableLayoutPanelAccountInformation.SetColumnSpan(this.textBoxSmtpPassword, 2);
            this.textBoxSmtpPassword.Name = "textBoxSmtpPassword";
            // 
            // labelPassword
            // 
            this.tableLayoutPanelAccountInformation.SetColumnSpan(this.labelPassword, 2);
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // labelServer
            // 
            resources.ApplyResources(this.labelServer, "labelServer");
            this.labelServer.Name = "labelServer";
            // 
            // buttonTestSettings
            // 
            resources.ApplyResources(this.buttonTestSettings, "buttonTestSettings");
            this.buttonTestSettings.Name = "buttonTestSettings";
            this.buttonTestSettings.UseVisualStyleBackColor = true;
            this.buttonTestSettings.Click += new System.EventHandler(this.OnButtonTestSettingsClick);
            // 
            // labelTestHint
            // 
            resources.ApplyResources(this.labelTestHint, "labelTestHint");
            this.labelTestHint.Name = "labelTestHint";
            // 
            // numericUpDownSmtpPort
            // 
            resources.ApplyResources(this.numericUpDownSmtpPort, "numericUpDownSmtpPort");
            this.numericUpDownSmtpPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownSmtpPort.Minimum = new decimal(new int[] {
            22,
            0,
            0,
            0});
            this.numericUpDownSmtpPort.Name = "numericUpDownSmtpPort";
            this.numericUpDownSmtpPort.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.toolTip1.SetToolTip(this.numericUpDownSmtpPort, resources.GetString("numericUpDownSmtpPort.ToolTip"));
            // 
            // labelSslMode
            // 
            resources.ApplyResources(this.labelSslMode, "labelSslMode");
            this.tableLayoutPanelServerInformation.SetColumnSpan(this.labelSslMode, 3);
            this.labelSslMode.Name = "labelSslMode";
            // 
            // enumComboBoxSslMode
            // 
            this.enumComboBoxSslMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enumComboBoxSslMode.DropDownWidthAutoAdjust = false;
            this.enumComboBoxSslMode.EnumType = null;
            this.enumComboBoxSslMode.FormattingEnabled = true;
            resources.ApplyResources(this.enumComboBoxSslMode, "enumComboBoxSslMode");
            this.enumComboBoxSslMode.Name = "enumComboBoxSslMode";
            this.enumComboBoxSslMode.RemoteResource = this.remoteResource;
            this.enumComboBoxSslMode.SelectedEnumAsText = null;
            this.toolTip1.SetToolTip(this.enumComboBoxSslMode, resources.GetString("enumComboBoxSslMode.ToolTip"));
            this.enumComboBoxSslMode.SelectedIndexChanged += new System.EventHandler(this.OnEnumComboBoxSslModeSelectedIndexChanged);
            // 
            // remoteResource
            // 
            this.remoteResource.StringResourceBasename = "Cysaren.ServerSentinel.Utils.Properties.Resources";
            this.remoteResource.RemoteAssembly += new System.EventHandler<Cysaren.Utils.RemoteResource.RemoteAssemblyEventArgs>(this.OnRemoteResolveAssembly);
            // 
            // textBoxSmtpServer
            // 
            resources.ApplyResources(this.textBoxSmtpServer, "textBoxSmtpServer");
            this.tableLayoutPanelServerInformation.SetColumnSpan(this.textBoxSmtpServer, 2);
            this.textBoxSmtpServer.DropDownWidthAutoAdjust = false;
            this.textBoxSmtpServer.FormattingEnabled = true;
            this.textBoxSmtpServer.LowerCase = true;
            this.textBoxSmtpServer.Name = "textBoxSmtpServer";
            this.textBoxSmtpServer.Sorted = true;
            this.toolTip1.SetToolTip(this.textBoxSmtpServer, resources.GetString("textBoxSmtpServer.ToolTip"));
            this.textBoxSmtpServer.TextChanged += new System.EventHandler(this.OnTextBoxesTextChanged);
            // 
            // groupBoxAccountInformation
            // 
            this.groupBoxAccountInformation.Controls.Add(this.tableLayoutPanelAccountInformation);
            resources.ApplyResources(this.groupBoxAccountInformation, "groupBoxAccountInformation");
            this.groupBoxAccountInformation.Name = "groupBoxAccountInformation";
            this.groupBoxAccountInformation.TabStop = false;
            // 
            // tableLayoutPanelAccountInformation
            // 
            resources.ApplyResources(this.tableLayoutPanelAccountInformation, "tableLayoutPanelAccountInformation");
            this.tableLayoutPanelAccountInformation.Controls.Add(this.labelPassword, 0, 3);
            this.tableLayoutPanelAccountInformation.Controls.Add(this.labelUsername, 0, 0);
            this.tableLayoutPanelAccountInformation.Controls.Add(this.textBoxSmtpPassword, 0, 4);
            this.tableLayoutPanelAccountInformation.Controls.Add(this.textBoxSmtpUsername, 0, 1);
            this.tableLayoutPanelAccountInformation.Name = "tableLayoutPanelAccountInformation";
            this.tableLayoutPanelAccountInformation.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanelAccountInformation_Paint);
            // 
            // tableLayoutPanelServerInformation
            // 
            resources.ApplyResources(this.tableLayoutPanelServerInformation, "tableLayoutPanelServerInformation");
            this.tableLayoutPanelServerInformation.Controls.Add(this.labelSslMode, 0, 3);
            this.tableLayoutPanelServerInformation.Controls.Add(this.labelServer, 0, 0);
            this.tableLayoutPanelServerInformation.Controls.Add(this.enumComboBoxSslMode, 0, 4);
            this.tableLayoutPanelServerInformation.Controls.Add(this.textBoxSmtpServer, 0, 1);
            this.tableLayoutPanelServerInformation.Controls.Add(this.numericUpDownSmtpPort, 2, 1);
            this.tableLayoutPanelServerInformation.Controls.Add(this.portLabel, 2, 0);
            this.tableLayoutPanelServerInformation.Name = "tableLayoutPanelServerInformation";
            // 
            // portLabel
            // 
            resources.ApplyResources(this.portLabel, "portLabel");
            this.portLabel.Name = "portLabel";
            // 
            // groupBoxServerInformation
            // 
            this.groupBoxServerInformation.Controls.Add(this.tableLayoutPanelServerInformation);
            resources.ApplyResources(this.groupBoxServerInformation, "groupBoxServerInformation");
            this.groupBoxServerInformation.Name = "groupBoxServerInformation";
            this.groupBoxServerInformation.TabStop = false;
            // 
            // AssistanceStepEmail1Account
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxServerInformation);
            this.Controls.Add(this.groupBoxAccountInformation);
            this.Controls.Add(this.labelTestHint);
            this.Controls.Add(this.buttonTestSettings);
            this.Controls.Add(this.labelTestSettings);
            this.Name = "AssistanceStepEmail1Account";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSmtpPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSmtpServer)).EndInit();
            this.groupBoxAccountInformation.ResumeLayout(false);
            this.tableLayoutPanelAccountInformation.ResumeLayout(false);
            this.tableLayoutPanelAccountInformation.PerformLayout();
            this.tableLayoutPanelServerInformation.ResumeLayout(false);
            this.tableLayoutPanelServerInformation.PerformLayout();
            this.groupBoxServerInformation.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
