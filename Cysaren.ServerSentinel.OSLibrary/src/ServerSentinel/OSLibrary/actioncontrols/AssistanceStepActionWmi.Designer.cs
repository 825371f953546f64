using Cysaren.Utils.Forms;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.OSLibrary.actioncontrols
{
    partial class AssistanceStepActionWmi
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxExecAccountOptions;
        private Label labelUncHost;
        private Label labelPassword;
        private Label labelUsername;
        private TextBox textBoxPassword;
        private TextBox textBoxAccountUsername;
        private Cysaren.DataModel.UserControls.ServerComputerComboBox comboBoxUncHost;
        private TextBox domainTextBox;
        private Label domainLabel;
        private ToolTip toolTip;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepActionWmi));
            this.groupBoxExecAccountOptions = new System.Windows.Forms.GroupBox();
            this.domainTextBox = new System.Windows.Forms.TextBox();
            this.domainLabel = new System.Windows.Forms.Label();
            this.comboBoxUncHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.labelUncHost = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelUsername = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxAccountUsername = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxExecAccountOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxUncHost)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxExecAccountOptions
            // 
            this.groupBoxExecAccountOptions.Controls.Add(this.domainTextBox);
            this.groupBoxExecAccountOptions.Controls.Add(this.domainLabel);
            this.groupBoxExecAccountOptions.Controls.Add(this.comboBoxUncHost);
            this.groupBoxExecAccountOptions.Controls.Add(this.labelUncHost);
            this.groupBoxExecAccountOptions.Controls.Add(this.labelPassword);
            this.groupBoxExecAccountOptions.Controls.Add(this.labelUsername);
            this.groupBoxExecAccountOptions.Controls.Add(this.textBoxPassword);
            this.groupBoxExecAccountOptions.Controls.Add(this.textBoxAccountUsername);
            resources.ApplyResources(this.groupBoxExecAccountOptions, "groupBoxExecAccountOptions");
            this.groupBoxExecAccountOptions.Name = "groupBoxExecAccountOptions";
            this.groupBoxExecAccountOptions.TabStop = false;
            // 
            // domainTextBox
            // 
            resources.ApplyResources(this.domainTextBox, "domainTextBox");
            this.domainTextBox.Name = "domainTextBox";
            this.toolTip.SetToolTip(this.domainTextBox, resources.GetString("domainTextBox.ToolTip"));
            // 
            // domainLabel
            // 
            resources.ApplyResources(this.domainLabel, "domainLabel");
            this.domainLabel.Name = "domainLabel";
            // 
            // comboBoxUncHost
            // 
            resources.ApplyResources(this.comboBoxUncHost, "comboBoxUncHost");
            this.comboBoxUncHost.DropDownWidthAutoAdjust = false;
            this.comboBoxUncHost.FormattingEnabled = true;
            this.comboBoxUncHost.LowerCase = true;
            this.comboBoxUncHost.Name = "comboBoxUncHost";
            this.comboBoxUncHost.Sorted = true;
            this.comboBoxUncHost.TextChanged += new System.EventHandler(this.OnServerComputerComboBoxSelectedIndexChanged);
            this.comboBoxUncHost.SelectedIndexChanged += new System.EventHandler(this.OnServerComputerComboBoxSelectedIndexChanged);
            // 
            // labelUncHost
            // 
            resources.ApplyResources(this.labelUncHost, "labelUncHost");
            this.labelUncHost.Name = "labelUncHost";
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
            this.toolTip.SetToolTip(this.textBoxPassword, resources.GetString("textBoxPassword.ToolTip"));
            // 
            // textBoxAccountUsername
            // 
            resources.ApplyResources(this.textBoxAccountUsername, "textBoxAccountUsername");
            this.textBoxAccountUsername.Name = "textBoxAccountUsername";
            this.toolTip.SetToolTip(this.textBoxAccountUsername, resources.GetString("textBoxAccountUsername.ToolTip"));
            // 
            // AssistanceStepActionWmi
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxExecAccountOptions);
            this.Name = "AssistanceStepActionWmi";
            this.groupBoxExecAccountOptions.ResumeLayout(false);
            this.groupBoxExecAccountOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxUncHost)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
