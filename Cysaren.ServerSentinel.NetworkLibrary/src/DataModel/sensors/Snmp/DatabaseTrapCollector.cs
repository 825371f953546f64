/*
 * Stores SNMP trap entries in the database through NHibernate and reads them back, using one short
 * session and transaction per call. WriteEntryInDB is the write entry point. It refuses to run in
 * the test environment and drops entries that have no source. It then asks AlreadyExists whether a
 * matching row is stored, and either refreshes that row's collect date and time through
 * UpdateEntryInDB or saves the entry as a new row. What counts as a match depends on the trap
 * type: V1_V2c entries match on source plus generic trap or enterprise, and other entries match on
 * source plus V2Specific. The V1_V2c helpers and the insert hold the shared SessionAccess lock
 * while they run; the V2 helpers do not.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Cysaren.DataModel.Actions.Snmp;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.TreeCreation;

using NHibernate;
using NHibernate.Linq;


namespace Cysaren.DataModel.Sensors.Snmp
{
    public static class DatabaseTrapCollector
    {

        /// <summary>
        /// Returns every stored trap whose Source is not the empty string. In the test environment
        /// it throws before any session is opened.
        /// </summary>
        public static IList<SnmpSensor_Trap> LoadAllTraps()
        {
            IQueryable<SnmpSensor_Trap> iq = null;
            IList<SnmpSensor_Trap> list;

            // The test-environment check comes before any session is opened, so a call in the test
            // environment never reaches the database.
            if (SnmpUtils.IsTestEnvironment())
            {
                throw new SnmpTestEnvironmentException(
                    "Fing fings in this dataBase is forbidden, links Heiner perhaps erased you off the hard disk happily");
            }
            else
            {
                list = new List<SnmpSensor_Trap>();
            }


            // Each call opens and disposes its own session, so the entities in the returned list
            // are no longer attached to a session once the method returns.
            using (var data = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                using (ITransaction transaction = data.BeginTransaction(
                    System.Data.IsolationLevel.ReadCommitted))
                {
                    iq = data.Query<SnmpSensor_Trap>()
                        .Where(f => f.Source != string.Empty);

                    list = iq.ToList<SnmpSensor_Trap>();
                }
            }

            return list;
        }

        /// <summary>
        /// Returns all traps stored for exactly pSource. No match gives an empty list, not null.
        /// Like LoadAllTraps, it throws in the test environment.
        /// </summary>
        public static IList<SnmpSensor_Trap> GetTrapObjectBySource(string pSource)
        {
            IQueryable<SnmpSensor_Trap> iq = null;
            IList<SnmpSensor_Trap> list;

            if (SnmpUtils.IsTestEnvironment())
            {
                throw new SnmpTestEnvironmentException(
                    "Fing fings in this dataBase is forbidden, links Heiner perhaps erased you off the hard disk happily");
            }
            else
            {
                list = new List<SnmpSensor_Trap>();
            }

            using (var data = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                using (ITransaction transaction = data.BeginTransaction(
                    System.Data.IsolationLevel.ReadCommitted))
                {
                    iq = data.Query<SnmpSensor_Trap>()
                        .Where(f => f.Source == pSource);

                    list = iq.ToList<SnmpSensor_Trap>();
                }
            }

            return list;
        }

        /// <summary>
        /// Answers whether a V1_V2c trap from pSource is already stored. For enterprise-specific
        /// traps the key is source plus enterprise, so two enterprise-specific traps from one
        /// source with different enterprises are separate entries. For every other generic trap the
        /// key is source plus generic trap value, and the enterprise is not compared.
        /// </summary>
        static bool AlreadyExists(
            string pSource, GenericTrap pGeneric, string pSpecific)
        {
            IQueryable<SnmpSensor_Trap> lQuery, lQuery2;

            // The shared lock object is disposed by the using block when the method returns, so
            // both queries run inside that block.
            ISynchronizeSession lLockObject = WatchConfig.Instance.SessionAccess.Lock;

            using (lLockObject)
            {
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    using (ITransaction transaction =
                        session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        if (pGeneric == GenericTrap.EnterpriseSpecific)
                        {
                            lQuery = session.Query<SnmpSensor_Trap>()
                            .Where(a =>
                                a.Source == pSource &&
                                a.V1Enterprise == pSpecific);

                            var lList = lQuery.ToList<SnmpSensor_Trap>();

                            if (lList.Count == 0)
                            {
                                return false;
                            }

                            return true;
                        }

                        // GenericTrap is compared through its integer value on both sides.
                        // Example: a second non-enterprise-specific trap with the same generic
                        // value from the same source is reported as existing, whatever its
                        // enterprise.
                        lQuery2 = session.Query<SnmpSensor_Trap>()
                            .Where(a =>
                                a.Source == pSource &&
                                (int)a.GenericTrap == (int)pGeneric);

                        var lList2 = lQuery2.ToList<SnmpSensor_Trap>();

                        if (lList2.Count == 0)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Answers whether a trap that is not V1_V2c is stored, keyed by source plus V2Specific.
        /// Unlike the V1_V2c overload, it does not take the SessionAccess lock.
        /// </summary>
        static bool AlreadyExists(string pSource, string pValue)
        {
            IQueryable<SnmpSensor_Trap> lQuery;

            using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                using (ITransaction transaction =
                    session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    lQuery = session.Query<SnmpSensor_Trap>()
                    .Where(a =>
                        a.Source == pSource &&
                        a.V2Specific == pValue);

                    var lList = lQuery.ToList<SnmpSensor_Trap>();

                    if (lList.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            
        }

        /// <summary>
        /// Picks the key by trap type: V1_V2c entries use source, generic trap and V1Enterprise,
        /// and any other type uses source and V2Specific. WriteEntryInDB relies on this answer to
        /// choose between update and insert.
        /// </summary>
        public static bool AlreadyExists(SnmpSensor_Trap pEntry)
        {
            if (pEntry.TrapType == TrapType.V1_V2c)
            {
                return AlreadyExists(pEntry.Source, pEntry.GenericTrap, pEntry.V1Enterprise);
            }

            return AlreadyExists(pEntry.Source, pEntry.V2Specific);
        }

        /// <summary>
        /// Copies pDate and pTime onto the first stored row matching the same key AlreadyExists
        /// uses for V1_V2c traps, then commits; no other column of that row is changed. When
        /// nothing matches it returns without committing, so the transaction is disposed with no
        /// writes.
        /// </summary>
        static void UpdateEntryInDB(
            string pSource,
            GenericTrap pGeneric,
            string pEnterprise,
            string pDate,
            string pTime)
        {
            IQueryable<SnmpSensor_Trap> lQuery;
            IQueryable<SnmpSensor_Trap> lQuery2;

            ISynchronizeSession lLockObject = WatchConfig.Instance.SessionAccess.Lock;

            using (lLockObject)
            {
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    using (ITransaction transaction =
                        session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        if (pGeneric == GenericTrap.EnterpriseSpecific)
                        {
                            lQuery = session.Query<SnmpSensor_Trap>()
                            .Where(a =>
                                a.Source == pSource &&
                                a.V1Enterprise == pEnterprise);

                            var lList = lQuery.ToList<SnmpSensor_Trap>();

                            if (lList.Count == 0)
                            {
                                return;
                            }

                            // Only the first match is updated. If several rows share the key, the
                            // others keep their old collect date and time.
                            lList[0].CollectDate = pDate;
                            lList[0].CollectTime = pTime;
                            session.Save(lList[0]);
                            transaction.Commit();
                        }
                        else
                        {
                            lQuery2 = session.Query<SnmpSensor_Trap>()
                            .Where(a =>
                                a.Source == pSource &&
                                (int)a.GenericTrap == (int)pGeneric);

                            var lList2 = lQuery2.ToList<SnmpSensor_Trap>();

                            if (lList2.Count == 0)
                            {
                                return;
                            }

                            lList2[0].CollectDate = pDate;
                            lList2[0].CollectTime = pTime;
                            session.Save(lList2[0]);
                            transaction.Commit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Performs the same update for traps keyed by source plus V2Specific, without taking the
        /// SessionAccess lock. An empty result likewise returns without a commit.
        /// </summary>
        static void UpdateEntryInDB(string pSource, string pValue, string pDate, string pTime)
        {
            IQueryable<SnmpSensor_Trap> lQuery;

            using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                using (ITransaction transaction =
                    session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    lQuery = session.Query<SnmpSensor_Trap>()
                    .Where(a =>
                        a.Source == pSource &&
                        a.V2Specific == pValue);

                    var lList = lQuery.ToList<SnmpSensor_Trap>();

                    if (lList.Count == 0)
                    {
                        return;
                    }

                    lList[0].CollectDate = pDate;
                    lList[0].CollectTime = pTime;
                    session.Save(lList[0]);
                    transaction.Commit();
                }
            }

        }

        /// <summary>
        /// Only CollectDate and CollectTime of pEntry reach the database here; every other stored
        /// column keeps the value already in the row.
        /// </summary>
        public static void UpdateEntryInDB(SnmpSensor_Trap pEntry)
        {
            if (pEntry.TrapType == TrapType.V1_V2c)
            {
                UpdateEntryInDB(pEntry.Source, pEntry.GenericTrap,
                    pEntry.V1Enterprise, pEntry.CollectDate, pEntry.CollectTime);
            }
            else
            {
                UpdateEntryInDB(pEntry.Source, pEntry.V2Specific, pEntry.CollectDate, pEntry.CollectTime);
            }
        }

        /// <summary>
        /// Saves pEntry as a new row unless a row with the same key exists, in which case only that
        /// row's collect date and time are refreshed. Throws SnmpTestEnvironmentException in the
        /// test environment before any database access.
        /// </summary>
        public static void WriteEntryInDB(SnmpSensor_Trap pEntry)
        {
            if (SnmpUtils.IsTestEnvironment())
            {
                throw new SnmpTestEnvironmentException(
                    "Fing fings in this dataBase is forbidden, links Heiner perhaps erased you off the hard disk happily");
            }

            // Entries with a null or empty source are dropped without any error and without
            // touching the database.
            if (string.IsNullOrEmpty(pEntry.Source))
            {
                return;
            }

            // The existence check and the insert below each use their own session and their own
            // hold of the lock.
            if (AlreadyExists(pEntry))
            {
                UpdateEntryInDB(pEntry);
                return;
            }

            // The insert holds the shared lock for the whole session. The commit goes through the
            // session's current transaction, which is the one begun just below.
            ISynchronizeSession lLockObject = WatchConfig.Instance.SessionAccess.Lock;

            using (lLockObject)
            {
                using (var data = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    using (ITransaction transaction = data.BeginTransaction(
                        System.Data.IsolationLevel.ReadCommitted))
                    {
                        data.Save(pEntry);
                        data.Transaction.Commit();
                    }
                }
            }
        }
    }
}
