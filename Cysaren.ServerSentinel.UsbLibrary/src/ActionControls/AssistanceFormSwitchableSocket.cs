/*
 * Defines a wizard form for the switchable socket action, which offers its two steps through
 * AssistanceSteps.
 */
using Cysaren.DataModel.actioncontrols;
using Cysaren.ServerSentinel.UsbLibrary.Properties;
using Cysaren.Utils.Forms;
namespace Cysaren.ServerSentinel.UsbLibrary.ActionControls {
    public partial class AssistanceFormSwitchableSocket : AssistanceForm {
        private readonly AssistanceStep[] m_AssistanceSteps;
        public override AssistanceStep[] AssistanceSteps {
            get { return m_AssistanceSteps; }
        }
        public AssistanceFormSwitchableSocket() {
            // The array is filled before InitializeComponent runs. Its order sets the step order:
            // socket configuration first, then name and description.
            m_AssistanceSteps = new AssistanceStep[]{
				new AssistanceStepConfigureSwitchableSocket(),
				new AssistanceStepActionNameDescription(),
			};
            InitializeComponent();
        }
    }
}
