/*
 * Base class for keeping a window's location as a user setting named after WindowLocation.
 * Subclasses register the setting once and load it into the WindowLocation property. They then
 * clamp it with SizeToFit and MoveIntoView, and save new values through the static
 * SaveWindowLocation.
 */
using System;

namespace Cysaren.UI.Preferences
{
	using Utils = Cysaren.Utils;
	public abstract class WindowPreferences
	{
		#region Constructors

		protected WindowPreferences()
		{
		}

		#endregion

		#region Constants
		
		protected const int cDefaultWindowWidth = 800;

		protected const int cDefaultWindowHeight = 600;

        protected const AbstractWindowState cDefaultWindowState = AbstractWindowState.Normal;

		#endregion
		
		#region Protected Abstract Methods
		
		/// <summary>
		/// Subclasses cap WindowLocation's size to the screen area they use.
		/// </summary>
		protected abstract void SizeToFit();

		/// <summary>
		/// Subclasses shift WindowLocation's position back into the screen area they use.
		/// </summary>
		protected abstract void MoveIntoView();

		#endregion

		#region Protected Properties
		
		protected WindowLocation WindowLocation
		{
			get;
			set;
		}

		#endregion

		#region Public Methods

		public void InitWindowPreferences()
		{
            // The setting is registered before Reload so that stored values can be read into it.
            Utils.ReflectionUtils.CreateAndAddSetting(typeof(WindowLocation).Name, typeof(WindowLocation), Utils.ReflectionUtils.UserSettings);
            Utils.ReflectionUtils.UserSettings.Reload();
		}

		protected WindowLocation LoadWindowLocation()
		{
			try
			{
				WindowLocation = (WindowLocation)Utils.ReflectionUtils.UserSettings[typeof(WindowLocation).Name];
			}
			catch (Exception)
			{
				// Any failure while reading the setting leaves WindowLocation null, and the caller
				// must then provide a replacement.
				WindowLocation = null;
			}

			return WindowLocation;
		}

		public static void SaveWindowLocation(WindowLocation pWindowLocation)
		{
            Utils.ReflectionUtils.UserSettings[typeof(WindowLocation).Name] = pWindowLocation;
            // Writes the user settings to storage straight away.
            Utils.ReflectionUtils.UserSettings.Save();
		}

		#endregion Public Methods
	}
}
