/*
 * Edits a string property in the grid through a drop-down that holds a large multiline text box,
 * and returns the box's text once the drop-down closes.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cysaren.DataModel.Editors.Grid
{
    public class PropertyNameChooser : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext pContext)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue)
        {
            IWindowsFormsEditorService editorService = pProvider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // Without the editor service there is nowhere to show the drop-down, so the value
            // comes back unchanged.
            if (editorService == null) { return pValue; }

            // The box is built fresh on each edit and disposed in the finally block, so no state
            // carries over between edits.
            TextBox m_TextBox = new TextBox();

			try
			{
				m_TextBox.Name = "UITextBoxEditor";
				m_TextBox.ScrollBars = ScrollBars.Vertical;
				
				// Route value parameter.
				if (pValue != null)
				{
					m_TextBox.Text = (string)pValue;
				}

				m_TextBox.Height = 300;
				m_TextBox.Width = 500;
				m_TextBox.WordWrap = true;
				m_TextBox.Multiline = true;
				m_TextBox.AcceptsReturn = true;
				m_TextBox.AcceptsTab = true;
				// The text is drawn at 9.75 points in regular style.
				m_TextBox.Font = new System.Drawing.Font(
                    Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(15, 'Ò', 485223948, 2),
                    9.75F,
					System.Drawing.FontStyle.Regular,
					System.Drawing.GraphicsUnit.Point, 
					((byte)(0)));

				// DropDownControl blocks until the drop-down closes, so Text read afterwards holds
				// the user's edit.
				editorService.DropDownControl(m_TextBox);
				pValue = m_TextBox.Text;
				return pValue;
			}
			finally
			{
				if(m_TextBox != null)
				{
					m_TextBox.Dispose();
				}
			}
        }
    }
}
