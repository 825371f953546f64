using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace Cysaren.Utils
{
    /// <summary>
    /// Trial period of the product. <see cref="Install"/> records the first start in the registry key
    /// <see cref="PathToEncSerialKey"/> (HKLM when <see cref="UseHKeyLM"/> is set, else HKCU), encrypted and sealed, with a
    /// copy in the application data folder (see <see cref="MirrorFile"/>); every later call checks both copies, their seal and the clock. The trial is <see cref="Expired"/> once <see cref="TrialPeriodDays"/>
    /// days have passed since the first start, and <see cref="Failed"/> when the record is damaged, altered, or the clock
    /// was set back before the last recorded start, or one of the two copies is missing. There is no key that lifts it.
    /// </summary>
    public class Trial
    {
        /// <summary>
        /// Length of the trial period in days.
        /// </summary>
        public const int TrialPeriodDays = 30;

        /// <summary>
        /// Name of the registry value that holds the record.
        /// </summary>
        private const string cValueName = "TrialInfo";

        /// <summary>
        /// Tolerance for a clock that is set back (time zone or daylight changes).
        /// </summary>
        private static readonly TimeSpan cClockTolerance = TimeSpan.FromDays(1);

        private static readonly byte[] cSalt = Encoding.UTF8.GetBytes("Cysaren.Utils.Trial/seal/v1");

        private bool m_Installed;
        private bool m_Failed;
        private DateTime m_InstallDate;
        private bool m_MachineWide;

        /// <summary>
        /// The clock; tests replace it.
        /// </summary>
        internal Func<DateTime> Clock = () => DateTime.UtcNow;

        public Trial()
        {
            Enabled = true;
        }

        /// <summary>
        /// Whether the record is kept under HKEY_LOCAL_MACHINE (else HKEY_CURRENT_USER).
        /// </summary>
        public bool UseHKeyLM { get; set; }

        /// <summary>
        /// Registry path (below the hive) of the key that holds the encrypted record.
        /// </summary>
        public string PathToEncSerialKey { get; set; }

        /// <summary>
        /// Whether the trial component is switched on. The check runs whatever its value: it is kept for the callers.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Records the first start, or checks and refreshes the existing record.
        /// </summary>
        public void Install()
        {
            if (string.IsNullOrEmpty(PathToEncSerialKey))
                throw new InvalidOperationException("PathToEncSerialKey is not set.");

            DateTime vNow = Clock();
            m_Installed = true;
            m_Failed = false;

            using (RegistryKey vKey = OpenKey())
            {
                object vValue = vKey.GetValue(cValueName);
                string vStored = vValue as string;
                string vMirror = ReadMirror();
                if (vValue == null && vMirror == null)
                {
                    m_InstallDate = vNow;
                    Write(vKey, Seal(vNow, vNow));
                    return;
                }

                // a record that is missing, not text, or unreadable in one place, or two records that disagree
                DateTime vInstall, vLastSeen, vMirrorInstall, vMirrorLastSeen;
                if (vStored == null || vMirror == null
                    || !Unseal(vStored, out vInstall, out vLastSeen) || !Unseal(vMirror, out vMirrorInstall, out vMirrorLastSeen)
                    || vInstall != vMirrorInstall || vInstall > vLastSeen
                    || vNow + cClockTolerance < (vLastSeen > vMirrorLastSeen ? vLastSeen : vMirrorLastSeen))
                {
                    m_Failed = true;
                    m_InstallDate = DateTime.MinValue;
                    return;
                }
                m_InstallDate = vInstall;
                if (vNow > vLastSeen)
                    Write(vKey, Seal(vInstall, vNow));
            }
        }

        private void Write(RegistryKey pKey, string pRecord)
        {
            pKey.SetValue(cValueName, pRecord, RegistryValueKind.String);
            Directory.CreateDirectory(Path.GetDirectoryName(MirrorFile));
            File.WriteAllText(MirrorFile, pRecord, Encoding.ASCII);
        }

        private string ReadMirror()
        {
            try
            {
                return File.Exists(MirrorFile) ? File.ReadAllText(MirrorFile, Encoding.ASCII).Trim() : null;
            }
            catch (IOException) { return string.Empty; }
            catch (UnauthorizedAccessException) { return string.Empty; }
        }

        /// <summary>
        /// Second copy of the record, so that removing the registry value is noticed: in the common application data
        /// for a record under HKLM (shared by the service and the GUI), else in the user's local application data.
        /// </summary>
        internal string MirrorFile
        {
            get
            {
                string vName;
                using (var vHash = SHA256.Create())
                    vName = BitConverter.ToString(vHash.ComputeHash(Encoding.UTF8.GetBytes(PathToEncSerialKey.ToUpperInvariant() + "|" + m_MachineWide))).Replace("-", string.Empty).Substring(0, 32);
                string vBase = Environment.GetFolderPath(m_MachineWide ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                return Path.Combine(vBase, ".cysaren", vName + ".dat");
            }
        }

        /// <summary>
        /// True when the record is damaged or altered, or the clock was set back.
        /// </summary>
        public bool Failed
        {
            get
            {
                EnsureInstalled();
                return m_Failed;
            }
        }

        /// <summary>
        /// True when the trial period is over (or the record failed).
        /// </summary>
        public bool Expired
        {
            get
            {
                EnsureInstalled();
                return m_Failed || Clock() - m_InstallDate >= TimeSpan.FromDays(TrialPeriodDays);
            }
        }

        /// <summary>
        /// Whole days left of the trial period; 0 when expired or failed.
        /// </summary>
        public int DaysLeft
        {
            get
            {
                EnsureInstalled();
                if (m_Failed)
                    return 0;
                double vLeft = TrialPeriodDays - (Clock() - m_InstallDate).TotalDays;
                return vLeft <= 0 ? 0 : (int)Math.Ceiling(vLeft);
            }
        }

        private void EnsureInstalled()
        {
            if (!m_Installed)
                Install();
        }

        private RegistryKey OpenKey()
        {
            m_MachineWide = false;
            if (UseHKeyLM)
            {
                try
                {
                    RegistryKey vKey = Registry.LocalMachine.CreateSubKey(PathToEncSerialKey);
                    m_MachineWide = true;
                    return vKey;
                }
                catch (UnauthorizedAccessException) { }
                catch (SecurityException) { }
                catch (IOException) { }
            }
            // HKLM is not writable for this user (e.g. Mono's emulated registry): the record lives under HKCU.
            return Registry.CurrentUser.CreateSubKey(PathToEncSerialKey);
        }

        private byte[] KeyMaterial(string pPurpose)
        {
            using (var vDerive = new Rfc2898DeriveBytes(pPurpose + "|" + PathToEncSerialKey.ToUpperInvariant(), cSalt, 1000))
                return vDerive.GetBytes(32);
        }

        private string Seal(DateTime pInstall, DateTime pLastSeen)
        {
            byte[] vPlain = new byte[16];
            BitConverter.GetBytes(pInstall.Ticks).CopyTo(vPlain, 0);
            BitConverter.GetBytes(pLastSeen.Ticks).CopyTo(vPlain, 8);
            using (var vAes = Aes.Create())
            {
                vAes.Key = KeyMaterial("enc");
                vAes.GenerateIV();
                byte[] vCipher;
                using (var vEncryptor = vAes.CreateEncryptor())
                    vCipher = vEncryptor.TransformFinalBlock(vPlain, 0, vPlain.Length);
                byte[] vBody = new byte[vAes.IV.Length + vCipher.Length];
                vAes.IV.CopyTo(vBody, 0);
                vCipher.CopyTo(vBody, vAes.IV.Length);
                byte[] vMac;
                using (var vHmac = new HMACSHA256(KeyMaterial("mac")))
                    vMac = vHmac.ComputeHash(vBody);
                byte[] vAll = new byte[vBody.Length + vMac.Length];
                vBody.CopyTo(vAll, 0);
                vMac.CopyTo(vAll, vBody.Length);
                return Convert.ToBase64String(vAll);
            }
        }

        private bool Unseal(string pStored, out DateTime pInstall, out DateTime pLastSeen)
        {
            pInstall = pLastSeen = DateTime.MinValue;
            byte[] vAll;
            try { vAll = Convert.FromBase64String(pStored); }
            catch (FormatException) { return false; }
            if (vAll.Length != 16 + 32 + 32)
                return false;
            byte[] vBody = new byte[48];
            Array.Copy(vAll, vBody, 48);
            byte[] vMac;
            using (var vHmac = new HMACSHA256(KeyMaterial("mac")))
                vMac = vHmac.ComputeHash(vBody);
            int vDiff = 0;
            for (int i = 0; i < 32; i++)
                vDiff |= vMac[i] ^ vAll[48 + i];
            if (vDiff != 0)
                return false;
            try
            {
                using (var vAes = Aes.Create())
                {
                    vAes.Key = KeyMaterial("enc");
                    byte[] vIv = new byte[16];
                    Array.Copy(vBody, vIv, 16);
                    vAes.IV = vIv;
                    byte[] vPlain;
                    using (var vDecryptor = vAes.CreateDecryptor())
                        vPlain = vDecryptor.TransformFinalBlock(vBody, 16, 32);
                    if (vPlain.Length != 16)
                        return false;
                    long vInstall = BitConverter.ToInt64(vPlain, 0), vLast = BitConverter.ToInt64(vPlain, 8);
                    if (vInstall < DateTime.MinValue.Ticks || vInstall > DateTime.MaxValue.Ticks || vLast < DateTime.MinValue.Ticks || vLast > DateTime.MaxValue.Ticks)
                        return false;
                    pInstall = new DateTime(vInstall, DateTimeKind.Utc);
                    pLastSeen = new DateTime(vLast, DateTimeKind.Utc);
                    return true;
                }
            }
            catch (CryptographicException)
            {
                return false;
            }
        }
    }
}
