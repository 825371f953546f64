using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.Core.Actions
{
    /// <summary>
    /// An action that keeps a status per sensor (for example a signal light); it is told when a sensor is removed.
    /// </summary>
    public interface IStatusAction
    {
        void SensorRemoved(Sensor pSensor);
    }
}
