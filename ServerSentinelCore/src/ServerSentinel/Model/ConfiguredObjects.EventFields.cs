// The service name IsService looks for, and the backing fields of the events that ConfiguredObjects.CollectionUpdate/.UiCollections/.PropertyChanged.cs declare with explicit accessors.
using System;
using System.ComponentModel;

namespace Cysaren.ServerSentinel.Model
{
    public sealed partial class ConfiguredObjects
    {
        /// <summary>A type the hidden-string calls name (typeof); it holds nothing.</summary>
        internal sealed class bf { }

        /// <summary>Part of the entry assembly name of the monitoring service (Cysaren.ServerSentinel.SystemService).</summary>
        private const string WatchKernelServiceName = "ServerSentinel.SystemService";

        /// <summary>FilterObjectChanged.</summary>
        private EventHandler<FilterObjectsChangedEventArgs> m_FilterObjectChangedHandler;

        /// <summary>SensorDataFilterProcessed.</summary>
        private EventHandler m_SensorDataFilterProcessedHandler;

        /// <summary>NotificationItemProcessed.</summary>
        private EventHandler<NotificationItemEventArgs> m_NotificationItemProcessedHandler;

        /// <summary>PropertyChanged.</summary>
        private PropertyChangedEventHandler m_PropertyChangedHandler;
    }
}
