/*
 * Restores and saves a WPF window's position, size and maximized state through one shared
 * instance. Loading reads the stored location, or falls back to the window's current bounds, then
 * clamps it to the virtual screen and applies it. Saving records the normal bounds even while the
 * window is maximized or minimized.
 */
using System.Windows;

namespace Cysaren.UI.Preferences
{
    public class WPFWindowPreferences : WindowPreferences
    {
        #region Constructors

        /// <summary>
        /// Private, so the static field below is the only instance, and the setting is registered
        /// when that instance is built.
        /// </summary>
        private WPFWindowPreferences()
        {
            InitWindowPreferences();
        }

        #endregion Constructors

        #region Fields

        /// <summary>
        /// Created with the type's static fields, so it exists before any static method below uses
        /// it.
        /// </summary>
        private static readonly WPFWindowPreferences m_Instance = new WPFWindowPreferences();

        #endregion Fields

        #region Public Methods

        public static void LoadWindowLocation(Window pWPFWindow)
        {
            m_Instance.LoadWindowLocation();

            // With nothing stored, the window's own current bounds are used, so the clamps below
            // still run on valid data.
            if (m_Instance.WindowLocation == null)
            {
                m_Instance.WindowLocation = CreateWindowLocation(pWPFWindow);
            }

           // Order matters: the size is clamped first, so MoveIntoView works with the final height
           // and width.
           m_Instance.SizeToFit();
           m_Instance.MoveIntoView();

           // The bounds are applied before the state, so a maximized window later restores to
           // these bounds.
           pWPFWindow.Top = m_Instance.WindowLocation.WindowTop;
           pWPFWindow.Left = m_Instance.WindowLocation.WindowLeft;
           pWPFWindow.Height = m_Instance.WindowLocation.WindowHeight;
           pWPFWindow.Width = m_Instance.WindowLocation.WindowWidth;
          // Only Maximized is applied; any other saved state leaves the window's current state as
          // it is.
          if (m_Instance.WindowLocation.WindowState == AbstractWindowState.Maximized)
          {
              pWPFWindow.WindowState = WindowState.Maximized;
          }
        }

        public static void SaveWindowLocation(Window pWPFWindow)
        {
            // Goes through CreateWindowLocation, so the saved bounds are always the normal-state
            // bounds.
            var windowLocation = CreateWindowLocation(pWPFWindow);
            SaveWindowLocation(windowLocation);
        }

        public static WindowLocation CreateWindowLocation(Window pWPFWindow)
        {
            var windowLocation = new WindowLocation();

            if (pWPFWindow.WindowState == WindowState.Normal)
            {
                // The casts truncate fractions, so a Top of 100.7 is saved as 100.
                windowLocation.WindowTop = (int)pWPFWindow.Top;
                windowLocation.WindowLeft = (int)pWPFWindow.Left;
                windowLocation.WindowHeight = (int)pWPFWindow.Height;
                windowLocation.WindowWidth = (int)pWPFWindow.Width;
            }
            else
            {
                // While the window is maximized or minimized, RestoreBounds holds its normal
                // bounds, so those are saved instead.
                windowLocation.WindowTop = (int)pWPFWindow.RestoreBounds.Top;
                windowLocation.WindowLeft = (int)pWPFWindow.RestoreBounds.Left;
                windowLocation.WindowHeight = (int)pWPFWindow.RestoreBounds.Height;
                windowLocation.WindowWidth = (int)pWPFWindow.RestoreBounds.Width;
            }

            // The cast maps by numeric value, and LoadWindowLocation compares the result against
            // AbstractWindowState.Maximized.
            windowLocation.WindowState = (AbstractWindowState) pWPFWindow.WindowState;

            return windowLocation;

        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Sizes to fit <c>WindowLocation</c> to the <c>SystemParameters</c>.
        /// </summary>
        protected sealed override void SizeToFit()
        {
            // The virtual screen spans all monitors, so this caps the size at the whole desktop
            // area.
            if(WindowLocation.WindowHeight > SystemParameters.VirtualScreenHeight )
            {
                WindowLocation.WindowHeight = (int) SystemParameters.VirtualScreenHeight;
            }

            if(WindowLocation.WindowWidth > SystemParameters.VirtualScreenWidth )
            {
                WindowLocation.WindowWidth = (int) SystemParameters.VirtualScreenWidth;
            }
        }
        
        /// <summary>
        /// Moves the window into the <c>VirtualScreen</c>.
        /// </summary>
        protected sealed override void MoveIntoView()
        {
            // A window more than half below the bottom is moved up so its bottom edge meets the
            // screen's bottom edge. For example, with a screen top of 0, a screen height of 1080,
            // a window height of 600 and a top of 900: 900 + 300 > 1080, so the top becomes 480.
            if (WindowLocation.WindowTop + (WindowLocation.WindowHeight/2) > SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight)
            {
                WindowLocation.WindowTop = (int) (SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight - WindowLocation.WindowHeight);
            }

            // The same rule applies horizontally: a window more than half past the right edge is
            // moved left so its right edge meets the screen's right edge.
            if (WindowLocation.WindowLeft + (WindowLocation.WindowWidth / 2) > SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth)
            {
                WindowLocation.WindowLeft = (int) (SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth - WindowLocation.WindowWidth);
            }

            // A top above the virtual screen's top edge is reset to 0.
            if(WindowLocation.WindowTop < SystemParameters.VirtualScreenTop)
            {
                WindowLocation.WindowTop = 0;

            }

            // A left edge beyond the virtual screen's left edge is reset to 0.
            if(WindowLocation.WindowLeft < SystemParameters.VirtualScreenLeft)
            {
                WindowLocation.WindowLeft = 0;
            }
        }

        #endregion Protected Methods
    }
}
