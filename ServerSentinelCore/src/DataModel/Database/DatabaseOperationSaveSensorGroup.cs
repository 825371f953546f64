/*
 * Saves a sensor group in its own transaction and upserts it into an optional dictionary keyed by
 * Id. If NHibernate reports stale state, the group is evicted and reloaded from the database. The
 * caller's object then holds the stored values instead of the unsaved ones, and the operation
 * still reports completion.
 */
using System.Collections.Generic;
using Cysaren.DataModel.Management;
using log4net;
using NHibernate;

namespace Cysaren.DataModel.Database
{
    public class DatabaseOperationSaveSensorGroup : DatabaseOperationSaveItem<SensorGroup>
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof (DatabaseOperationSaveSensorGroup));

        public DatabaseOperationSaveSensorGroup(SensorGroup pSensorGroup) : base(pSensorGroup)
        {
        }

        public DatabaseOperationSaveSensorGroup(SensorGroup pSensorGroup, IDictionary<long, SensorGroup> pDictionary) : base(pSensorGroup, pDictionary)
        {
        }

        public override State PerformOperation(ISession pSession)
        {
            SensorGroup lSensorGroup = Item;

            logger.DebugFormat("Saving sensor group '{0}' (Id: {1})", lSensorGroup.Name, lSensorGroup.Id);
            try
            {
                using (ITransaction lTransaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    pSession.SaveOrUpdate(lSensorGroup);
                    pSession.Transaction.Commit();
                }

                // Only reached when the commit succeeded, so a stale group is never placed in the
                // dictionary.
                if (Dictionary != null)
                {
                    lock (Dictionary)
                    {
                        if (Dictionary.ContainsKey(lSensorGroup.Id))
                            Dictionary[lSensorGroup.Id] = lSensorGroup;
                        else
                            Dictionary.Add(lSensorGroup.Id, lSensorGroup);
                    }
                }
            }
            catch (StaleStateException e)
            {
                logger.InfoFormat("Reload, because stale state for sensor group '{0}' (Id: {1}): {2}", lSensorGroup, lSensorGroup.Id, e.Message);
                pSession.Evict(lSensorGroup);
                pSession.Refresh(lSensorGroup);
            }
            finally
            {
                // Runs on every path, leaving the session with no tracked entities for the next
                // operation; exceptions other than StaleStateException pass through after this.
                pSession.Clear();
            }
            return State.Completed;
        }
    }
}
