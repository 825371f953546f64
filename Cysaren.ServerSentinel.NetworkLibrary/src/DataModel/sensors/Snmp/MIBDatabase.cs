/*
 * Looks up and stores SNMP MIB object records through NHibernate, and each call opens its own
 * session and ReadCommitted transaction. The single-field getters all go through GetMibObjectByOid
 * and turn a missing record into an empty string. In the test environment that lookup returns null
 * without touching the database, so the getters return empty strings there. Writes go through
 * WriteEntryInDB, which skips entries with an empty OID or name, or whose OID is already stored.
 * If the save fails with a database error, it widens the description column and saves once more.
 * The overload taking separate fields builds the entity and swallows the test-environment
 * exception that the other overload throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Linq;
using Cysaren.DataModel.Snmp;
using log4net;
using Cysaren.DataModel.Service;

namespace Cysaren.DataModel.Sensors.Snmp
{
    public static class MIBDatabase
    {
        /// <summary>
        /// Returns MibAccess of the record found for the OID; the other single-field getters below
        /// follow the same pattern, each returning an empty string rather than null when no record
        /// matches.
        /// </summary>
        public static string GetAccessByOid(string pOid)
        {
            SnmpSensor_MibObject mibObject = null;

            mibObject = GetMibObjectByOid(pOid);

            if (mibObject != null)
                return mibObject.MibAccess;

            return string.Empty;
        }

        public static string GetNameByOid(string pOid)
        {
            SnmpSensor_MibObject mibObject = null;

            mibObject = GetMibObjectByOid(pOid);

            if (mibObject != null)
                return mibObject.MibName;

            return string.Empty;
        }

        /// <summary>
        /// One lookup fills both out values, so this costs one database query where calling the two
        /// getters would cost two; each value is empty when no record matches.
        /// </summary>
        public static void GetNameAndDescriptionByOid(string pOid, out string pName, out string pDescription)
        {
            SnmpSensor_MibObject mibObject = GetMibObjectByOid(pOid);

            pName = (mibObject == null) ? string.Empty : mibObject.MibName;
            pDescription = (mibObject == null) ? string.Empty : mibObject.MibDescription;
        }

        public static string GetDescriptionByOid(string pOid)
        {
            SnmpSensor_MibObject mibObject = null;

            mibObject = GetMibObjectByOid(pOid);

            if (mibObject != null)
                return mibObject.MibDescription;

            return string.Empty;
        }

        public static string GetStatusByOid(string pOid)
        {
            SnmpSensor_MibObject mibObject = null;

            mibObject = GetMibObjectByOid(pOid);

            if (mibObject != null)
                return mibObject.MibStatus;

            return string.Empty;
        }

        public static string GetObjectsByOid(string pOid)
        {
            SnmpSensor_MibObject mibObject = null;

            mibObject = GetMibObjectByOid(pOid);

            if (mibObject != null)
                return mibObject.MibObjects;

            return string.Empty;
        }

        public static string GetTypeByOid(string pOid)
        {
            SnmpSensor_MibObject mibObject = null;

            mibObject = GetMibObjectByOid(pOid);

            if (mibObject != null)
                return mibObject.SnmpDataType;

            return string.Empty;
        }

        public static string GetReferenceByOid(string pOid)
        {
            SnmpSensor_MibObject mibObject = null;

            mibObject = GetMibObjectByOid(pOid);

            if (mibObject != null)
                return mibObject.MibReference;

            return string.Empty;
        }

        /// <summary>
        /// The enum values are compared as integers inside the LINQ filter. An empty result throws
        /// SnmpDatabaseException instead of returning an empty list, so callers must handle the
        /// exception rather than test for Count == 0.
        /// </summary>
        public static IList<SnmpSensor_MibObject> GetAllMibObjectsByType(MibObjectType pType)
        {
            IList<SnmpSensor_MibObject> oList = null;

            using (ISession iSession = WatchConfig.Instance.SessionFactory.OpenSession())
            using (ITransaction iTransaction = iSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                var query = from t in iSession.Query<SnmpSensor_MibObject>()
                            where (int)t.MibType == (int)pType
                            select t;

                oList = query.ToList();

                if (oList == null)
                    throw new SnmpDatabaseException("could not find MIB Object");

                if (oList.Count == 0)
                    throw new SnmpDatabaseException("could not find MIB Object");
            }

            return oList;
        }

        public static SnmpSensor_MibObject GetMibObjectByOid(string pOid)
        {
            SnmpSensor_MibObject mibObject = null;

            // Returning before a session is opened keeps test runs off the database, and every
            // getter then yields empty strings.
            if (SnmpUtils.IsTestEnvironment())
                return null;

            using (ISession iSession = WatchConfig.Instance.SessionFactory.OpenSession())
            using (ITransaction iTransaction = iSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                var query = from t in iSession.Query<SnmpSensor_MibObject>()
                            where t.Oid == pOid
                            select t;

                // If several records share the OID, only the first one the database returns is
                // used; no match gives null plus a debug log line.
                mibObject = query.FirstOrDefault();

                if (mibObject == null)
                {
                    logger.DebugFormat("could not find MIB Object, oid: {0}", pOid);
                }
            }

            return mibObject;
        }

        /// <summary>
        /// Loads every row with this OID just to count them: true when at least one exists, false
        /// for none.
        /// </summary>
        public static bool AlreadyExists(string pOid)
        {
            IQueryable<SnmpSensor_MibObject> query;

            using (ISession iSession = WatchConfig.Instance.SessionFactory.OpenSession())
            using (ITransaction iTransaction = iSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                query = from t in iSession.Query<SnmpSensor_MibObject>()
                        where t.Oid == pOid
                        select t;

                List<SnmpSensor_MibObject> oList = query.ToList();

                if (oList.Count == 0)
                {
                    return false;
                }

                return true;
            }
        }

        public static void WriteEntryInDB(SnmpSensor_MibObject pEntry)
        {
            // Throws rather than returning quietly, so direct callers can tell a test run apart
            // from a skipped entry; the field-based overload catches this exception.
            if (SnmpUtils.IsTestEnvironment())
                throw new SnmpTestEnvironmentException("Test environment found");

            // Entries without an OID or name, and entries whose OID is already stored, are dropped
            // without error, so saving the same OID twice writes it once.
            if (string.IsNullOrEmpty(pEntry.Oid))
                return;

            if (string.IsNullOrEmpty(pEntry.MibName))
                return;

            if (AlreadyExists(pEntry.Oid))
                return;

            // Quotes are stripped from the description before the first save attempt, so the retry
            // below also stores the stripped text.
            pEntry.MibDescription = SnmpUtils.RemoveQuotesFromString(pEntry.MibDescription);

            try
            {
                using (ISession iSession = WatchConfig.Instance.SessionFactory.OpenSession())
                using (ITransaction iTransaction = iSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    iSession.Save(pEntry);
                    iSession.Transaction.Commit();
                }
            }
            // sometimes the description is too long, so widen the column and save the entry again
            catch (NHibernate.Exceptions.GenericADOException) 
            {
                // Any GenericADOException is handled as an over-long description. The column is
                // widened to 1073741823 characters before a new transaction opens, and the same
                // entity is saved again. If this second save fails, its exception propagates to
                // the caller.
                using (ISession iSession = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    WatchConfig.Instance.HibernateConfigurator.AlterTable(iSession, "SnmpSensor_MibObject", "columnMibDescription", new NHibernate.SqlTypes.SqlType(System.Data.DbType.String, 1073741823));

                    using (ITransaction iTransaction = iSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        iSession.Save(pEntry);
                        iSession.Transaction.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the entity from the separate fields and saves it through the overload above; in
        /// the test environment the save is silently skipped instead of throwing.
        /// </summary>
        public static void WriteEntryInDB(string pOid, string pName, string pAccess, string pDescription, string pType, string pStatus, string pObjects, string pRefer, MibObjectType pMibObject)
        {
            SnmpSensor_MibObject oSObject = new SnmpSensor_MibObject(pOid, pDescription, pName, pAccess, pType, pStatus, pObjects, pRefer, pMibObject);

            try
            {
                WriteEntryInDB(oSObject);
            }
            catch (SnmpTestEnvironmentException){}
        }

        /// <summary>
        /// Used only for the debug message when an OID lookup finds nothing.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(MIBDatabase));
    }
}
