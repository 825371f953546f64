/*
 * Restores and records a Windows Forms form's bounds and maximized state through one private
 * instance of the shared window-preference base. On load, stored values are read, or taken from
 * the form itself when none exist. They are then clamped to the virtual screen by SizeToFit and
 * MoveIntoView and copied onto the form. On save, the form's bounds are captured into a new
 * WindowLocation and passed to the base class, which only keeps them in memory until the settings
 * are saved.
 */
using System.Windows.Forms;

namespace Cysaren.UI.Preferences
{
    /// <summary>
    /// Handles the main Window's position/size/state preferences.
    /// </summary>
    public class WinFormsWindowPreferences : WindowPreferences
    {
        /// <summary>
        /// Created once when the class is first used; every static call below reads and writes this
        /// instance's WindowLocation.
        /// </summary>
        private static readonly WinFormsWindowPreferences cInstance = new WinFormsWindowPreferences();

        private WinFormsWindowPreferences()
        {
            InitWindowPreferences();
        }

        /// <summary>
        /// In the Windows Forms form's Load event handler, call this method to move
        /// window position/size/state to its previous values if such are available
        /// in the settings.
        /// This method will NOT initialize any values.
        /// </summary>
        /// <param name="pFormsWindow">Form to set location for.</param>
        public static void LoadWindowLocation(System.Windows.Forms.Form pFormsWindow)
        {
            cInstance.LoadWindowLocation();
            if (cInstance.WindowLocation == null)
            {
                //This is the first time the app is running - use the current
                //positions and sizes as defaults
                cInstance.WindowLocation = CreateWindowLocation(pFormsWindow);
            }

            // Size is clamped first so that MoveIntoView works with a height and width no larger
            // than the virtual screen.
            cInstance.SizeToFit();
            cInstance.MoveIntoView();

            pFormsWindow.Top = cInstance.WindowLocation.WindowTop;
            pFormsWindow.Left = cInstance.WindowLocation.WindowLeft;
            pFormsWindow.Height = cInstance.WindowLocation.WindowHeight;
            pFormsWindow.Width = cInstance.WindowLocation.WindowWidth;

            // Only Maximized is applied; a stored Normal or Minimized state leaves the form's
            // current WindowState untouched.
            if (cInstance.WindowLocation.WindowState == AbstractWindowState.Maximized)
            {
                pFormsWindow.WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// In the Window's closed event handler, call this method to persist
        /// the window position/size/state upon closing.
        /// It will only remember the values; you must call Settings.Save() 
        /// to actually write to the disk.
        /// </summary>
        /// <param name="pFormsWindow">Form to get location from.</param>
        public static void SaveWindowLocation(System.Windows.Forms.Form pFormsWindow)
        {
            //Store WindowLocation in the cInstance so that Settings.Save() 
            //includes the updated window position.
            WindowLocation aWindowLocation = CreateWindowLocation(pFormsWindow);
            WindowPreferences.SaveWindowLocation(aWindowLocation);
        }

        private static WindowLocation CreateWindowLocation(System.Windows.Forms.Form pFormsWindow)
        {
            WindowLocation aWindowLocation = new WindowLocation();

            // Any state other than Normal, including Minimized, takes the else branch and records
            // RestoreBounds.
            if (pFormsWindow.WindowState == FormWindowState.Normal)
            {
                aWindowLocation.WindowTop = pFormsWindow.Top;
                aWindowLocation.WindowLeft = pFormsWindow.Left;
                aWindowLocation.WindowHeight = pFormsWindow.Height;
                aWindowLocation.WindowWidth = pFormsWindow.Width;
            }
            else
            {
                //if the window is maximized, use RestoreBounds for position and size
                //because otherwise, when the user restores the window,
                //it will already be maximized
                aWindowLocation.WindowTop = pFormsWindow.RestoreBounds.Top;
                aWindowLocation.WindowLeft = pFormsWindow.RestoreBounds.Left;
                aWindowLocation.WindowHeight = pFormsWindow.RestoreBounds.Height;
                aWindowLocation.WindowWidth = pFormsWindow.RestoreBounds.Width;
            }

            // The cast relies on FormWindowState values Normal = 0, Minimized = 1 and Maximized =
            // 2 matching AbstractWindowState's declaration order.
            aWindowLocation.WindowState = (AbstractWindowState)pFormsWindow.WindowState;

            return aWindowLocation;
        }

        protected sealed override void SizeToFit()
        {
            // VirtualScreen spans all monitors; for example, on a 1920 by 1080 screen a stored
            // height of 1200 becomes 1080, while a width of 800 is kept.
            System.Drawing.Rectangle aSysRes = SystemInformation.VirtualScreen;
            if (WindowLocation.WindowHeight > aSysRes.Height) WindowLocation.WindowHeight = aSysRes.Height;
            if (WindowLocation.WindowWidth > aSysRes.Width) WindowLocation.WindowWidth = aSysRes.Width;
        }

        protected sealed override void MoveIntoView()
        {
            System.Drawing.Rectangle aSysRes = SystemInformation.VirtualScreen;
            // A window is pulled back once its middle passes the bottom or right edge. Example:
            // with screen bottom 1080, top 900 and height 400, 900 + 200 = 1100 > 1080, so top
            // becomes 1080 - 400 = 680.
            if (WindowLocation.WindowTop + (WindowLocation.WindowHeight / 2) > aSysRes.Bottom)
                WindowLocation.WindowTop = aSysRes.Bottom - WindowLocation.WindowHeight;
            if (WindowLocation.WindowLeft + (WindowLocation.WindowWidth / 2) > aSysRes.Right)
                WindowLocation.WindowLeft = aSysRes.Right - WindowLocation.WindowWidth;

            // A coordinate before the virtual screen's top or left edge is reset to 0.
            if (WindowLocation.WindowTop < aSysRes.Top)
                WindowLocation.WindowTop = 0;
            if (WindowLocation.WindowLeft < aSysRes.Left)
                WindowLocation.WindowLeft = 0;
        }
    }
}
