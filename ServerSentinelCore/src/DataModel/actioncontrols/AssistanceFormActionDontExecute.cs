/*
 * Defines a wizard-style assistance form whose only step edits an action's name and description.
 * The constructor loads the form's layout and its help settings (keyword, navigator, and whether
 * help is shown) from the form's resources.
 */
using Cysaren.Utils.Forms;

namespace Cysaren.DataModel.actioncontrols
{
    public class AssistanceFormActionDontExecute : Cysaren.Utils.Forms.AssistanceForm
    {
        #region AssistanceForm

        /// <summary>
        /// The base class reads the steps through AssistanceSteps, so this one-element array makes
        /// the form a single step long.
        /// </summary>
        private readonly AssistanceStep[] m_AssistanceSteps = new AssistanceStep[]
        {
            new AssistanceStepActionNameDescription()
        };

        public override AssistanceStep[] AssistanceSteps => m_AssistanceSteps;

        #endregion

        #region Constructor

        public AssistanceFormActionDontExecute()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var lResources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceFormActionDontExecute));
            sentinelHelpProvider = new SentinelHelpProvider();

            this.SuspendLayout();
            //
            // SentinelHelpProvider
            //
            lResources.ApplyResources(this.sentinelHelpProvider, "sentinelHelpProvider");
            //
            // AssistanceFormActionDontExecute
            //
            lResources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.sentinelHelpProvider.SetHelpKeyword(this, lResources.GetString("$this.HelpKeyword"));
            this.sentinelHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(lResources.GetObject("$this.HelpNavigator"))));
            this.Name = "AssistanceFormActionDontExecute";
            this.sentinelHelpProvider.SetShowHelp(this, ((bool)(lResources.GetObject("$this.ShowHelp"))));
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private SentinelHelpProvider sentinelHelpProvider;
    }
}
