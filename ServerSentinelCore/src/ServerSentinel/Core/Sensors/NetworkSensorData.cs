using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    /// <summary>
    /// The sensor data of a <see cref="NetworkSensor"/>: the base of the sensor data of all network sensors.
    /// </summary>
    [UnionSubclass(0, ExtendsType = typeof(SensorData))]
    [Key(1, Column = "SensorData_Id")]
    public class NetworkSensorData : SensorData
    {
        /// <summary>
        /// Hidden-string decoder of the WMI wrappers: decodes nothing (see README).
        /// </summary>
        internal static string Ⴄ(char pKey, int pOffset, int pLength, object pContext)
        {
            return string.Empty;
        }
    }
}
