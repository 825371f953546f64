namespace Cysaren.DataModel.actioncontrols
{
    using Cysaren.ServerSentinel.Core.Properties;
    using Cysaren.DataModel.UserControls;
    using System.Windows.Forms;

    partial class AssistanceStepExecuteActionAccountInfos
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label labelPassword;
        private Label labelUsername;
        private TextBox textBoxPassword;
        private TextBox textBoxAccountUsername;
        private Label labelDomain;
        private TextBox textBoxDomain;
        private Label labelUncHost;
        private ServerComputerComboBox comboBoxUncHost;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepExecuteActionAccountInfos));
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelUsername = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxAccountUsername = new System.Windows.Forms.TextBox();
            this.comboBoxUncHost = new ServerComputerComboBox();
            this.textBoxDomain = new System.Windows.Forms.TextBox();
            this.labelUncHost = new System.Windows.Forms.Label();
            this.labelDomain = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxUncHost)).BeginInit();
            this.SuspendLayout();
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            // 
            // textBoxAccountUsername
            // 
            resources.ApplyResources(this.textBoxAccountUsername, "textBoxAccountUsername");
            this.textBoxAccountUsername.Name = "textBoxAccountUsername";
            // 
            // comboBoxUncHost
            // 
            resources.ApplyResources(this.comboBoxUncHost, "comboBoxUncHost");
            this.comboBoxUncHost.DropDownWidthAutoAdjust = false;
            this.comboBoxUncHost.FormattingEnabled = true;
            this.comboBoxUncHost.LowerCase = true;
            this.comboBoxUncHost.Name = "comboBoxUncHost";
            this.comboBoxUncHost.Sorted = true;
            this.comboBoxUncHost.TextUpdate += new System.EventHandler(this.OnComboBoxUncHostTextUpdate);
            // 
            // textBoxDomain
            // 
            resources.ApplyResources(this.textBoxDomain, "textBoxDomain");
            this.textBoxDomain.Name = "textBoxDomain";
            // 
            // labelUncHost
            // 
            resources.ApplyResources(this.labelUncHost, "labelUncHost");
            this.labelUncHost.Name = "labelUncHost";
            // 
            // labelDomain
            // 
            resources.ApplyResources(this.labelDomain, "labelDomain");
            this.labelDomain.Name = "labelDomain";
            // 
            // AssistanceFormActionDontExecute
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelDomain);
            this.Controls.Add(this.textBoxDomain);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.labelUsername);
            this.Controls.Add(this.textBoxAccountUsername);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.comboBoxUncHost);
            this.Controls.Add(this.labelUncHost);
            this.Name = "AssistanceFormActionDontExecute";
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxUncHost)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
