/*
 * Immutable event data carrying one sensor check's outcome to subscribers: the sensor data
 * produced, any condition evaluation exception, and the result behaviour the check was created
 * with. All three values are fixed by the constructor and exposed through read-only properties.
 */
using System;
using Cysaren.DataModel.Conditions;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.GUI
{
    public class ThreadedEventArgs : System.EventArgs
    {
        private readonly SensorData
            m_SensorData;

        private readonly ConditionEvaluationException m_ConditionEvaluationException;

        private readonly ThreadCheckResultBehaviour m_ThreadCheckResultBehaviour;

        public SensorData SensorData
        {
            get { return m_SensorData; }
        }

        public ConditionEvaluationException ConditionEvaluationException
        {
            get { return m_ConditionEvaluationException; }
        }

        public ThreadCheckResultBehaviour ThreadCheckResultBehaviour
        {
            get { return m_ThreadCheckResultBehaviour; }
        }

        public ThreadedEventArgs(SensorData pSensorData,
                                 ConditionEvaluationException pConditionEvaluationException,
                                 ThreadCheckResultBehaviour pCheckResult)
        {
            // Values are stored as given, nulls included; ThreadedSensorCheck always passes a null
            // exception.
            m_SensorData = pSensorData;
            m_ConditionEvaluationException = pConditionEvaluationException;
            m_ThreadCheckResultBehaviour = pCheckResult;
        }
    }
}
