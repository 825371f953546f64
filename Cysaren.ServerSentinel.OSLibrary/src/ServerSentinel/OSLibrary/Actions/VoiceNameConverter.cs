/*
 * Gives a property grid or other TypeDescriptor consumer a closed drop-down of the speech voices
 * installed for the current culture. Exclusive standard values mean only a listed voice name can
 * be chosen.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Speech.Synthesis;

#endregion

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
	public class VoiceNameConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext pContext)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext pContext)
		{
			return true;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext pContext)
		{
			ReadOnlyCollection<InstalledVoice> voices;

			// A temporary synthesizer is created only to read the installed voices and is disposed
			// straight after. The list is rebuilt on every call, so newly installed voices show
			// up.
			using (var synth = new SpeechSynthesizer())
			{
				voices = synth.GetInstalledVoices(CultureInfo.CurrentCulture);
			}

			var voiceNames = new List<string>();
			for (int x = 0; x < voices.Count; x++)
			{
				var info = voices[x].VoiceInfo;
				voiceNames.Add(info.Name);
			}

			return new TypeConverter.StandardValuesCollection(voiceNames);
		}
	}
}
