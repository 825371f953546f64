/*
 * Provides a wizard step for editing the SNMPv3 user settings of an ActionSnmp: username, context
 * name, authentication and encryption method, and their passwords. Assigning EditObject copies the
 * action's values into the controls, and ApplySettings writes them back. Both routes go through
 * FitSecLevel, which keeps the action's SecurityLevel in line with the chosen methods. Every text
 * box and combo change runs OnUserChangeThroughUI, which records whether the username, context or
 * a method differs from the action. OnNextStep applies the controls to the action and, when that
 * flag is set, asks the owning form to adapt its remaining steps.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using log4net;

using Cysaren.DataModel.Snmp;
using Cysaren.ServerSentinel.NetworkLibrary.Actions;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;

using SnmpSource;

namespace Cysaren.DataModel.Actions.Snmp.Controls
{
    /// <summary>
    /// Keeps no copy of the settings apart from the controls and one change flag; the edited action
    /// is always reached through EditObject.
    /// </summary>
    public class AssistanceStepActionSnmpVersionConfig : AssistanceStepContainer
    {
        #region Members
        /// <summary>
        /// Set by OnUserChangeThroughUI and read by OnNextStep to decide whether the following
        /// steps must be adapted. It starts false, so a step left untouched triggers no adaptation.
        /// </summary>
        bool m_SettingsChanged = false;
        #endregion

        #region Logger
        /// <summary>
        /// Used only by the two *PropertyChange helpers to log a null reference hit while loading.
        /// </summary>
        private static readonly ILog logger =
        LogManager.GetLogger(typeof(Cysaren.DataModel.Actions.Snmp.Controls.AssistanceStepActionSnmpVersionConfig));
        #endregion

        #region Accessors
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AssistanceFormActionSnmp AssistanceForm
        {
            // Hard cast: this throws InvalidCastException if AssistanceParent is another form
            // type. It yields null when no parent was set, as with the parameterless constructor.
            get { return (AssistanceFormActionSnmp)AssistanceParent; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string SubTitle
        {
            get
            {
                return Resources.ActionFourthStep;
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
                // The base is set first so that the ActionSnmp accessor, which the *PropertyChange
                // helpers and FitSecLevel read, already returns the new object.
                base.EditObject = value;
                ActionSnmp tAction = value as ActionSnmp;
                if (tAction != null)
                {
                    // Each assignment fires TextChanged or SelectedValueChanged, so
                    // OnUserChangeThroughUI runs several times during loading while later controls
                    // still hold their previous text.
                    textBoxAuthenticationPassword.Text = tAction.AuthenticationPassword;
                    // The method helpers call FitSecLevel, so loading an action may rewrite its
                    // SecurityLevel. Authentication runs first here; its index-0 branch sets
                    // NoAuthenticationNoEncryption, and the following encryption call leaves that
                    // level as it is, since it only switches between the two authenticated levels.
                    AuthenticationMethodPropertyChange();
                    textBoxEncryptionPassword.Text = tAction.EncryptionPassword;
                    EncryptionMethodPropertyChange();
                    textBoxUsername.Text = tAction.Username;
                    textBoxContextName.Text = tAction.ContextName;
                }
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ActionSnmp ActionSnmp
        {
            // Null when EditObject is not an ActionSnmp; the method helpers and FitSecLevel
            // dereference it without a check.
            get { return this.EditObject as ActionSnmp; }
        }

        public bool SettingsChanged
        {
            get
            {
                return m_SettingsChanged;
            }
            // Only code in this assembly can set the flag, apart from the UI handler in this
            // class.
            internal set
            {
                m_SettingsChanged = value;
            }
        }
        #endregion

        #region Methods

        public override void ApplySettings(object pEditObject)
        {
            // The text fields are written to pEditObject, while the two Set*Method calls act on
            // ActionSnmp, the current EditObject; OnNextStep passes EditObject, so both are the
            // same object there.
            base.ApplySettings(pEditObject);
            ActionSnmp tAction = pEditObject as ActionSnmp;
            if (tAction != null)
            {
                tAction.AuthenticationPassword = textBoxAuthenticationPassword.Text;
                // Example: with the authentication combo at 1 and SecurityLevel at
                // NoAuthenticationNoEncryption, the level becomes AuthenticationNoEncryption or
                // AuthenticationEncryption, depending on the encryption combo text. If it becomes
                // AuthenticationNoEncryption, encryption index 1 in the next call raises it to
                // AuthenticationEncryption.
                SetAuthenticationMethod(comboBoxAuthenticationMethod.SelectedIndex);
                tAction.EncryptionPassword = textBoxEncryptionPassword.Text;
                SetEncryptionMethod(comboBoxEncryptionMethod.SelectedIndex);
                tAction.Username = textBoxUsername.Text;
                tAction.ContextName = textBoxContextName.Text;
            }
        }

        #region Construction
        public AssistanceStepActionSnmpVersionConfig()
        {
            InitializeComponent();
        }

        public AssistanceStepActionSnmpVersionConfig(AssistanceFormActionSnmp pForm)
            : this()
        {
            // Without this parent, AssistanceForm returns null, and OnUserChangeThroughUI and
            // OnNextStep dereference it.
            AssistanceParent = pForm;
        }
        #endregion

        #region Key Press Required

        protected void OnKeyEnterRequiredForInput(AssistanceStepContainer pUserControl, EventArgs pArgs)
        {
            base.OnKeyEnterRequiredForInput(pUserControl, pArgs);
        }

        protected void OnKeyEnterNoMoreRequired(AssistanceStepContainer pUserControl, EventArgs pArgs)
        {
            base.OnKeyEnterNoMoreRequired(pUserControl, pArgs);
        }

        #endregion

        void OnUserChangeThroughUI(object pSender, EventArgs pArgs)
        {
            // The guard needs an action, the form's OidOverviewCopy with its action, and a
            // selection in both combos. If any of these is missing, SettingsChanged keeps its
            // previous value.
            ActionSnmp tAction = this.EditObject as ActionSnmp;
            if (tAction != null &&
                    AssistanceForm.OidOverviewCopy != null &&
                    AssistanceForm.OidOverviewCopy.ActionSnmp != null &&
                    comboBoxAuthenticationMethod.SelectedIndex > -1 &&
                    comboBoxEncryptionMethod.SelectedIndex > -1)
            {
                // A combo index becomes an enum value by position in Enum.GetValues, so the item
                // order in each combo must match the enum's value order; index 2 means the third
                // value. Passwords are not compared, so editing only a password yields false when
                // the other fields match.
                SettingsChanged =
                    tAction.Username != textBoxUsername.Text ||
                    tAction.ContextName != textBoxContextName.Text ||
                    tAction.EncryptionMethod != (EncryptionsMethod)Enum.GetValues(typeof(EncryptionsMethod)).GetValue(
                        comboBoxEncryptionMethod.SelectedIndex) ||
                    tAction.AuthenticationMethod != (AuthenticationMethod)Enum.GetValues(typeof(AuthenticationMethod)).GetValue(
                        comboBoxAuthenticationMethod.SelectedIndex);
            }
            // Raised even when the guard fails. An empty property name tells listeners that any
            // property may have changed.
            OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
        }

        #region Overrides

        public override bool OnNextStep()
        {
            // Settings are applied on every step forward, even with no edits. The method always
            // returns true, so this step never blocks moving on.
            this.ApplySettings(this.EditObject);

            // Runs after ApplySettings, so the action already holds the new values when the form
            // adapts its steps.
            if (this.SettingsChanged)
                AssistanceForm.AdaptAssistanceSteps();
            return true;
        }

        #endregion

        /// <summary>
        /// Maps the action's encryption method to a combo index: AES gives 1, DES gives 2, and
        /// anything else gives 0 with the password box disabled.
        /// </summary>
        void EncryptionMethodPropertyChange()
        {
            int tIndex = 0;
            try
            {
                textBoxEncryptionPassword.Enabled = true;
                if (ActionSnmp.EncryptionMethod == EncryptionsMethod.AES)
                    tIndex = 1;
                else if (ActionSnmp.EncryptionMethod == EncryptionsMethod.DES)
                    tIndex = 2;
                else
                {
                    textBoxEncryptionPassword.Enabled = false;
                }
                // Changing SelectedIndex fires SelectedValueChanged and so also runs
                // OnUserChangeThroughUI.
                comboBoxEncryptionMethod.SelectedIndex = tIndex;
                FitSecLevel(true, tIndex);
            }
            catch (NullReferenceException tEx)
            {
                // Only the message is logged. If the throw comes from reading the method, the
                // combo keeps its earlier selection, although the password box has already been
                // enabled.
                logger.ErrorFormat("SNMP Action OID overview loading failed: {0}", tEx.Message);
            }
        }

        /// <summary>
        /// An index outside 0 to 2, such as -1 when nothing is selected, changes neither the action
        /// nor the password box.
        /// </summary>
        void SetEncryptionMethod(int pIndex)
        {
            switch (pIndex)
            {
                case 0:
                    ActionSnmp.EncryptionMethod = EncryptionsMethod.None;
                    FitSecLevel(true, 0);
                    textBoxEncryptionPassword.Enabled = false;
                    break;
                case 1:
                    ActionSnmp.EncryptionMethod = EncryptionsMethod.AES;
                    FitSecLevel(true, 1);
                    textBoxEncryptionPassword.Enabled = true;
                    break;
                case 2:
                    ActionSnmp.EncryptionMethod = EncryptionsMethod.DES;
                    FitSecLevel(true, 2);
                    textBoxEncryptionPassword.Enabled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mirrors the encryption loader: MD5 gives 1, SHA gives 2, and anything else gives 0 with
        /// the password box disabled.
        /// </summary>
        void AuthenticationMethodPropertyChange()
        {
            int tIndex = 0;
            try
            {
                textBoxAuthenticationPassword.Enabled = true;
                if (ActionSnmp.AuthenticationMethod == AuthenticationMethod.MD5)
                    tIndex = 1;
                else if (ActionSnmp.AuthenticationMethod == AuthenticationMethod.SHA)
                    tIndex = 2;
                else
                {
                    textBoxAuthenticationPassword.Enabled = false;
                }
                comboBoxAuthenticationMethod.SelectedIndex = tIndex;
                FitSecLevel(false, tIndex);
            }
            catch (NullReferenceException tEx)
            {
                logger.ErrorFormat("SNMP Action OID overview loading failed: {0}", tEx.Message);
            }
        }

        /// <summary>
        /// Like SetEncryptionMethod, an index outside 0 to 2 leaves the action and the password box
        /// unchanged.
        /// </summary>
        void SetAuthenticationMethod(int pIndex)
        {
            switch (pIndex)
            {
                case 0:
                    ActionSnmp.AuthenticationMethod = AuthenticationMethod.None;
                    FitSecLevel(false, 0);
                    textBoxAuthenticationPassword.Enabled = false;
                    break;
                case 1:
                    ActionSnmp.AuthenticationMethod = AuthenticationMethod.MD5;
                    FitSecLevel(false, 1);
                    textBoxAuthenticationPassword.Enabled = true;
                    break;
                case 2:
                    ActionSnmp.AuthenticationMethod = AuthenticationMethod.SHA;
                    FitSecLevel(false, 2);
                    textBoxAuthenticationPassword.Enabled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// For encryption, index 0 lowers AuthenticationEncryption to AuthenticationNoEncryption,
        /// and indexes 1 and 2 raise AuthenticationNoEncryption to AuthenticationEncryption;
        /// NoAuthenticationNoEncryption is not touched. For authentication, index 0 forces
        /// NoAuthenticationNoEncryption, and indexes 1 and 2 lift only that level to an
        /// authenticated one, keeping any level that is already authenticated.
        /// </summary>
        void FitSecLevel(bool pEncryption, int pIndex)
        {
            if (pEncryption)
            {
                switch (pIndex)
                {
                    case 0:
                        if (ActionSnmp.SecurityLevel == SnmpV3AuthenticationEncryptionFlags.AuthenticationEncryption)
                        {
                            ActionSnmp.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.AuthenticationNoEncryption;
                            return;
                        }
                        break;
                    case 1:
                        if (ActionSnmp.SecurityLevel == SnmpV3AuthenticationEncryptionFlags.AuthenticationNoEncryption)
                        {
                            ActionSnmp.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.AuthenticationEncryption;
                            return;
                        }
                        break;
                    case 2:
                        if (ActionSnmp.SecurityLevel == SnmpV3AuthenticationEncryptionFlags.AuthenticationNoEncryption)
                        {
                            ActionSnmp.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.AuthenticationEncryption;
                            return;
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (pIndex)
                {
                    case 0:
                        ActionSnmp.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.NoAuthenticationNoEncryption;
                        break;
                    case 1:
                        if (ActionSnmp.SecurityLevel == SnmpV3AuthenticationEncryptionFlags.NoAuthenticationNoEncryption)
                        {
                            // The authenticated level is picked by comparing the encryption
                            // combo's displayed text, not its index, with a literal fixed for this
                            // case. A match gives AuthenticationNoEncryption; any other text,
                            // including an empty one, gives AuthenticationEncryption.
                            if (comboBoxEncryptionMethod.Text == "<encryption method name A>")
                                ActionSnmp.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.AuthenticationNoEncryption;
                            else
                                ActionSnmp.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.AuthenticationEncryption;
                        }
                        break;
                    case 2:
                        if (ActionSnmp.SecurityLevel == SnmpV3AuthenticationEncryptionFlags.NoAuthenticationNoEncryption)
                        {
                            if (comboBoxEncryptionMethod.Text == "<encryption method name B>")
                                ActionSnmp.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.AuthenticationNoEncryption;
                            else
                                ActionSnmp.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.AuthenticationEncryption;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer adds non-visual components. Child controls
            // are released by the base Control.Dispose call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Members

        System.ComponentModel.IContainer components;
        private System.Windows.Forms.MaskedTextBox textBoxAuthenticationPassword;
        private System.Windows.Forms.TextBox textBoxContextName;
        private Panel panelAuthPassword;
        private Label labelAuthenticationPassword;
        private GroupBox groupBoxAuth;
        private Panel panelAuthMethod;
        private ComboBox comboBoxAuthenticationMethod;
        private Label labelAuthenticationMethod;
        private Panel panelUsername;
        private TextBox textBoxUsername;
        private Label labelUsername;
        private GroupBox groupBoxGeneral;
        private Panel panelContextName;
        private Label labelContext;
        private Panel panelEncMethod;
        private Label labelEncryptionMethod;
        private ComboBox comboBoxEncryptionMethod;
        private GroupBox groupBoxENc;
        private Panel panelEncPassword;
        private MaskedTextBox textBoxEncryptionPassword;
        private Label labelEncryptionPassword;
        private TableLayoutPanel tableLayoutPanelUsername;
        private Panel panelUsernameTextBox;
        private TableLayoutPanel tableLayoutPanelEncryption;
        private TableLayoutPanel tableLayoutPanelAuthPassword;
        private TableLayoutPanel tableLayoutPanelEncMethod;
        private Panel panelEncMethodCombo;
        private TableLayoutPanel tableLayoutPanelAuthMethod;
        private Panel panelAuthMethComboBox;
        private TableLayoutPanel tableLayoutPanelContext;
        private TableLayoutPanel tableLayoutPanelAuthentication;
        private TableLayoutPanel tableLayoutPanelGeneral;
        private TableLayoutPanel tableLayoutPanelEncPassword;
        private Panel panelAuthPasswordInput;
        private TableLayoutPanel tableLayoutPanel;
        private Panel panelEncMethodInput;
        private Panel panelContext;
        #endregion

        /// <summary>
        /// Builds the nested layout: the general group spans both columns of the top row, with
        /// encryption below on the left and authentication below on the right. Each combo gets
        /// three items from resources, and their order is the index used by the switches above.
        /// Both password boxes mask input with '*'. All four text boxes and both combos report
        /// changes to OnUserChangeThroughUI.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepActionSnmpVersionConfig));
            this.textBoxAuthenticationPassword = new System.Windows.Forms.MaskedTextBox();
            this.textBoxContextName = new System.Windows.Forms.TextBox();
            this.panelAuthPassword = new System.Windows.Forms.Panel();
            this.tableLayoutPanelAuthPassword = new System.Windows.Forms.TableLayoutPanel();
            this.panelAuthPasswordInput = new System.Windows.Forms.Panel();
            this.labelAuthenticationPassword = new System.Windows.Forms.Label();
            this.groupBoxAuth = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelAuthentication = new System.Windows.Forms.TableLayoutPanel();
            this.panelAuthMethod = new System.Windows.Forms.Panel();
            this.tableLayoutPanelAuthMethod = new System.Windows.Forms.TableLayoutPanel();
            this.panelAuthMethComboBox = new System.Windows.Forms.Panel();
            this.comboBoxAuthenticationMethod = new System.Windows.Forms.ComboBox();
            this.labelAuthenticationMethod = new System.Windows.Forms.Label();
            this.panelUsername = new System.Windows.Forms.Panel();
            this.tableLayoutPanelUsername = new System.Windows.Forms.TableLayoutPanel();
            this.panelUsernameTextBox = new System.Windows.Forms.Panel();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelGeneral = new System.Windows.Forms.TableLayoutPanel();
            this.panelContextName = new System.Windows.Forms.Panel();
            this.tableLayoutPanelContext = new System.Windows.Forms.TableLayoutPanel();
            this.panelContext = new System.Windows.Forms.Panel();
            this.labelContext = new System.Windows.Forms.Label();
            this.panelEncMethod = new System.Windows.Forms.Panel();
            this.tableLayoutPanelEncMethod = new System.Windows.Forms.TableLayoutPanel();
            this.labelEncryptionMethod = new System.Windows.Forms.Label();
            this.panelEncMethodCombo = new System.Windows.Forms.Panel();
            this.comboBoxEncryptionMethod = new System.Windows.Forms.ComboBox();
            this.groupBoxENc = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelEncryption = new System.Windows.Forms.TableLayoutPanel();
            this.panelEncPassword = new System.Windows.Forms.Panel();
            this.tableLayoutPanelEncPassword = new System.Windows.Forms.TableLayoutPanel();
            this.labelEncryptionPassword = new System.Windows.Forms.Label();
            this.panelEncMethodInput = new System.Windows.Forms.Panel();
            this.textBoxEncryptionPassword = new System.Windows.Forms.MaskedTextBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panelAuthPassword.SuspendLayout();
            this.tableLayoutPanelAuthPassword.SuspendLayout();
            this.panelAuthPasswordInput.SuspendLayout();
            this.groupBoxAuth.SuspendLayout();
            this.tableLayoutPanelAuthentication.SuspendLayout();
            this.panelAuthMethod.SuspendLayout();
            this.tableLayoutPanelAuthMethod.SuspendLayout();
            this.panelAuthMethComboBox.SuspendLayout();
            this.panelUsername.SuspendLayout();
            this.tableLayoutPanelUsername.SuspendLayout();
            this.panelUsernameTextBox.SuspendLayout();
            this.groupBoxGeneral.SuspendLayout();
            this.tableLayoutPanelGeneral.SuspendLayout();
            this.panelContextName.SuspendLayout();
            this.tableLayoutPanelContext.SuspendLayout();
            this.panelContext.SuspendLayout();
            this.panelEncMethod.SuspendLayout();
            this.tableLayoutPanelEncMethod.SuspendLayout();
            this.panelEncMethodCombo.SuspendLayout();
            this.groupBoxENc.SuspendLayout();
            this.tableLayoutPanelEncryption.SuspendLayout();
            this.panelEncPassword.SuspendLayout();
            this.tableLayoutPanelEncPassword.SuspendLayout();
            this.panelEncMethodInput.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxAuthenticationPassword
            // 
            resources.ApplyResources(this.textBoxAuthenticationPassword, "textBoxAuthenticationPassword");
            this.textBoxAuthenticationPassword.Name = "textBoxAuthenticationPassword";
            this.textBoxAuthenticationPassword.PasswordChar = '*';
            this.textBoxAuthenticationPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // textBoxContextName
            // 
            resources.ApplyResources(this.textBoxContextName, "textBoxContextName");
            this.textBoxContextName.Name = "textBoxContextName";
            this.textBoxContextName.TextChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // panelAuthPassword
            // 
            this.panelAuthPassword.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelAuthPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAuthPassword.Controls.Add(this.tableLayoutPanelAuthPassword);
            resources.ApplyResources(this.panelAuthPassword, "panelAuthPassword");
            this.panelAuthPassword.Name = "panelAuthPassword";
            // 
            // tableLayoutPanelAuthPassword
            // 
            resources.ApplyResources(this.tableLayoutPanelAuthPassword, "tableLayoutPanelAuthPassword");
            this.tableLayoutPanelAuthPassword.Controls.Add(this.panelAuthPasswordInput, 0, 1);
            this.tableLayoutPanelAuthPassword.Controls.Add(this.labelAuthenticationPassword, 0, 0);
            this.tableLayoutPanelAuthPassword.Name = "tableLayoutPanelAuthPassword";
            // 
            // panelAuthPasswordInput
            // 
            this.panelAuthPasswordInput.Controls.Add(this.textBoxAuthenticationPassword);
            resources.ApplyResources(this.panelAuthPasswordInput, "panelAuthPasswordInput");
            this.panelAuthPasswordInput.Name = "panelAuthPasswordInput";
            // 
            // labelAuthenticationPassword
            // 
            resources.ApplyResources(this.labelAuthenticationPassword, "labelAuthenticationPassword");
            this.labelAuthenticationPassword.ForeColor = System.Drawing.Color.Black;
            this.labelAuthenticationPassword.Name = "labelAuthenticationPassword";
            // 
            // groupBoxAuth
            // 
            this.groupBoxAuth.Controls.Add(this.tableLayoutPanelAuthentication);
            resources.ApplyResources(this.groupBoxAuth, "groupBoxAuth");
            this.groupBoxAuth.ForeColor = System.Drawing.SystemColors.InfoText;
            this.groupBoxAuth.Name = "groupBoxAuth";
            this.groupBoxAuth.TabStop = false;
            // 
            // tableLayoutPanelAuthentication
            // 
            resources.ApplyResources(this.tableLayoutPanelAuthentication, "tableLayoutPanelAuthentication");
            this.tableLayoutPanelAuthentication.Controls.Add(this.panelAuthPassword, 0, 1);
            this.tableLayoutPanelAuthentication.Controls.Add(this.panelAuthMethod, 0, 0);
            this.tableLayoutPanelAuthentication.Name = "tableLayoutPanelAuthentication";
            // 
            // panelAuthMethod
            // 
            this.panelAuthMethod.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelAuthMethod.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAuthMethod.Controls.Add(this.tableLayoutPanelAuthMethod);
            resources.ApplyResources(this.panelAuthMethod, "panelAuthMethod");
            this.panelAuthMethod.Name = "panelAuthMethod";
            // 
            // tableLayoutPanelAuthMethod
            // 
            resources.ApplyResources(this.tableLayoutPanelAuthMethod, "tableLayoutPanelAuthMethod");
            this.tableLayoutPanelAuthMethod.Controls.Add(this.panelAuthMethComboBox, 0, 1);
            this.tableLayoutPanelAuthMethod.Controls.Add(this.labelAuthenticationMethod, 0, 0);
            this.tableLayoutPanelAuthMethod.Name = "tableLayoutPanelAuthMethod";
            // 
            // panelAuthMethComboBox
            // 
            this.panelAuthMethComboBox.Controls.Add(this.comboBoxAuthenticationMethod);
            resources.ApplyResources(this.panelAuthMethComboBox, "panelAuthMethComboBox");
            this.panelAuthMethComboBox.Name = "panelAuthMethComboBox";
            // 
            // comboBoxAuthenticationMethod
            // 
            resources.ApplyResources(this.comboBoxAuthenticationMethod, "comboBoxAuthenticationMethod");
            this.comboBoxAuthenticationMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAuthenticationMethod.FormattingEnabled = true;
            this.comboBoxAuthenticationMethod.Items.AddRange(new object[] {
            resources.GetString("comboBoxAuthenticationMethod.Items"),
            resources.GetString("comboBoxAuthenticationMethod.Items1"),
            resources.GetString("comboBoxAuthenticationMethod.Items2")});
            this.comboBoxAuthenticationMethod.Name = "comboBoxAuthenticationMethod";
            this.comboBoxAuthenticationMethod.SelectedValueChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // labelAuthenticationMethod
            // 
            resources.ApplyResources(this.labelAuthenticationMethod, "labelAuthenticationMethod");
            this.labelAuthenticationMethod.ForeColor = System.Drawing.Color.Black;
            this.labelAuthenticationMethod.Name = "labelAuthenticationMethod";
            // 
            // panelUsername
            // 
            this.panelUsername.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelUsername.Controls.Add(this.tableLayoutPanelUsername);
            resources.ApplyResources(this.panelUsername, "panelUsername");
            this.panelUsername.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panelUsername.Name = "panelUsername";
            // 
            // tableLayoutPanelUsername
            // 
            resources.ApplyResources(this.tableLayoutPanelUsername, "tableLayoutPanelUsername");
            this.tableLayoutPanelUsername.Controls.Add(this.panelUsernameTextBox, 0, 1);
            this.tableLayoutPanelUsername.Controls.Add(this.labelUsername, 0, 0);
            this.tableLayoutPanelUsername.Name = "tableLayoutPanelUsername";
            // 
            // panelUsernameTextBox
            // 
            this.panelUsernameTextBox.Controls.Add(this.textBoxUsername);
            resources.ApplyResources(this.panelUsernameTextBox, "panelUsernameTextBox");
            this.panelUsernameTextBox.Name = "panelUsernameTextBox";
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.TextChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // labelUsername
            // 
            this.labelUsername.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.ForeColor = System.Drawing.Color.Black;
            this.labelUsername.Name = "labelUsername";
            // 
            // groupBoxGeneral
            // 
            this.tableLayoutPanel.SetColumnSpan(this.groupBoxGeneral, 2);
            this.groupBoxGeneral.Controls.Add(this.tableLayoutPanelGeneral);
            resources.ApplyResources(this.groupBoxGeneral, "groupBoxGeneral");
            this.groupBoxGeneral.ForeColor = System.Drawing.SystemColors.InfoText;
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.TabStop = false;
            // 
            // tableLayoutPanelGeneral
            // 
            resources.ApplyResources(this.tableLayoutPanelGeneral, "tableLayoutPanelGeneral");
            this.tableLayoutPanelGeneral.Controls.Add(this.panelUsername, 0, 0);
            this.tableLayoutPanelGeneral.Controls.Add(this.panelContextName, 1, 0);
            this.tableLayoutPanelGeneral.Name = "tableLayoutPanelGeneral";
            // 
            // panelContextName
            // 
            this.panelContextName.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelContextName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelContextName.Controls.Add(this.tableLayoutPanelContext);
            resources.ApplyResources(this.panelContextName, "panelContextName");
            this.panelContextName.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panelContextName.Name = "panelContextName";
            // 
            // tableLayoutPanelContext
            // 
            resources.ApplyResources(this.tableLayoutPanelContext, "tableLayoutPanelContext");
            this.tableLayoutPanelContext.Controls.Add(this.panelContext, 0, 1);
            this.tableLayoutPanelContext.Controls.Add(this.labelContext, 0, 0);
            this.tableLayoutPanelContext.Name = "tableLayoutPanelContext";
            // 
            // panelContext
            // 
            this.panelContext.Controls.Add(this.textBoxContextName);
            resources.ApplyResources(this.panelContext, "panelContext");
            this.panelContext.Name = "panelContext";
            // 
            // labelContext
            // 
            resources.ApplyResources(this.labelContext, "labelContext");
            this.labelContext.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.labelContext.ForeColor = System.Drawing.Color.Black;
            this.labelContext.Name = "labelContext";
            // 
            // panelEncMethod
            // 
            this.panelEncMethod.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelEncMethod.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEncMethod.Controls.Add(this.tableLayoutPanelEncMethod);
            resources.ApplyResources(this.panelEncMethod, "panelEncMethod");
            this.panelEncMethod.Name = "panelEncMethod";
            // 
            // tableLayoutPanelEncMethod
            // 
            resources.ApplyResources(this.tableLayoutPanelEncMethod, "tableLayoutPanelEncMethod");
            this.tableLayoutPanelEncMethod.Controls.Add(this.labelEncryptionMethod, 0, 0);
            this.tableLayoutPanelEncMethod.Controls.Add(this.panelEncMethodCombo, 0, 1);
            this.tableLayoutPanelEncMethod.Name = "tableLayoutPanelEncMethod";
            // 
            // labelEncryptionMethod
            // 
            resources.ApplyResources(this.labelEncryptionMethod, "labelEncryptionMethod");
            this.labelEncryptionMethod.ForeColor = System.Drawing.Color.Black;
            this.labelEncryptionMethod.Name = "labelEncryptionMethod";
            // 
            // panelEncMethodCombo
            // 
            this.panelEncMethodCombo.Controls.Add(this.comboBoxEncryptionMethod);
            resources.ApplyResources(this.panelEncMethodCombo, "panelEncMethodCombo");
            this.panelEncMethodCombo.Name = "panelEncMethodCombo";
            // 
            // comboBoxEncryptionMethod
            // 
            resources.ApplyResources(this.comboBoxEncryptionMethod, "comboBoxEncryptionMethod");
            this.comboBoxEncryptionMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncryptionMethod.FormattingEnabled = true;
            this.comboBoxEncryptionMethod.Items.AddRange(new object[] {
            resources.GetString("comboBoxEncryptionMethod.Items"),
            resources.GetString("comboBoxEncryptionMethod.Items1"),
            resources.GetString("comboBoxEncryptionMethod.Items2")});
            this.comboBoxEncryptionMethod.Name = "comboBoxEncryptionMethod";
            this.comboBoxEncryptionMethod.SelectedValueChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // groupBoxENc
            // 
            this.groupBoxENc.Controls.Add(this.tableLayoutPanelEncryption);
            resources.ApplyResources(this.groupBoxENc, "groupBoxENc");
            this.groupBoxENc.ForeColor = System.Drawing.SystemColors.InfoText;
            this.groupBoxENc.Name = "groupBoxENc";
            this.groupBoxENc.TabStop = false;
            // 
            // tableLayoutPanelEncryption
            // 
            resources.ApplyResources(this.tableLayoutPanelEncryption, "tableLayoutPanelEncryption");
            this.tableLayoutPanelEncryption.Controls.Add(this.panelEncPassword, 0, 1);
            this.tableLayoutPanelEncryption.Controls.Add(this.panelEncMethod, 0, 0);
            this.tableLayoutPanelEncryption.Name = "tableLayoutPanelEncryption";
            // 
            // panelEncPassword
            // 
            this.panelEncPassword.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelEncPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEncPassword.Controls.Add(this.tableLayoutPanelEncPassword);
            resources.ApplyResources(this.panelEncPassword, "panelEncPassword");
            this.panelEncPassword.Name = "panelEncPassword";
            // 
            // tableLayoutPanelEncPassword
            // 
            resources.ApplyResources(this.tableLayoutPanelEncPassword, "tableLayoutPanelEncPassword");
            this.tableLayoutPanelEncPassword.Controls.Add(this.labelEncryptionPassword, 0, 0);
            this.tableLayoutPanelEncPassword.Controls.Add(this.panelEncMethodInput, 0, 1);
            this.tableLayoutPanelEncPassword.Name = "tableLayoutPanelEncPassword";
            // 
            // labelEncryptionPassword
            // 
            resources.ApplyResources(this.labelEncryptionPassword, "labelEncryptionPassword");
            this.labelEncryptionPassword.ForeColor = System.Drawing.Color.Black;
            this.labelEncryptionPassword.Name = "labelEncryptionPassword";
            // 
            // panelEncMethodInput
            // 
            this.panelEncMethodInput.Controls.Add(this.textBoxEncryptionPassword);
            resources.ApplyResources(this.panelEncMethodInput, "panelEncMethodInput");
            this.panelEncMethodInput.Name = "panelEncMethodInput";
            // 
            // textBoxEncryptionPassword
            // 
            resources.ApplyResources(this.textBoxEncryptionPassword, "textBoxEncryptionPassword");
            this.textBoxEncryptionPassword.Name = "textBoxEncryptionPassword";
            this.textBoxEncryptionPassword.PasswordChar = '*';
            this.textBoxEncryptionPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.groupBoxENc, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.groupBoxGeneral, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.groupBoxAuth, 1, 1);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // AssistanceStepActionSnmpVersionConfig
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "AssistanceStepActionSnmpVersionConfig";
            resources.ApplyResources(this, "$this");
            this.panelAuthPassword.ResumeLayout(false);
            this.tableLayoutPanelAuthPassword.ResumeLayout(false);
            this.panelAuthPasswordInput.ResumeLayout(false);
            this.panelAuthPasswordInput.PerformLayout();
            this.groupBoxAuth.ResumeLayout(false);
            this.tableLayoutPanelAuthentication.ResumeLayout(false);
            this.panelAuthMethod.ResumeLayout(false);
            this.tableLayoutPanelAuthMethod.ResumeLayout(false);
            this.panelAuthMethComboBox.ResumeLayout(false);
            this.panelUsername.ResumeLayout(false);
            this.tableLayoutPanelUsername.ResumeLayout(false);
            this.panelUsernameTextBox.ResumeLayout(false);
            this.panelUsernameTextBox.PerformLayout();
            this.groupBoxGeneral.ResumeLayout(false);
            this.tableLayoutPanelGeneral.ResumeLayout(false);
            this.panelContextName.ResumeLayout(false);
            this.tableLayoutPanelContext.ResumeLayout(false);
            this.panelContext.ResumeLayout(false);
            this.panelContext.PerformLayout();
            this.panelEncMethod.ResumeLayout(false);
            this.tableLayoutPanelEncMethod.ResumeLayout(false);
            this.panelEncMethodCombo.ResumeLayout(false);
            this.groupBoxENc.ResumeLayout(false);
            this.tableLayoutPanelEncryption.ResumeLayout(false);
            this.panelEncPassword.ResumeLayout(false);
            this.tableLayoutPanelEncPassword.ResumeLayout(false);
            this.panelEncMethodInput.ResumeLayout(false);
            this.panelEncMethodInput.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
