/*
 * Gives its AssistanceForm base a fixed sequence of three steps, for settings, then port, then
 * name and description, through the overridden AssistanceSteps property.
 */
namespace Cysaren.DataModel.actioncontrols
{
    using Cysaren.Utils.Forms;

    public partial class AssistanceFormActionNetworkPowerSocket : AssistanceForm
    {
        #region Fields

        /// <summary>
        /// Each form instance creates its own step objects once, and every AssistanceSteps call
        /// returns this same array.
        /// </summary>
        private readonly AssistanceStep[] m_AssistanceSteps = new AssistanceStep[]
        {
            new AssistanceStepActionNetworkPowerSocketSettings(),
            new AssistanceStepActionNetworkPowerSocketPort(),
            new AssistanceStepActionNameDescription()
        };

        #endregion

        #region Constructors and Destructors

        public AssistanceFormActionNetworkPowerSocket()
        {
            // Sets up the help provider and applies the form's resources.
            this.InitializeComponent();
        }

        #endregion

        #region Properties

        public override AssistanceStep[] AssistanceSteps
        {
            get
            {
                return this.m_AssistanceSteps;
            }
        }

        #endregion
    }
}
