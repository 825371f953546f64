/*
 * Replacement of the SNMP library's session, trap receiver and library class (the library is not
 * served), written from the callers: requests over UDP, traps received on a UDP port.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SnmpSource
{
    /// <summary>
    /// A request got no answer in time, or the agent answered with an error status or a report.
    /// </summary>
    [Serializable]
    public class SnmpRequestException : Exception
    {
        private static readonly string[] cStatusNames =
        {
            "noError", "tooBig", "noSuchName", "badValue", "readOnly", "genErr", "noAccess", "wrongType", "wrongLength", "wrongEncoding",
            "wrongValue", "noCreation", "inconsistentValue", "resourceUnavailable", "commitFailed", "undoFailed", "authorizationError",
            "notWritable", "inconsistentName"
        };

        public SnmpRequestException(string pMessage, int pErrorStatus, int pErrorIndex) : base(pMessage)
        {
            ErrorStatus = pErrorStatus;
            ErrorIndex = pErrorIndex;
        }

        /// <summary>Error status of the answer; 0 if there was none (no answer, a report).</summary>
        public int ErrorStatus { get; private set; }

        /// <summary>Position (from 1) of the variable the error status is about.</summary>
        public int ErrorIndex { get; private set; }

        internal static string StatusName(int pStatus)
        {
            return pStatus >= 0 && pStatus < cStatusNames.Length ? cStatusNames[pStatus] : pStatus.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Sends requests to an agent and waits for the answer.
    /// </summary>
    public class SnmpSession
    {
        private static readonly Random sRandom = new Random();
        private const string cNotInTimeWindow = "1.3.6.1.6.3.15.1.1.2.0";

        public SnmpSession()
        {
            Timeout = 5000;
        }

        /// <summary>Milliseconds to wait for the answer.</summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Sends <paramref name="pPdu"/> and returns the answer. Throws <see cref="SnmpRequestException"/>
        /// if none comes in time (e.g. a wrong community), or the answer has an error status or is a v3 report.
        /// </summary>
        public SnmpPdu SyncRequest(string pIP, int pPort, SnmpPdu pPdu)
        {
            SnmpPdu lResponse = Exchange(pIP, pPort, pPdu);
            if (lResponse.PduType == EnumPduType.Report && lResponse.InnerVariables.Count > 0 && lResponse.InnerVariables[0].OID.ToString() == cNotInTimeWindow)
                lResponse = Exchange(pIP, pPort, pPdu); // the engine clock has been taken over from the report
            if (lResponse.PduType == EnumPduType.Report)
                throw new SnmpRequestException("The agent reported " + string.Join(", ", lResponse.InnerVariables.Select(v => v.OID.ToString()).ToArray()) + ".", 0, 0);
            if (lResponse.ErrorStatus != 0)
                throw new SnmpRequestException(string.Format(CultureInfo.InvariantCulture, "The agent answered {0} (variable {1}).",
                    SnmpRequestException.StatusName(lResponse.ErrorStatus), lResponse.ErrorIndex), lResponse.ErrorStatus, lResponse.ErrorIndex);
            return lResponse;
        }

        internal SnmpPdu Exchange(string pIP, int pPort, SnmpPdu pPdu)
        {
            IPAddress lAddress;
            if (!IPAddress.TryParse(pIP, out lAddress))
                lAddress = Dns.GetHostAddresses(pIP).First(a => a.AddressFamily == AddressFamily.InterNetwork);
            lock (sRandom)
            {
                pPdu.RequestId = sRandom.Next(1, int.MaxValue);
                pPdu.V3MessageID = sRandom.Next(1, int.MaxValue);
            }
            byte[] lRequest = pPdu.EncodeMessage();
            using (UdpClient lClient = new UdpClient(lAddress.AddressFamily))
            {
                lClient.Connect(lAddress, pPort);
                lClient.Send(lRequest, lRequest.Length);
                DateTime lEnd = DateTime.UtcNow.AddMilliseconds(Timeout);
                while (true)
                {
                    int lLeft = (int)(lEnd - DateTime.UtcNow).TotalMilliseconds;
                    if (lLeft <= 0)
                        throw new SnmpRequestException(string.Format(CultureInfo.InvariantCulture, "No answer from {0}:{1} within {2} ms.", pIP, pPort, Timeout), 0, 0);
                    if (!lClient.Client.Poll(lLeft * 1000, SelectMode.SelectRead))
                        continue; // nothing in time; Mono restarts a receive timeout whenever a GC interrupts the call, a poll keeps its deadline
                    IPEndPoint lFrom = null;
                    byte[] lAnswer;
                    try
                    {
                        lAnswer = lClient.Receive(ref lFrom);
                    }
                    catch (SocketException)
                    {
                        continue; // timed out (checked above) or an ICMP port unreachable: wait on
                    }
                    SnmpPdu lResponse;
                    try
                    {
                        lResponse = SnmpPdu.DecodeMessage(lAnswer, pPdu);
                    }
                    catch (FormatException)
                    {
                        continue;
                    }
                    bool lMatches = pPdu.Version == SnmpVersion.v3 ? lResponse.V3MessageID == pPdu.V3MessageID : lResponse.RequestId == pPdu.RequestId;
                    if (lMatches)
                        return lResponse;
                }
            }
        }
    }

    /// <summary>
    /// Receives a trap: the trap PDU and who sent it.
    /// </summary>
    public delegate void TrapProcessesHandler(SnmpPdu pPdu, EndPoint pSender);

    /// <summary>
    /// Receives v1 and v2c traps on a UDP port.
    /// </summary>
    public class Trap
    {
        private UdpClient m_Client;
        private Thread m_Thread;

        public Trap()
        {
            TrapListenPort = 162;
        }

        public int TrapListenPort { get; set; }

        public event TrapProcessesHandler TrapProcesses;

        /// <summary>
        /// Starts listening on <see cref="TrapListenPort"/> (throws a SocketException if the port cannot be bound).
        /// </summary>
        public void Enable()
        {
            if (m_Client != null)
                return;
            m_Client = new UdpClient(new IPEndPoint(IPAddress.Any, TrapListenPort));
            m_Thread = new Thread(Receive) { IsBackground = true, Name = "SNMP trap receiver" };
            m_Thread.Start(m_Client);
        }

        public void Disable()
        {
            UdpClient lClient = m_Client;
            m_Client = null;
            if (lClient != null)
                lClient.Close();
        }

        private void Receive(object pClient)
        {
            UdpClient lClient = (UdpClient)pClient;
            while (m_Client == lClient)
            {
                IPEndPoint lFrom = null;
                byte[] lData;
                try
                {
                    lData = lClient.Receive(ref lFrom);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                SnmpPdu lPdu;
                try
                {
                    lPdu = SnmpPdu.DecodeMessage(lData, null);
                }
                catch (Exception ex) when (ex is FormatException || ex is SnmpRequestException || ex is ArgumentException)
                {
                    continue; // not a trap this receiver can read
                }
                TrapProcessesHandler lHandler = TrapProcesses;
                if (lHandler != null && (lPdu.PduType == EnumPduType.TrapV1 || lPdu.PduType == EnumPduType.TrapV2 || lPdu.PduType == EnumPduType.Inform))
                    lHandler(lPdu, lFrom);
            }
        }
    }

    /// <summary>
    /// The library itself. The replacement needs no licence: the key set here is kept and not checked.
    /// </summary>
    public class Snmp
    {
        public static string License { get; private set; }

        public static void SetLicense(string pLicense)
        {
            License = pLicense;
        }
    }
}
