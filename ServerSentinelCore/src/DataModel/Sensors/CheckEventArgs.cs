/*
 * Event data that carries the sensor being checked and two settable flags: whether its check
 * result should be persisted, and whether that should happen directly.
 */
using System;
using System.ComponentModel;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.DataModel.Sensors
{
    public class CheckEventArgs : EventArgs
    {
        private readonly Sensor m_Sensor;

        public Sensor Sensor
        {
            get
            {
                return m_Sensor;
            }
        }

        [DefaultValue(true)]
        public Boolean PersistResult { get; set; }

        [DefaultValue(false)]
        public Boolean PersistDirectly { get; set; }

        public CheckEventArgs ( Sensor pSensor )
        {
            m_Sensor = pSensor;
            // DefaultValue only describes a default and does not set the property, so true is
            // assigned here; PersistDirectly keeps the bool default of false.
            PersistResult = true;
        }
    }
}
