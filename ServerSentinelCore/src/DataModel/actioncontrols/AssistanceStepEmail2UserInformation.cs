/*
 * A wizard step that edits the sender and recipients of an ActionNotificationEmail. Setting
 * EditObject splits the stored MailFrom into a display name and an address with MailUtils, and
 * copies the recipient strings into the two AD combo boxes. ApplySettings does the reverse: it
 * joins the two sender boxes back into MailFrom and stores the combo box texts. Edits to the
 * sender address and the To box raise PropertyChanged with an empty name. Listeners then read
 * ValidToGoOn again. Objects that are not ActionNotificationEmail get only the base handling in
 * both directions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.ActiveDirectory;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.Utils;
using Cysaren.Utils.Forms;

namespace Cysaren.DataModel.actioncontrols
{
    /// <summary>
    /// This class implements an AssistanceStep control for setting user information for the email action
    /// </summary>
    public class AssistanceStepEmail2UserInformation : AssistanceStep
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of AssistanceStepEmail2UserInformation
        /// </summary>
        public AssistanceStepEmail2UserInformation()
        {
            // This builds every child control and wires its handlers. It must run before
            // EditObject or ApplySettings touch the controls, because the fields stay null until
            // then.
            InitializeComponent();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Applies settings to an object
        /// </summary>
        /// <param name="pEditObject">The object the settings are applied to</param>
        public override void ApplySettings(object pEditObject)
        {
            // The base handling runs for any object type. The email fields below are written only
            // when the object is an ActionNotificationEmail.
            base.ApplySettings(pEditObject);

            ActionNotificationEmail lActionNotificationEmail = pEditObject as ActionNotificationEmail;

            // A non-email object makes the as-cast yield null, so it is silently left without
            // sender or recipient changes.
            if (lActionNotificationEmail != null)
            {
                //Set the object values to the control values
                lActionNotificationEmail.MailFrom = MailUtils.GetMailFrom(textBoxSender.Text,
                                                      textBoxSenderEmailAddress.Text);

                // Recipients are stored as the raw combo box text, with no further check here.
                // ValidToGoOn only requires the To text to be non-empty, and CC may be stored
                // empty.
                lActionNotificationEmail.Recipients = adMailAddressesComboBoxRecipients.Text;
                lActionNotificationEmail.RecipientsCC = adMailAddressesComboBoxRecipientsCC.Text;
            }
        }

        #endregion Public Methods

        #region Protected Properties

        /// <summary>
        /// Gets the title of the step that will be shown in the title
        /// </summary>
        public override String Title
        {
            get { return Resources.AssistanceStepEmailAccountTitle; }
        }

        /// <summary>
        /// Gets the subtitle of the step that will be shown in the title
        /// </summary>
        public override String SubTitle
        {
            get { return Resources.AssistanceStepEmailAccountSubTitle; }
        }

        /// <summary>
        /// Gets whether the input is valid to go to the next step
        /// </summary>
        public override Boolean ValidToGoOn
        {
            get
            {
                // The sender display name and CC are optional. The null-or-empty test runs before
                // ValidateEmailAddress, so that call never sees an empty address. Example: To
                // "ops" with an empty sender address gives false. The same To with a sender
                // address that passes ValidateEmailAddress gives true.
                return (!String.IsNullOrEmpty(adMailAddressesComboBoxRecipients.Text) &&
                        !String.IsNullOrEmpty(textBoxSenderEmailAddress.Text) &&
                         StringUtils.ValidateEmailAddress(textBoxSenderEmailAddress.Text));
            }
        }

        /// <summary>
        /// Gets / sets the Object to be edited
        /// </summary>
        public override object EditObject
        {
            get
            {
                return base.EditObject;
            }

            set
            {
                // The base setter runs first, so the base holds the new object before the controls
                // are filled from it.
                base.EditObject = value;

                ActionNotificationEmail lActionNotificationEmail = value as ActionNotificationEmail;

                if (lActionNotificationEmail != null)
                {
                    // MailFrom is split here with GetSender and GetMailAddress, the counterparts
                    // of the GetMailFrom join used in ApplySettings.
                    textBoxSender.Text = MailUtils.GetSender(lActionNotificationEmail.MailFrom);
                    textBoxSenderEmailAddress.Text = MailUtils.GetMailAddress(lActionNotificationEmail.MailFrom);
                    adMailAddressesComboBoxRecipients.Text = lActionNotificationEmail.Recipients;
                    // Assigning Text fires the TextChanged handlers wired in InitializeComponent
                    // when the value differs. Loading an object can therefore raise
                    // PropertyChanged.
                    adMailAddressesComboBoxRecipientsCC.Text = lActionNotificationEmail.RecipientsCC;
                }
            }
        }
        #endregion Protected Properties

        #region Protected Methods

        /// <summary>
        /// This methods validates the remote certificate
        /// </summary>
        /// <param name="pSender">The sender</param>
        /// <param name="pCertificate">Certificate</param>
        /// <param name="pChain">Certificate chain</param>
        /// <param name="pPolicyErrors">Policy errors</param>
        /// <returns>true if certificate is valid</returns>
        protected virtual Boolean ValidateRemoteCertificate(Object pSender, System.Security.Cryptography.X509Certificates.X509Certificate pCertificate,
                                                                   System.Security.Cryptography.X509Certificates.X509Chain pChain,
                                                                   System.Net.Security.SslPolicyErrors pPolicyErrors)
        {
            // A certificate is accepted only when the platform reports no SSL policy errors. Any
            // name mismatch, chain error or missing certificate rejects it. The signature matches
            // RemoteCertificateValidationCallback.
            return pPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        #endregion Protected methods

        #region Event handlers

        /// <summary>
        /// This event handler resolves the remote assembly for remote resources
        /// </summary>
        /// <param name="pSender">The sender of the event</param>
        /// <param name="pArgs">Arguments for resolving the assembly</param>
        private void OnRemoteResolveAssembly(Object pSender, RemoteResource.RemoteAssemblyEventArgs pArgs)
        {
            // The remote resource is pointed at the assembly that contains
            // AssistanceStepEmail1Account. The strings named by StringResourceBasename are looked
            // up there.
            pArgs.RemoteAssembly = typeof(AssistanceStepEmail1Account).Assembly;
        }

        /// <summary>
        /// Handles the TextChanged event of the textBoxSenderEmailAddress control
        /// </summary>
        /// <param name="pSender">The sender of the event</param>
        /// <param name="pArgs">Eventargs</param>
        private void OnTextBoxesTextChanged(Object pSender, EventArgs pArgs)
        {
            // An empty property name tells listeners that all properties may have changed. Each
            // keystroke in the sender address box therefore prompts a fresh ValidToGoOn check.
            OnPropertyChanged(new PropertyChangedEventArgs(String.Empty));
        }
    
        /// <summary>
        /// Handles the SelectedIndexChanged event of the adMailAddressesComboBoxRecipients control
        /// </summary>
        /// <param name="pSender">The sender of the event</param>
        /// <param name="pArgs">Eventargs</param>
        void OnAdMailAddressesComboBoxRecipientsSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            // Picking a To entry from the list changes the text that ValidToGoOn tests, so
            // listeners are told to re-read it.
            OnPropertyChanged(new PropertyChangedEventArgs(String.Empty));
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the adMailAddressesComboBoxRecipientsCC control
        /// </summary>
        /// <param name="pSender">The sender of the event</param>
        /// <param name="pArgs">Eventargs</param>
        void OnAdMailAddressesComboBoxRecipientsCCSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            // CC does not affect ValidToGoOn, but a selection still raises the same notification
            // as the other inputs.
            OnPropertyChanged(new PropertyChangedEventArgs(String.Empty));
        }

        /// <summary>
        /// Handles the TextChanged event of the adMailAddressesComboBoxRecipients control
        /// </summary>
        /// <param name="pSender">The sender of the event</param>
        /// <param name="pArgs">Eventargs</param>
        void OnAdMailAddressesComboBoxRecipientsTextChanged(object pSender, EventArgs pArgs)
        {
            // Typing in the To box can switch ValidToGoOn between true and false, so every text
            // change is reported.
            OnPropertyChanged(new PropertyChangedEventArgs(String.Empty));
        }
        #endregion Event handlers

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose (disposing true), not when
            // called from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
          
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager lComponentResourceManager = new ComponentResourceManager(typeof(AssistanceStepEmail2UserInformation));
            this.labelSender = new Label();
            this.labelEmailAddress = new Label();
            this.textBoxSender = new TextBox();
            this.textBoxSenderEmailAddress = new TextBox();
            this.labelTo = new Label();
            this.labelRecipientsCC = new Label();
            this.remoteResource = new RemoteResource();            
            this.adMailAddressesComboBoxRecipients = new ADMailAddressesComboBox();
            this.adMailAddressesComboBoxRecipientsCC = new ADMailAddressesComboBox();
            this.groupBoxAccountInformation = new GroupBox();
            this.tableLayoutPanelUserInformation = new TableLayoutPanel();
            this.groupBoxRecipient = new GroupBox();
            this.tableLayoutPanelRecipient = new TableLayoutPanel();
            this.labelHint = new Label();
            this.groupBoxAccountInformation.SuspendLayout();
            this.tableLayoutPanelUserInformation.SuspendLayout();
            this.groupBoxRecipient.SuspendLayout();
            this.tableLayoutPanelRecipient.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSender
            // 
            lComponentResourceManager.ApplyResources(this.labelSender, "labelSenderName");
            this.labelSender.Name = "labelSender";
            // 
            // labelEmailAddress
            // 
            lComponentResourceManager.ApplyResources(this.labelEmailAddress, "labelEmailAddress");
            this.labelEmailAddress.Name = "labelEmailAddress";
            // 
            // textBoxSender
            // 
            lComponentResourceManager.ApplyResources(this.textBoxSender, "textBoxSenderName");
            this.textBoxSender.Name = "textBoxSender";
            //
            // textBoxSenderEmailAddress
            //
            lComponentResourceManager.ApplyResources(this.textBoxSenderEmailAddress, "textBoxSenderEmailAddress");
            this.textBoxSenderEmailAddress.Name = "textBoxSenderEmailAddress";
            this.textBoxSenderEmailAddress.TextChanged += OnTextBoxesTextChanged;
            //
            // labelTo
            //
            lComponentResourceManager.ApplyResources(this.labelTo, "labelPhoneNumber");
            this.labelTo.Name = "labelTo";
            //
            // labelRecipientsCC
            //
            lComponentResourceManager.ApplyResources(this.labelRecipientsCC, "labelRecipientCC");
            this.labelRecipientsCC.Name = "labelRecipientsCC";
            // 
            // remoteResource
            // 
            this.remoteResource.StringResourceBasename = "Jam.ServerSentinel.GUI.Properties.Resources";
            this.remoteResource.RemoteAssembly += new EventHandler<RemoteResource.RemoteAssemblyEventArgs>(OnRemoteResolveAssembly);
            // 
            // adMailAddressesComboBoxRecipients
            // 
            lComponentResourceManager.ApplyResources(this.adMailAddressesComboBoxRecipients, "adMailAddressesComboBoxRecipients");
            #pragma warning disable 618
            this.adMailAddressesComboBoxRecipients.AutoCompleteSource = AutoCompleteSource.ListItems;
            #pragma warning restore 618
            this.adMailAddressesComboBoxRecipients.DropDownWidthAutoAdjust = false;
            this.adMailAddressesComboBoxRecipients.FormattingEnabled = true;
            this.adMailAddressesComboBoxRecipients.Name = "adMailAddressesComboBoxRecipients";            
            this.adMailAddressesComboBoxRecipients.SelectedIndexChanged += new EventHandler(OnAdMailAddressesComboBoxRecipientsSelectedIndexChanged);
            this.adMailAddressesComboBoxRecipients.TextChanged += new EventHandler(OnAdMailAddressesComboBoxRecipientsTextChanged);
            // 
            // adMailAddressesComboBoxRecipientsCC
            // 
            lComponentResourceManager.ApplyResources(this.adMailAddressesComboBoxRecipientsCC, "adMailAddressesComboBoxRecipientsCC");
#pragma warning disable 618
            this.adMailAddressesComboBoxRecipientsCC.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.adMailAddressesComboBoxRecipientsCC.AutoCompleteSource = AutoCompleteSource.ListItems;
#pragma warning restore 618
            this.adMailAddressesComboBoxRecipientsCC.DropDownWidthAutoAdjust = false;
            this.adMailAddressesComboBoxRecipientsCC.FormattingEnabled = true;
            this.adMailAddressesComboBoxRecipientsCC.Name = "adMailAddressesComboBoxRecipientsCC";            
            this.adMailAddressesComboBoxRecipientsCC.SelectedIndexChanged += new EventHandler(OnAdMailAddressesComboBoxRecipientsCCSelectedIndexChanged);
            // 
            // groupBoxAccountInformation
            // 
            this.groupBoxAccountInformation.Controls.Add(this.tableLayoutPanelUserInformation);
            lComponentResourceManager.ApplyResources(this.groupBoxAccountInformation, "groupBoxAccountInformation");
            this.groupBoxAccountInformation.Name = "groupBoxAccountInformation";
            this.groupBoxAccountInformation.TabStop = false;
            // 
            // tableLayoutPanelUserInformation
            // 
            lComponentResourceManager.ApplyResources(this.tableLayoutPanelUserInformation, "tableLayoutPanelUserInformation");
            this.tableLayoutPanelUserInformation.Controls.Add(this.textBoxSenderEmailAddress, 0, 6);
            this.tableLayoutPanelUserInformation.Controls.Add(this.labelSender, 0, 2);
            this.tableLayoutPanelUserInformation.Controls.Add(this.labelEmailAddress, 0, 5);
            this.tableLayoutPanelUserInformation.Controls.Add(this.textBoxSender, 0, 3);
            this.tableLayoutPanelUserInformation.Name = "tableLayoutPanelUserInformation";
            // 
            // groupBoxRecipient
            // 
            this.groupBoxRecipient.Controls.Add(this.tableLayoutPanelRecipient);
            lComponentResourceManager.ApplyResources(this.groupBoxRecipient, "groupBoxRecipient");
            this.groupBoxRecipient.Name = "groupBoxRecipient";
            this.groupBoxRecipient.TabStop = false;
            // 
            // tableLayoutPanelRecipient
            // 
            this.tableLayoutPanelRecipient.Controls.Add(this.adMailAddressesComboBoxRecipients, 0, 3);
            this.tableLayoutPanelRecipient.Controls.Add(this.labelRecipientsCC, 0, 5);
            this.tableLayoutPanelRecipient.Controls.Add(this.labelTo, 0, 2);
            this.tableLayoutPanelRecipient.Controls.Add(this.adMailAddressesComboBoxRecipientsCC, 0, 6);
            this.tableLayoutPanelRecipient.Controls.Add(this.labelHint, 0, 0);
            lComponentResourceManager.ApplyResources(this.tableLayoutPanelRecipient, "tableLayoutPanelRecipientInformation");
            this.tableLayoutPanelRecipient.Name = "tableLayoutPanelRecipient";
            // 
            // labelHint
            // 
            lComponentResourceManager.ApplyResources(this.labelHint, "labelHint");
            this.labelHint.Name = "labelHint";
            // 
            // AssistanceStepEmail2UserInformation
            // 
            lComponentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxRecipient);
            this.Controls.Add(this.groupBoxAccountInformation);
            this.Name = "AssistanceStepEmail2UserInformation";
            this.groupBoxAccountInformation.ResumeLayout(false);
            this.tableLayoutPanelUserInformation.ResumeLayout(false);
            this.tableLayoutPanelUserInformation.PerformLayout();
            this.groupBoxRecipient.ResumeLayout(false);            
            this.tableLayoutPanelRecipient.ResumeLayout(false);
            this.tableLayoutPanelRecipient.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code

        #region internal Members

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label labelSender;
        private Label labelEmailAddress;
        private TextBox textBoxSender;
        /// <summary>
        /// Its text is checked by ValidToGoOn and joined with textBoxSender into MailFrom.
        /// </summary>
        private TextBox textBoxSenderEmailAddress;
        private Label labelTo;
        private Label labelRecipientsCC;
        /// <summary>
        /// This resolves its strings from the assembly chosen in OnRemoteResolveAssembly.
        /// </summary>
        private RemoteResource remoteResource;
        /// <summary>
        /// Holds the To text; it must be non-empty for ValidToGoOn to return true.
        /// </summary>
        private ADMailAddressesComboBox adMailAddressesComboBoxRecipients;
        /// <summary>
        /// Holds the CC text; it is stored as-is, even when empty.
        /// </summary>
        private ADMailAddressesComboBox adMailAddressesComboBoxRecipientsCC;
        private GroupBox groupBoxAccountInformation;
        private TableLayoutPanel tableLayoutPanelUserInformation;
        private GroupBox groupBoxRecipient;
        private TableLayoutPanel tableLayoutPanelRecipient;
        private Label labelHint;
        #endregion internal Members
    }
}
