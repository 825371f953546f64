/*
 * Drives several dialogs and user controls through their own child controls, found by name, and
 * checks what they report back. Each modal test hooks the Shown event, so the scripted clicks run
 * inside the dialog's own modal loop once it is visible. The closure stores what it observes in
 * captured locals, which are asserted only after ShowDialog has returned. Find is shared by every
 * window test here, and AnswerDeleteGroup and RunAssistant wrap the two dialogs used more than
 * once. The last tests call a static key helper and the shared status instance directly.
 */
using System.Windows.Forms;
using Cysaren.DataModel.actioncontrols;
using Cysaren.DataModel.dbsettingscontrols;
using Cysaren.DataModel.Group;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.GUI;
using Cysaren.Utils.Forms;
using Xunit;

namespace Cysaren.Tests.GUI
{
    /// <summary>
    /// Sharing this collection name with the other window test classes makes xUnit run them one
    /// after another, so no two message loops or modal dialogs overlap.
    /// </summary>
    [Collection("WinForms")]
    public class GuiDialogTests
    {
        /// <summary>
        /// Searches the whole control tree under pParent, because searchAllChildren is true, and
        /// casts the first match. A missing name throws IndexOutOfRangeException and a control of
        /// another type throws InvalidCastException, and either one fails the calling test.
        /// </summary>
        private static T Find<T>(Control pParent, string pName) where T : Control
        {
            return (T)pParent.Controls.Find(pName, true)[0];
        }

        /// <summary>
        /// Opens a DeleteGroupMessageBox modally and works it from its Shown handler. The handler
        /// reads whether the option to delete items too is enabled, can select that option, and
        /// then either presses OK or closes the box without OK. The method returns the box's Result
        /// after ShowDialog comes back. The enabled flag goes through a captured local because a
        /// lambda can't use an out parameter.
        /// </summary>
        private static DeleteGroupOption AnswerDeleteGroup(bool pGroupHoldsItems, bool pChooseItemsToo, bool pPressOk, out bool pItemsChoiceEnabled)
        {
            bool vEnabled = false;
            using (var vBox = new DeleteGroupMessageBox(pGroupHoldsItems))
            {
                // Shown fires only once the box is visible and its modal loop is running, so the
                // clicks made here are handled like a user's clicks.
                vBox.Shown += (s, e) =>
                {
                    var vItems = Find<RadioButton>(vBox, "radioButtonDeleteGroupsAndSensors");
                    vEnabled = vItems.Enabled;
                    if (pChooseItemsToo)
                        vItems.Checked = true;
                    if (pPressOk)
                        Find<Button>(vBox, "buttonOK").PerformClick();
                    else
                        vBox.Close();
                };
                vBox.ShowDialog();
                pItemsChoiceEnabled = vEnabled;
                // Result is read here, before the using block disposes the box.
                return vBox.Result;
            }
        }

        [Fact]
        public void DeleteGroupBoxAnswersRecursiveOnlyWhenTheGroupHoldsItems()
        {
            bool vEnabled;
            // A group with items, with the items option chosen and OK pressed, answers Recursive,
            // and the option is enabled.
            Assert.Equal(DeleteGroupOption.Recursive, AnswerDeleteGroup(true, true, true, out vEnabled));
            Assert.True(vEnabled);
            // An empty group with OK pressed answers RootOnly, and the items option is disabled.
            Assert.Equal(DeleteGroupOption.RootOnly, AnswerDeleteGroup(false, false, true, out vEnabled));
            Assert.False(vEnabled);
            // Closing without OK answers OptionCancel, even though the items option was checked.
            Assert.Equal(DeleteGroupOption.OptionCancel, AnswerDeleteGroup(true, true, false, out vEnabled));
        }

        [Fact]
        public void ConditionEvaluationOptionsMapToConsecutiveMatches()
        {
            bool vAfterChecked = false;
            decimal vAfterCount = 0;
            int vAfterFive = 0, vAlways = 0, vOnceFailure = 0;
            // The edit control is hosted on a plain Form so that it has a handle and live child
            // controls when Shown runs.
            using (var vForm = new Form())
            {
                var vEdit = new UserControlConditionEdit();
                vForm.Controls.Add(vEdit);
                vForm.Shown += (s, e) =>
                {
                    // The asserts below expect this mapping between the stored value and the
                    // counter: -4 selects "warn once after" with 3 in the counter, and setting the
                    // counter to 5 reads back as -6, so the counter is one less than the negated
                    // value. "Warn always" reads as -1, and "once on failure" reads as 1.
                    vEdit.ConsecutiveMatches = -4;
                    vAfterChecked = Find<RadioButton>(vEdit, "radioButtonWarnOnceAfter").Checked;
                    vAfterCount = Find<NumericUpDown>(vEdit, "numericUpDownWarnOnceAfter").Value;
                    Find<NumericUpDown>(vEdit, "numericUpDownWarnOnceAfter").Value = 5;
                    vAfterFive = vEdit.ConsecutiveMatches;
                    Find<RadioButton>(vEdit, "radioButtonWarnAlways").Checked = true;
                    vAlways = vEdit.ConsecutiveMatches;
                    Find<RadioButton>(vEdit, "radioButtonOnceFailure").Checked = true;
                    vOnceFailure = vEdit.ConsecutiveMatches;
                    // Closing the form ends ShowDialog, and the captured values are checked only
                    // after that.
                    vForm.Close();
                };
                vForm.ShowDialog();
            }
            Assert.True(vAfterChecked);
            Assert.Equal(3m, vAfterCount);
            Assert.Equal(-6, vAfterFive);
            Assert.Equal(-1, vAlways);
            Assert.Equal(1, vOnceFailure);
        }

        /// <summary>
        /// Takes ownership of pForm and disposes it at the end. The script runs from Shown, and the
        /// finally block closes the form if the script left it open, so a script that throws or
        /// stops early doesn't leave the modal loop waiting. pEditObject is passed through the
        /// assistant's two-argument ShowDialog.
        /// </summary>
        private static DialogResult RunAssistant(AssistanceForm pForm, object pEditObject, System.Action<AssistanceForm> pScript)
        {
            using (pForm)
            {
                pForm.Shown += (s, e) =>
                {
                    try { pScript(pForm); }
                    finally { if (pForm.Visible) pForm.Close(); }
                };
                return pForm.ShowDialog(null, pEditObject);
            }
        }

        [Fact]
        public void ActionAssistantsLoadTheStoredAction()
        {
            var vNetSend = new ActionNotificationNetSend { Name = "net send", Computers = "console01", MessageTemplate = "[$Sensor.Description$] needs a look" };
            // Pressing Next and then Finish without editing anything must return OK and leave the
            // template unchanged. This shows the assistant loaded the stored values and wrote the
            // same ones back.
            Assert.Equal(DialogResult.OK, RunAssistant(new AssistanceFormActionNetSend(), vNetSend, f =>
            {
                Find<Button>(f, "buttonNext").PerformClick();
                Find<Button>(f, "buttonFinish").PerformClick();
            }));
            Assert.Equal("[$Sensor.Description$] needs a look", vNetSend.MessageTemplate);

            using (var vAccount = new AssistanceStepExecuteActionAccountInfos())
            {
                // The account step is built on its own, outside the assistant. Assigning an action
                // with a UNC host is expected to enable the username field.
                vAccount.EditObject = new ActionExecute { Name = "exec", UncHost = "fileserver01" };
                Assert.True(Find<TextBox>(vAccount, "textBoxAccountUsername").Enabled);
            }
        }

        [Fact]
        public void FirebirdTestConnectionWithoutAFileLeavesThePathEmpty()
        {
            string vPath = null, vHint = null;
            using (var vForm = new Form())
            {
                var vSettings = new ConfigureFirebirdSettings();
                vForm.Controls.Add(vSettings);
                vForm.Shown += (s, e) =>
                {
                    // Testing the connection before any database file is chosen must leave the
                    // path empty and put some text in the information line.
                    Find<Button>(vSettings, "buttonTestConnection").PerformClick();
                    vPath = Find<Control>(vSettings, "pathEditDatabaseFile").Text;
                    vHint = Find<Label>(vSettings, "labelInformationLine").Text;
                    vForm.Close();
                };
                vForm.ShowDialog();
            }
            Assert.Equal(string.Empty, vPath);
            Assert.NotEmpty(vHint);
        }

        [Theory]
        [InlineData(Keys.D5, true)]
        [InlineData(Keys.NumPad5, true)]
        [InlineData(Keys.A, false)]
        public void NumericFieldsTakeDigitKeys(Keys pKey, bool pNumeric)
        {
            // Digit keys count as numeric both from the main row and from the keypad, and a letter
            // key does not.
            Assert.Equal(pNumeric, RegexHelper.IsKeyNumeric(pKey));
        }

        [Fact]
        public void StatusMessageKeepsBracesAsWritten()
        {
            // The message contains braces that look like format items. Reading it back unchanged
            // checks that they are kept literally and not treated as a format.
            ApplicationStatus.Instance.Message = "Load {0}: 5 {x}";
            Assert.Equal("Load {0}: 5 {x}", ApplicationStatus.Instance.Message);
        }
    }
}
