/*
 * Replacement of the KCS xAP framework's transport (the library is not served), written from its
 * callers: a UDP listener that raises every received xAP message and sends a heartbeat on its
 * interval, and a sender.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using KCS.xAP.Framework.Configurator;
using KCS.xAP.Framework.Message;

namespace KCS.xAP.Framework.Transport
{
    public class xAPMessageEventArgs : EventArgs
    {
        public xAPMessageEventArgs(xAPMessage pMessage, IPEndPoint pSender)
        {
            Message = pMessage;
            Sender = pSender;
        }

        public xAPMessage Message { get; private set; }

        public IPEndPoint Sender { get; private set; }
    }

    public delegate void xAPMessageEventHandler(object pSender, xAPMessageEventArgs pArgs);

    /// <summary>
    /// Sends message texts as UDP datagrams.
    /// </summary>
    public class xAPSender : IDisposable
    {
        private readonly UdpClient m_Client = new UdpClient { EnableBroadcast = true };

        public void Send(string pText, IPEndPoint pTo)
        {
            byte[] lData = Encoding.ASCII.GetBytes(pText);
            m_Client.Send(lData, lData.Length, pTo);
        }

        public void Send(xAPMessage pMessage, IPEndPoint pTo)
        {
            Send(pMessage.Raw.Text, pTo);
        }

        public void Dispose()
        {
            m_Client.Close();
        }
    }

    /// <summary>
    /// Listens on the configured UDP port, raises <see cref="eventUnfilteredMessageReceived"/> for every
    /// xAP message (heartbeats included; datagrams that are no xAP message are dropped) and sends its own
    /// heartbeat on the configured interval.
    /// </summary>
    public class xAPListenerWithHeartbeat : IDisposable
    {
        private readonly xAPConfiguration m_Configuration;
        private readonly UdpClient m_Client;
        private readonly xAPSender m_Sender = new xAPSender();
        private readonly Thread m_Thread;
        private readonly Timer m_Heartbeat;
        private volatile bool m_Disposed;

        public event xAPMessageEventHandler eventUnfilteredMessageReceived;

        public xAPListenerWithHeartbeat(xAPConfiguration pConfiguration)
        {
            m_Configuration = pConfiguration;
            m_Client = new UdpClient();
            m_Client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            m_Client.Client.Bind(new IPEndPoint(IPAddress.Any, pConfiguration.Port));
            m_Thread = new Thread(Receive) { IsBackground = true, Name = "xAP listener" };
            m_Thread.Start();
            if (pConfiguration.HeartbeatInterval > 0)
                m_Heartbeat = new Timer(SendHeartbeat, null, 0, pConfiguration.HeartbeatInterval * 1000);
        }

        public xAPConfiguration Configuration
        {
            get { return m_Configuration; }
        }

        /// <summary>
        /// Sends a message to the configured address and port.
        /// </summary>
        public void Send(xAPMessage pMessage)
        {
            m_Sender.Send(pMessage, new IPEndPoint(m_Configuration.BroadcastAddress, m_Configuration.Port));
        }

        private void SendHeartbeat(object pState)
        {
            if (m_Disposed) return;
            string lText = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "xap-hbeat\n{{\nv=12\nhop=1\nuid={0}\nclass=xap-hbeat.alive\nsource={1}\ninterval={2}\nport={3}\n}}\n",
                m_Configuration.UID, m_Configuration.Source, m_Configuration.HeartbeatInterval, m_Configuration.Port);
            try
            {
                m_Sender.Send(lText, new IPEndPoint(m_Configuration.BroadcastAddress, m_Configuration.Port));
            }
            catch (SocketException)
            {
                // no network: the next beat tries again
            }
        }

        private void Receive()
        {
            while (!m_Disposed)
            {
                IPEndPoint lFrom = new IPEndPoint(IPAddress.Any, 0);
                byte[] lData;
                try
                {
                    lData = m_Client.Receive(ref lFrom);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                xAPMessageReader lReader = new xAPMessageReader(new xAPRawMessage(Encoding.ASCII.GetString(lData)));
                if (!lReader.IsxAPMessage())
                    continue;
                xAPMessageEventHandler lHandler = eventUnfilteredMessageReceived;
                if (lHandler != null)
                    lHandler(this, new xAPMessageEventArgs(lReader.ReadMessage(), lFrom));
            }
        }

        public void Dispose()
        {
            if (m_Disposed) return;
            m_Disposed = true;
            if (m_Heartbeat != null)
                m_Heartbeat.Dispose();
            m_Client.Close();
            m_Sender.Dispose();
        }
    }
}
