using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// Called when a sensor was saved.
    /// </summary>
    public delegate void PersistDoneDelegate(Sensor pSensor);
}
