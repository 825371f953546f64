using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Cysaren.Forms
{
    /// <summary>
    /// A message dialog with a "do not ask again" box. When the box is checked, the answer is kept
    /// under <see cref="RegistryReminderKey"/> (in the current user's registry) and the dialog is not
    /// shown again: <see cref="ShowDialog()"/> returns the kept answer. A negative answer (anything
    /// but OK) is kept only when <see cref="SaveNegativeResult"/> is set.
    /// </summary>
    public class RemindMeLater : Form
    {
        private const string cValueDoNotAskAgain = "DoNotAskAgain";
        private const string cValueResult = "Result";

        private readonly PictureBox m_PictureBoxIcon;
        private readonly Label m_LabelMessage;
        private readonly CheckBox m_CheckBoxDoNotAskAgain;
        private readonly Button m_ButtonOk;
        private readonly Button m_ButtonCancel;
        private Icon m_MessageIcon;

        public RemindMeLater()
        {
            m_PictureBoxIcon = new PictureBox();
            m_PictureBoxIcon.Location = new Point(12, 12);
            m_PictureBoxIcon.Size = new Size(32, 32);
            m_PictureBoxIcon.SizeMode = PictureBoxSizeMode.CenterImage;

            m_LabelMessage = new Label();
            m_LabelMessage.Location = new Point(56, 12);
            m_LabelMessage.Size = new Size(300, 80);
            m_LabelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            m_CheckBoxDoNotAskAgain = new CheckBox();
            m_CheckBoxDoNotAskAgain.AutoSize = true;
            m_CheckBoxDoNotAskAgain.Location = new Point(12, 104);
            m_CheckBoxDoNotAskAgain.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            m_ButtonOk = new Button();
            m_ButtonOk.Text = "OK";
            m_ButtonOk.DialogResult = DialogResult.OK;
            m_ButtonOk.Size = new Size(80, 24);
            m_ButtonOk.Location = new Point(190, 132);
            m_ButtonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            m_ButtonCancel = new Button();
            m_ButtonCancel.Text = "Cancel";
            m_ButtonCancel.DialogResult = DialogResult.Cancel;
            m_ButtonCancel.Size = new Size(80, 24);
            m_ButtonCancel.Location = new Point(276, 132);
            m_ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            SuspendLayout();
            ClientSize = new Size(368, 168);
            Controls.Add(m_PictureBoxIcon);
            Controls.Add(m_LabelMessage);
            Controls.Add(m_CheckBoxDoNotAskAgain);
            Controls.Add(m_ButtonOk);
            Controls.Add(m_ButtonCancel);
            AcceptButton = m_ButtonOk;
            CancelButton = m_ButtonCancel;
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            SaveNegativeResult = true;
            ResumeLayout(false);
        }

        /// <summary>
        /// The window's caption.
        /// </summary>
        public string Caption
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// The message shown in the dialog.
        /// </summary>
        public override string Text
        {
            get { return m_LabelMessage == null ? base.Text : m_LabelMessage.Text; }
            set
            {
                if (m_LabelMessage == null)
                    base.Text = value;
                else
                    m_LabelMessage.Text = value;
            }
        }

        /// <summary>
        /// Text of the "do not ask again" box.
        /// </summary>
        public string TextDoNotAskAgain
        {
            get { return m_CheckBoxDoNotAskAgain.Text; }
            set { m_CheckBoxDoNotAskAgain.Text = value; }
        }

        /// <summary>
        /// Path of the key below HKEY_CURRENT_USER that keeps the answer.
        /// </summary>
        public string RegistryReminderKey { get; set; }

        /// <summary>
        /// Whether a negative answer is kept as well.
        /// </summary>
        [DefaultValue(true)]
        public bool SaveNegativeResult { get; set; }

        public Icon MessageIcon
        {
            get { return m_MessageIcon; }
            set
            {
                m_MessageIcon = value;
                m_PictureBoxIcon.Image = value == null ? null : value.ToBitmap();
            }
        }

        [Browsable(false)]
        public Button ButtonOk
        {
            get { return m_ButtonOk; }
        }

        [Browsable(false)]
        public Button ButtonCancel
        {
            get { return m_ButtonCancel; }
        }

        /// <summary>
        /// Returns the kept answer, or shows the dialog and keeps the answer if the user asked for it.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        /// <summary>
        /// Returns the kept answer, or shows the dialog with an owner and keeps the answer if the user asked for it.
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window pOwner)
        {
            DialogResult lKept;
            if (TryGetKeptResult(out lKept))
                return lKept;
            DialogResult lResult = pOwner == null ? base.ShowDialog() : base.ShowDialog(pOwner);
            if (m_CheckBoxDoNotAskAgain.Checked && (lResult == DialogResult.OK || SaveNegativeResult))
                KeepResult(lResult);
            return lResult;
        }

        private bool TryGetKeptResult(out DialogResult pResult)
        {
            pResult = DialogResult.None;
            if (string.IsNullOrEmpty(RegistryReminderKey))
                return false;
            try
            {
                using (RegistryKey lKey = Registry.CurrentUser.OpenSubKey(RegistryReminderKey))
                {
                    if (lKey == null || !(lKey.GetValue(cValueDoNotAskAgain) is int) || (int)lKey.GetValue(cValueDoNotAskAgain) == 0)
                        return false;
                    object lResult = lKey.GetValue(cValueResult);
                    pResult = lResult is int ? (DialogResult)(int)lResult : DialogResult.OK;
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void KeepResult(DialogResult pResult)
        {
            if (string.IsNullOrEmpty(RegistryReminderKey))
                return;
            try
            {
                using (RegistryKey lKey = Registry.CurrentUser.CreateSubKey(RegistryReminderKey))
                {
                    lKey.SetValue(cValueDoNotAskAgain, 1, RegistryValueKind.DWord);
                    lKey.SetValue(cValueResult, (int)pResult, RegistryValueKind.DWord);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
