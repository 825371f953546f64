using Cysaren.UI.Preferences;
using Xunit;

namespace Cysaren.Tests.UI
{
    public class WindowPreferencesTests
    {
        // WindowPreferences is abstract; its screen clamps belong to the WPF and WinForms subclasses,
        // which need a display.
        private sealed class Preferences : WindowPreferences
        {
            public Preferences()
            {
                InitWindowPreferences();
            }

            protected override void SizeToFit()
            {
            }

            protected override void MoveIntoView()
            {
            }

            public WindowLocation Load()
            {
                return LoadWindowLocation();
            }
        }

        [Fact]
        public void SavedWindowLocationIsReadBackAfterReload()
        {
            // A value of this run, so a settings file left by an earlier run cannot pass the test.
            int vTop = System.Environment.TickCount & 0xFFFF;
            new Preferences();
            WindowPreferences.SaveWindowLocation(new WindowLocation { WindowTop = vTop, WindowLeft = 20, WindowHeight = 300, WindowWidth = 400, WindowState = AbstractWindowState.Maximized });

            WindowLocation vLocation = new Preferences().Load();

            Assert.Equal(vTop, vLocation.WindowTop);
            Assert.Equal(20, vLocation.WindowLeft);
            Assert.Equal(300, vLocation.WindowHeight);
            Assert.Equal(400, vLocation.WindowWidth);
            Assert.Equal(AbstractWindowState.Maximized, vLocation.WindowState);
        }
    }
}
