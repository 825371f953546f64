using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.DataModel.Notification
{
    /// <summary>
    /// Event arguments for <see cref="StatusNotificationHandler.NotificationOccured"/> event.
    /// </summary>
    public class StatusNotificationEventArgs
    {
        /// <summary>
        /// Sensor source of this event.
        /// </summary>
        public Sensor Sensor { get; set; }

        /// <summary>
        /// Sensor status.
        /// </summary>
        public SensorStatus Status { get; set; }

        /// <summary>
        /// Message to be delivered within a notification event.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusNotificationEventArgs"/> class.
        /// </summary>
        /// <param name="pSensor">Sensor source</param>
        /// <param name="pStatus">Status of the sensor</param>
        /// <param name="pMessage">Message to be delivered with this event</param>
        public StatusNotificationEventArgs(Sensor pSensor, SensorStatus pStatus, string pMessage)
        {
            Sensor = pSensor;
            Status = pStatus;
            Message = pMessage;
        }
    }
}
