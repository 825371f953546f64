using System;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;


namespace Cysaren.DataModel.actioncontrols
{
    partial class AssistanceStepActionNetworkPowerSocketPort
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private UserControlNetworkPowerSocketPort userControlNetworkPowerSocketPort4;
		private UserControlNetworkPowerSocketPort userControlNetworkPowerSocketPort2;
		private UserControlNetworkPowerSocketPort userControlNetworkPowerSocketPort3;
		private UserControlNetworkPowerSocketPort userControlNetworkPowerSocketPort1;
		private System.Windows.Forms.Label interruptDurationLabel;
		private System.Windows.Forms.NumericUpDown interruptDurationNumericUpDown;
		private System.Windows.Forms.Panel panel1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( Boolean disposing)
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
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepActionNetworkPowerSocketPort));
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.userControlNetworkPowerSocketPort4 = new Cysaren.DataModel.actioncontrols.UserControlNetworkPowerSocketPort();
			this.userControlNetworkPowerSocketPort2 = new Cysaren.DataModel.actioncontrols.UserControlNetworkPowerSocketPort();
			this.userControlNetworkPowerSocketPort3 = new Cysaren.DataModel.actioncontrols.UserControlNetworkPowerSocketPort();
			this.userControlNetworkPowerSocketPort1 = new Cysaren.DataModel.actioncontrols.UserControlNetworkPowerSocketPort();
			this.panel1 = new System.Windows.Forms.Panel();
			this.interruptDurationLabel = new System.Windows.Forms.Label();
			this.interruptDurationNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.tableLayoutPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.interruptDurationNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.userControlNetworkPowerSocketPort4, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.userControlNetworkPowerSocketPort2, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.userControlNetworkPowerSocketPort3, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.userControlNetworkPowerSocketPort1, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.panel1, 0, 2);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// userControlNetworkPowerSocketPort4
			// 
			resources.ApplyResources(this.userControlNetworkPowerSocketPort4, "userControlNetworkPowerSocketPort4");
			this.userControlNetworkPowerSocketPort4.Name = "userControlNetworkPowerSocketPort4";
			this.userControlNetworkPowerSocketPort4.Operation = Cysaren.DataModel.Utils.Enums.SwitchPowerOperations.Noop;
			this.userControlNetworkPowerSocketPort4.PortNumber = 0;
			// 
			// userControlNetworkPowerSocketPort2
			// 
			resources.ApplyResources(this.userControlNetworkPowerSocketPort2, "userControlNetworkPowerSocketPort2");
			this.userControlNetworkPowerSocketPort2.Name = "userControlNetworkPowerSocketPort2";
			this.userControlNetworkPowerSocketPort2.Operation = Cysaren.DataModel.Utils.Enums.SwitchPowerOperations.Noop;
			this.userControlNetworkPowerSocketPort2.PortNumber = 0;
			// 
			// userControlNetworkPowerSocketPort3
			// 
			resources.ApplyResources(this.userControlNetworkPowerSocketPort3, "userControlNetworkPowerSocketPort3");
			this.userControlNetworkPowerSocketPort3.Name = "userControlNetworkPowerSocketPort3";
			this.userControlNetworkPowerSocketPort3.Operation = Cysaren.DataModel.Utils.Enums.SwitchPowerOperations.Noop;
			this.userControlNetworkPowerSocketPort3.PortNumber = 0;
			// 
			// userControlNetworkPowerSocketPort1
			// 
			resources.ApplyResources(this.userControlNetworkPowerSocketPort1, "userControlNetworkPowerSocketPort1");
			this.userControlNetworkPowerSocketPort1.Name = "userControlNetworkPowerSocketPort1";
			this.userControlNetworkPowerSocketPort1.Operation = Cysaren.DataModel.Utils.Enums.SwitchPowerOperations.Noop;
			this.userControlNetworkPowerSocketPort1.PortNumber = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.interruptDurationLabel);
			this.panel1.Controls.Add(this.interruptDurationNumericUpDown);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// interruptDurationLabel
			// 
			resources.ApplyResources(this.interruptDurationLabel, "interruptDurationLabel");
			this.interruptDurationLabel.Name = "interruptDurationLabel";
			// 
			// interruptDurationNumericUpDown
			// 
			resources.ApplyResources(this.interruptDurationNumericUpDown, "interruptDurationNumericUpDown");
			this.interruptDurationNumericUpDown.Name = "interruptDurationNumericUpDown";
			this.interruptDurationNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// AssistanceStepActionNetworkPowerSocketPort
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "AssistanceStepActionNetworkPowerSocketPort";
			this.tableLayoutPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.interruptDurationNumericUpDown)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion
    }
}
