// Assistant steps and forms of the core actions that the action classes show (ShowAssistant).
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.Utils.Forms;

namespace Cysaren.DataModel.actioncontrols
{
    /// <summary>The name and description of the "don't save" operation.</summary>
    public class AssistanceStepOperationDontSaveNameDescription : AssistanceStepActionNameDescription
    {
        /// <summary>
        /// Reuses the name and description page and only replaces its title and subtitle texts.
        /// </summary>
        public override string Title { get { return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionDontSaveNameDescriptionTitle; } }

        public override string SubTitle { get { return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionDontSaveNameDescriptionSubTitle; } }
    }

    /// <summary>The status the "set status" action sets.</summary>
    public class AssistenceStepActionSetStatus : AssistanceStep
    {
        /// <summary>
        /// Holds the status choice; it is created with the step and is the only child the
        /// constructor adds.
        /// </summary>
        private readonly UserControlSetStatus userControlSetStatus = new UserControlSetStatus { Dock = DockStyle.Top };

        public override string Title { get { return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionSetStatusTitle; } }

        public override string SubTitle { get { return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionSetStatusSubTitle; } }

        public AssistenceStepActionSetStatus()
        {
            this.Controls.Add(this.userControlSetStatus);
        }

        public override object EditObject
        {
            get { return base.EditObject; }
            // Copies StatusToSet into the control only for an ActionSetStatus; for any other
            // object the control keeps its previous selection.
            set
            {
                base.EditObject = value;
                var action = value as ActionSetStatus;
                if (action != null)
                {
                    this.userControlSetStatus.SensorStatus = action.StatusToSet;
                }
            }
        }

        /// <summary>
        /// Writes the selected status back to an ActionSetStatus; base.ApplySettings is not called
        /// here, so only StatusToSet changes.
        /// </summary>
        public override void ApplySettings(object pEditObject)
        {
            var action = pEditObject as ActionSetStatus;
            if (action != null)
            {
                action.StatusToSet = this.userControlSetStatus.SensorStatus;
            }
        }
    }

    /// <summary>The address and the credentials of the website the "open website" action calls.</summary>
    public class AssistanceStepActionOpenWebsite : AssistanceStep
    {
        /// <summary>
        /// Shows only the URL and credentials, as AdditionalOptions is switched off.
        /// </summary>
        private readonly UserControlCallUrl userControlCallUrl = new UserControlCallUrl { Dock = DockStyle.Top, AdditionalOptions = false };

        public override string Title { get { return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepOpenWebsiteTitle; } }

        public override string SubTitle { get { return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepOpenWebsiteSubTitle; } }

        public AssistanceStepActionOpenWebsite()
        {
            this.Controls.Add(this.userControlCallUrl);
            // ValidToGoOn is read from the URL box, so leaving the control is when subscribers are
            // told to query it again; typing alone sends no notification.
            this.userControlCallUrl.Leave += (pSender, pArgs) => this.OnPropertyChanged(new PropertyChangedEventArgs("ValidToGoOn"));
        }

        public override object EditObject
        {
            get { return base.EditObject; }
            set
            {
                base.EditObject = value;
                var action = value as ActionOpenWebsite;
                if (action != null)
                {
                    this.userControlCallUrl.Url = action.Url;
                    this.userControlCallUrl.Username = action.Username;
                    // The password goes through PasswordPlain in both directions, into and out of
                    // the control.
                    this.userControlCallUrl.Password = action.PasswordPlain;
                }
            }
        }

        public override bool ValidToGoOn
        {
            // Any non-empty URL passes, so a single space counts as valid while an empty box
            // blocks the step.
            get { return !string.IsNullOrEmpty(this.userControlCallUrl.Url); }
        }

        public override void ApplySettings(object pEditObject)
        {
            var action = pEditObject as ActionOpenWebsite;
            if (action != null)
            {
                action.Url = this.userControlCallUrl.Url;
                action.Username = this.userControlCallUrl.Username;
                action.PasswordPlain = this.userControlCallUrl.Password;
            }
        }
    }

    /// <summary>The credentials and the interrupt delay of the network power socket.</summary>
    public class AssistanceStepActionNetworkPowerSocketSettings : AssistanceStep
    {
        private readonly TextBox textBoxUsername = new TextBox { Dock = DockStyle.Top, Name = "textBoxUsername" };

        private readonly TextBox textBoxPassword = new TextBox { Dock = DockStyle.Top, Name = "textBoxPassword", UseSystemPasswordChar = true };

        /// <summary>
        /// Accepts whole numbers from 0 to 3600000, since NumericUpDown defaults to a minimum of 0
        /// and no decimal places.
        /// </summary>
        private readonly NumericUpDown numericInterruptDelay = new NumericUpDown { Dock = DockStyle.Top, Maximum = 3600000, Name = "numericInterruptDelay" };

        public override string Title { get { return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionNetworkPowerSocketTitle; } }

        public override string SubTitle { get { return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionNetworkPowerSocketSettingsSubTitle; } }

        public AssistanceStepActionNetworkPowerSocketSettings()
        {
            // Controls docked to the top stack so that the one added last sits highest, so this
            // reverse order shows user name, password, then delay from top to bottom.
            this.Controls.Add(this.numericInterruptDelay);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.textBoxUsername);
        }

        public override object EditObject
        {
            get { return base.EditObject; }
            set
            {
                base.EditObject = value;
                var action = value as ActionNetworkPowerSocket;
                if (action != null)
                {
                    // A null user name or password from the action leaves the box empty, as
                    // TextBox.Text treats null as an empty string.
                    this.textBoxUsername.Text = action.Username;
                    this.textBoxPassword.Text = action.Password;
                    // Setting Value below the minimum of 0 throws ArgumentOutOfRangeException, so
                    // a negative stored delay such as -5 is shown as 0.
                    this.numericInterruptDelay.Value = System.Math.Max(0, action.InterruptDelay);
                }
            }
        }

        public override void ApplySettings(object pEditObject)
        {
            var action = pEditObject as ActionNetworkPowerSocket;
            if (action != null)
            {
                action.Username = this.textBoxUsername.Text;
                action.Password = this.textBoxPassword.Text;
                // The decimal is cast to int; within 0 to 3600000 and without decimal places it
                // always fits exactly.
                action.InterruptDelay = (int)this.numericInterruptDelay.Value;
            }
        }
    }

    /// <summary>The assistant of the e-mail notification action.</summary>
    public class AssistanceFormActionEmail : AssistanceForm
    {
        /// <summary>
        /// The order of the array is the order of the assistant pages: account, user information,
        /// template, attachments, advanced options, and last the name and description page. Each
        /// form instance builds its own step objects.
        /// </summary>
        private readonly AssistanceStep[] m_AssistanceSteps = new AssistanceStep[]
        {
            new AssistanceStepEmail1Account(),
            new AssistanceStepEmail2UserInformation(),
            new AssistanceStepEmail3Template(),
            new AssistanceStepEmail4Attachments(),
            new AssistanceStepEmail5AdvancedOption(),
            new AssistanceStepActionNameDescription(),
        };

        /// <summary>
        /// Returns the same array on every call, so the steps keep their state while the form
        /// lives.
        /// </summary>
        public override AssistanceStep[] AssistanceSteps { get { return m_AssistanceSteps; } }
    }

    /// <summary>The assistant of the net send action.</summary>
    public class AssistanceFormActionNetSend : AssistanceForm
    {
        /// <summary>
        /// The net send assistant shows the shared notification template page first and the target
        /// page second.
        /// </summary>
        private readonly AssistanceStep[] m_AssistanceSteps = new AssistanceStep[]
        {
            new AssistanceStepNotificationTemplate(),
            new AssistanceStepNetSendTarget(),
        };

        public override AssistanceStep[] AssistanceSteps { get { return m_AssistanceSteps; } }
    }
}
