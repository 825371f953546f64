/*
 * Base for operations that read a sensor attribute on a database worker and hand the result to a
 * WPF dispatcher thread. A subclass computes its value in PerformOperation with the session, packs
 * it into an object and calls InvokeDispatcherMethod, which later runs the subclass's
 * DispatcherMethod on the dispatcher's thread.
 */
using System;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Utils;
using NHibernate;

namespace Cysaren.DataModel.Database
{
    public abstract class DatabaseOperationDetermineSensorAttribute : DatabaseOperation
    {
        #region DispatchDelegate

        private delegate void DispatchDelegate(Object pParameter);

        #endregion

        #region Construction & Destruction

        protected DatabaseOperationDetermineSensorAttribute(Sensor pSensor, System.Windows.Threading.Dispatcher pDispatcher)
        {
            m_Sensor     = pSensor;
            m_Dispatcher = pDispatcher;
        }

        #endregion

        #region Variable
        private readonly Sensor m_Sensor;
        private readonly System.Windows.Threading.Dispatcher m_Dispatcher;
        #endregion

        #region Override Methods

        protected abstract void DispatcherMethod(Object pParameter);

        #endregion

        #region Methods

        protected void InvokeDispatcherMethod(Object pParameter)
        {
            // BeginInvoke only queues the call and returns at once, so the caller finishes before
            // DispatcherMethod runs.
            m_Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new DispatchDelegate(DispatcherMethod), pParameter);
        }

        #endregion

        #region Properties
        protected Sensor Sensor
        {
            get { return m_Sensor; }
        }

        #endregion
    }
}
