using System;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Utils;
using NHibernate;

namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// operation to load a sensors status at the very start of the GUI.
    /// We want to display the last result immediately and hence need to load the status before
    /// presenting the GUI. It performs this in a thread, hence all we can do is to ask for
    /// the result at a later moment in time.
    /// </summary>
    public class DatabaseOperationDetermineSensorLastCheckTimeAndStatus : DatabaseOperationDetermineSensorAttribute
    {
        #region Parameters
        private struct Parameters
        {
            public Sensor Sensor;
            public SensorStatus? LastStatus;
            public DateTime LastCheckTime;

            public Parameters(Sensor pSensor, DateTime pLastCheckTime, SensorStatus? pLastStatus)
            {
                Sensor = pSensor;
                LastCheckTime = pLastCheckTime;
                LastStatus = pLastStatus;
            }
        }
        #endregion

        public DatabaseOperationDetermineSensorLastCheckTimeAndStatus(Sensor pSensor, System.Windows.Threading.Dispatcher pDispatcher) :
            base(pSensor, pDispatcher)
        {
        }

        // ReSharper disable CSharpWarnings::CS1591
        public override State PerformOperation(ISession pSession)
        {
            DateTime lastCheckTime = DateTime.Now;
            SensorStatus? lastStatus = null;

            SensorHelper.DetermineLastCheckTimeAndStatus(pSession, Sensor, ref lastCheckTime, ref lastStatus);
            InvokeDispatcherMethod(new Parameters(Sensor, lastCheckTime, lastStatus));

            return State.Completed;
        }

        protected override void DispatcherMethod(object pParameter)
        {
            var parameter = (Parameters) pParameter;
			Sensor sensor = parameter.Sensor;

			if (sensor != null)
            {
                if (parameter.LastStatus != null)
                {
                    sensor.LastCheckTime = parameter.LastCheckTime;
                }
                sensor.LastStatus = parameter.LastStatus;
            }
        }

        // ReSharper restore CSharpWarnings::CS1591
    }
}
