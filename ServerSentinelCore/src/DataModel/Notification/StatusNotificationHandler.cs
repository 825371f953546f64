namespace Cysaren.DataModel.Notification
{
    /// <summary>
    /// Static class that is able of handling notification tasks accoss whole system.
    /// </summary>
    public static class StatusNotificationHandler
    {
        private static StatusNotificationEventHandler notificationOccured;

        /// <summary>
        /// Occurres when new notification is thrown.
        /// </summary>
        public static event StatusNotificationEventHandler NotificationOccured
        {
            add
            {
                var temp = notificationOccured;
                StatusNotificationEventHandler tempToCompare;

                do
                {
                    tempToCompare = temp;
                    var newValue = (StatusNotificationEventHandler)System.Delegate.Combine(tempToCompare, value);
                    temp = System.Threading.Interlocked.CompareExchange(ref notificationOccured, newValue, tempToCompare);
                } while (temp != tempToCompare);
            }
            remove
            {
                var temp = notificationOccured;
                StatusNotificationEventHandler tempToCompare;

                do
                {
                    tempToCompare = temp;
                    var newValue = (StatusNotificationEventHandler)System.Delegate.Remove(tempToCompare, value);
                    temp = System.Threading.Interlocked.CompareExchange(ref notificationOccured, newValue, tempToCompare);
                } while (temp != tempToCompare);
            }
        }

        /// <summary>
        /// Throws notification.
        /// </summary>
        /// <param name="pSensor">Source of the event</param>
        /// <param name="pStatus">Status of the sensor</param>
        /// <param name="pMessage">Message to be spreaded around system</param>
        public static void Notify(ServerSentinel.Core.Sensors.Sensor pSensor, Sensors.SensorStatus pStatus, string pMessage)
        {
            var handler = notificationOccured;
            if (handler != null)
                handler(new StatusNotificationEventArgs(pSensor, pStatus, pMessage));
        }
    }
}
