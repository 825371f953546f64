/*
 * Drives AssistanceForm wizards through their Next, Back, Finish and Cancel buttons on a real X
 * display. DisplayFixture supplies that display once for the "WinForms" collection. Step is a
 * scriptable AssistanceStep: the tests set its validity, its answer to Next and a callback, and
 * its ApplySettings logs its key into a Target. Assistant runs a test's script from OnShown, so
 * the script clicks buttons while ShowDialog is inside its modal loop, and it closes the dialog
 * afterwards if the script left it open. Each test checks the captured flags and the Target once
 * ShowDialog has returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Cysaren.Utils.Forms;
using Xunit;

namespace Cysaren.Tests.Forms
{
    /// <summary>
    /// Gives WinForms an X display: the one of the session, or a private Xvfb started for the tests.
    /// </summary>
    public sealed class DisplayFixture : IDisposable
    {
        /// <summary>
        /// Stays null when an existing display is used or the platform is not Unix, which is why
        /// Dispose checks it first.
        /// </summary>
        private readonly Process m_Xvfb;

        public DisplayFixture()
        {
            // A DISPLAY that is already set is used as it is, and non-Unix platforms need no X
            // server, so no Xvfb is started in either case.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")) || Environment.OSVersion.Platform != PlatformID.Unix)
                return;
            // Takes the display number from the process id so that parallel test runs rarely
            // collide. For example, id 1234 gives 1234 % 500 = 234, which is display ":324".
            // Numbers range from :90 to :589.
            string lDisplay = ":" + (90 + Process.GetCurrentProcess().Id % 500);
            m_Xvfb = Process.Start(new ProcessStartInfo("Xvfb", lDisplay + " -screen 0 1024x768x24 -nolisten tcp") { UseShellExecute = false });
            // Waits a fixed second for Xvfb to start before any WinForms code tries to open the
            // display.
            Thread.Sleep(1000);
            // The variable is set for this process only, so WinForms objects the tests create
            // later connect to the new server.
            Environment.SetEnvironmentVariable("DISPLAY", lDisplay);
        }

        public void Dispose()
        {
            // Kills only a server that this fixture started and that is still running.
            if (m_Xvfb != null && !m_Xvfb.HasExited)
                m_Xvfb.Kill();
        }
    }

    /// <summary>
    /// xUnit builds a single DisplayFixture shared by every class marked [Collection("WinForms")],
    /// including those in other test files, and does not run those classes in parallel with each
    /// other.
    /// </summary>
    [CollectionDefinition("WinForms")]
    public class WinFormsCollection : ICollectionFixture<DisplayFixture>
    {
    }

    [Collection("WinForms")]
    public class AssistanceFormTests
    {
        private class Target
        {
            public List<string> Applied = new List<string>();
        }

        /// <summary>
        /// Valid is the answer to ValidToGoOn. AcceptNext is the answer to a Next click, returned
        /// after OnNext has run.
        /// </summary>
        private class Step : AssistanceStep
        {
            public readonly string Key;
            public bool Valid = true;
            public bool AcceptNext = true;
            public Action OnNext;

            public Step(string pKey)
            {
                Key = pKey;
            }

            public override string Title
            {
                get { return Key; }
            }

            public override bool ValidToGoOn
            {
                get { return Valid; }
            }

            public override bool OnNextStep()
            {
                if (OnNext != null)
                    OnNext();
                return AcceptNext;
            }

            /// <summary>
            /// Casts the edit object to Target, so the form must be shown with a Target, as every
            /// test here does.
            /// </summary>
            public override void ApplySettings(object pEditObject)
            {
                ((Target)pEditObject).Applied.Add(Key);
            }

            /// <summary>
            /// Raises PropertyChanged with an empty name, which by the .NET convention means any
            /// property may have changed. The second test calls it after making the step valid,
            /// before it expects Next to work.
            /// </summary>
            public void Changed()
            {
                OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
            }
        }

        /// <summary>
        /// Runs the script once the dialog is shown; the script clicks the dialog's buttons.
        /// </summary>
        private class Assistant : AssistanceForm
        {
            public AssistanceStep[] Steps;
            public Action<Assistant> Script;

            public override AssistanceStep[] AssistanceSteps
            {
                get { return Steps; }
            }

            /// <summary>
            /// The script runs after base.OnShown, so the form and its first step are already on
            /// screen.
            /// </summary>
            protected override void OnShown(EventArgs pArgs)
            {
                base.OnShown(pArgs);
                try
                {
                    Script(this);
                }
                finally
                {
                    // Closing in finally lets ShowDialog return even when the script throws, or
                    // when it leaves the dialog open as the Finish test with an invalid step does.
                    if (Visible)
                        Close();
                }
            }

            public Button Button(string pName)
            {
                // Searches nested controls by name. An unknown name throws, because indexing the
                // empty result fails.
                return (Button)Controls.Find(pName, true)[0];
            }

            public bool Shows(AssistanceStep pStep)
            {
                // A step counts as shown when it sits in a parent whose form is this dialog.
                return pStep.Parent != null && pStep.FindForm() == this;
            }
        }

        [Fact]
        public void NextAndFinishWalkTheStepsAndApplyEveryStepInOrder()
        {
            var vFirst = new Step("first");
            var vSecond = new Step("second");
            var vTarget = new Target();
            bool vBackOnFirst = true, vFinishOnFirst = true, vShowedSecond = false;
            using (var vForm = new Assistant { Steps = new AssistanceStep[] { vFirst, vSecond } })
            {
                vForm.Script = f =>
                {
                    vBackOnFirst = f.Button("buttonBack").Enabled;
                    vFinishOnFirst = f.Button("buttonFinish").Enabled;
                    f.Button("buttonNext").PerformClick();
                    vShowedSecond = f.Shows(vSecond) && !f.Shows(vFirst);
                    f.Button("buttonFinish").PerformClick();
                };
                Assert.Equal(DialogResult.OK, vForm.ShowDialog(null, vTarget));
            }
            // With two steps, Back and Finish were both disabled while the first step was shown.
            Assert.False(vBackOnFirst);
            Assert.False(vFinishOnFirst);
            Assert.True(vShowedSecond);
            // The form handed the target to its step as EditObject.
            Assert.Same(vTarget, vFirst.EditObject);
            Assert.Equal(new[] { "first", "second" }, vTarget.Applied);
        }

        [Fact]
        public void AnInvalidStepOrARefusedNextKeepsTheStep()
        {
            var vFirst = new Step("first") { Valid = false };
            var vSecond = new Step("second");
            var vTarget = new Target();
            bool vNextWhileInvalid = true, vStayedWhenRefused = false, vMovedWhenAccepted = false;
            using (var vForm = new Assistant { Steps = new AssistanceStep[] { vFirst, vSecond } })
            {
                vForm.Script = f =>
                {
                    // Read before the step becomes valid: Valid being false must disable Next.
                    vNextWhileInvalid = f.Button("buttonNext").Enabled;
                    vFirst.Valid = true;
                    vFirst.Changed();
                    // The step is valid again but refuses the Next click, which must keep the
                    // first step on screen.
                    vFirst.AcceptNext = false;
                    f.Button("buttonNext").PerformClick();
                    vStayedWhenRefused = f.Shows(vFirst);
                    vFirst.AcceptNext = true;
                    f.Button("buttonNext").PerformClick();
                    vMovedWhenAccepted = f.Shows(vSecond);
                    f.Button("buttonCancel").PerformClick();
                };
                Assert.Equal(DialogResult.Cancel, vForm.ShowDialog(null, vTarget));
            }
            Assert.False(vNextWhileInvalid);
            Assert.True(vStayedWhenRefused);
            Assert.True(vMovedWhenAccepted);
            Assert.Empty(vTarget.Applied);
        }

        [Fact]
        public void FinishGoesToAnInvalidStepInsteadOfApplying()
        {
            var vFirst = new Step("first");
            var vSecond = new Step("second");
            var vTarget = new Target();
            bool vBackOnFirst = false;
            using (var vForm = new Assistant { Steps = new AssistanceStep[] { vFirst, vSecond } })
            {
                vForm.Script = f =>
                {
                    f.Button("buttonNext").PerformClick();
                    vFirst.Valid = false;
                    // Finish while the first step is invalid must bring that step back and apply
                    // neither step.
                    f.Button("buttonFinish").PerformClick();
                    vBackOnFirst = f.Shows(vFirst);
                };
                // No OK is expected here: the script leaves the dialog open and Assistant closes
                // it.
                vForm.ShowDialog(null, vTarget);
            }
            Assert.True(vBackOnFirst);
            Assert.Empty(vTarget.Applied);
        }

        [Fact]
        public void StepsReplacedOnNextAreFollowedAndLoaded()
        {
            var vFirst = new Step("first");
            var vShort = new Step("short");
            var vInserted = new Step("inserted");
            var vTarget = new Target();
            bool vShowsInserted = false;
            using (var vForm = new Assistant { Steps = new AssistanceStep[] { vFirst, vShort } })
            {
                // The first Next click swaps in a longer step list, with a new step inserted right
                // after the current one.
                vFirst.OnNext = () => vForm.Steps = new AssistanceStep[] { vFirst, vInserted, vShort };
                vForm.Script = f =>
                {
                    f.Button("buttonNext").PerformClick();
                    vShowsInserted = f.Shows(vInserted);
                    f.Button("buttonNext").PerformClick();
                    f.Button("buttonFinish").PerformClick();
                };
                Assert.Equal(DialogResult.OK, vForm.ShowDialog(null, vTarget));
            }
            Assert.True(vShowsInserted);
            // The inserted step got the same edit object as the steps given at the start, and its
            // ApplySettings ran between the other two.
            Assert.Same(vTarget, vInserted.EditObject);
            Assert.Equal(new[] { "first", "inserted", "short" }, vTarget.Applied);
        }
    }
}
