/*
 * Hosts wizard pages above a bar of Back, Next and Cancel buttons, with m_Pages giving the order
 * and m_CurrentPage the page shown. Next and Back first ask the current page, through its Close
 * event, where to go. ActivatePage then shows the target, hides the old page, resets the buttons
 * and raises the target's Show event. A page that is not yet a child control is added on its first
 * activation, and OnControlAdded keeps the button bar docked below all pages. Finish and Cancel
 * end by closing the form that holds the wizard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.Forms.Wizard
{
    /// <summary>
    /// A wizard host: shows one of its <see cref="Pages"/> at a time above a bar with Back, Next (Finish
    /// on a finish page) and Cancel. Leaving a page raises its Close event, whose handler may redirect
    /// the move or keep the page; turning to a page raises its Show event. Finish closes the parent form
    /// with OK, Cancel closes it with Cancel.
    /// </summary>
    public class Wizard : UserControl
    {
        private readonly List<WizardPage> m_Pages = new List<WizardPage>();
        private readonly Panel m_PanelButtons;
        private readonly Button m_ButtonBack;
        private readonly Button m_ButtonNext;
        private readonly Button m_ButtonCancel;
        /// <summary>
        /// This stays null until the first page is activated by OnLoad or Next.
        /// </summary>
        private WizardPage m_CurrentPage;

        public Wizard()
        {
            m_ButtonBack = CreateButton("buttonBack", "< Back", OnButtonBackClick);
            m_ButtonNext = CreateButton("buttonNext", "Next >", OnButtonNextClick);
            m_ButtonCancel = CreateButton("buttonCancel", "Cancel", OnButtonCancelClick);

            FlowLayoutPanel lButtons = new FlowLayoutPanel();
            // With right-to-left flow, the first button added sits rightmost, so Cancel is at the
            // right and Back at the left.
            lButtons.FlowDirection = FlowDirection.RightToLeft;
            lButtons.Dock = DockStyle.Fill;
            lButtons.Padding = new Padding(4, 8, 4, 4);
            lButtons.Controls.Add(m_ButtonCancel);
            lButtons.Controls.Add(m_ButtonNext);
            lButtons.Controls.Add(m_ButtonBack);

            BevelLine lLine = new BevelLine();
            lLine.Dock = DockStyle.Top;

            m_PanelButtons = new Panel();
            m_PanelButtons.Dock = DockStyle.Bottom;
            m_PanelButtons.Height = 46;
            m_PanelButtons.Controls.Add(lButtons);
            // The line is added last, so it docks first at the top of the bar, and the buttons
            // fill the space below it.
            m_PanelButtons.Controls.Add(lLine);
            Controls.Add(m_PanelButtons);
            Dock = DockStyle.Fill;
        }

        private static Button CreateButton(string pName, string pText, EventHandler pClick)
        {
            Button lButton = new Button();
            lButton.Name = pName;
            lButton.Text = pText;
            lButton.Size = new Size(80, 24);
            lButton.UseVisualStyleBackColor = true;
            lButton.Click += pClick;
            return lButton;
        }

        /// <summary>
        /// The pages in the order Next walks them.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<WizardPage> Pages
        {
            get { return m_Pages; }
        }

        [Browsable(false)]
        public bool BackEnabled
        {
            get { return m_ButtonBack.Enabled; }
            set { m_ButtonBack.Enabled = value; }
        }

        [Browsable(false)]
        public bool NextEnabled
        {
            get { return m_ButtonNext.Enabled; }
            set { m_ButtonNext.Enabled = value; }
        }

        [Browsable(false)]
        public bool CancelEnabled
        {
            get { return m_ButtonCancel.Enabled; }
            set { m_ButtonCancel.Enabled = value; }
        }

        protected override void OnControlAdded(ControlEventArgs pArgs)
        {
            base.OnControlAdded(pArgs);
            WizardPage lPage = pArgs.Control as WizardPage;
            if (lPage != null)
            {
                lPage.Dock = DockStyle.Fill;
                // When ActivatePage adds a page, m_CurrentPage is not yet set to it, so the page
                // is hidden here and shown there right after.
                lPage.Visible = lPage == m_CurrentPage;
                // The button bar docks before the pages, so a page fills the space above it.
                m_PanelButtons.SendToBack();
            }
        }

        protected override void OnLoad(EventArgs pArgs)
        {
            base.OnLoad(pArgs);
            // On load, the first page is shown unless Next has already activated one.
            if (m_CurrentPage == null && m_Pages.Count > 0)
                ActivatePage(m_Pages[0], true);
        }

        /// <summary>
        /// Moves to the next page, as the Next button does.
        /// </summary>
        public void Next()
        {
            if (m_CurrentPage == null)
            {
                if (m_Pages.Count > 0)
                    ActivatePage(m_Pages[0], true);
                return;
            }
            int lIndex = m_Pages.IndexOf(m_CurrentPage);
            WizardPage lCurrent = m_CurrentPage;
            // This is null when the current page is a finish page or the last one.
            WizardPage lNext = !lCurrent.IsFinishPage && lIndex + 1 < m_Pages.Count ? m_Pages[lIndex + 1] : null;
            WizardPage lTarget = lCurrent.RaiseCloseFromNext(lNext);
            // Stop if a Close handler has already moved the wizard itself, or has kept the current
            // page as the target.
            if (m_CurrentPage != lCurrent || lTarget == lCurrent)
                return;
            // With no target, a finish page closes the form with OK; on any other page, Next does
            // nothing.
            if (lTarget == null)
            {
                if (lCurrent.IsFinishPage)
                    CloseParentForm(DialogResult.OK);
                return;
            }
            ActivatePage(lTarget, true);
        }

        /// <summary>
        /// Moves to the previous page, as the Back button does.
        /// </summary>
        private void Back()
        {
            if (m_CurrentPage == null)
                return;
            int lIndex = m_Pages.IndexOf(m_CurrentPage);
            // The first page, or a page missing from Pages (index -1), has no Back.
            if (lIndex <= 0)
                return;
            WizardPage lCurrent = m_CurrentPage;
            WizardPage lTarget = lCurrent.RaiseCloseFromBack(m_Pages[lIndex - 1]);
            // A Close handler may cancel Back by setting the target to null or to the current
            // page.
            if (m_CurrentPage != lCurrent || lTarget == null || lTarget == lCurrent)
                return;
            ActivatePage(lTarget, false);
        }

        private void ActivatePage(WizardPage pPage, bool pFromNext)
        {
            if (!Controls.Contains(pPage))
                Controls.Add(pPage);
            WizardPage lOld = m_CurrentPage;
            m_CurrentPage = pPage;
            pPage.Visible = true;
            pPage.BringToFront();
            if (lOld != null && lOld != pPage)
                lOld.Visible = false;
            int lIndex = m_Pages.IndexOf(pPage);
            // A page outside Pages gets index -1 and so has Back disabled.
            m_ButtonBack.Enabled = lIndex > 0;
            // Next is enabled again on every turn, undoing NextEnabled; the Show handler runs
            // last, so a page may disable it there.
            m_ButtonNext.Enabled = true;
            m_ButtonNext.Text = pPage.IsFinishPage ? "Finish" : "Next >";
            Form lForm = FindForm();
            if (lForm != null)
                lForm.AcceptButton = m_ButtonNext;
            if (pFromNext)
                pPage.RaiseShowFromNext();
            else
                pPage.RaiseShowFromBack();
        }

        private void CloseParentForm(DialogResult pResult)
        {
            Form lForm = FindForm();
            // Without a containing form, Finish and Cancel do nothing.
            if (lForm == null)
                return;
            lForm.DialogResult = pResult;
            lForm.Close();
        }

        private void OnButtonBackClick(object pSender, EventArgs pArgs)
        {
            Back();
        }

        private void OnButtonNextClick(object pSender, EventArgs pArgs)
        {
            Next();
        }

        private void OnButtonCancelClick(object pSender, EventArgs pArgs)
        {
            CloseParentForm(DialogResult.Cancel);
        }
    }
}
