/*
 * A wizard form for a signal-light action that builds its list of steps once in the constructor
 * and returns it from the AssistanceSteps override. The designer code only applies localized
 * resources and help-provider settings to the form itself.
 */
using Cysaren.DataModel;
using Cysaren.Utils.Forms;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.UsbLibrary.ActionControls
{
    public class AssistanceFormSignalLight : AssistanceForm
    {
        private readonly AssistanceStep[] m_AssistanceSteps;
        private System.ComponentModel.IContainer components;
        private SentinelHelpProvider sentinelHelpProvider;

        public override AssistanceStep[] AssistanceSteps
        {
            get { return m_AssistanceSteps; }
        }

        public AssistanceFormSignalLight()
        {
            // The array is created before InitializeComponent and never reassigned, so
            // AssistanceSteps always returns the same two step instances: signal-light
            // configuration first, then name and description.
            m_AssistanceSteps = new AssistanceStep[] { new AssistanceStepConfigureSignalLight(), 
                                                       new Cysaren.DataModel.actioncontrols.AssistanceStepActionNameDescription() };
            InitializeComponent();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceFormSignalLight));
            this.sentinelHelpProvider = new SentinelHelpProvider();
            this.SuspendLayout();
            // 
            // sentinelHelpProvider
            // 
            resources.ApplyResources(this.sentinelHelpProvider, "sentinelHelpProvider");
            // 
            // AssistanceFormSignalLight
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.sentinelHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeywordExt"));
            this.sentinelHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator1"))));
            this.Name = "AssistanceFormSignalLight";
            this.sentinelHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp1"))));
            this.ResumeLayout(false);
        }
    }
}
