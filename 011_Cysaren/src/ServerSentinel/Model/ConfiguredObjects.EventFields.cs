// The backing fields of the events that ConfiguredObjects.7/.8/.9.cs declare with explicit accessors.
using System;
using System.ComponentModel;

namespace Cysaren.ServerSentinel.Model
{
    public sealed partial class ConfiguredObjects
    {
        /// <summary>FilterObjectChanged.</summary>
        private EventHandler<FilterObjectsChangedEventArgs> lt;

        /// <summary>SensorDataFilterProcessed.</summary>
        private EventHandler lu;

        /// <summary>NotificationItemProcessed.</summary>
        private EventHandler<NotificationItemEventArgs> lv;

        /// <summary>PropertyChanged.</summary>
        private PropertyChangedEventHandler lw;
    }
}
