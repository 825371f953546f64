/*
 * A ToolBar subclass whose constructor loads its paired XAML definition, which declares no items.
 */
using System.Windows.Controls;

namespace Cysaren.UI.Logging
{
    /// <summary>
    /// Toolbar for Windows Event Log.
    /// </summary>
    public partial class WindowsEventLogToolbar : ToolBar
    {
        public WindowsEventLogToolbar()
        {
            InitializeComponent();
        }
    }
}
