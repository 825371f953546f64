/*
 * Replacement of the KCS xAP framework's configuration (the library is not served): who this
 * application is on the xAP network and where it listens and sends its heartbeat.
 */
using System.Net;

namespace KCS.xAP.Framework.Configurator
{
    public class xAPConfiguration
    {
        /// <summary>The xAP UDP port.</summary>
        public const int DefaultPort = 3639;

        public xAPConfiguration(string pSource, string pUid)
        {
            Source = pSource;
            UID = pUid;
            Port = DefaultPort;
            HeartbeatInterval = 60;
            BroadcastAddress = IPAddress.Broadcast;
        }

        /// <summary>Own address "vendor.device.instance".</summary>
        public string Source { get; set; }

        public string UID { get; set; }

        /// <summary>UDP port listened on and sent to.</summary>
        public int Port { get; set; }

        /// <summary>Seconds between two heartbeats; 0 sends none.</summary>
        public int HeartbeatInterval { get; set; }

        /// <summary>Where messages and heartbeats go (broadcast, or e.g. 127.0.0.1).</summary>
        public IPAddress BroadcastAddress { get; set; }
    }
}
