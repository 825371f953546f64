/*
 * Ties a list-view column definition to contact sensor data by reporting ContactSensorData as its
 * data type.
 */
using System;
using Cysaren.DataModel.ListView;

namespace Cysaren.ServerSentinel.UsbLibrary.Sensors
{
    public class ContactBaseColumnDefinition : BaseColumnDefinition
    {
        public override Type SensorDataType
        {
            get { return typeof(ContactSensorData); }
        }
    }
}
