/*
 * Saves and reads SNMP OID reference rows through NHibernate sessions opened from the shared
 * session factory in WatchConfig. Each method opens and disposes its own session and ReadCommitted
 * transaction, so callers do no session handling. Writes skip entries that have no OID or whose
 * ReferencedSensorData is -1, and a save that fails on the CF_Index column is returned from
 * quietly instead of raised.
 */
namespace Cysaren.DataModel.Sensors.Snmp {
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using NHibernate;
    using NHibernate.Exceptions;
    using NHibernate.Linq;

    using Cysaren.DataModel.Service;

    public static class OIDReferenceAccess {

        public static void WriteEntryInDB(SnmpSensor_OIDReference pEntry) {
            if (string.IsNullOrEmpty(pEntry.ObjectIdentifier)) {
                return;
            }
            if (pEntry.ReferencedSensorData == -1) {
                return;
            }
            using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession()) {
                using (ITransaction dbTransaction = session.BeginTransaction(IsolationLevel.ReadCommitted)) {
                    try {
                        session.Save(pEntry);
                        session.Transaction.Commit();
                    }
                    // fuer SQLCE Error Code 25016: Column CF_Index ... is part of the primary key or an index and cannot be updated
                    catch (GenericADOException ex) {
                        // The CF_Index text is checked on the outer message and then the inner
                        // one, because the ADO exception may wrap the provider error; any other
                        // failure is rethrown with its stack kept.
                        if (ex.Message.Contains(@"CF_Index")) {
                            return;
                        }
                        if (ex.InnerException != null) {
                            if (ex.InnerException.Message.Contains(@"CF_Index")) {
                                return;
                            }
                        }
                        throw;
                    }
                }
            }
        }

        public static IList<SnmpSensor_OIDReference> GetAllOIDForSensorData(long pSensorDataID) {
            IList<SnmpSensor_OIDReference> retval;

            using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession()) {
                using (ITransaction dbTransaction = session.BeginTransaction(IsolationLevel.ReadCommitted)) {
                    IQueryable<SnmpSensor_OIDReference> allOIDs = from x in session.Query<SnmpSensor_OIDReference>() where x.ReferencedSensorData == pSensorDataID select x;
                    // ToList runs the query before the session is disposed, so the returned list
                    // does not depend on an open session.
                    retval = allOIDs.ToList();
                }
            }

            return retval;
        }
    }
}
