/*
 * Edits the mail alert settings held in Settings.Template. LoadSettings copies the stored values
 * into the controls, and SaveSettings copies them back and saves. The typed properties read and
 * write the same controls, so they always reflect what is on screen. When no recipient is stored,
 * LoadSettings suggests the first directory mail address of the current Windows account.
 * SendTestMail checks the sender and recipients, then sends one message using the on-screen
 * server, port, login and encryption mode, and shows the outcome in a message box.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;

using Cysaren.ActiveDirectory;
using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.Utils;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.actioncontrols;

namespace Cysaren.ServerSentinel.Core.Configuration
{
    public partial class MailSettingsControl : UserControl
    {

        #region Members

        /// <summary>
        /// Set while SendTestMail is sending, so a second call made meanwhile returns InProgress
        /// instead of sending again. The finally block of SendTestMail resets it.
        /// </summary>
        private bool m_TestActive;

        private ImageList m_ImageList;

        static readonly log4net.ILog cLogger = log4net.LogManager.GetLogger(typeof(MailSettingsControl));

        #endregion


        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ImageList ImageList {
            get {
                // Built on first use and then kept. It holds three 24x24 images resized from the
                // 32-pixel resources, under the keys SmtpConfigOpen, SmtpConfigOk and
                // SmtpConfigFailed. Assigning null makes the next get build a new list.
                if (m_ImageList == null) {
                    m_ImageList = new ImageList { ImageSize = new System.Drawing.Size(24, 24) };
                    m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
                    m_ImageList.Images.Add("SmtpConfigOpen", Cysaren.ExtensionMethods.GUIExtensions.ResizeImage(Properties.Resources.mail_32, 24));
                    m_ImageList.Images.Add("SmtpConfigOk", Cysaren.ExtensionMethods.GUIExtensions.ResizeImage(Properties.Resources.mail_ok_32, 24));
                    m_ImageList.Images.Add("SmtpConfigFailed", Cysaren.ExtensionMethods.GUIExtensions.ResizeImage(Properties.Resources.mail_cancel_32, 24));
                }
                return m_ImageList;
            }
            set {
                m_ImageList = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string[] Recipient {
            get {
                string recipients = RecipientsComboBox.Text;
                if (String.IsNullOrEmpty(recipients)) {
                    return new string[] { };
                }
                return recipients.Split(ActionNotificationEmail.cSplitChars, StringSplitOptions.RemoveEmptyEntries);
            }
            set {
                // Cleared first so that a null or empty array leaves the box empty instead of
                // keeping the old text.
                RecipientsComboBox.Text = string.Empty;
                if (value == null)
                {
                    return;
                }
                
                foreach (string recipient in value)
                {
                    RecipientsComboBox.Text += recipient + ActionNotificationEmail.cSplitChars[0];
                }
            }
        }

        public string Sender
        {
            get
            {
                return senderTextBox.Text;
            }
            set
            {
                senderTextBox.Text = value;
            }
        }

        public string Server
        {
            get
            {
                return serverTextBox.Text;
            }
            set
            {
                serverTextBox.Text = value;
            }
        }

        /// <summary>
        /// NumericUpDown throws ArgumentOutOfRangeException for values outside its Minimum and
        /// Maximum (22 to 65535, set in InitializeComponent). The setter and LoadSettings therefore
        /// throw for a stored port outside that range.
        /// </summary>
        public decimal Port
        {
            get
            {
                return portNumericUpDown.Value;
            }
            set
            {
                portNumericUpDown.Value = value;
            }
        }

        /// <summary>
        /// True only when the encryption box holds SslMode.SSL. Assigning false leaves the
        /// selection unchanged, so only assigning true to UseSSL or UseTLS changes the mode.
        /// </summary>
        public bool UseSSL
        {
            get
            {
                return (LumiSoft.Net.SslMode)authenticationEnumComboBox.SelectedEnum == LumiSoft.Net.SslMode.SSL;
            }
            set
            {
                if (value)
                {
                    authenticationEnumComboBox.SelectedEnum = LumiSoft.Net.SslMode.SSL;
                }
            }
        }

        public bool UseTLS
        {
            get
            {
                return (LumiSoft.Net.SslMode)authenticationEnumComboBox.SelectedEnum == LumiSoft.Net.SslMode.TLS;
            }
            set
            {
                if (value)
                {
                    authenticationEnumComboBox.SelectedEnum = LumiSoft.Net.SslMode.TLS;
                }
            }
        }

        public string Username
        {
            get
            {
                return usernameTextBox.Text;
            }
            set
            {
                usernameTextBox.Text = value;
            }
        }

        public string Password
        {
            get
            {
                return passwordTextBox.Text;
            }
            set
            {
                passwordTextBox.Text = value;
            }
        }

        #endregion


        #region Constructor

        public MailSettingsControl()
            : base()
        {
            InitializeComponent();
            // Assigned after InitializeComponent, because that method sets RemoteResource to null.
            this.authenticationEnumComboBox.RemoteResource = RemoteResourceHelper.RemoteResourceInstance;
        }

        #endregion


        #region Public methods

        public void LoadSettings()
        {
            // Runs only when no recipient is stored. The current account name is cut after its
            // first backslash, if it has one, and then looked up in the directory. For
            // example, the name ab\cd is looked up as cd.
            if (string.IsNullOrEmpty(Settings.Template.EmailRecipients)) {
                string user = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                int indexOfBackslash = user.IndexOf("\\", StringComparison.OrdinalIgnoreCase);
                if (indexOfBackslash > -1) {
                    user = user.Substring(indexOfBackslash + 1, user.Length - indexOfBackslash - 1);
                }

                try {
                    // Any SystemException from the lookup is ignored and leaves the recipient
                    // empty. The suggested address goes into Settings.Template but reaches storage
                    // only when SaveSettings calls Save.
                    StringCollectionEx recipients = ADUtils.GetMailAddressesOfUser(user);
                    if (recipients != null && recipients.Count > 0) {
                        Settings.Template.EmailRecipients = recipients[0];
                    }
                }
                catch(SystemException) {}
            }

            senderTextBox.Text = Settings.Template.EmailFrom;
            RecipientsComboBox.Text = Settings.Template.EmailRecipients;

            serverTextBox.Text = Settings.Template.SmtpServer;
            portNumericUpDown.Value = Settings.Template.SmtpPort;

            // The checkbox is set before the user name and password. Unchecking it clears both
            // fields through OnUseAuthenticationCheckedChanged, so writing the texts afterwards
            // keeps the stored values.
            useAuthenticationCheckBox.Checked = Settings.Template.SmtpAuthentication;
            usernameTextBox.Text = Settings.Template.SmtpUsername;
            passwordTextBox.Text = Settings.Template.SmtpPassword;
            authenticationEnumComboBox.SelectedEnum = Settings.Template.SmtpEncryptionMode;
        }

        /// <summary>
        /// Copies every control back into Settings.Template and then saves. The port decimal is
        /// cast to int.
        /// </summary>
        public void SaveSettings()
        {
            Settings.Template.EmailFrom = senderTextBox.Text;
            Settings.Template.EmailRecipients = RecipientsComboBox.Text;

            Settings.Template.SmtpServer = serverTextBox.Text;
            Settings.Template.SmtpPort = (int)portNumericUpDown.Value;

            Settings.Template.SmtpAuthentication = useAuthenticationCheckBox.Checked;
            Settings.Template.SmtpUsername = usernameTextBox.Text;
            Settings.Template.SmtpPassword = passwordTextBox.Text;
            Settings.Template.SmtpEncryptionMode = (LumiSoft.Net.SslMode)authenticationEnumComboBox.SelectedEnum;
            Settings.Template.Save();
        }

        public MailSendResult SendTestMail()
        {
            // Returns before the wait cursor is set or any dialog is shown, so the running send
            // keeps its own state.
            if (m_TestActive)
            {
                return MailSendResult.InProgress;
            }

            try
            {
                // The finally block resets the cursor and the flag, and it also runs on the
                // validation returns below.
                Cursor.Current = Cursors.WaitCursor;
                

                //check sender
                if(!MailHelpers.IsValidEmailAddressLumi(Sender))
                {
                    MessageBox.Show(Properties.Resources.MailSettingsControl_InvalidEmailAddressSender,
                                    Properties.Resources.MailSettingsControl_InvalidEmailAddressCaption,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return MailSendResult.Failed;
                }

                //check recipients
                if (!Recipient.All(MailHelpers.IsValidEmailAddressLumi))
                {
                    MessageBox.Show(Properties.Resources.MailSettingsControl_InvalidEmailAddressRecipients,
                                    Properties.Resources.MailSettingsControl_InvalidEmailAddressCaption,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return MailSendResult.Failed;
                }

                
                // By this point the sender is valid. An empty recipient box also passes the check,
                // because All is true for an empty sequence.
                try
                {
                    // Set just before sending. The finally block clears it whether SendMail
                    // returns or throws.
                    m_TestActive = true;

                    // The subject is the test mail resource text, both string arguments after it
                    // are empty, and the argument after those is null. UseSSL and UseTLS come from
                    // the same combo box, so at most one is true. Both are false for any other
                    // SslMode.
                    MailUtils.SendMail(Sender,
                                        Recipient,
                                        null, // no cc
                                        null, // no bcc
                                        Properties.Resources.MailConfigurationTestmail,
                                        string.Empty,
                                        string.Empty,
                                        null,
                                        Server,
                                        (int)Port,
                                        Username,
                                        Password,
                                        UseSSL,
                                        UseTLS);

                    MessageBox.Show(Properties.Resources.MailSendingWasSuccessful,
                                    Properties.Resources.TestMailSent,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    return MailSendResult.Success;
                }
                catch (Exception e)
                {
                    // Any exception from sending is logged with its details and then shown with
                    // its message appended on a new line. The test then returns Failed.
                    cLogger.Error("Fail of sending test mail", e);

                    MessageBox.Show(Properties.Resources.MailCouldNotBeSend + Environment.NewLine + e.Message,
                                    Properties.Resources.SendTestmailFailed,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return MailSendResult.Failed;
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                m_TestActive = false;
            }
        }

        #endregion


        #region Private methods

        /// <summary>
        /// Runs on every change of the authentication checkbox, including changes made by
        /// LoadSettings. The login fields are enabled only while the box is checked. Unchecking it
        /// also empties them, so empty values are what SaveSettings stores.
        /// </summary>
        private void OnUseAuthenticationCheckedChanged(object pSender, EventArgs pEventArgs)
        {
            this.usernameTextBox.Enabled = this.useAuthenticationCheckBox.Checked;
            this.passwordTextBox.Enabled = this.useAuthenticationCheckBox.Checked;

            if (this.useAuthenticationCheckBox.Checked)
            {
                return;
            }

            this.usernameTextBox.Text = string.Empty;
            this.passwordTextBox.Text = string.Empty;
        }

        #endregion
    }
}
