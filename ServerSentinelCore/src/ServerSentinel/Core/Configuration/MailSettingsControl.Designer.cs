namespace Cysaren.ServerSentinel.Core.Configuration
{
    partial class MailSettingsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailSettingsControl));
            this.usernameLabel = new System.Windows.Forms.Label();
            this.usernameTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.authenticationLabel = new System.Windows.Forms.Label();
            this.accountSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.accountSettingsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.useAuthenticationCheckBox = new System.Windows.Forms.CheckBox();
            this.passwordTextBox = new System.Windows.Forms.MaskedTextBox();
            this.serverTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.serverLabel = new System.Windows.Forms.Label();
            this.portNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.authenticationEnumComboBox = new Cysaren.Forms.EnumComboBox();
            this.serverTextBox = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.addressesGroupBox = new System.Windows.Forms.GroupBox();
            this.addressesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.senderTextBox = new System.Windows.Forms.TextBox();
            this.RecipientsComboBox = new Cysaren.ActiveDirectory.ADMailAddressesComboBox();
            this.senderLabel = new System.Windows.Forms.Label();
            this.recipientLabel = new System.Windows.Forms.Label();
            this.serverGroupBox = new System.Windows.Forms.GroupBox();
            this.labelRecipient = new System.Windows.Forms.Label();
            this.textBoxSender = new System.Windows.Forms.TextBox();
            this.accountSettingsGroupBox.SuspendLayout();
            this.accountSettingsTableLayoutPanel.SuspendLayout();
            this.serverTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverTextBox)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.addressesGroupBox.SuspendLayout();
            this.addressesTableLayoutPanel.SuspendLayout();
            this.serverGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // usernameLabel
            // 
            resources.ApplyResources(this.usernameLabel, "usernameLabel");
            this.accountSettingsTableLayoutPanel.SetColumnSpan(this.usernameLabel, 2);
            this.usernameLabel.Name = "usernameLabel";
            // 
            // usernameTextBox
            // 
            resources.ApplyResources(this.usernameTextBox, "usernameTextBox");
            this.usernameTextBox.Name = "usernameTextBox";
            // 
            // passwordLabel
            // 
            this.accountSettingsTableLayoutPanel.SetColumnSpan(this.passwordLabel, 2);
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Name = "passwordLabel";
            // 
            // authenticationLabel
            // 
            this.serverTableLayoutPanel.SetColumnSpan(this.authenticationLabel, 3);
            resources.ApplyResources(this.authenticationLabel, "authenticationLabel");
            this.authenticationLabel.Name = "authenticationLabel";
            // 
            // accountSettingsGroupBox
            // 
            this.accountSettingsGroupBox.Controls.Add(this.accountSettingsTableLayoutPanel);
            resources.ApplyResources(this.accountSettingsGroupBox, "accountSettingsGroupBox");
            this.accountSettingsGroupBox.Name = "accountSettingsGroupBox";
            this.accountSettingsGroupBox.TabStop = false;
            // 
            // accountSettingsTableLayoutPanel
            // 
            resources.ApplyResources(this.accountSettingsTableLayoutPanel, "accountSettingsTableLayoutPanel");
            this.accountSettingsTableLayoutPanel.Controls.Add(this.useAuthenticationCheckBox, 0, 0);
            this.accountSettingsTableLayoutPanel.Controls.Add(this.usernameLabel, 0, 1);
            this.accountSettingsTableLayoutPanel.Controls.Add(this.passwordLabel, 0, 3);
            this.accountSettingsTableLayoutPanel.Controls.Add(this.passwordTextBox, 1, 4);
            this.accountSettingsTableLayoutPanel.Controls.Add(this.usernameTextBox, 1, 2);
            this.accountSettingsTableLayoutPanel.Name = "accountSettingsTableLayoutPanel";
            // 
            // useAuthenticationCheckBox
            // 
            resources.ApplyResources(this.useAuthenticationCheckBox, "useAuthenticationCheckBox");
            this.accountSettingsTableLayoutPanel.SetColumnSpan(this.useAuthenticationCheckBox, 2);
            this.useAuthenticationCheckBox.Checked = true;
            this.useAuthenticationCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.useAuthenticationCheckBox.Name = "useAuthenticationCheckBox";
            this.useAuthenticationCheckBox.UseVisualStyleBackColor = true;
            this.useAuthenticationCheckBox.CheckedChanged += new System.EventHandler(this.OnUseAuthenticationCheckedChanged);
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            // 
            // serverTableLayoutPanel
            // 
            resources.ApplyResources(this.serverTableLayoutPanel, "serverTableLayoutPanel");
            this.serverTableLayoutPanel.Controls.Add(this.serverLabel, 0, 0);
            this.serverTableLayoutPanel.Controls.Add(this.portNumericUpDown, 2, 1);
            this.serverTableLayoutPanel.Controls.Add(this.authenticationEnumComboBox, 1, 4);
            this.serverTableLayoutPanel.Controls.Add(this.authenticationLabel, 0, 3);
            this.serverTableLayoutPanel.Controls.Add(this.serverTextBox, 1, 1);
            this.serverTableLayoutPanel.Name = "serverTableLayoutPanel";
            // 
            // serverLabel
            // 
            resources.ApplyResources(this.serverLabel, "serverLabel");
            this.serverTableLayoutPanel.SetColumnSpan(this.serverLabel, 3);
            this.serverLabel.Name = "serverLabel";
            // 
            // portNumericUpDown
            // 
            resources.ApplyResources(this.portNumericUpDown, "portNumericUpDown");
            this.portNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.portNumericUpDown.Minimum = new decimal(new int[] {
            22,
            0,
            0,
            0});
            this.portNumericUpDown.Name = "portNumericUpDown";
            this.portNumericUpDown.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // authenticationEnumComboBox
            // 
            resources.ApplyResources(this.authenticationEnumComboBox, "authenticationEnumComboBox");
            this.serverTableLayoutPanel.SetColumnSpan(this.authenticationEnumComboBox, 2);
            this.authenticationEnumComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.authenticationEnumComboBox.DropDownWidthAutoAdjust = false;
            this.authenticationEnumComboBox.EnumType = typeof(LumiSoft.Net.SslMode);
            this.authenticationEnumComboBox.FormattingEnabled = true;
            this.authenticationEnumComboBox.Items.AddRange(new object[] {
            resources.GetString("authenticationEnumComboBox.Items"),
            resources.GetString("authenticationEnumComboBox.Items1"),
            resources.GetString("authenticationEnumComboBox.Items2")});
            this.authenticationEnumComboBox.Name = "authenticationEnumComboBox";
            this.authenticationEnumComboBox.RemoteResource = null;
            this.authenticationEnumComboBox.SelectedEnumAsText = null;
            // 
            // serverTextBox
            // 
            resources.ApplyResources(this.serverTextBox, "serverTextBox");
            this.serverTextBox.DropDownWidthAutoAdjust = false;
            this.serverTextBox.FormattingEnabled = true;
            this.serverTextBox.LowerCase = false;
            this.serverTextBox.Name = "serverTextBox";
            this.serverTextBox.Sorted = true;
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.addressesGroupBox, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.serverGroupBox, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.accountSettingsGroupBox, 0, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // addressesGroupBox
            // 
            this.addressesGroupBox.Controls.Add(this.addressesTableLayoutPanel);
            resources.ApplyResources(this.addressesGroupBox, "addressesGroupBox");
            this.addressesGroupBox.Name = "addressesGroupBox";
            this.addressesGroupBox.TabStop = false;
            // 
            // addressesTableLayoutPanel
            // 
            resources.ApplyResources(this.addressesTableLayoutPanel, "addressesTableLayoutPanel");
            this.addressesTableLayoutPanel.Controls.Add(this.senderTextBox, 1, 4);
            this.addressesTableLayoutPanel.Controls.Add(this.RecipientsComboBox, 1, 1);
            this.addressesTableLayoutPanel.Controls.Add(this.senderLabel, 0, 3);
            this.addressesTableLayoutPanel.Controls.Add(this.recipientLabel, 0, 0);
            this.addressesTableLayoutPanel.Name = "addressesTableLayoutPanel";
            // 
            // senderTextBox
            // 
            resources.ApplyResources(this.senderTextBox, "senderTextBox");
            this.senderTextBox.Name = "senderTextBox";
            // 
            // RecipientsComboBox
            // 
            resources.ApplyResources(this.RecipientsComboBox, "RecipientsComboBox");
            this.RecipientsComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.RecipientsComboBox.DropDownWidthAutoAdjust = false;
            this.RecipientsComboBox.FormattingEnabled = true;
            this.RecipientsComboBox.Name = "RecipientsComboBox";
            // 
            // senderLabel
            // 
            this.addressesTableLayoutPanel.SetColumnSpan(this.senderLabel, 2);
            resources.ApplyResources(this.senderLabel, "senderLabel");
            this.senderLabel.Name = "senderLabel";
            // 
            // recipientLabel
            // 
            this.addressesTableLayoutPanel.SetColumnSpan(this.recipientLabel, 2);
            resources.ApplyResources(this.recipientLabel, "recipientLabel");
            this.recipientLabel.Name = "recipientLabel";
            // 
            // serverGroupBox
            // 
            this.serverGroupBox.Controls.Add(this.serverTableLayoutPanel);
            resources.ApplyResources(this.serverGroupBox, "serverGroupBox");
            this.serverGroupBox.Name = "serverGroupBox";
            this.serverGroupBox.TabStop = false;
            // 
            // labelRecipient
            // 
            resources.ApplyResources(this.labelRecipient, "labelRecipient");
            this.labelRecipient.Name = "labelRecipient";
            // 
            // textBoxSender
            // 
            resources.ApplyResources(this.textBoxSender, "textBoxSender");
            this.textBoxSender.Name = "textBoxSender";
            // 
            // MailSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.MinimumSize = new System.Drawing.Size(480, 420);
            this.Name = "MailSettingsControl";
            this.accountSettingsGroupBox.ResumeLayout(false);
            this.accountSettingsTableLayoutPanel.ResumeLayout(false);
            this.accountSettingsTableLayoutPanel.PerformLayout();
            this.serverTableLayoutPanel.ResumeLayout(false);
            this.serverTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverTextBox)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.addressesGroupBox.ResumeLayout(false);
            this.addressesTableLayoutPanel.ResumeLayout(false);
            this.addressesTableLayoutPanel.PerformLayout();
            this.serverGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private Cysaren.DataModel.UserControls.ServerComputerComboBox serverTextBox;
        private Cysaren.Forms.EnumComboBox authenticationEnumComboBox;
        private System.Windows.Forms.Label usernameLabel;
        private System.Windows.Forms.TextBox usernameTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label authenticationLabel;
        private System.Windows.Forms.GroupBox accountSettingsGroupBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.GroupBox addressesGroupBox;
        private System.Windows.Forms.Label recipientLabel;
        private Cysaren.ActiveDirectory.ADMailAddressesComboBox RecipientsComboBox;
        private System.Windows.Forms.TextBox senderTextBox;
        private System.Windows.Forms.MaskedTextBox passwordTextBox;
        private System.Windows.Forms.TableLayoutPanel accountSettingsTableLayoutPanel;
        private System.Windows.Forms.Label serverLabel;
        private System.Windows.Forms.NumericUpDown portNumericUpDown;
        private System.Windows.Forms.Label senderLabel;
        private System.Windows.Forms.TableLayoutPanel addressesTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel serverTableLayoutPanel;
        private System.Windows.Forms.CheckBox useAuthenticationCheckBox;
        private System.Windows.Forms.Label labelRecipient;
        private System.Windows.Forms.TextBox textBoxSender;
        private System.Windows.Forms.GroupBox serverGroupBox;
    }
}
