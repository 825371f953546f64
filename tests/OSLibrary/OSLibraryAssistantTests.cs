/*
 * Drives the assistants of several OS library actions through Windows Forms without a user. Assist
 * hooks Application.Idle, opens the assistant, and runs the test's script once when a visible
 * AssistanceForm appears. All and Get find controls by type and name anywhere in the form's tree,
 * and NameAndFinish completes the last steps. After ShowAssistant returns, each test reads the
 * action's properties to see what the assistant stored. A failure inside the script is carried out
 * of the message loop and rethrown once the assistant has closed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cysaren.DataModel.Interfaces;
using Cysaren.Forms;
using Cysaren.ServerSentinel.OSLibrary.Actions;
using Cysaren.Utils.Forms;
using Xunit;

namespace Cysaren.Tests.OSLibrary
{
    /// <summary>
    /// The assistants of the OS library's actions, opened as the program opens them (ShowAssistant): each step filled in as a
    /// user would, Next to the name step, Finish; the action then holds what was entered. Some steps read the settings
    /// from the database (the SMS step its credit), so the class has one of its own.
    /// </summary>
    [Collection("OSLibrary machine")]
    public class OSLibraryAssistantTests : IClassFixture<Cysaren.Tests.Core.CoreDatabaseFixture>
    {
        /// <summary>Runs the script on the shown assistant; it closes the assistant unless the script finished it.</summary>
        private static DialogResult Assist(object pAction, Action<Form> pScript)
        {
            // Set by the Idle handler and rethrown after ShowAssistant returns; a throw inside the
            // handler would be raised in the message loop rather than reach the test.
            Exception vFailure = null;
            // Declared before it is assigned so the lambda can unsubscribe itself through this
            // variable.
            EventHandler vIdle = null;
            vIdle = (pSender, pArgs) =>
            {
                // Idle may fire before the assistant is visible; until then the handler returns
                // and waits for the next idle pass.
                var vForm = Application.OpenForms.OfType<AssistanceForm>().FirstOrDefault(x => x.Visible);
                if (vForm == null)
                    return;
                // Unsubscribing first makes the script run exactly once, even though its clicks
                // and text changes let the loop go idle again.
                Application.Idle -= vIdle;
                try
                {
                    pScript(vForm);
                }
                catch (Exception e)
                {
                    vFailure = e;
                }
                // If the script did not finish the assistant, closing it lets ShowAssistant return
                // so the test does not hang.
                if (vForm.Visible)
                    vForm.Close();
            };
            Application.Idle += vIdle;
            // ShowAssistant returns once the form closes; the Idle events above come from the
            // message loop that runs while it is shown.
            var vResult = ((IProvideAssistance)pAction).ShowAssistant(null);
            if (vFailure != null)
                throw new InvalidOperationException("assistant script failed", vFailure);
            return vResult;
        }

        private static IEnumerable<Control> All(Control pControl)
        {
            // Depth-first: each child comes before its own descendants, and controls nested at any
            // depth are reached.
            return pControl.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        private static T Get<T>(Form pForm, string pName = null) where T : Control
        {
            // Without a name, the first control of type T wins; First throws
            // InvalidOperationException when nothing matches, which fails the script.
            return All(pForm).OfType<T>().First(x => pName == null || x.Name == pName);
        }

        private static void NameAndFinish(Form pForm, string pName)
        {
            // Next leads to the name step; the name is typed there, and Finish closes the
            // assistant with the values entered.
            Get<Button>(pForm, "buttonNext").PerformClick();
            Get<TextBox>(pForm, "textBoxName").Text = pName;
            Get<Button>(pForm, "buttonFinish").PerformClick();
        }

        [Fact]
        public void SmsAssistantTakesTheTypedRecipientsAndThePort()
        {
            var vAction = new ActionNotificationSms();
            // Seeded opposite to the expected values so a script that never ran cannot pass the
            // asserts.
            bool vNextBefore = true, vNextAfter = false;

            var vResult = Assist(vAction, f =>
            {
                // Next starts disabled while no recipient is entered.
                vNextBefore = Get<Button>(f, "buttonNext").Enabled;
                var vRecipients = Get<TextBox>(f, "numberTextBoxRecipients");
                vRecipients.Text = "491701234567";
                // Setting Text raises no key events, so the protected OnKeyUp is invoked by
                // reflection with the last typed digit (7); after it, Next must be enabled.
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vRecipients, new object[] { new KeyEventArgs(Keys.D7) });
                vNextAfter = Get<Button>(f, "buttonNext").Enabled;
                // Port 7, expected back as ComPort.
                Get<NumericUpDown>(f, "numericUpDown1").Value = 7;
                NameAndFinish(f, "sms to admin");
            });

            Assert.False(vNextBefore);
            Assert.True(vNextAfter);
            Assert.Equal(DialogResult.OK, vResult);
            Assert.Equal("491701234567", vAction.Recipients);
            Assert.Equal(7, vAction.ComPort);
            Assert.Equal("sms to admin", vAction.Name);
        }

        [Fact]
        public void SoundAssistantStoresTheChosenFile()
        {
            var vWave = Path.Combine(OSLibraryMachine.Directory, "assistant.wav");
            // Three arbitrary bytes, not a valid WAV; the assertion shows the assistant keeps the
            // file's content as it is.
            File.WriteAllBytes(vWave, new byte[] { 1, 2, 3 });
            var vAction = new ActionPlayWav();

            Assist(vAction, f =>
            {
                // Found by type alone: the first PathEdit in the form's tree.
                Get<Cysaren.Shell.PathEdit>(f).Path = vWave;
                NameAndFinish(f, "alarm");
            });

            Assert.Equal(vWave, vAction.SoundToPlay);
            // Sound holds the file's bytes, compared element by element.
            Assert.Equal(new byte[] { 1, 2, 3 }, vAction.Sound);
        }

        [Fact]
        public void SpeechAssistantTakesMessageVoiceAndBalloonTip()
        {
            var vAction = new ActionSpeechSynthesis();

            Assist(vAction, f =>
            {
                Get<TextBox>(f, "textBoxMessage").Text = "disk is full";
                // Index 0 picks the first voice listed; only a non-empty VoiceName is checked,
                // because the list depends on the machine.
                Get<ComboBox>(f, "comboBoxVoice").SelectedIndex = 0;
                Get<CheckBox>(f, "checkBoxShowBalloonTip").Checked = true;
                NameAndFinish(f, "say it");
            });

            Assert.Equal("disk is full", vAction.Message);
            Assert.False(string.IsNullOrEmpty(vAction.VoiceName));
            Assert.True(vAction.ShowBalloonTip);
        }

        [Fact]
        public void StartProcessAssistantTakesHostAndCommandLine()
        {
            var vAction = new ActionWmiStartProcess();

            Assist(vAction, f =>
            {
                Get<ComboBox>(f, "comboBoxUncHost").Text = "localhost";
                Get<TextBox>(f, "textBoxCommandLine").Text = "touch /tmp/started";
                NameAndFinish(f, "start");
            });

            // The plain host typed into the combo box is stored with a leading \\ as a UNC name;
            // the event log assistant below keeps it unchanged.
            Assert.Equal(@"\\localhost", vAction.UncHost);
            Assert.Equal("touch /tmp/started", vAction.CommandLine);
        }

        [Fact]
        public void RestorePointAssistantChecksTheHostAndTakesTheName()
        {
            var vAction = new ActionCreateRestorePoint();

            Assist(vAction, f =>
            {
                Get<ComboBox>(f, "comboBoxUncHost").Text = "localhost";
                // The restore point name is typed into the template editor, not a text box, and
                // comes back as RestorePointName.
                Get<Cysaren.TemplateEngine.VariableTextEditor>(f, "variableTextEditor1").Text = "before update";
                NameAndFinish(f, "restore point");
            });

            Assert.Equal("before update", vAction.RestorePointName);
            Assert.Equal("restore point", vAction.Name);
        }

        [Fact]
        public void ShutdownAssistantTakesOperationAndForce()
        {
            var vAction = new ShutdownAction();

            Assist(vAction, f =>
            {
                Get<ComboBox>(f, "comboBoxUncHost").Text = "localhost";
                // SelectedEnum sets the enum combo box by value rather than by index.
                Get<EnumComboBox>(f, "enumComboBoxShutdownOperation").SelectedEnum = ShutdownOperation.Reboot;
                Get<CheckBox>(f, "forceCheckBox").Checked = true;
                NameAndFinish(f, "reboot");
            });

            Assert.Equal(ShutdownOperation.Reboot, vAction.ShutdownOperation);
            Assert.True(vAction.Force);
        }

        [Fact]
        public void ServiceAssistantTakesServiceOperationAndDependencies()
        {
            var vAction = new WindowsServiceManagementAction();

            Assist(vAction, f =>
            {
                Get<ComboBox>(f, "comboBoxUncHost").Text = "localhost";
                // Typing the service name into the select box is enough for the assistant to store
                // it.
                Get<ComboBox>(f, "cysarenComboBoxServiceSelect").Text = "procps";
                Get<EnumComboBox>(f, "enumComboBox1").SelectedEnum = ServiceOperation.Restart;
                Get<CheckBox>(f, "handleDependenciesCheckBox").Checked = true;
                NameAndFinish(f, "restart procps");
            });

            Assert.Equal("procps", vAction.ServiceName);
            Assert.Equal(ServiceOperation.Restart, vAction.TypeOfOperation);
            Assert.True(vAction.HandleDependencies);
        }

        [Fact]
        public void EventLogAssistantTakesHostEntryTypeAndMessage()
        {
            var vAction = new ActionWriteEventLog();

            Assist(vAction, f =>
            {
                Get<ComboBox>(f, "serverComputerComboBox").Text = "localhost";
                Get<EnumComboBox>(f, "enumComboBoxEntryType").SelectedEnum = EventLogEntryType.Warning;
                Get<Cysaren.TemplateEngine.VariableTextEditor>(f, "variableTextEditor").Text = "disk full";
                NameAndFinish(f, "event log");
            });

            // Unlike the WMI assistants above, this one stores the host as typed, without a UNC
            // prefix.
            Assert.Equal("localhost", vAction.UncHost);
            Assert.Equal(EventLogEntryType.Warning, vAction.EventLogEntryType);
            Assert.Equal("disk full", vAction.MessageTemplate);
        }

        [Fact]
        public void EventLogAssistantKeepsTheMessageOfAnActionItEdits()
        {
            // The action already carries a template with a variable; only the name and Finish
            // steps are done, so the message must pass through untouched.
            var vAction = new ActionWriteEventLog { UncHost = "localhost", EventLogEntryType = EventLogEntryType.Warning, MessageTemplate = "disk full on $Sensor.Name" };

            Assist(vAction, f => NameAndFinish(f, "event log"));

            // $Sensor.Name stays unexpanded in the stored template.
            Assert.Equal("disk full on $Sensor.Name", vAction.MessageTemplate);
        }
    }
}
