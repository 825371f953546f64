using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Cysaren.Utils;
using Microsoft.Win32;

namespace Cysaren.Net
{
    /// <summary>
    /// Host name helpers.
    /// </summary>
    public static class Network
    {
        public static bool IsLocalHost(string pHost)
        {
            return IsLocalHost(pHost, false);
        }

        /// <summary>
        /// True when the host names this machine: empty, ".", "localhost", the machine name (also as UNC \\name),
        /// a loopback address or an address of this machine; with <paramref name="pResolve"/> a name is also resolved through DNS.
        /// </summary>
        public static bool IsLocalHost(string pHost, bool pResolve)
        {
            if (string.IsNullOrWhiteSpace(pHost))
                return true;
            string vHost = pHost.Trim().TrimStart('\\', '/').TrimEnd('\\', '/');
            if (vHost == "." || string.Equals(vHost, "localhost", StringComparison.OrdinalIgnoreCase)
                || string.Equals(vHost, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(vHost, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
                return true;
            string vShort = vHost.Split('.')[0];
            if (!IPAddress.TryParse(vHost, out _) && string.Equals(vShort, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return true;

            IPAddress[] vAddresses;
            if (IPAddress.TryParse(vHost, out IPAddress vAddress))
                vAddresses = new[] { vAddress };
            else if (pResolve)
            {
                try { vAddresses = Dns.GetHostAddresses(vHost); }
                catch (Exception) { return false; }
            }
            else
                return false;
            var vLocal = LocalAddresses();
            return vAddresses.Any(a => IPAddress.IsLoopback(a) || vLocal.Contains(a));
        }

        private static HashSet<IPAddress> LocalAddresses()
        {
            var vResult = new HashSet<IPAddress>();
            try
            {
                foreach (var vInterface in NetworkInterface.GetAllNetworkInterfaces())
                    foreach (var vUnicast in vInterface.GetIPProperties().UnicastAddresses)
                        vResult.Add(vUnicast.Address);
            }
            catch (NetworkInformationException) { }
            return vResult;
        }

        /// <summary>
        /// True when the host answers a ping within two seconds (this machine always is).
        /// </summary>
        public static bool IsReachable(string pHost)
        {
            if (IsLocalHost(pHost))
                return true;
            try
            {
                using (var vPing = new Ping())
                    return vPing.Send(pHost.Trim().TrimStart('\\'), 2000).Status == IPStatus.Success;
            }
            catch (PingException) { return false; }
            catch (InvalidOperationException) { return false; }
        }
    }

    /// <summary>
    /// The computers of the network neighbourhood. There is no Windows browse list here: the list holds this machine
    /// and the hosts named in the hosts file; it is gathered once in the background.
    /// </summary>
    public static class NetworkBrowser
    {
        private static readonly List<string> cComputers = new List<string>();
        private static volatile bool m_Finished;

        static NetworkBrowser()
        {
            ThreadPool.QueueUserWorkItem(_ => Enumerate());
        }

        private static void Enumerate()
        {
            var vNames = new SortedSet<string>(StringComparer.OrdinalIgnoreCase) { Environment.MachineName };
            try
            {
                string vHosts = Environment.OSVersion.Platform == PlatformID.Unix ? "/etc/hosts"
                    : Path.Combine(Environment.SystemDirectory, @"drivers\etc\hosts");
                if (File.Exists(vHosts))
                    foreach (string vLine in File.ReadAllLines(vHosts))
                    {
                        string vEntry = vLine.Split('#')[0].Trim();
                        var vParts = vEntry.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string vName in vParts.Skip(1))
                            if (!vName.Contains(":") && !string.Equals(vName, "localhost", StringComparison.OrdinalIgnoreCase))
                                vNames.Add(vName);
                    }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            lock (cComputers)
                cComputers.AddRange(vNames);
            m_Finished = true;
        }

        public static bool HasFinishedEnumerating
        {
            get { return m_Finished; }
        }

        public static IList<string> NetworkComputers
        {
            get
            {
                lock (cComputers)
                    return cComputers.ToList();
            }
        }
    }

    /// <summary>
    /// The proxy of the user's internet settings (registry <c>Internet Settings</c>, else the http_proxy variable).
    /// </summary>
    public static class InternetSettingsProxy
    {
        private const string cKey = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";

        public static bool IsEnabled
        {
            get { return !string.IsNullOrEmpty(HttpProxyURL); }
        }

        public static string HttpProxyURL
        {
            get
            {
                try
                {
                    using (var vKey = Registry.CurrentUser.OpenSubKey(cKey))
                    {
                        if (vKey != null && Convert.ToInt32(vKey.GetValue("ProxyEnable", 0)) != 0)
                        {
                            string vServer = vKey.GetValue("ProxyServer") as string;
                            if (!string.IsNullOrEmpty(vServer))
                            {
                                // "http=host:port;https=..." or "host:port"
                                string vHttp = vServer.Split(';').FirstOrDefault(s => s.StartsWith("http=", StringComparison.OrdinalIgnoreCase));
                                return vHttp != null ? vHttp.Substring(5) : vServer.Split(';')[0];
                            }
                        }
                    }
                }
                catch (System.Security.SecurityException) { }
                string vEnvironment = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
                return string.IsNullOrEmpty(vEnvironment) ? null : vEnvironment;
            }
        }
    }

    /// <summary>
    /// Sets the server certificate validation callback of the process while it is held; only one holder at a time.
    /// </summary>
    public sealed class CertificateValidationLock : IDisposable
    {
        private static readonly object cLock = new object();
        private readonly RemoteCertificateValidationCallback m_Previous;
        private bool m_Disposed;

        public CertificateValidationLock(RemoteCertificateValidationCallback pCallback)
        {
            Monitor.Enter(cLock);
            m_Previous = ServicePointManager.ServerCertificateValidationCallback;
            ServicePointManager.ServerCertificateValidationCallback = pCallback;
        }

        public void Dispose()
        {
            if (m_Disposed)
                return;
            m_Disposed = true;
            ServicePointManager.ServerCertificateValidationCallback = m_Previous;
            Monitor.Exit(cLock);
        }
    }

    /// <summary>
    /// Authentication schemes of an HTTP server.
    /// </summary>
    public enum HttpAuthenticationScheme
    {
        None,
        Basic,
        Digest,
        NTLM,
        Negotiate,
    }

    /// <summary>
    /// Mail priority (values of the X-Priority header).
    /// </summary>
    public enum PriorityFlag
    {
        High = 1,
        Normal = 3,
        Low = 5,
    }

    /// <summary>
    /// Mail sensitivity (the Sensitivity header; '_' is written as '-').
    /// </summary>
    public enum SensitivityFlag
    {
        Normal = 0,
        Personal = 1,
        Private = 2,
        Company_Confidential = 3,
    }

    /// <summary>
    /// Baud rates of a serial port.
    /// </summary>
    public enum BaudRates
    {
        CBR_110 = 110,
        CBR_300 = 300,
        CBR_600 = 600,
        CBR_1200 = 1200,
        CBR_2400 = 2400,
        CBR_4800 = 4800,
        CBR_9600 = 9600,
        CBR_14400 = 14400,
        CBR_19200 = 19200,
        CBR_38400 = 38400,
        CBR_57600 = 57600,
        CBR_115200 = 115200,
        CBR_230400 = 230400,
        CBR_460800 = 460800,
        CBR_921600 = 921600,
    }

    public static class MailHelpers
    {
        /// <summary>
        /// True when the text is one valid mail address.
        /// </summary>
        public static bool IsValidEmailAddressLumi(string pAddress)
        {
            return StringUtils.ValidateEmailAddress(pAddress);
        }
    }

    public static class Converting
    {
        /// <summary>
        /// The binary serialization of the object (null: an empty array).
        /// </summary>
        public static byte[] ObjectToByteArray(object pObject)
        {
            if (pObject == null)
                return new byte[0];
            using (var vStream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(vStream, pObject);
                return vStream.ToArray();
            }
        }

        private static readonly Regex cBreaks = new Regex(@"<\s*(br|/p|/div|/tr|/h[1-6]|/li)\b[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex cDropped = new Regex(@"<\s*(script|style|head)\b[^>]*>.*?<\s*/\s*\1\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
        private static readonly Regex cTags = new Regex(@"<[^>]*>", RegexOptions.Compiled);
        private static readonly Regex cBlankLines = new Regex(@"(\r?\n[ \t]*){3,}", RegexOptions.Compiled);

        /// <summary>
        /// Plain text of an HTML text: line breaks for br/p/div/tr/li ends, no tags, entities decoded.
        /// </summary>
        public static string HTMLToTxt(string pHtml)
        {
            if (string.IsNullOrEmpty(pHtml))
                return pHtml;
            string vText = cDropped.Replace(pHtml, string.Empty);
            vText = vText.Replace("\r", string.Empty).Replace("\n", " ");
            vText = cBreaks.Replace(vText, Environment.NewLine);
            vText = cTags.Replace(vText, string.Empty);
            vText = WebUtility.HtmlDecode(vText);
            vText = cBlankLines.Replace(vText, Environment.NewLine + Environment.NewLine);
            return vText.Trim();
        }
    }
}
