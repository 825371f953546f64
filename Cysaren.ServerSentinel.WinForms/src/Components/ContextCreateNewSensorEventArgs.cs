using System;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.GUI.Components
{
    /// <summary>
    /// Carries a sensor that was created through a context menu of the sensor list.
    /// </summary>
    public class ContextCreateNewSensorEventArgs : EventArgs
    {
        public Sensor Sensor { get; private set; }

        public ContextCreateNewSensorEventArgs(Sensor pSensor)
        {
            Sensor = pSensor;
        }
    }
}
