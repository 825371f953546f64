using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.UserControls;
using Cysaren.ServerSentinel.GUI.HelperForms;

namespace Cysaren.DataModel.Sensors.Net
{
    partial class EditTCPSensor
    {   
        private System.ComponentModel.IContainer components = null;
        private Cysaren.Forms.ExtendedPanel extendedPanelTCPOptions;
        private System.Windows.Forms.Label labelUncHost;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.NumericUpDown numericUpDownPort;
        private ServerComputerComboBox comboBoxHost;
    }
}
