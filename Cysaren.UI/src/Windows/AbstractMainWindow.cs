/*
 * A base Elysium window that restores its saved position, size and state when initialized and
 * records them when closing, through WPFWindowPreferences, but only while ReflectionUtils.Settings
 * is non-null.
 */
using System.ComponentModel;

using System;
using System.Windows;

using Cysaren.Utils;
using Cysaren.UI.Preferences;
using Elysium.Controls;

namespace Cysaren.UI.Windows
{
    /// <summary>
    /// This is the main Window for this application.
    /// It maintains the Window's position/size/state in the setting.
    /// </summary>
    /// <remarks>
    /// Opening and closing this window loads and stores
    /// the window location in the application settings, if such are available.
    /// </remarks>
    public class AbstractMainWindow : Elysium.Controls.Window
    {
        public AbstractMainWindow()
        {
            // Handlers are attached in the constructor so every derived window gets them;
            // Initialized fires before the window is first shown, so restored bounds apply before
            // display.
            this.Closing += OnClosing;
            this.Initialized += OnInitialized;
        }

        //The Init/Save is placed in these event handlers so that if you end up
        //opening a second instance of this window (i.e. an About window)
        //its WindowLocation and Window Position/Size/State don't 
        //accidentally overwrite the already loaded settings.

        //Runs when the window is initialized
        private void OnInitialized(object pSender, EventArgs pEventArgs)
        {
            //Load the window's position/size/state. This method will NOT initialize any values.
            if (ReflectionUtils.Settings != null)
            {
                WPFWindowPreferences.LoadWindowLocation(this);
            }
        }

        //Runs when the window is closing
        private void OnClosing(object pSender, CancelEventArgs pEventArgs)
        {
            // With no settings object nothing is recorded, matching the check on load.
            if (ReflectionUtils.Settings != null)
            {
                //Stores the WindowLocation in the settings
                WPFWindowPreferences.SaveWindowLocation(this);
            }
        }
    }
}
