/*
 * Runs a modal, step-by-step dialog in which a single step control at a time sits in the middle
 * panel and is tracked in m_CurrentStep. Each move re-reads AssistanceSteps and finds the current
 * step's position in that fresh array, so navigation follows the list as it is now. While a step
 * is shown, the form listens to its property-change, validation and Enter-key events, and each of
 * these re-evaluates the buttons. Finish first needs every step to be ValidToGoOn and the current
 * step to accept OnNextStep.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.Forms;

namespace Cysaren.Utils.Forms
{
    /// <summary>
    /// Dialog that leads the user through the <see cref="AssistanceSteps"/> of a subclass, one step at
    /// a time, with Back, Next, Finish and Cancel. <see cref="ShowDialog(IWin32Window, object)"/> loads
    /// every step from the edit object; Finish writes every step back to it in step order and closes
    /// with <see cref="DialogResult.OK"/>. Cancel writes nothing.
    /// </summary>
    public class AssistanceForm : Form
    {
        private readonly Panel m_PanelHeader;
        private readonly Label m_LabelTitle;
        private readonly Label m_LabelSubTitle;
        private readonly Panel m_PanelStep;
        private readonly Panel m_PanelButtons;
        private readonly Button m_ButtonBack;
        private readonly Button m_ButtonNext;
        private readonly Button m_ButtonFinish;
        private readonly Button m_ButtonCancel;

        /// <summary>
        /// Set by ShowDialog and handed to each step before it is shown or applied.
        /// </summary>
        private object m_EditObject;
        /// <summary>
        /// The step docked in m_PanelStep and subscribed to; null before the first step is shown
        /// and after disposal.
        /// </summary>
        private AssistanceStep m_CurrentStep;

        /// <summary>
        /// The steps of this assistant, in order. Subclasses override it; the form reads it again on
        /// every move, so a subclass may change its steps while the assistant runs.
        /// </summary>
        [Browsable(false)]
        public virtual AssistanceStep[] AssistanceSteps
        {
            // The base form has no steps, so all four buttons other than Cancel stay disabled
            // unless a subclass overrides this.
            get { return new AssistanceStep[0]; }
        }

        public AssistanceForm()
        {
            m_LabelTitle = new Label();
            m_LabelTitle.AutoSize = false;
            m_LabelTitle.Font = new Font(SystemFonts.DialogFont, FontStyle.Bold);
            m_LabelTitle.Location = new Point(12, 8);
            m_LabelTitle.Size = new Size(460, 18);
            m_LabelTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_LabelTitle.Name = "labelTitle";

            m_LabelSubTitle = new Label();
            m_LabelSubTitle.AutoSize = false;
            m_LabelSubTitle.Location = new Point(24, 28);
            m_LabelSubTitle.Size = new Size(448, 28);
            m_LabelSubTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_LabelSubTitle.Name = "labelSubTitle";

            m_PanelHeader = new Panel();
            m_PanelHeader.BackColor = Color.White;
            m_PanelHeader.Dock = DockStyle.Top;
            m_PanelHeader.Size = new Size(484, 60);
            m_PanelHeader.Name = "panelHeader";
            m_PanelHeader.Controls.Add(m_LabelSubTitle);
            m_PanelHeader.Controls.Add(m_LabelTitle);

            BevelLine lHeaderLine = new BevelLine();
            lHeaderLine.Dock = DockStyle.Top;

            m_PanelStep = new Panel();
            m_PanelStep.Dock = DockStyle.Fill;
            m_PanelStep.Padding = new Padding(8);
            m_PanelStep.Name = "panelStep";

            m_ButtonBack = CreateButton("buttonBack", "< Back", OnButtonBackClick);
            m_ButtonNext = CreateButton("buttonNext", "Next >", OnButtonNextClick);
            m_ButtonFinish = CreateButton("buttonFinish", "Finish", OnButtonFinishClick);
            m_ButtonCancel = CreateButton("buttonCancel", "Cancel", OnButtonCancelClick);
            // Besides closing through OnButtonCancelClick, this makes the button end a modal
            // dialog with Cancel by itself.
            m_ButtonCancel.DialogResult = DialogResult.Cancel;

            FlowLayoutPanel lButtons = new FlowLayoutPanel();
            lButtons.FlowDirection = FlowDirection.RightToLeft;
            lButtons.Dock = DockStyle.Fill;
            lButtons.Padding = new Padding(4, 8, 4, 4);
            // With RightToLeft flow the first control added sits rightmost, so the buttons read
            // Back, Next, Finish, Cancel from left to right.
            lButtons.Controls.Add(m_ButtonCancel);
            lButtons.Controls.Add(m_ButtonFinish);
            lButtons.Controls.Add(m_ButtonNext);
            lButtons.Controls.Add(m_ButtonBack);

            BevelLine lButtonLine = new BevelLine();
            lButtonLine.Dock = DockStyle.Top;

            m_PanelButtons = new Panel();
            m_PanelButtons.Dock = DockStyle.Bottom;
            m_PanelButtons.Height = 46;
            m_PanelButtons.Name = "panelButtons";
            m_PanelButtons.Controls.Add(lButtons);
            m_PanelButtons.Controls.Add(lButtonLine);

            SuspendLayout();
            ClientSize = new Size(484, 400);
            // Docking is laid out from the last control added back to the first. The button panel
            // takes the bottom, the header takes the top with its bevel line below it, and the
            // step panel, added first, fills what remains.
            Controls.Add(m_PanelStep);
            Controls.Add(lHeaderLine);
            Controls.Add(m_PanelHeader);
            Controls.Add(m_PanelButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Enter triggers Next at first; UpdateButtons moves it to Finish on the last step.
            AcceptButton = m_ButtonNext;
            CancelButton = m_ButtonCancel;
            ResumeLayout(false);
        }

        /// <summary>
        /// Loads every step from <paramref name="pEditObject"/>, shows the first one and runs the
        /// assistant as a modal dialog.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window pOwner, object pEditObject)
        {
            m_EditObject = pEditObject;
            DialogResult = DialogResult.None;
            // Detaches any step left from an earlier run before the new edit object is handed out.
            ShowStep(null);
            foreach (AssistanceStep lStep in AssistanceSteps)
                lStep.EditObject = pEditObject;
            AssistanceStep[] lSteps = AssistanceSteps;
            // With no steps, ShowStep(null) leaves Back, Next and Finish disabled.
            ShowStep(lSteps.Length > 0 ? lSteps[0] : null);
            return ShowDialog(pOwner);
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

        private void LoadStep(AssistanceStep pStep)
        {
            // The step is reassigned only when it holds a different object, so a step already
            // loaded by ShowDialog is not set again when it is shown.
            if (pStep != null && !ReferenceEquals(pStep.EditObject, m_EditObject))
                pStep.EditObject = m_EditObject;
        }

        private int IndexOfCurrentStep(AssistanceStep[] pSteps)
        {
            // Gives -1 both when no step is shown and when the current step is no longer in the
            // array.
            return m_CurrentStep == null ? -1 : Array.IndexOf(pSteps, m_CurrentStep);
        }

        private void ShowStep(AssistanceStep pStep)
        {
            // The old step is unsubscribed before removal so its events can no longer change the
            // buttons or AcceptButton.
            if (m_CurrentStep != null)
            {
                m_CurrentStep.PropertyChanged -= OnStepPropertyChanged;
                m_CurrentStep.Validated -= OnStepValidated;
                IRequireReturnKey lOld = m_CurrentStep as IRequireReturnKey;
                if (lOld != null)
                {
                    lOld.KeyEnterRequiredForInput -= OnStepKeyEnterRequiredForInput;
                    lOld.KeyEnterNoMoreRequired -= OnStepKeyEnterNoMoreRequired;
                }
                m_PanelStep.Controls.Remove(m_CurrentStep);
            }
            m_CurrentStep = pStep;
            if (pStep != null)
            {
                // The step gets the edit object before it becomes visible, so it shows that
                // object's data.
                LoadStep(pStep);
                pStep.Dock = DockStyle.Fill;
                m_PanelStep.Controls.Add(pStep);
                pStep.PropertyChanged += OnStepPropertyChanged;
                pStep.Validated += OnStepValidated;
                IRequireReturnKey lNew = pStep as IRequireReturnKey;
                if (lNew != null)
                {
                    lNew.KeyEnterRequiredForInput += OnStepKeyEnterRequiredForInput;
                    lNew.KeyEnterNoMoreRequired += OnStepKeyEnterNoMoreRequired;
                }
                m_LabelTitle.Text = pStep.Title;
                m_LabelSubTitle.Text = pStep.SubTitle;
            }
            // Runs even for a null step so the buttons reflect that nothing is shown.
            UpdateButtons();
        }

        /// <summary>
        /// Enables Back on every step but the first, Next on every step but the last while the step is
        /// valid, and Finish on the last step while every step is valid.
        /// </summary>
        private void UpdateButtons()
        {
            AssistanceStep[] lSteps = AssistanceSteps;
            int lIndex = IndexOfCurrentStep(lSteps);
            // Example: with three steps and index 2, Back is on, Next is off, and Finish is on
            // only if all three steps are valid. With index 0, Back is off.
            bool lLast = lIndex == lSteps.Length - 1;
            m_ButtonBack.Enabled = lIndex > 0;
            m_ButtonNext.Enabled = lIndex >= 0 && !lLast && m_CurrentStep.ValidToGoOn;
            // Starting from false when no step is shown keeps Finish disabled for an empty list,
            // where lIndex -1 equals Length - 1 and lLast is true.
            bool lAllValid = lIndex >= 0;
            foreach (AssistanceStep lStep in lSteps)
                lAllValid &= lStep.ValidToGoOn;
            m_ButtonFinish.Enabled = lLast && lAllValid;
            // AcceptButton is null while a step needs Enter for its own input; this check leaves
            // it null until the step releases Enter.
            if (AcceptButton != null)
                AcceptButton = lLast ? m_ButtonFinish : m_ButtonNext;
        }

        private void OnButtonBackClick(object pSender, EventArgs pArgs)
        {
            AssistanceStep[] lSteps = AssistanceSteps;
            int lIndex = IndexOfCurrentStep(lSteps);
            if (lIndex > 0)
                ShowStep(lSteps[lIndex - 1]);
        }

        private void OnButtonNextClick(object pSender, EventArgs pArgs)
        {
            AssistanceStep lStep = m_CurrentStep;
            // An invalid step, or one whose OnNextStep returns false, keeps the user on it; the
            // buttons are refreshed in case its state changed.
            if (lStep == null || !lStep.ValidToGoOn || !lStep.OnNextStep())
            {
                UpdateButtons();
                return;
            }
            // The step may have changed the list of steps; it is looked up in the new list.
            AssistanceStep[] lSteps = AssistanceSteps;
            int lIndex = Array.IndexOf(lSteps, lStep);
            // If the step has dropped out of the list or is now last, nothing moves and only the
            // buttons change.
            if (lIndex >= 0 && lIndex < lSteps.Length - 1)
                ShowStep(lSteps[lIndex + 1]);
            else
                UpdateButtons();
        }

        private void OnButtonFinishClick(object pSender, EventArgs pArgs)
        {
            AssistanceStep[] lSteps = AssistanceSteps;
            foreach (AssistanceStep lStep in lSteps)
            {
                // The first invalid step in list order is shown so the user can correct it, and
                // nothing is applied.
                if (!lStep.ValidToGoOn)
                {
                    ShowStep(lStep);
                    return;
                }
            }
            // The current step can still refuse Finish, as it can refuse Next.
            if (m_CurrentStep != null && !m_CurrentStep.OnNextStep())
                return;
            // The list is read again because OnNextStep may have changed it. Each step is given
            // the edit object first, then applies its settings in list order.
            foreach (AssistanceStep lStep in AssistanceSteps)
            {
                LoadStep(lStep);
                lStep.ApplySettings(m_EditObject);
            }
            // Setting OK before Close makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnButtonCancelClick(object pSender, EventArgs pArgs)
        {
            // Closes without calling ApplySettings, so the edit object keeps whatever the steps
            // have not written.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnStepPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            // Only the shown step's changes update the header, but any step's change refreshes the
            // buttons because Finish depends on all of them.
            if (pSender == m_CurrentStep)
            {
                m_LabelTitle.Text = m_CurrentStep.Title;
                m_LabelSubTitle.Text = m_CurrentStep.SubTitle;
            }
            UpdateButtons();
        }

        /// <summary>
        /// Steps that check their input on a key or on leaving a field raise Validated (OnValidated).
        /// </summary>
        private void OnStepValidated(object pSender, EventArgs pArgs)
        {
            UpdateButtons();
        }

        private void OnStepKeyEnterRequiredForInput(object pSender, EventArgs pArgs)
        {
            // While a step needs Enter itself, pressing it no longer triggers Next or Finish.
            AcceptButton = null;
        }

        private void OnStepKeyEnterNoMoreRequired(object pSender, EventArgs pArgs)
        {
            AcceptButton = m_ButtonNext;
            // Puts Enter back on a button; UpdateButtons moves it to Finish if the current step is
            // last.
            UpdateButtons();
        }

        /// <summary>
        /// Disposes the steps too; only the shown one is a child control of the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes and removes the current step first. Steps that are not shown are
                // not child controls, so each one is disposed here; a null step list is treated as
                // empty.
                ShowStep(null);
                foreach (AssistanceStep lStep in AssistanceSteps ?? new AssistanceStep[0])
                    lStep.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
