/*
 * Holds one status change of a sensor as values that are set only by the constructor: the sensor,
 * its earlier status and its new status. OldStatus is nullable and is null when the caller passes
 * no earlier status.
 */
using System;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.Core.Notification
{
    /// <summary>
    /// Tells that the status of a sensor changed (<see cref="StatusChangedNotifier"/>).
    /// </summary>
    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(Sensor pSensor, SensorStatus? pOldStatus, SensorStatus pNewStatus)
        {
            this.Sensor = pSensor;
            this.OldStatus = pOldStatus;
            this.NewStatus = pNewStatus;
        }

        public Sensor Sensor { get; private set; }

        public SensorStatus? OldStatus { get; private set; }

        public SensorStatus NewStatus { get; private set; }
    }
}
