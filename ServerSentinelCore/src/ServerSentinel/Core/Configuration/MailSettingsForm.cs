/*
 * Dialog for editing e-mail notification settings held in MailSettingsControl. The constructor
 * loads the stored settings into the control after InitializeComponent, so they replace the
 * designer placeholder values. OK saves only when at least one recipient is given, otherwise it
 * warns and keeps the dialog open. The test button sends a mail through the control and shows the
 * outcome as the button image.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.DataModel.actioncontrols;

namespace Cysaren.ServerSentinel.Core.Configuration
{
    public class MailSettingsForm : Form
    {
        /// <summary>Hidden-string table: zeroes (see README).</summary>
        internal static int[] ႨႨ = new int[38];

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label hintLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private MailSettingsControl mailSettingsControl;
        private System.Windows.Forms.Button sendTestMailButton;

        public MailSettingsForm()
        {
            InitializeComponent();

            if (ApplicationSettings.IsBrandingVersion)
                Icon = ApplicationSettings.ApplicationIcon;

            // The button borrows the control's image list; index 0 is the starting image, 1 marks
            // success and 2 failure.
            sendTestMailButton.ImageList = mailSettingsControl.ImageList;
            sendTestMailButton.ImageIndex = 0;

            mailSettingsControl.LoadSettings();
        }

        private void OnCancelButtonClick(object pSender, EventArgs pEventArgs)
        {
            // Only a first start, with no recipient stored, keeps a fixed one so that it does not ask again.
            if (!string.IsNullOrEmpty(Settings.Template.EmailRecipients))
                return;
            mailSettingsControl.Recipient = new[] { Properties.Resources.SendNetMessage_TestMessage };
            mailSettingsControl.SaveSettings();
        }

        private void OnOkButtonClick(object pSender, EventArgs pEventArgs)
        {
            if (!mailSettingsControl.Recipient.Any())
            {
                MessageBox.Show(Properties.Resources.SetupMailSettings_YouMustProvideAtLeastOneRecipient, Properties.Resources.SetupMailSettings_ConfigurationIncomplete, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // okButton has DialogResult OK, so the form would close on this click; resetting
                // it to None keeps the dialog open so a recipient can be added.
                DialogResult = DialogResult.None;
            }
            else
                mailSettingsControl.SaveSettings();
        }

        private void OnSendTestMailButtonClick(object pSender, EventArgs pEventArgs)
        {
            var Result = mailSettingsControl.SendTestMail();
            
            // Any other result leaves the previous image in place.
            if (Result == MailSendResult.Failed)
                sendTestMailButton.ImageIndex = 2;
            else if (Result == MailSendResult.Success)
                sendTestMailButton.ImageIndex = 1;

            sendTestMailButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MailSettingsForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.mailSettingsControl = new MailSettingsControl();
            this.hintLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.sendTestMailButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OnOkButtonClick);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.okButton, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.mailSettingsControl, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.hintLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.cancelButton, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.sendTestMailButton, 0, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // MailSettingsControl
            // 
            this.tableLayoutPanel.SetColumnSpan(this.mailSettingsControl, 3);
            resources.ApplyResources(this.mailSettingsControl, "MailSettingsControl");
            this.mailSettingsControl.Name = "mailSettingsControl";
            this.mailSettingsControl.Password = "password";
            this.mailSettingsControl.Port = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.mailSettingsControl.Sender = "sender";
            this.mailSettingsControl.Server = "server";
            this.mailSettingsControl.Username = "username";
            this.mailSettingsControl.UseSSL = false;
            this.mailSettingsControl.UseTLS = false;
            // 
            // hintLabel
            // 
            this.tableLayoutPanel.SetColumnSpan(this.hintLabel, 3);
            resources.ApplyResources(this.hintLabel, "hintLabel");
            this.hintLabel.Name = "hintLabel";
            // 
            // sendTestMailButton
            // 
            resources.ApplyResources(this.sendTestMailButton, "sendTestMailButton");
            this.sendTestMailButton.Image = global::Cysaren.ServerSentinel.Core.Properties.Resources.mail_32;
            this.sendTestMailButton.Name = "sendTestMailButton";
            this.sendTestMailButton.UseVisualStyleBackColor = true;
            this.sendTestMailButton.Click += new System.EventHandler(this.OnSendTestMailButtonClick);
            // 
            // MailSettingsForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "MailSettingsForm";
            this.ShowInTaskbar = false;
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
