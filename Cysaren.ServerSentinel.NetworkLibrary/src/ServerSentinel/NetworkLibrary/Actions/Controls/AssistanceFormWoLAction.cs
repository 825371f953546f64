/*
 * Windows Forms dialog that hands its AssistanceForm base a fixed pair of steps through the
 * AssistanceSteps override, a WoL action step then a name and description step.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Cysaren.DataModel.actioncontrols;
using Cysaren.Utils.Forms;

namespace Cysaren.ServerSentinel.NetworkLibrary.Actions.Controls
{
    public class AssistanceFormWoLAction : AssistanceForm
    {
        private readonly AssistanceStep[] m_AssistanceSteps;
        private IContainer components;
        public override AssistanceStep[] AssistanceSteps { get { return m_AssistanceSteps; } }

        public AssistanceFormWoLAction()
        {
            // Array is filled once here and returned by reference each time AssistanceSteps is
            // read.
            m_AssistanceSteps = new AssistanceStep[] {
                new AssistanceStepActionWoL(),
                new AssistanceStepActionNameDescription()
            };
            InitializeComponent();
        }
        # region Designer
        protected override void Dispose(bool disposing)
        {
            // Shown code never assigns components, so this null check keeps disposal from
            // throwing.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (AssistanceFormWoLAction));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "AssistanceFormWoLAction";
            ResumeLayout(false);
        }
        #endregion
    }
}
