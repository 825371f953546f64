using System.Windows.Forms;
using Cysaren.DataModel.Group;
using Cysaren.DataModel.Management;
using Cysaren.ServerSentinel.GUI;
using Xunit;

namespace Cysaren.Tests.GUI
{
    [Collection("WinForms")]
    public class GuiDialogTests
    {
        private static T Find<T>(Control pParent, string pName) where T : Control
        {
            return (T)pParent.Controls.Find(pName, true)[0];
        }

        private static DeleteGroupOption AnswerDeleteGroup(bool pGroupHoldsItems, bool pChooseItemsToo, bool pPressOk, out bool pItemsChoiceEnabled)
        {
            bool vEnabled = false;
            using (var vBox = new DeleteGroupMessageBox(pGroupHoldsItems))
            {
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
                return vBox.Result;
            }
        }

        [Fact]
        public void DeleteGroupBoxAnswersRecursiveOnlyWhenTheGroupHoldsItems()
        {
            bool vEnabled;
            Assert.Equal(DeleteGroupOption.Recursive, AnswerDeleteGroup(true, true, true, out vEnabled));
            Assert.True(vEnabled);
            Assert.Equal(DeleteGroupOption.RootOnly, AnswerDeleteGroup(false, false, true, out vEnabled));
            Assert.False(vEnabled);
            Assert.Equal(DeleteGroupOption.OptionCancel, AnswerDeleteGroup(true, true, false, out vEnabled));
        }

        [Fact]
        public void ConditionEvaluationOptionsMapToConsecutiveMatches()
        {
            bool vAfterChecked = false;
            decimal vAfterCount = 0;
            int vAfterFive = 0, vAlways = 0, vOnceFailure = 0;
            using (var vForm = new Form())
            {
                var vEdit = new UserControlConditionEdit();
                vForm.Controls.Add(vEdit);
                vForm.Shown += (s, e) =>
                {
                    vEdit.ConsecutiveMatches = -4;
                    vAfterChecked = Find<RadioButton>(vEdit, "radioButtonWarnOnceAfter").Checked;
                    vAfterCount = Find<NumericUpDown>(vEdit, "numericUpDownWarnOnceAfter").Value;
                    Find<NumericUpDown>(vEdit, "numericUpDownWarnOnceAfter").Value = 5;
                    vAfterFive = vEdit.ConsecutiveMatches;
                    Find<RadioButton>(vEdit, "radioButtonWarnAlways").Checked = true;
                    vAlways = vEdit.ConsecutiveMatches;
                    Find<RadioButton>(vEdit, "radioButtonOnceFailure").Checked = true;
                    vOnceFailure = vEdit.ConsecutiveMatches;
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
    }
}
