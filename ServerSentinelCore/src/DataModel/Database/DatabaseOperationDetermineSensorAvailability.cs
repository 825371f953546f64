/*
 * Computes a sensor's availability from the database session and applies it to the sensor on the
 * dispatcher's thread.
 */
using System;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Utils;
using NHibernate;

namespace Cysaren.DataModel.Database
{
    public class DatabaseOperationDetermineSensorAvailability : DatabaseOperationDetermineSensorAttribute
    {
        #region Parameters
        /// <summary>
        /// Carries the sensor together with its computed value in one object, since the dispatch
        /// delegate takes a single parameter.
        /// </summary>
        private struct Parameters
        {
            public Sensor Sensor;
            public Double Availability;

            public Parameters(Sensor pSensor, Double pAvailability)
            {
                Sensor = pSensor;
                Availability = pAvailability;
            }
        }
        #endregion

        public DatabaseOperationDetermineSensorAvailability(Sensor pSensor, System.Windows.Threading.Dispatcher pDispatcher) :
            base(pSensor, pDispatcher)
        {
        }

        // ReSharper disable CSharpWarnings::CS1591
        public override State PerformOperation(ISession pSession)
        {
            Double availability = SensorHelper.DetermineAvailability(pSession, Sensor);
            // The value is not set here; it is queued so that SetAvailability runs on the
            // dispatcher's thread, after PerformOperation has already returned Completed.
            InvokeDispatcherMethod(new Parameters(Sensor, availability));

            return State.Completed;
        }

        protected override void DispatcherMethod(object pParameter)
        {
            // The cast holds only because PerformOperation passes a boxed Parameters; any other
            // argument type throws here.
            var parameter = (Parameters) pParameter;
            Sensor sensor = parameter.Sensor;
            if (sensor != null)
            {
                sensor.SetAvailability(parameter.Availability);
            }
        }

        // ReSharper restore CSharpWarnings::CS1591
    }
}
