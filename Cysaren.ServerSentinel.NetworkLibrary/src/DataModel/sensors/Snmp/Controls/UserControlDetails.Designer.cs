/*
 * Layout of UserControlDetails (its designer part is not in the first commit): label and text box
 * rows for name, OID, value, access and description, written in plain form from the fields the
 * control uses.
 */
namespace Cysaren.DataModel.Sensors.Snmp.Controls
{
    partial class UserControlDetails
    {
        private void InitializeComponent()
        {
            this.label_Name = new System.Windows.Forms.Label();
            this.textBox_Name = new System.Windows.Forms.TextBox();
            this.label_Oid = new System.Windows.Forms.Label();
            this.textBox_Oid = new System.Windows.Forms.TextBox();
            this.label_Value = new System.Windows.Forms.Label();
            this.textBox_Value = new System.Windows.Forms.TextBox();
            this.label_Tag = new System.Windows.Forms.Label();
            this.textBox_Tag = new System.Windows.Forms.TextBox();
            this.label_Description = new System.Windows.Forms.Label();
            this.textBox_Description = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            System.Windows.Forms.Label[] lLabels = { label_Name, label_Oid, label_Value, label_Tag, label_Description };
            System.Windows.Forms.TextBox[] lBoxes = { textBox_Name, textBox_Oid, textBox_Value, textBox_Tag, textBox_Description };
            string[] lTexts = { "Name", "OID", "Value", "Access", "Description" };
            for (int i = 0; i < lLabels.Length; i++)
            {
                lLabels[i].Location = new System.Drawing.Point(3, 6 + i * 26);
                lLabels[i].Size = new System.Drawing.Size(80, 20);
                lLabels[i].Name = "label_" + lTexts[i];
                lLabels[i].Text = lTexts[i];
                lBoxes[i].Location = new System.Drawing.Point(86, 3 + i * 26);
                lBoxes[i].Size = new System.Drawing.Size(260, 20);
                lBoxes[i].Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                lBoxes[i].ReadOnly = true;
                lBoxes[i].Name = "textBox_" + lTexts[i];
                this.Controls.Add(lLabels[i]);
                this.Controls.Add(lBoxes[i]);
            }
            this.textBox_Description.Multiline = true;
            this.textBox_Description.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_Description.Size = new System.Drawing.Size(260, 80);
            this.textBox_Description.Anchor |= System.Windows.Forms.AnchorStyles.Bottom;
            this.Name = "UserControlDetails";
            this.Size = new System.Drawing.Size(350, 190);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
