/*
 * Groups the general, log and value-formatting settings behind one shared instance, so Reload and
 * Save act on all three together.
 */
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Core.Configuration
{
	public class ServiceSettings
	{
		/// <summary>
		/// These readonly fields take the Default objects once, so Reload works on the same objects
		/// and callers holding them keep valid references.
		/// </summary>
		private readonly ServiceGeneralSettings m_GeneralSettings = ServiceGeneralSettings.Default;
		private readonly ServiceLogSettings m_LogSettings = ServiceLogSettings.Default;
		private readonly ServiceValueFormattingSettings m_ValueFormattingSettings = ServiceValueFormattingSettings.Default;

		public ServiceGeneralSettings General { get { return ( m_GeneralSettings ); } }
		public ServiceLogSettings Log { get { return ( m_LogSettings ); } }
		public ServiceValueFormattingSettings ValueFormatting { get { return ( m_ValueFormattingSettings ); } }

		//DESIGN PATTERN: SINGLETON
		private static readonly ServiceSettings cInstance = new ServiceSettings();
		internal static ServiceSettings Instance { get { return ( cInstance ); } }

		/// <summary>
		/// Calls Reset on all three groups, one after another.
		/// </summary>
		public void Reload()
		{
			General.Reset();
			Log.Reset();
			ValueFormatting.Reset();
		}

		public void Save()
		{
			General.Save();
			Log.Save();
			ValueFormatting.Save();
		}

	}
}
