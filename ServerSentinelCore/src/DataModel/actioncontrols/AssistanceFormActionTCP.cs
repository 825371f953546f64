/*
 * Builds a TCP-action assistance dialog, handing the AssistanceForm base a fixed sequence of three
 * steps (settings, commands, name and description) through the AssistanceSteps override.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Cysaren.Utils.Forms;


namespace Cysaren.DataModel.actioncontrols
{
    public class AssistanceFormActionTCP : AssistanceForm
    {
        private IContainer components;
        private SentinelHelpProvider sentinelHelpProvider;

        public AssistanceFormActionTCP()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each form instance creates its own step objects, and the array order is the sequence
        /// handed to the base class.
        /// </summary>
        private readonly AssistanceStep[] m_AssistanceSteps = new AssistanceStep[] {
            new AssistanceStepActionTCPSettings (), 
            new AssistanceStepActionTCPCommands (),
            new AssistanceStepActionNameDescription () 
        };
        public override AssistanceStep[] AssistanceSteps { get { return m_AssistanceSteps; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while resources are applied, so it is recalculated once at
        /// ResumeLayout.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AssistanceFormActionTCP));
            this.sentinelHelpProvider = new SentinelHelpProvider();
            this.SuspendLayout();
            resources.ApplyResources(this.sentinelHelpProvider, "sentinelHelpProvider");
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.sentinelHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.sentinelHelpProvider.SetHelpNavigator(this, ((HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AssistanceFormActionTCP";
            this.sentinelHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ResumeLayout(false);
        }
    }

}
