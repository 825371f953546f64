/*
 * Builds the wizard for the write-event-log action from two steps in fixed order: the action's own
 * settings step, then the shared name and description step. The steps are created once in the
 * constructor, before the designer layout runs, and the same array is returned on every read of
 * AssistanceSteps.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel.actioncontrols;
using Cysaren.Utils.Forms;

namespace Cysaren.DataModel.ActionControls
{
    /// <summary>
    /// Assistant of the action: its settings, then its name and description.
    /// </summary>
    public class AssistanceFormActionWriteEventLog : AssistanceForm
    {
        private readonly AssistanceStep[] m_AssistanceSteps;
        private IContainer components;

        public override AssistanceStep[] AssistanceSteps
        {
            get { return m_AssistanceSteps; }
        }

        public AssistanceFormActionWriteEventLog()
        {
            // The step array is filled before InitializeComponent, so AssistanceSteps is never
            // null once construction has finished.
            m_AssistanceSteps = new AssistanceStep[] {
                new AssistanceStepActionWriteEventLog(),
                new AssistanceStepActionNameDescription()
            };
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so here it stays null and only the
            // base disposal runs.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AssistanceFormActionWriteEventLog));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "AssistanceFormActionWriteEventLog";
            ResumeLayout(false);
        }
    }
}
