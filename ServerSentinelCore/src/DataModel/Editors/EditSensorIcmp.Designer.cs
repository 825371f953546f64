using Cysaren.ServerSentinel.GUI.HelperForms;
namespace Cysaren.DataModel.Editors
{
    partial class EditSensorIcmp
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label labelRemotehost;
        private System.Windows.Forms.Label labelNumSamples;
        private System.Windows.Forms.NumericUpDown selectNumberOfPings;
        private System.Windows.Forms.Label labelIntermediateTime;
        private Cysaren.Forms.UserControls.UserControlMilliSlider userProbeIntermediateTime;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelPingTextbox;
        private System.Windows.Forms.Panel panelRemoteHostTextbox;
        private System.Windows.Forms.ToolTip toolTipICMP;
        private Cysaren.Forms.ExtendedPanel extendedPanelIcmpOptions;
        private Cysaren.DataModel.UserControls.ServerComputerComboBox comboBoxRemoteHost;

        /// <summary>
        /// Creates the controls of the editor and lays them out from top to bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var layout = new System.Windows.Forms.FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Fill, FlowDirection = System.Windows.Forms.FlowDirection.TopDown, AutoScroll = true, WrapContents = false };
            this.labelRemotehost = new System.Windows.Forms.Label { Name = "labelRemotehost" };
            layout.Controls.Add(this.labelRemotehost);
            this.labelNumSamples = new System.Windows.Forms.Label { Name = "labelNumSamples" };
            layout.Controls.Add(this.labelNumSamples);
            this.selectNumberOfPings = new System.Windows.Forms.NumericUpDown { Name = "selectNumberOfPings" };
            layout.Controls.Add(this.selectNumberOfPings);
            this.labelIntermediateTime = new System.Windows.Forms.Label { Name = "labelIntermediateTime" };
            layout.Controls.Add(this.labelIntermediateTime);
            this.userProbeIntermediateTime = new Cysaren.Forms.UserControls.UserControlMilliSlider { Name = "userProbeIntermediateTime" };
            layout.Controls.Add(this.userProbeIntermediateTime);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel { Name = "tableLayoutPanel1" };
            layout.Controls.Add(this.tableLayoutPanel1);
            this.panel1 = new System.Windows.Forms.Panel { Name = "panel1" };
            layout.Controls.Add(this.panel1);
            this.panelPingTextbox = new System.Windows.Forms.Panel { Name = "panelPingTextbox" };
            layout.Controls.Add(this.panelPingTextbox);
            this.panelRemoteHostTextbox = new System.Windows.Forms.Panel { Name = "panelRemoteHostTextbox" };
            layout.Controls.Add(this.panelRemoteHostTextbox);
            this.toolTipICMP = new System.Windows.Forms.ToolTip(this.components);
            this.extendedPanelIcmpOptions = new Cysaren.Forms.ExtendedPanel { Name = "extendedPanelIcmpOptions" };
            layout.Controls.Add(this.extendedPanelIcmpOptions);
            this.comboBoxRemoteHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox { Name = "comboBoxRemoteHost" };
            layout.Controls.Add(this.comboBoxRemoteHost);
            this.Controls.Add(layout);
            this.Name = "EditSensorIcmp";
        }
    }
}
