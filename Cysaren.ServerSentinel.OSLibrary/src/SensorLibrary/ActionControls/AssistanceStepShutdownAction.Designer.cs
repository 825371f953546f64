using System.Windows.Forms;
using Cysaren.Forms;

namespace Cysaren.SensorLibrary.ActionControls
{
    partial class AssistanceStepShutdownAction
    {
        private System.ComponentModel.IContainer components;
        private Label labelShutdownOperation;
        private EnumComboBox enumComboBoxShutdownOperation;
        private ToolTip toolTip;
        private CheckBox forceCheckBox;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepShutdownAction));
            this.labelShutdownOperation = new System.Windows.Forms.Label();
            this.enumComboBoxShutdownOperation = new Cysaren.Forms.EnumComboBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.forceCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelShutdownOperation
            // 
            resources.ApplyResources(this.labelShutdownOperation, "labelShutdownOperation");
            this.labelShutdownOperation.Name = "labelShutdownOperation";
            // 
            // enumComboBoxShutdownOperation
            // 
            resources.ApplyResources(this.enumComboBoxShutdownOperation, "enumComboBoxShutdownOperation");
            this.enumComboBoxShutdownOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enumComboBoxShutdownOperation.EnumType = null;
            this.enumComboBoxShutdownOperation.FormattingEnabled = true;
            this.enumComboBoxShutdownOperation.Name = "enumComboBoxShutdownOperation";
            this.enumComboBoxShutdownOperation.RemoteResource = null;
            this.enumComboBoxShutdownOperation.SelectedEnumAsText = null;
            this.toolTip.SetToolTip(this.enumComboBoxShutdownOperation, resources.GetString("enumComboBoxShutdownOperation.ToolTip"));
            // 
            // forceCheckBox
            // 
            resources.ApplyResources(this.forceCheckBox, "forceCheckBox");
            this.forceCheckBox.Name = "forceCheckBox";
            this.toolTip.SetToolTip(this.forceCheckBox, resources.GetString("forceCheckBox.ToolTip"));
            this.forceCheckBox.UseVisualStyleBackColor = true;
            // 
            // AssistanceStepShutdownAction
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.forceCheckBox);
            this.Controls.Add(this.enumComboBoxShutdownOperation);
            this.Controls.Add(this.labelShutdownOperation);
            this.Name = "AssistanceStepShutdownAction";
            this.Controls.SetChildIndex(this.labelShutdownOperation, 0);
            this.Controls.SetChildIndex(this.enumComboBoxShutdownOperation, 0);
            this.Controls.SetChildIndex(this.forceCheckBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
