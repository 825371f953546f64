/*
 * Combines a text box with a button that pops up a menu of template variables; picking one inserts
 * its text at the caret. The menu is rebuilt from TemplateVariableContext on every click, so
 * changes to the context show on the next click without any refresh call. Edits in the text box
 * are raised as this control's own TextChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cysaren.TemplateEngine
{
    /// <summary>
    /// Text editor for templates: a text box with a button that lists the variables of
    /// <see cref="TemplateVariableContext"/> by category and inserts the chosen one at the caret.
    /// </summary>
    public class VariableTextEditor : UserControl
    {
        private readonly TextBox m_TextBox;
        private readonly Button m_ButtonVariables;
        private readonly ContextMenuStrip m_MenuVariables;
        private TemplateVariableContext m_TemplateVariableContext;

        public VariableTextEditor()
        {
            m_TextBox = new TextBox();
            m_TextBox.Name = "textBox";
            m_TextBox.Dock = DockStyle.Fill;
            m_TextBox.AcceptsReturn = false;
            m_TextBox.TextChanged += OnTextBoxTextChanged;

            m_MenuVariables = new ContextMenuStrip();

            m_ButtonVariables = new Button();
            m_ButtonVariables.Name = "buttonVariables";
            m_ButtonVariables.Text = "[$]";
            m_ButtonVariables.Dock = DockStyle.Right;
            m_ButtonVariables.Width = 32;
            m_ButtonVariables.UseVisualStyleBackColor = true;
            m_ButtonVariables.Click += OnButtonVariablesClick;

            Controls.Add(m_TextBox);
            Controls.Add(m_ButtonVariables);
            Height = Math.Max(23, m_TextBox.PreferredHeight);
        }

        /// <summary>
        /// The template text.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return m_TextBox.Text; }
            set { m_TextBox.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Lets the text have several lines.
        /// </summary>
        [DefaultValue(false)]
        public bool MultiLine
        {
            get { return m_TextBox.Multiline; }
            set
            {
                m_TextBox.Multiline = value;
                // AcceptsReturn follows Multiline, so Enter adds a line only in multi-line mode.
                // Switching back to one line resets the height to the same single-line size the
                // constructor uses.
                m_TextBox.AcceptsReturn = value;
                m_TextBox.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
                if (!value)
                    Height = Math.Max(23, m_TextBox.PreferredHeight);
            }
        }

        /// <summary>
        /// The variables offered; without a context the button is disabled.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TemplateVariableContext TemplateVariableContext
        {
            get { return m_TemplateVariableContext; }
            set
            {
                m_TemplateVariableContext = value;
                // The button is enabled only while a context is set. The constructor leaves it
                // enabled with no context; a click then opens nothing, because FillMenu leaves the
                // menu empty.
                m_ButtonVariables.Enabled = value != null;
            }
        }

        private void OnButtonVariablesClick(object pSender, EventArgs pArgs)
        {
            FillMenu();
            // An empty menu, caused by having no context or only hidden variables, is not shown.
            // Otherwise the menu opens just below the button's left edge.
            if (m_MenuVariables.Items.Count > 0)
                m_MenuVariables.Show(m_ButtonVariables, 0, m_ButtonVariables.Height);
        }

        private void FillMenu()
        {
            // Cleared first so that items from the previous click, which may come from another
            // context, never pile up.
            m_MenuVariables.Items.Clear();
            if (m_TemplateVariableContext == null)
                return;
            // The dictionary is keyed by category name and sorted with the current culture. The
            // top-level entries are therefore alphabetical, while the variables under each
            // category keep the order of the context's Variables.
            SortedDictionary<string, ToolStripMenuItem> lCategories = new SortedDictionary<string, ToolStripMenuItem>(StringComparer.CurrentCulture);
            foreach (TemplateVariable lVariable in m_TemplateVariableContext.Variables)
            {
                if (!lVariable.Visible)
                    continue;
                ToolStripMenuItem lCategory;
                if (!lCategories.TryGetValue(lVariable.Category, out lCategory))
                {
                    lCategory = new ToolStripMenuItem(lVariable.Category);
                    lCategories.Add(lVariable.Category, lCategory);
                }
                string lDisplayName = lVariable.DisplayName;
                // Falls back to Name when DisplayName is null or empty. The tool tip shows the
                // exact text that will be inserted.
                ToolStripMenuItem lItem = new ToolStripMenuItem(string.IsNullOrEmpty(lDisplayName) ? lVariable.Name : lDisplayName);
                lItem.ToolTipText = lVariable.Text;
                // Tag carries the variable to the click handler, which reads its Text back from
                // there.
                lItem.Tag = lVariable;
                lItem.Click += OnVariableItemClick;
                lCategory.DropDownItems.Add(lItem);
            }
            foreach (ToolStripMenuItem lCategory in lCategories.Values)
                m_MenuVariables.Items.Add(lCategory);
        }

        private void OnVariableItemClick(object pSender, EventArgs pArgs)
        {
            // The as cast yields null for any item whose Tag is not a TemplateVariable, and such a
            // click inserts nothing.
            TemplateVariable lVariable = ((ToolStripItem)pSender).Tag as TemplateVariable;
            if (lVariable != null)
                InsertVariable(lVariable.Text);
        }

        private void InsertVariable(string pText)
        {
            // SelectedText replaces any selection, so SelectionStart is read first. Example: with
            // the caret, or a selection, starting at 5, inserting a 6-character text leaves the
            // caret at 11 with nothing selected. Focus then returns from the menu to the text box.
            int lStart = m_TextBox.SelectionStart;
            m_TextBox.SelectedText = pText;
            m_TextBox.SelectionStart = lStart + pText.Length;
            m_TextBox.SelectionLength = 0;
            m_TextBox.Focus();
        }

        private void OnTextBoxTextChanged(object pSender, EventArgs pArgs)
        {
            OnTextChanged(pArgs);
        }

        protected override void Dispose(bool disposing)
        {
            // The context menu is not in Controls, so it is disposed here rather than together
            // with the child controls.
            if (disposing)
                m_MenuVariables.Dispose();
            base.Dispose(disposing);
        }
    }
}
