/*
 * Wizard step that copies an ActionSpeechSynthesis's message, voice name and balloon tip flag into
 * a text box, a drop-down and a check box, and back again. Setting EditObject loads the controls,
 * and ApplySettings writes them to the given action. Both pass the object to the base first and
 * ignore any object of another type.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Cysaren.ServerSentinel.OSLibrary.Actions;
using Cysaren.Utils.Forms;

namespace Cysaren.SensorLibrary.ActionControls
{
    /// <summary>
    /// <see cref="AssistanceStep"/> that edits the text, the voice and the balloon tip of an <see cref="ActionSpeechSynthesis"/>.
    /// </summary>
    public class AssistanceStepActionSpeech : AssistanceStep
    {
        private IContainer components;
        private Label labelMessage;
        private TextBox textBoxMessage;
        private Label labelVoice;
        private ComboBox comboBoxVoice;
        private CheckBox checkBoxShowBalloonTip;

        public AssistanceStepActionSpeech()
        {
            InitializeComponent();
            // Lists the voice names that VoiceNameConverter offers, asked with no type descriptor
            // context; a null result leaves the drop-down empty.
            var lVoices = new VoiceNameConverter().GetStandardValues(null);
            if (lVoices != null)
                comboBoxVoice.Items.AddRange(lVoices.Cast<object>().ToArray());
        }

        public override string Title
        {
            get { return Cysaren.ServerSentinel.OSLibrary.Properties.Resources.VoiceName; }
        }

        public override string SubTitle
        {
            get { return Cysaren.ServerSentinel.OSLibrary.Properties.Resources.AssistanceStepActionSpeech_SubTitle; }
        }

        public override object EditObject
        {
            get { return base.EditObject; }
            set
            {
                base.EditObject = value;
                var lAction = value as ActionSpeechSynthesis;
                if (lAction == null) return;
                textBoxMessage.Text = lAction.Message;
                comboBoxVoice.Text = lAction.VoiceName;
                checkBoxShowBalloonTip.Checked = lAction.ShowBalloonTip;
            }
        }

        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);
            var lAction = pEditObject as ActionSpeechSynthesis;
            if (lAction == null) return;
            // Whatever the controls hold overwrites the action, including an empty message or
            // voice text.
            lAction.Message = textBoxMessage.Text;
            lAction.VoiceName = comboBoxVoice.Text;
            lAction.ShowBalloonTip = checkBoxShowBalloonTip.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the five controls and sets their layout from resources. The voice box is set to
        /// a drop-down list, so no free text can be typed into it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(AssistanceStepActionSpeech));
            labelMessage = new Label();
            textBoxMessage = new TextBox();
            labelVoice = new Label();
            comboBoxVoice = new ComboBox();
            checkBoxShowBalloonTip = new CheckBox();
            SuspendLayout();
            resources.ApplyResources(labelMessage, "labelMessage");
            labelMessage.Name = "labelMessage";
            resources.ApplyResources(textBoxMessage, "textBoxMessage");
            textBoxMessage.Name = "textBoxMessage";
            resources.ApplyResources(labelVoice, "labelVoice");
            labelVoice.Name = "labelVoice";
            resources.ApplyResources(comboBoxVoice, "comboBoxVoice");
            comboBoxVoice.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxVoice.Name = "comboBoxVoice";
            resources.ApplyResources(checkBoxShowBalloonTip, "checkBoxShowBalloonTip");
            checkBoxShowBalloonTip.Name = "checkBoxShowBalloonTip";
            checkBoxShowBalloonTip.UseVisualStyleBackColor = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(checkBoxShowBalloonTip);
            Controls.Add(comboBoxVoice);
            Controls.Add(labelVoice);
            Controls.Add(textBoxMessage);
            Controls.Add(labelMessage);
            Name = "AssistanceStepActionSpeech";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
