using System;

using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.TreeCreation;
using Cysaren.ServerSentinel.Model;

namespace Cysaren.ServerSentinel.NetworkLibrary.Sensors
{
    /// <summary>
    /// This class is mainly to process incoming SNMP traps.
    /// </summary>
    internal static class StaticSnmpSensor
    {
        private static SnmpSensorData m_SensorData;

        /// <summary>
        /// Contains current status flag and result from sensor.
        /// </summary>
        public static SnmpSensorData SensorData
        {
            get
            {
                return m_SensorData;
            }
            set
            {
                m_SensorData = value;
            }
        }

        public static void StartListener()
        {
            AddListener();
        }

        /// <summary>
        /// Add listener for snmp traps to ConfiguredObjects.NotificationItemProcessed
        /// </summary>
        public static void AddListener()
        {
            if(ConfiguredObjects.Instance != null)
                ConfiguredObjects.Instance.NotificationItemProcessed += new System.EventHandler<NotificationItemEventArgs>(Instance_NotificationItemProcessed);
        }

        /// <summary>
        /// Is called whenever a notification item was succesfully processed and sent by the sensorworker.
        /// Filters out all notification items of type NotificationItemSnmp and saves them into the database.
        /// </summary>
        /// <param name="pArgs">NotificationItemEventArgs containing NotificationItem</param>
        private static void Instance_NotificationItemProcessed(object pSender, NotificationItemEventArgs pArgs)
        {
            NotificationItemSnmp oldItem, newItem;

            if (pArgs.NotificationItem is NotificationItemSnmp)
            {
                oldItem = pArgs.NotificationItem as NotificationItemSnmp;
                newItem = new NotificationItemSnmp(oldItem.Result, oldItem.SensorId, oldItem.Timestamp);
                SaveEntry(newItem);

            }
        }

        private static void SaveEntry(NotificationItemSnmp pItem)
        {
            DatabaseNotificationItem.WriteEntryInDB(pItem);
        }

        /// <summary>
        /// Processes NotificationItemSnmp objects and stores their result as the current sensor data.
        /// Also updates sensorstatusflag.
        /// </summary>
        public static void ProcessNotificationItem(NotificationItemSnmp pItem)
        {
            SensorData = new SnmpSensorData() { Result = pItem.Result, StatusFlag = SensorStatus.OK };  
        }

    }
}
