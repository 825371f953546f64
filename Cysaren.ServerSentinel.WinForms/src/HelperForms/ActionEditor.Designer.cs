using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI.HelperForms
{
    partial class ActionEditor
    {
        // Layout of the action editor: the action's settings fill the window, the settings hints and the buttons sit below.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new Panel();
            this.userControlActionEdit1 = new Cysaren.ServerSentinel.GUI.UserControls.UserControlActionEdit();
            this.groupBoxSettingsHints = new GroupBox();
            this.labelHints = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.buttonCancel = new Button();
            this.buttonOk = new Button();
            this.buttonTestAction = new Button();
            this.buttonDeleteAction = new Button();
            this.buttonAssistant = new Button();
            this.toolTipActionDialog = new ToolTip(this.components);
            this.sentinelHelpProvider = new Cysaren.DataModel.SentinelHelpProvider();
            this.panel1.SuspendLayout();
            this.groupBoxSettingsHints.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            this.userControlActionEdit1.Dock = DockStyle.Fill;
            this.userControlActionEdit1.Name = "userControlActionEdit1";
            this.panel1.Controls.Add(this.userControlActionEdit1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Name = "panel1";

            this.labelHints.Dock = DockStyle.Fill;
            this.labelHints.Name = "labelHints";
            this.groupBoxSettingsHints.Controls.Add(this.labelHints);
            this.groupBoxSettingsHints.Dock = DockStyle.Bottom;
            this.groupBoxSettingsHints.Height = 90;
            this.groupBoxSettingsHints.Name = "groupBoxSettingsHints";
            this.groupBoxSettingsHints.Text = "Hints";

            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Image = Properties.Resources.close16;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonCancel.AutoSize = true;
            this.buttonOk.Image = Properties.Resources.ok16;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Text = "OK";
            this.buttonOk.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonOk.AutoSize = true;
            this.buttonOk.Click += new System.EventHandler(this.OnButtonOkClick);
            this.buttonTestAction.Image = Properties.Resources.start16;
            this.buttonTestAction.Name = "buttonTestAction";
            this.buttonTestAction.Text = "Test";
            this.buttonTestAction.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonTestAction.AutoSize = true;
            this.buttonTestAction.Click += new System.EventHandler(this.OnButtonTestActionClick);
            this.buttonDeleteAction.Image = Properties.Resources.delete_16;
            this.buttonDeleteAction.Name = "buttonDeleteAction";
            this.buttonDeleteAction.Text = "Delete";
            this.buttonDeleteAction.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonDeleteAction.AutoSize = true;
            this.buttonDeleteAction.Click += new System.EventHandler(this.OnButtonDeleteActionClick);
            this.buttonAssistant.Image = Properties.Resources.wizard16;
            this.buttonAssistant.Name = "buttonAssistant";
            this.buttonAssistant.Text = "Assistant...";
            this.buttonAssistant.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonAssistant.AutoSize = true;
            this.buttonAssistant.Click += new System.EventHandler(this.OnButtonShowAssistantClick);
            this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel1.Controls.Add(this.buttonOk);
            this.flowLayoutPanel1.Controls.Add(this.buttonTestAction);
            this.flowLayoutPanel1.Controls.Add(this.buttonDeleteAction);
            this.flowLayoutPanel1.Controls.Add(this.buttonAssistant);
            this.flowLayoutPanel1.Dock = DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Height = 38;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";

            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(620, 520);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBoxSettingsHints);
            this.Controls.Add(this.flowLayoutPanel1);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "ActionEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Action";
            this.FormClosed += new FormClosedEventHandler(this.OnActionEditorFormClosed);
            this.KeyDown += new KeyEventHandler(this.ActionEditor_KeyDown);
            this.panel1.ResumeLayout(false);
            this.groupBoxSettingsHints.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
