using System.Windows.Forms;

namespace Cysaren.Forms
{
    /// <summary>
    /// Shows an error message in a message box with the error icon and the application's name as caption.
    /// </summary>
    public static class ErrorMessageBox
    {
        public static DialogResult Show(string pMessage)
        {
            return MessageBox.Show(pMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
