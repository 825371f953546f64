/*
 * Holds a window's saved bounds as whole numbers along with its state, stored as an XML-serialized
 * user setting.
 */
using System.Configuration;
using Cysaren.Utils;

namespace Cysaren.UI.Preferences
{
	/// <summary>
	/// Simple class to save window positions
	/// </summary>
	[SettingsSerializeAs(SettingsSerializeAs.Xml)]
	public class WindowLocation
	{
		public int WindowTop { get; set; }

		public int WindowLeft { get; set; }

		public int WindowHeight { get; set; }

		public int WindowWidth { get; set; }

        public AbstractWindowState WindowState { get; set; }
	}
}
