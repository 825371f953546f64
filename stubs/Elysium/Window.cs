// Stand-in for Elysium.Controls.Window of the Elysium WPF theme library (not served by NuGet).
// Cysaren.UI only derives its windows from it and calls no member of its own, so it is a plain WPF window.
namespace Elysium.Controls
{
    public class Window : System.Windows.Window
    {
    }
}
