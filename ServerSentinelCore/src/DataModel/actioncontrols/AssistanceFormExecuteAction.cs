/*
 * Builds a wizard form for an execute action from three steps in fixed order (account details,
 * action details, then name and description), exposed through the AssistanceSteps override.
 */
using System.Windows.Forms;
using n = NHibernate;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Utils.Forms;

namespace Cysaren.DataModel.actioncontrols
{
    public partial class AssistanceFormExecuteAction : AssistanceForm
    {
        public override AssistanceStep[] AssistanceSteps
        {
            get
            {
                return m_AssistanceSteps;
            }
        }

        /// <summary>
        /// Created once per form, so every read of AssistanceSteps returns the same step instances.
        /// </summary>
        readonly AssistanceStep[] m_AssistanceSteps = new AssistanceStep[] { 
            new AssistanceStepExecuteActionAccountInfos(),
            new AssistanceStepExecuteActionInfos(),
            new AssistanceStepActionNameDescription(), 
        };

        public AssistanceFormExecuteAction()
        {
            // Applies the localized resources and help-provider settings from the designer part.
            InitializeComponent();
        }
    }
}
