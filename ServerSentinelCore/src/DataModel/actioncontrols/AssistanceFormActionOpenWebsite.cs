/*
 * Sets up the open-website action as a two-step wizard: first the website step, then the name and
 * description step.
 */
using Cysaren.Utils.Forms;

namespace Cysaren.DataModel.actioncontrols
{
    public partial class AssistanceFormActionOpenWebsite : AssistanceForm
    {
        /// <summary>
        /// The array is built once per form, and AssistanceSteps returns this same instance on
        /// every call.
        /// </summary>
        private readonly AssistanceStep[] m_AssistanceSteps = new AssistanceStep[] {
            new AssistanceStepActionOpenWebsite(),
            new AssistanceStepActionNameDescription(),
        };

        public override AssistanceStep[] AssistanceSteps
        {
            get { return m_AssistanceSteps; }
        }
        
        public AssistanceFormActionOpenWebsite()
        {
            InitializeComponent();
        }
        
    }
}
