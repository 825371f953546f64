/*
 * Gathers the four GUI settings sections behind one shared instance; Reload and Save forward to
 * General, Log, ValueFormatting and View in that order.
 */
namespace Cysaren.ServerSentinel.Core.Configuration
{
	public class GuiSettings
	{
		/// <summary>
		/// Single shared instance, created at type initialization and exposed through Instance; the
		/// section fields are readonly, so Reload and Save always act on the same objects.
		/// </summary>
		private static readonly GuiSettings cInstance = new GuiSettings();
		private readonly GuiGeneralSettings m_GeneralSettings = GuiGeneralSettings.Default;
		private readonly GuiLogSettings m_LogSettings = GuiLogSettings.Default;
		private readonly GuiValueFormattingSettings m_ValueFormattingSettings = GuiValueFormattingSettings.Default;
		private readonly GuiViewSettings m_ViewSettings = GuiViewSettings.Default;

		public GuiGeneralSettings General
		{
			get { return m_GeneralSettings; }
		}

		public GuiLogSettings Log
		{
			get { return m_LogSettings; }
		}

		internal static GuiSettings Instance
		{
			get { return cInstance; }
		}

		public GuiValueFormattingSettings ValueFormatting
		{
			get { return m_ValueFormattingSettings; }
		}

		public GuiViewSettings View
		{
			get { return m_ViewSettings; }
		}

		public void Reload()
		{
			General.Reset();
			Log.Reset();
			ValueFormatting.Reset();
			View.Reset();
		}

		public void Save()
		{
			General.Save();
			Log.Save();
			ValueFormatting.Save();
			View.Save();
		}
	}
}
