/*
 * Stores SNMP notification items and reads the latest notification item or SNMP sensor data for a
 * sensor, using NHibernate sessions from WatchConfig.Instance.SessionFactory. Both readers sort a
 * sensor's rows in ascending order and take the last one, returning null when there is no session
 * factory or no rows. WriteEntryInDB is the write entry point. It checks whether any item exists
 * for the sensor id, then either replaces one stored row or saves the entry as new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.NetworkLibrary.Sensors;
using System.Globalization;
using System.Threading;
using Cysaren.DataModel;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Snmp;

namespace Cysaren.DataModel.Sensors.Snmp
{
    public static class DatabaseNotificationItem
    {
        /// <summary>
        /// Used only by the catch block in WriteEntryInDB.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger
            (typeof(DatabaseNotificationItem));

        /// <summary>
        /// Loads every notification item of sensor pId ordered by Timestamp and returns the newest
        /// one. For example, with stored times 10:00 and 10:05 the 10:05 item is returned.
        /// </summary>
        public static NotificationItemSnmp GetLastNotificationItem(Int64 pId)
        {
            IOrderedQueryable<NotificationItemSnmp> query;
            List<NotificationItemSnmp> queryResult;
            NotificationItemSnmp lResult;

            //------------------------------------------------------------
            if (WatchConfig.Instance.SessionFactory == null)
            {
                // Without a configured factory there is no database to read, so callers get the
                // same null as for a sensor with no rows.
                return null;
            }

            // Holding SessionAccess.Lock serializes this session with the other methods that take
            // the same lock.
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    // The transaction is only read through and is disposed without a commit.
                    using (var transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        query = session.Query<NotificationItemSnmp>().Where(h => 
                            h.SensorId == pId).OrderBy(h => h.Timestamp);

                        // The whole result set for the sensor is loaded, so cost grows with the
                        // number of stored rows.
                        queryResult = query.ToList();

                        if (queryResult == null)
                        {
                            return null;
                        }

                        if (queryResult.Count == 0)
                        {
                            return null;
                        }

                        // The order is ascending, so the last element has the greatest Timestamp.
                        // Ties depend on the order the database returns.
                        lResult = queryResult[queryResult.Count - 1];
                    }
                }
            }

            // The entity is returned after its session has been disposed.
            return lResult;
        }

        /// <summary>
        /// Same pattern as GetLastNotificationItem for SnmpSensorData: it filters on DataOrigin.Id,
        /// orders by CheckTime and returns the last row as SensorData.
        /// </summary>
        public static SensorData GetLastSensorDataObject(Int64 pId)
        {
            IOrderedQueryable<SnmpSensorData> query;
            List<SnmpSensorData> queryResult;
            SensorData lResult;

            //------------------------------------------------------------
            if (WatchConfig.Instance.SessionFactory == null)
            {
                return null;
            }

            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    using (var transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        query = session.Query<SnmpSensorData>().Where(h =>
                            h.DataOrigin.Id == pId).OrderBy(h => h.CheckTime);

                        queryResult = query.ToList();

                        if (queryResult == null)
                        {
                            return null;
                        }

                        if (queryResult.Count == 0)
                        {
                            return null;
                        }

                        lResult = queryResult[queryResult.Count - 1];
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// Deletes every notification item whose SensorId equals pSensor in one transaction. In the
        /// test environment it throws SnmpTestEnvironmentException before any session is opened.
        /// </summary>
        public static void RemoveAllEntriesWithId(Int64 pSensor)
        {
            IQueryable<NotificationItemSnmp> query;
            List<NotificationItemSnmp> queryResult;

            //------------------------------------------------------------
            if (SnmpUtils.IsTestEnvironment())
            {
                throw new SnmpTestEnvironmentException("RemoveAllEntriesWithId update");
            }

            using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                using (var transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    // The body runs once and leaves through the break after the deletes.
                    while (true)
                    {
                        query = session.Query<NotificationItemSnmp>().Where(h => h.SensorId == pSensor);

                        queryResult = query.ToList();

                        foreach (NotificationItemSnmp result in queryResult)
                        {
                            // Rows are deleted one at a time, and the commit below writes them
                            // together.
                            session.Delete(result);
                        }
                        break;
                    }
                    session.Transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Replaces a stored item for pItem.SensorId by deleting the first matching row and saving
        /// pItem, then commits. With no match it returns before any commit.
        /// </summary>
        private static void UpdateEntryInDB(NotificationItemSnmp pItem)
        {
            IQueryable<NotificationItemSnmp> query;
            List<NotificationItemSnmp> queryResult;

            //------------------------------------------------------------
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    using (var transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        while (true)
                        {
                            query = session.Query<NotificationItemSnmp>().Where(h => h.SensorId == pItem.SensorId);

                            queryResult = query.ToList();

                            if (queryResult.Count == 0)
                            {
                                return;
                            }

                            // Only the first match is deleted. With two rows stored for a sensor,
                            // one is removed and pItem is added, so two rows remain.
                            session.Delete(queryResult[0]);
                            // Save persists pItem through this session, and the commit below
                            // writes it.
                            session.Save(pItem);
                            break;
                        }
                        session.Transaction.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when at least one notification item has a SensorId equal to pOid, and false
        /// otherwise.
        /// </summary>
        public static bool AlreadyExists(Int64 pOid)
        {
            IQueryable<NotificationItemSnmp> query;
            List<NotificationItemSnmp> queryResult;

            //------------------------------------------------------------

            using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                using (var transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    while (true)
                    {
                        query = session.Query<NotificationItemSnmp>().Where(h => h.SensorId == pOid);

                        queryResult = query.ToList();

                        if (queryResult.Count == 0)
                        {
                            return false;
                        }

                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Update-or-insert keyed by SensorId. Any exception from the check or the write is logged
        /// as fatal and swallowed, so callers get no signal of failure.
        /// </summary>
        public static void WriteEntryInDB(NotificationItemSnmp pEntry)
        {
            //------------------------------------------------------------
            try
            {
                while (true)
                {
                    // The existence check and the following write each open their own session.
                    if (AlreadyExists(pEntry.SensorId))
                    {
                        UpdateEntryInDB(pEntry);
                        break;
                    }
                    // Reached only when no row exists for this SensorId.
                    WriteEntry(pEntry);
                    break;
                }
            }
            catch (Exception exc)
            {
                // Only the exception message is written to the log, not the exception object
                // itself.
                logger.FatalFormat(CultureInfo.CurrentCulture, "UE7005: XXX {0}", exc.Message);
            }
        }

        /// <summary>
        /// Persists one entry with SaveOrUpdate under SessionAccess.Lock and commits. Whether this
        /// inserts or updates is left to NHibernate.
        /// </summary>
        private static void WriteEntry(NotificationItemSnmp pEntry)
        {
            //------------------------------------------------------------

            using (WatchConfig.Instance.SessionAccess.Lock)
            {
            using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                using (var transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    session.SaveOrUpdate(pEntry);
                    session.Transaction.Commit();
                }
            }

            }
        }
    }
}
