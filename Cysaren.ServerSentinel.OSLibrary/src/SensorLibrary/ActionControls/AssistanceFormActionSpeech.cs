/*
 * Builds the speech action's wizard from two steps: AssistanceStepActionSpeech for the text, voice
 * and balloon tip, then the shared name and description step. The form itself only loads its
 * localized resources.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel.actioncontrols;
using Cysaren.Utils.Forms;

namespace Cysaren.SensorLibrary.ActionControls
{
    /// <summary>
    /// Assistant of the action: its settings, then its name and description.
    /// </summary>
    public class AssistanceFormActionSpeech : AssistanceForm
    {
        private readonly AssistanceStep[] m_AssistanceSteps;
        private IContainer components;

        public override AssistanceStep[] AssistanceSteps
        {
            get { return m_AssistanceSteps; }
        }

        public AssistanceFormActionSpeech()
        {
            m_AssistanceSteps = new AssistanceStep[] {
                new AssistanceStepActionSpeech(),
                new AssistanceStepActionNameDescription()
            };
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// ApplyResources with "$this" sets the form's own properties from its resource entries,
        /// between SuspendLayout and ResumeLayout so that layout runs once.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AssistanceFormActionSpeech));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "AssistanceFormActionSpeech";
            ResumeLayout(false);
        }
    }
}
