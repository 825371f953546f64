/*
 * Checks the paging of the Wizard control. A CloseFromNext handler can keep its page by pointing
 * e.Page back at it. Next on a page marked IsFinishPage closes the hosting form with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cysaren.Forms.Wizard;
using Xunit;

namespace Cysaren.Tests.Forms
{
    [Collection("WinForms")]
    public class WizardTests
    {
        [Fact]
        public void CloseFromNextCanKeepThePageAndTheFinishPageClosesWithOk()
        {
            var vShown = new List<string>();
            bool vRefuse = true;
            using (var vForm = new Form())
            {
                var vWizard = new Wizard();
                var vInfo = new WizardPage { Text = "info" };
                var vSource = new WizardPage { Text = "source" };
                var vProgress = new WizardPage { Text = "progress", IsFinishPage = true };
                vSource.ShowFromNext += (s, e) => vShown.Add("source");
                vSource.CloseFromNext += (s, e) =>
                {
                    // Only the first Next from source is refused; clearing the flag lets the
                    // second one go on.
                    if (vRefuse)
                        e.Page = vSource;
                    vRefuse = false;
                };
                vProgress.ShowFromNext += (s, e) => vShown.Add("progress");
                vWizard.Controls.Add(vProgress);
                vWizard.Controls.Add(vSource);
                vWizard.Controls.Add(vInfo);
                // The page order comes from Pages, not from the order in which the pages were
                // added to Controls.
                vWizard.Pages.AddRange(new[] { vInfo, vSource, vProgress });
                vForm.Controls.Add(vWizard);
                vForm.Shown += (s, e) =>
                {
                    // First from info to source, then the refused Next. The expected log holds
                    // "source" only once, so staying on the page must not raise ShowFromNext
                    // again.
                    vWizard.Next();
                    vWizard.Next();
                    vShown.Add(vSource.Visible ? "kept source" : "left source");
                    // First from source to progress, then Next on the finish page ends the dialog.
                    vWizard.Next();
                    vWizard.Next();
                };
                Assert.Equal(DialogResult.OK, vForm.ShowDialog());
            }
            Assert.Equal(new[] { "source", "kept source", "progress" }, vShown);
        }
    }
}
