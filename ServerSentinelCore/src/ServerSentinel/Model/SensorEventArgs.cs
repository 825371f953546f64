/*
 * Pairs a sensor with the collection-change action applied to it, so handlers learn which sensor
 * changed and how; both are set only in the constructor and are read-only afterwards.
 */
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Resources;
using Cysaren.ServerSentinel.Core.Sensors;
using System;
using System.Collections.Specialized;

namespace Cysaren.ServerSentinel.Model
{
    public class SensorEventArgs : EventArgs
    {
        private Sensor m_Sensor;

        /// <summary>
        /// Uses the standard collection-change enum, whose values are Add, Remove, Replace, Move
        /// and Reset.
        /// </summary>
        private NotifyCollectionChangedAction m_Action;

        public Sensor Sensor
        {
            get { return m_Sensor; }
        }

        public NotifyCollectionChangedAction Action
        {
            get { return m_Action; }
        }

        /// <summary>
        /// Initializes a new instance of the SensorEventArgs class
        /// </summary>
        public SensorEventArgs(Sensor pSensor, NotifyCollectionChangedAction pAction)
        {
            this.m_Sensor = pSensor;
            this.m_Action = pAction;
        }
    }
}
