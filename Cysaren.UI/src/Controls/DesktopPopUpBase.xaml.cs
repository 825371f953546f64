/*
 * A Window subclass paired with an empty XAML definition, adding no behavior beyond Window.
 */
using System.Windows;

namespace Cysaren.UI.Controls
{
    /// <summary>
    /// Pop up window that mimics Desktop Alert popup.
    /// </summary>
    public partial class DesktopPopUpBase : Window
    {
        public DesktopPopUpBase()
        {
        }
    }
}
