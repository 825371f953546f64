/*
 * Wizard step built on AssistanceStepActionWmi that adds one text box for the command line of an
 * ActionWmiStartProcess. The EditObject setter and ApplySettings first let the base handle the
 * object, then copy CommandLine into the box or back out. An object of any other type only reaches
 * the base.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.ServerSentinel.OSLibrary.Actions;
using Cysaren.ServerSentinel.OSLibrary.actioncontrols;

namespace Cysaren.SensorLibrary.ActionControls
{
    /// <summary>
    /// <see cref="AssistanceStepActionWmi"/> that edits the command line of an <see cref="ActionWmiStartProcess"/>.
    /// </summary>
    public class AssistanceStepActionStartProcess : AssistanceStepActionWmi
    {
        private IContainer components;
        private Label labelCommandLine;
        private TextBox textBoxCommandLine;

        public AssistanceStepActionStartProcess()
        {
            InitializeComponent();
        }

        public override string Title
        {
            get { return Cysaren.ServerSentinel.OSLibrary.Properties.Resources.AssistanceStepActionStartProcess_Title; }
        }

        public override string SubTitle
        {
            get { return Cysaren.ServerSentinel.OSLibrary.Properties.Resources.AssistanceStepActionStartProcess_SubTitle; }
        }

        public override object EditObject
        {
            get { return base.EditObject; }
            set
            {
                base.EditObject = value;
#pragma warning disable 618,612
                // ActionWmiStartProcess is marked obsolete, so warnings 618 and 612 are switched
                // off only around this cast.
                var lAction = value as ActionWmiStartProcess;
#pragma warning restore 618,612
                if (lAction != null)
                    textBoxCommandLine.Text = lAction.CommandLine;
            }
        }

        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);
#pragma warning disable 618,612
            var lAction = pEditObject as ActionWmiStartProcess;
#pragma warning restore 618,612
            if (lAction != null)
                lAction.CommandLine = textBoxCommandLine.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// After adding, the label and then the text box are each moved to child index 0. This
        /// leaves the text box at 0 and the label at 1, in front of any controls the base step
        /// adds.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(AssistanceStepActionStartProcess));
            labelCommandLine = new Label();
            textBoxCommandLine = new TextBox();
            SuspendLayout();
            resources.ApplyResources(labelCommandLine, "labelCommandLine");
            labelCommandLine.Name = "labelCommandLine";
            resources.ApplyResources(textBoxCommandLine, "textBoxCommandLine");
            textBoxCommandLine.Name = "textBoxCommandLine";
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(textBoxCommandLine);
            Controls.Add(labelCommandLine);
            Name = "AssistanceStepActionStartProcess";
            Controls.SetChildIndex(labelCommandLine, 0);
            Controls.SetChildIndex(textBoxCommandLine, 0);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
