using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.DataModel
{
	/// <summary>
	/// Eigener HilfeProvider f¸r die Anzeige der Online-Hilfe.
	/// </summary>
	public class SentinelHelpProvider : HelpProvider
	{
		private const string cCategory = "Sentinel Help Provider";

		private const string cSensorEditorHelp = "SensorEditor.html";
		private const string cActionEditorHelp = "ActionEditor.html";
		
		/// <summary>
		/// Konstruktor
		/// </summary>
		public SentinelHelpProvider()
		{
			HelpNamespace = 
				ApplicationInfo.RegistrySettings.DocumentationFolder.FullName
				+ '\\' + GlobalDefinitions.OnlineHelpFile;
		}

		/// <summary>
		/// Gibt die erste in der Liste der Hilfe-Schl¸sselw¸rter dieses Steuerelements zur¸ck.
		/// </summary>
		/// <param name="pControl">Das Steuerelement, f¸r das die Hilfe-Schl¸sselw¸rter angezeigt werden.</param>
		/// <returns>Die erste in der Liste der Hilfe-Schl¸sselw¸rter f¸r dieses Steuerelement.</returns>
		[Localizable(false), Category(cCategory),
		 DisplayName("HelpKeyword")]
		public override string GetHelpKeyword(Control pControl)
		{
			HelpNamespace = 
				ApplicationInfo.RegistrySettings.DocumentationFolder.FullName
				+ '\\' + GlobalDefinitions.OnlineHelpFile;

			string help = GetHelpKeyword(pControl, true);
			if (string.IsNullOrEmpty(help))
				return help;
			string keyword = help;

			if (!help.EndsWith("Management.SensorEditor", StringComparison.OrdinalIgnoreCase)
				&& !help.EndsWith("Resources.ActionNotificationNetSend", StringComparison.OrdinalIgnoreCase))
				help += "." + ObjectType.Action.ToString();

			if (string.Equals(keyword, "Data.UserControls.SensorComboBoxExtended"))
			{
				if (DesignMode)
					return help;
				else
					return GetSensorHelp(pControl);
			}
			else if (string.Equals(keyword, "Data.Management.SensorGroupListViewPanel"))
			{
				if (DesignMode)
					return help;

				PropertyInfo p = pControl.GetType().GetProperty("SelectedObjects");
				if (p != null)
				{
					object item = (p.GetValue(pControl, null) as object[])[0];
					PropertyInfo itemProperty = item.GetType().GetProperty("Sensor");
					if (itemProperty != null)
					{
						object sensor = itemProperty.GetValue(item, null);
						string url = SentinelObjectAttribute.GetHelpUrl(sensor.GetType());
						if (!string.IsNullOrEmpty(url))
							return url;
					}
				}
			}
			return help;
		}

		/// <summary>
		/// Gibt die erste in der Liste der Hilfe-Schl¸sselw¸rter dieses Steuerelements zur¸ck.
		/// </summary>
		/// <param name="pControl">Das Steuerelement, f¸r das die Hilfe-Schl¸sselw¸rter angezeigt werden.
		/// <param name="pRecursive"></param>
		/// <returns>Die erste in der Liste der Hilfe-Schl¸sselw¸rter f¸r dieses Steuerelement.</returns>
		public string GetHelpKeyword(Control pControl, bool pRecursive)
		{
			if (!pRecursive)
				return base.GetHelpKeyword(pControl);

			// Wenn Parent-Steuerelement null zur¸ckgibt.
			if (pControl.Parent == null)
				return base.GetHelpKeyword(pControl);

			string result = base.GetHelpKeyword(pControl);
			if (string.IsNullOrEmpty(result))
			{
				// Eine Ebene rauf in der Hierarchie.
				return GetHelpKeyword(pControl.Parent, true);
			}
			else
			{
				return result;
			}
		}
		
		private string GetSensorHelp(Control pControl)
		{
			PropertyInfo p = pControl.GetType().GetProperty("Selected");
			if (p != null)
			{
				object sensor = p.GetValue(pControl, null);
				string url = SentinelObjectAttribute.GetHelpUrl(sensor.GetType());
				if (!string.IsNullOrEmpty(url))
					return url;
				else
					return "Data.Sensor." + sensor.GetType().Name + "." + ObjectType.Sensor.ToString();
			}
			else 
			{
				if (pControl.Parent != null)
					return GetSensorHelp(pControl.Parent);
				else
					return null;
			}
		}

		/// <summary>
		/// Rufen Sie diesen Konstruktor auf, um die HelpNavigator-Enumeration auf deren Standardwert zur¸ckzusetzen.
		/// </summary>
		/// <param name="pCtl">Das Steuerelement, f¸r das der aktuelle Hilfetyp im Hilfesystem angezeigt wird.</param>
		/// <returns>Einer der HelpNavigator-Werte, der den aktuellen Hilfetyp f¸r das Steuerelement darstellt, das in der Hilfedatei angezeigt wird.</returns>
		[Localizable(false), Category(cCategory),
		 DisplayName("HelpNavigator")]
		public override HelpNavigator GetHelpNavigator(Control pCtl)
		{
			return HelpNavigator.Topic;
		}

		/// <summary>
		/// Legt fest, welcher Hilfetyp angezeigt wird.
		/// </summary>
		/// <param name="pControl">Das Steuerelement, f¸r das der aktuelle Hilfetyp im Hilfesystem angezeigt wird.</param>
		/// <param name="pNavigator">Einer der HelpNavigator-Werte, der den aktuellen Hilfetyp f¸r das Steuerelement in der Hilfedatei darstellt.</param>
		[Browsable(false)]
		public override void SetHelpNavigator(Control pControl, HelpNavigator pNavigator)
		{
			base.SetHelpNavigator(pControl, pNavigator);
		}

		/// <summary>
		/// Ruft den Hilfezeichenfolgenwert der angegebenen Eigenschaft ab.
		/// </summary>
		/// <param name="pControl">Das abzurufende Hilfezeichenfolge-Steuerelement.</param>
		/// <returns>Der festgelegte DarstellungPersistenceOption.HelpString des angegebenen Steuerelements.</returns>
		[Localizable(false), Category(cCategory),
		 DisplayName("HelpString")]
		public override string GetHelpString(Control pControl)
		{
			return base.GetHelpString(pControl);
		}

		/// <summary>
		/// Legt fest, ob dem Steuerelement Hilfe bereitgestellt wird.
		/// </summary>
		/// <param name="pControl">Das Steuerelement, f¸r das die Bereitstellung von Hilfe festgelegt wird.</param>
		/// <returns>true, wenn das angegebene Steuerelement einen Hilfeeditor anzeigt; andernfalls false.</returns>
		[Localizable(false), Category(cCategory),
		 DisplayName("ShowHelp")]
		public override bool GetShowHelp(Control pControl)
		{
			return base.GetShowHelp(pControl);
		}

		/// <summary>
		/// Ruft die Hilfedateivon dem HelpProvider angezeigten Inhalte ab, an oder legt fest.
		/// </summary>
		/// <returns>Die von diesem HelpProvider aufgewiesene Hilfedatei.</returns>
		[Localizable(false), Category(cCategory),
		 DisplayName("HelpNamespace")]
		public override string HelpNamespace
		{
			get
			{
				return base.HelpNamespace;
			}
			set
			{
				base.HelpNamespace = value;
			}
		}
	}
}
