/*
 * Shows an identifier, its access text and its description in a borderless, read-only modal popup
 * placed beside the calling form. The Return button or the Escape key closes it.
 */
using System;
using System.Windows.Forms;
using Cysaren.DataModel.Sensors.Snmp;

namespace Cysaren.DataModel.Actions.Snmp.Controls
{
    public class FormTreeDetails : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonReturn;
        private System.Windows.Forms.GroupBox groupBoxOid;
        private System.Windows.Forms.TextBox textBoxOid;
        private System.Windows.Forms.GroupBox groupBoxDesc;
        private System.Windows.Forms.TextBox textBoxDesc;
        private System.Windows.Forms.GroupBox groupBoxAccess;
        private System.Windows.Forms.TextBox textBoxAccess;

        public FormTreeDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Converts the caller's client origin to screen coordinates, so CalculatePosition can
        /// place the popup from the caller's size and position. A null or empty description is
        /// replaced by the one MIBAccess returns for pOid. The caller becomes the dialog's owner.
        /// </summary>
        public void ShowDetails(string pOid, string pAccess, string pDescription, System.Windows.Forms.Form pControl)
        {
            var pos = pControl.PointToScreen(new System.Drawing.Point(0, 0));
            Location = SnmpUtils.CalculatePosition(pControl.Width, pControl.Height, pos.X, pos.Y, this);
            textBoxAccess.Text = pAccess;
            textBoxOid.Text = pOid;
            if (string.IsNullOrEmpty(pDescription))
            {
                pDescription = MIBAccess.GetDescriptionByOid(pOid);
            }
            textBoxDesc.Text = pDescription;
            ShowDialog(pControl);
        }

        private void OnButtonReturnClick(Object pSender, EventArgs pArgs)
        {
            Close();
        }

        /// <summary>
        /// Closes on Escape as a second way out besides CancelButton, because the form has neither
        /// border nor control box.
        /// </summary>
        void OnFormTreeDetailsKeyUp(object sender, KeyEventArgs pArgs)
        {
            if (pArgs.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTreeDetails));
            this.buttonReturn = new System.Windows.Forms.Button();
            this.groupBoxOid = new System.Windows.Forms.GroupBox();
            this.textBoxOid = new System.Windows.Forms.TextBox();
            this.groupBoxDesc = new System.Windows.Forms.GroupBox();
            this.textBoxDesc = new System.Windows.Forms.TextBox();
            this.groupBoxAccess = new System.Windows.Forms.GroupBox();
            this.textBoxAccess = new System.Windows.Forms.TextBox();
            this.groupBoxOid.SuspendLayout();
            this.groupBoxDesc.SuspendLayout();
            this.groupBoxAccess.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonReturn
            // 
            resources.ApplyResources(this.buttonReturn, "buttonReturn");
            this.buttonReturn.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.buttonReturn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonReturn.Name = "buttonReturn";
            this.buttonReturn.UseVisualStyleBackColor = false;
            this.buttonReturn.Click += new System.EventHandler(this.OnButtonReturnClick);
            // 
            // groupBoxOid
            // 
            resources.ApplyResources(this.groupBoxOid, "groupBoxOid");
            this.groupBoxOid.Controls.Add(this.textBoxOid);
            this.groupBoxOid.ForeColor = System.Drawing.Color.Black;
            this.groupBoxOid.Name = "groupBoxOid";
            this.groupBoxOid.TabStop = false;
            // 
            // textBoxOid
            // 
            this.textBoxOid.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textBoxOid, "textBoxOid");
            this.textBoxOid.ForeColor = System.Drawing.Color.Black;
            this.textBoxOid.Name = "textBoxOid";
            this.textBoxOid.ReadOnly = true;
            // 
            // groupBoxDesc
            // 
            resources.ApplyResources(this.groupBoxDesc, "groupBoxDesc");
            this.groupBoxDesc.Controls.Add(this.textBoxDesc);
            this.groupBoxDesc.ForeColor = System.Drawing.Color.Black;
            this.groupBoxDesc.Name = "groupBoxDesc";
            this.groupBoxDesc.TabStop = false;
            // 
            // textBoxDesc
            // 
            this.textBoxDesc.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textBoxDesc, "textBoxDesc");
            this.textBoxDesc.ForeColor = System.Drawing.Color.Black;
            this.textBoxDesc.Name = "textBoxDesc";
            this.textBoxDesc.ReadOnly = true;
            // 
            // groupBoxAccess
            // 
            resources.ApplyResources(this.groupBoxAccess, "groupBoxAccess");
            this.groupBoxAccess.Controls.Add(this.textBoxAccess);
            this.groupBoxAccess.ForeColor = System.Drawing.Color.Black;
            this.groupBoxAccess.Name = "groupBoxAccess";
            this.groupBoxAccess.TabStop = false;
            // 
            // textBoxAccess
            // 
            this.textBoxAccess.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textBoxAccess, "textBoxAccess");
            this.textBoxAccess.ForeColor = System.Drawing.Color.Black;
            this.textBoxAccess.Name = "textBoxAccess";
            this.textBoxAccess.ReadOnly = true;
            // 
            // FormTreeDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.CancelButton = this.buttonReturn;
            this.ControlBox = false;
            this.Controls.Add(this.groupBoxAccess);
            this.Controls.Add(this.groupBoxDesc);
            this.Controls.Add(this.groupBoxOid);
            this.Controls.Add(this.buttonReturn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormTreeDetails";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnFormTreeDetailsKeyUp);
            this.groupBoxOid.ResumeLayout(false);
            this.groupBoxOid.PerformLayout();
            this.groupBoxDesc.ResumeLayout(false);
            this.groupBoxDesc.PerformLayout();
            this.groupBoxAccess.ResumeLayout(false);
            this.groupBoxAccess.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
