/*
 * Raises a process-wide static event to report that a sensor's status has changed from an optional
 * old value to a new one.
 */
using System;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.Core.Notification
{
    public static class StatusChangedNotifier
    {
        public static event EventHandler<StatusChangedEventArgs> StatusChanged;

        public static void Notify(
            Sensor pSensor, SensorStatus? pOldStatus, SensorStatus pNewStatus)
        {
            // With no subscribers the event is null, and invoking it would throw.
            if (StatusChanged == null)
            {
                return;
            }

            StatusChanged(pSensor, new StatusChangedEventArgs(pSensor, pOldStatus, pNewStatus));
        }
    }
}
