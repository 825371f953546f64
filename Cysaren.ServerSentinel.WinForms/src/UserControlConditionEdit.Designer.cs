using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI
{
    partial class UserControlConditionEdit
    {
        // Layout of the evaluation options: one row per way of performing the actions, a legend below.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxEvaluationOptions = new GroupBox();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.tableLayoutPanelMultiple = new TableLayoutPanel();
            this.panelOnce = new Panel();
            this.panelAlways = new Panel();
            this.panelOnceFailure = new Panel();
            this.panelWarnOnceAfter = new Panel();
            this.panelNumericUpDown = new Panel();
            this.radioButtonWarnOnce = new RadioButton();
            this.radioButtonWarnAlways = new RadioButton();
            this.radioButtonOnceFailure = new RadioButton();
            this.radioButtonWarnOnceAfter = new RadioButton();
            this.numericUpDownWarnOnceAfter = new NumericUpDown();
            this.labelXeq1 = new Label();
            this.panelLegend = new Panel();
            this.labelLegend = new Label();
            this.labelPerformAction = new Label();
            this.labelConditionTrue = new Label();
            this.labelConditionFalse = new Label();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWarnOnceAfter)).BeginInit();
            this.SuspendLayout();

            this.radioButtonWarnOnce.AutoSize = true;
            this.radioButtonWarnOnce.Location = new Point(4, 4);
            this.radioButtonWarnOnce.Name = "radioButtonWarnOnce";
            this.radioButtonWarnOnce.Text = "Perform the actions once, when the condition becomes true";
            this.radioButtonWarnOnce.CheckedChanged += new System.EventHandler(this.radioButtonWarnOnce_CheckedChanged);
            this.panelOnce.Controls.Add(this.radioButtonWarnOnce);

            this.radioButtonWarnAlways.AutoSize = true;
            this.radioButtonWarnAlways.Location = new Point(4, 4);
            this.radioButtonWarnAlways.Name = "radioButtonWarnAlways";
            this.radioButtonWarnAlways.Text = "Perform the actions at every check the condition is true";
            this.radioButtonWarnAlways.CheckedChanged += new System.EventHandler(this.OnRadioButtonWarnAlwaysCheckedChanged);
            this.panelAlways.Controls.Add(this.radioButtonWarnAlways);

            this.radioButtonOnceFailure.AutoSize = true;
            this.radioButtonOnceFailure.Location = new Point(4, 4);
            this.radioButtonOnceFailure.Name = "radioButtonOnceFailure";
            this.radioButtonOnceFailure.Text = "Perform the actions once per failure";
            this.radioButtonOnceFailure.CheckedChanged += new System.EventHandler(this.OnRadioButtonOnceFailureCheckedChanged);
            this.panelOnceFailure.Controls.Add(this.radioButtonOnceFailure);

            this.radioButtonWarnOnceAfter.AutoSize = true;
            this.radioButtonWarnOnceAfter.Location = new Point(4, 4);
            this.radioButtonWarnOnceAfter.Name = "radioButtonWarnOnceAfter";
            this.radioButtonWarnOnceAfter.CheckedChanged += new System.EventHandler(this.OnRadioButtonWarnOnceAfterCheckedChanged);
            this.numericUpDownWarnOnceAfter.Location = new Point(0, 0);
            this.numericUpDownWarnOnceAfter.Minimum = 1;
            this.numericUpDownWarnOnceAfter.Maximum = 1000;
            this.numericUpDownWarnOnceAfter.Value = 2;
            this.numericUpDownWarnOnceAfter.Width = 60;
            this.numericUpDownWarnOnceAfter.Name = "numericUpDownWarnOnceAfter";
            this.numericUpDownWarnOnceAfter.ValueChanged += new System.EventHandler(this.OnNumericUpDownWarnOnceAfterValueChanged);
            this.labelXeq1.AutoSize = true;
            this.labelXeq1.Location = new Point(66, 3);
            this.labelXeq1.Name = "labelXeq1";
            this.labelXeq1.Text = "consecutive matches";
            this.panelNumericUpDown.Controls.Add(this.numericUpDownWarnOnceAfter);
            this.panelNumericUpDown.Controls.Add(this.labelXeq1);
            this.panelNumericUpDown.Location = new Point(24, 28);
            this.panelNumericUpDown.Size = new Size(260, 26);
            this.panelNumericUpDown.Name = "panelNumericUpDown";
            this.panelWarnOnceAfter.Controls.Add(this.radioButtonWarnOnceAfter);
            this.panelWarnOnceAfter.Controls.Add(this.panelNumericUpDown);

            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.Dock = DockStyle.Top;
            this.tableLayoutPanel.Height = 150;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            foreach (Panel lRow in new[] { this.panelOnce, this.panelAlways, this.panelOnceFailure })
            {
                lRow.Dock = DockStyle.Fill;
                lRow.Height = 28;
                this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
                this.tableLayoutPanel.Controls.Add(lRow);
            }
            this.panelWarnOnceAfter.Dock = DockStyle.Fill;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 58F));
            this.tableLayoutPanel.Controls.Add(this.panelWarnOnceAfter);
            this.tableLayoutPanelMultiple.Dock = DockStyle.Fill;
            this.tableLayoutPanelMultiple.Name = "tableLayoutPanelMultiple";

            this.groupBoxEvaluationOptions.Controls.Add(this.tableLayoutPanelMultiple);
            this.groupBoxEvaluationOptions.Controls.Add(this.tableLayoutPanel);
            this.groupBoxEvaluationOptions.Dock = DockStyle.Fill;
            this.groupBoxEvaluationOptions.Name = "groupBoxEvaluationOptions";
            this.groupBoxEvaluationOptions.Text = "Perform the actions";

            this.labelLegend.AutoSize = true;
            this.labelLegend.Location = new Point(4, 4);
            this.labelLegend.Name = "labelLegend";
            this.labelLegend.Text = "Legend:";
            this.pictureBox1.Location = new Point(70, 4);
            this.pictureBox1.Size = new Size(16, 16);
            this.pictureBox1.Image = Properties.Resources.green;
            this.labelConditionFalse.AutoSize = true;
            this.labelConditionFalse.Location = new Point(90, 4);
            this.labelConditionFalse.Name = "labelConditionFalse";
            this.labelConditionFalse.Text = "condition false";
            this.pictureBox2.Location = new Point(190, 4);
            this.pictureBox2.Size = new Size(16, 16);
            this.pictureBox2.Image = Properties.Resources.red;
            this.labelConditionTrue.AutoSize = true;
            this.labelConditionTrue.Location = new Point(210, 4);
            this.labelConditionTrue.Name = "labelConditionTrue";
            this.labelConditionTrue.Text = "condition true";
            this.pictureBox3.Location = new Point(310, 4);
            this.pictureBox3.Size = new Size(16, 16);
            this.pictureBox3.Image = Properties.Resources.start16;
            this.labelPerformAction.AutoSize = true;
            this.labelPerformAction.Location = new Point(330, 4);
            this.labelPerformAction.Name = "labelPerformAction";
            this.labelPerformAction.Text = "actions performed";
            this.panelLegend.Controls.AddRange(new Control[] { this.labelLegend, this.pictureBox1, this.labelConditionFalse, this.pictureBox2, this.labelConditionTrue, this.pictureBox3, this.labelPerformAction });
            this.panelLegend.Dock = DockStyle.Bottom;
            this.panelLegend.Height = 26;
            this.panelLegend.Name = "panelLegend";

            this.Controls.Add(this.groupBoxEvaluationOptions);
            this.Controls.Add(this.panelLegend);
            this.Name = "UserControlConditionEdit";
            this.Size = new Size(460, 240);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWarnOnceAfter)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
