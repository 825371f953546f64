/*
 * Stand-in for System.Speech (Windows-only; Mono has none): the synthesizer members the project calls.
 * It speaks through espeak-ng when that is installed (its voices are the installed voices); without it the
 * one voice "Default" speaks into the spool file (SPEECH_SPOOL, else ~/.local/share/System.Speech/spoken.log),
 * a line per utterance, as a device that takes the text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace System.Speech.Synthesis
{
    public class VoiceInfo
    {
        internal VoiceInfo(string pName, CultureInfo pCulture)
        {
            Name = pName;
            Culture = pCulture;
        }

        public string Name { get; private set; }

        public CultureInfo Culture { get; private set; }
    }

    public class InstalledVoice
    {
        internal InstalledVoice(VoiceInfo pVoiceInfo)
        {
            VoiceInfo = pVoiceInfo;
            Enabled = true;
        }

        public VoiceInfo VoiceInfo { get; private set; }

        /// <summary>
        /// GetInstalledVoices builds new objects on each call, so a value set here is not kept, and
        /// SelectVoice never reads it. In System.Speech, a disabled voice cannot be selected.
        /// </summary>
        public bool Enabled { get; set; }
    }

    public sealed class SpeechSynthesizer : IDisposable
    {
        private const string cDefaultVoice = "Default";
        private readonly object m_Lock = new object();
        private readonly List<Process> m_Speaking = new List<Process>();
        private VoiceInfo m_Voice;

        public SpeechSynthesizer()
        {
            m_Voice = GetInstalledVoices().Select(x => x.VoiceInfo).FirstOrDefault();
        }

        public VoiceInfo Voice
        {
            get { return m_Voice; }
        }

        private static string Espeak
        {
            get
            {
                foreach (var lDirectory in (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator))
                {
                    var lPath = Path.Combine(lDirectory, "espeak-ng");
                    if (File.Exists(lPath)) return lPath;
                }
                return null;
            }
        }

        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices()
        {
            return GetInstalledVoices(null);
        }

        /// <summary>
        /// The voices of the culture's language (all voices if none is given).
        /// </summary>
        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices(CultureInfo pCulture)
        {
            var lVoices = new List<InstalledVoice>();
            if (Espeak == null)
            {
                lVoices.Add(new InstalledVoice(new VoiceInfo(cDefaultVoice, pCulture ?? CultureInfo.CurrentCulture)));
                return lVoices.AsReadOnly();
            }
            var lLanguage = pCulture == null ? string.Empty : "=" + pCulture.TwoLetterISOLanguageName;
            // Pty Language Age/Gender VoiceName File Other Languages
            foreach (var lLine in Run("--voices" + lLanguage).Split('\n').Skip(1))
            {
                var lFields = lLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (lFields.Length < 5) continue;
                CultureInfo lCulture;
                try
                {
                    lCulture = new CultureInfo(lFields[1]);
                }
                catch (ArgumentException)
                {
                    lCulture = CultureInfo.InvariantCulture;
                }
                lVoices.Add(new InstalledVoice(new VoiceInfo(lFields[3], lCulture)));
            }
            return lVoices.AsReadOnly();
        }

        public void SelectVoice(string pName)
        {
            var lVoice = GetInstalledVoices().Select(x => x.VoiceInfo).FirstOrDefault(x => x.Name == pName);
            if (lVoice == null)
                throw new ArgumentException("Cannot set voice. No matching voice is installed or the voice was disabled.", "pName");
            m_Voice = lVoice;
        }

        public void Speak(string pText)
        {
            var lProcess = Start(pText);
            if (lProcess != null) lProcess.WaitForExit();
        }

        /// <summary>
        /// Each call starts its own espeak-ng process at once, so texts can overlap. No Prompt is
        /// returned. System.Speech queues asynchronous texts, speaks them one after another and
        /// returns a Prompt for each.
        /// </summary>
        public void SpeakAsync(string pText)
        {
            Start(pText);
        }

        public void SpeakAsyncCancelAll()
        {
            lock (m_Lock)
            {
                foreach (var lProcess in m_Speaking.Where(x => !x.HasExited))
                    lProcess.Kill();
                m_Speaking.Clear();
            }
        }

        private Process Start(string pText)
        {
            if (pText == null) throw new ArgumentNullException("pText");
            var lEspeak = Espeak;
            if (lEspeak == null)
            {
                var lSpool = Environment.GetEnvironmentVariable("SPEECH_SPOOL");
                if (string.IsNullOrEmpty(lSpool))
                    lSpool = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "System.Speech", "spoken.log");
                lock (m_Lock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(lSpool));
                    File.AppendAllText(lSpool, string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-ddTHH:mm:ss}\t{1}\t{2}{3}",
                        DateTime.Now, m_Voice == null ? cDefaultVoice : m_Voice.Name, pText.Replace('\n', ' '), Environment.NewLine));
                }
                return null;
            }
            var lStart = new ProcessStartInfo(lEspeak) { UseShellExecute = false, RedirectStandardInput = true };
            if (m_Voice != null) lStart.Arguments = "-v \"" + m_Voice.Name + "\"";
            var lProcess = Process.Start(lStart);
            lProcess.StandardInput.Write(pText);
            lProcess.StandardInput.Close();
            lock (m_Lock) m_Speaking.Add(lProcess);
            return lProcess;
        }

        private static string Run(string pArguments)
        {
            using (var lProcess = Process.Start(new ProcessStartInfo(Espeak, pArguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                var lOutput = lProcess.StandardOutput.ReadToEnd();
                lProcess.WaitForExit();
                return lOutput;
            }
        }

        public void Dispose()
        {
            SpeakAsyncCancelAll();
        }
    }
}
