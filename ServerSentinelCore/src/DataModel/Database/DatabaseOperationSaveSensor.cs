/*
 * Saves a sensor after stamping it with the version currently stored in the database, so the
 * update is written over that row version. It then upserts the sensor into an optional dictionary
 * and raises a sensor-modified notification on the configured-objects registry. A stale-state
 * failure is handled by evicting and reloading the sensor instead of failing the operation. On
 * every exit path the session is cleared and the optional callback receives the sensor, including
 * when an exception other than StaleStateException occurs, which still propagates.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using log4net;
using NHibernate;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.DataModel.Database
{
    public class DatabaseOperationSaveSensor : DatabaseOperationSaveItem<Sensor>
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(DatabaseOperationSaveSensor));

        public PersistDoneDelegate Delegate { get; set; }

        public DatabaseOperationSaveSensor(Sensor pSensor) : base(pSensor)
        {
        }

        public DatabaseOperationSaveSensor(Sensor pSensor, IDictionary<long, Sensor> pDictionary) : base(pSensor, pDictionary)
        {
        }

        public DatabaseOperationSaveSensor(Sensor pSensor, IDictionary<long, Sensor> pDictionary, PersistDoneDelegate pDelegate) : base(pSensor, pDictionary)
        {
            Delegate = pDelegate;
        }

        public override State PerformOperation(ISession pSession)
        {
            Sensor lSensor = Item;

            logger.DebugFormat("Saving sensor '{0}' (Id: {1})", lSensor.Name, lSensor.Id);
            try
            {
                // An Id of -1 marks a sensor with no stored row, so version 0 is used and no
                // lookup is made.
                int lVersion = lSensor.Id == -1 ? 0 : Service.WatchConfig.Instance.HibernateConfigurator.GetVersionOfTaskObject(pSession, lSensor.Id);

                bool lOldIgnorePropertyChange = lSensor.IgnorePropertyChange;
                try
                {
                    // Suppresses property-change handling while Version is set and NHibernate
                    // writes the object; afterwards the previous flag is restored rather than
                    // forced to false.
                    lSensor.IgnorePropertyChange = true;

                    using (Service.WatchConfig.Instance.SessionAccess.Lock)
                    using (ITransaction lTransaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        lSensor.Version = lVersion;

                        pSession.SaveOrUpdate(lSensor);
                        pSession.Transaction.Commit();
                    }

                    if (Dictionary != null)
                    {
                        lock (Dictionary)
                        {
                            if (Dictionary.ContainsKey(lSensor.Id))
                                Dictionary[lSensor.Id] = lSensor;
                            else
                                Dictionary.Add(lSensor.Id, lSensor);
                        }
                    }
                }
                finally
                {
                    // Sits in finally, so the notification fires with Add even when the save
                    // threw.
                    lSensor.IgnorePropertyChange = lOldIgnorePropertyChange;

                    if (ServerSentinel.Model.ConfiguredObjects.Instance != null)
                        ServerSentinel.Model.ConfiguredObjects.Instance.OnSensorModified(lSensor, NotifyCollectionChangedAction.Add);
                }
            }
            catch (StaleStateException e)
            {
                logger.InfoFormat("Reload, because stale state for sensor '{0}' (Id: {1}): {2}", lSensor, lSensor.Id, e.Message);
                bool lPreviousIgnorePropertyChange = lSensor.IgnorePropertyChange;
                try
                {
                    lSensor.IgnorePropertyChange = true;
                    // Evicting first makes Refresh load fresh database state rather than reuse the
                    // cached instance.
                    pSession.Evict(lSensor);
                    pSession.Refresh(lSensor);
                }
                finally
                {
                    lSensor.IgnorePropertyChange = lPreviousIgnorePropertyChange;
                }
            }
            finally
            {
                // Clear drops every entity from the session so the next operation on it starts
                // empty.
                pSession.Clear();

                if (Delegate != null)
                    Delegate(lSensor);
            }
            return State.Completed;
        }
    }
}
