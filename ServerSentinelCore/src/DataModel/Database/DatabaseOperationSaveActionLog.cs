/*
 * Writes one ActionLog entry in a transaction while holding the shared session access lock.
 */
using System;
using log4net;
using NHibernate;
using Cysaren.DataModel.Logging;

namespace Cysaren.DataModel.Database
{
    public class DatabaseOperationSaveActionLog : DatabaseOperation
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof (DatabaseOperationSaveActionLog));
        private readonly ActionLog m_Item;

        public DatabaseOperationSaveActionLog(ActionLog pActionLog)
        {
            m_Item = pActionLog;
        }

        public override State PerformOperation(ISession pSession)
        {
            // Any failure, including a failed commit, is logged and swallowed, so the caller
            // always gets State.Completed and cannot tell whether the entry was stored.
            try
            {
                using (Service.WatchConfig.Instance.SessionAccess.Lock)
                using (ITransaction lTransaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    pSession.SaveOrUpdate(m_Item);
                    pSession.Transaction.Commit();
                }
            }
            catch (Exception e)
            {
                logger.Error("Error while saving ActionLog", e);
            }
            return State.Completed;
        }
    }
}
