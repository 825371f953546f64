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
    }
}
