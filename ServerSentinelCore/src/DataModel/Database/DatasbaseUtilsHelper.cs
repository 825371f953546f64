/*
 * Saves or refreshes a mapped object, each call in a fresh session opened from the session factory
 * on WatchConfig.
 */
using System.Data.Common;
using System.Threading;
using Cysaren.ServerSentinel.Core.Logging;
using NHibernate;

namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// This is a helper for the template generated datbasecode
    /// </summary>
    public static class DatasbaseUtilsHelper
    {
        private static int cRetryMaxCount = 10;

        public static void SaveItem(object pItem)
        {
            // Retries with growing pauses: attempts 1 to 11 swallow database errors, sleeping 1 s,
            // 2 s up to 11 s (66 s in total) after each failure; once count passes cRetryMaxCount
            // a twelfth attempt runs with rethrow on, so a persistent failure finally surfaces as
            // an exception.
            for (int count = 1; SaveItem(pItem, false) == false; count++)
            {
                Thread.Sleep(1000*count);
                if (count> cRetryMaxCount)
                {
                    SaveItem(pItem, true);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns false only for DbException or HibernateException when pRethrowException is off;
        /// other exceptions are not caught and propagate, and the session lock is held for the
        /// whole save.
        /// </summary>
        public static bool SaveItem(object pItem, bool pRethrowException)
        {
			using (Service.WatchConfig.Instance.SessionAccess.Lock)
            {
                using (var session = Service.WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    using (ITransaction t = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        try
                        {
                            session.SaveOrUpdate(pItem);
                            session.Transaction.Commit();
                        }
                        catch (DbException)
                        {
                            if (pRethrowException)
                            {
                                throw;
                            }
                            return false;
                        }
                        catch (NHibernate.HibernateException)
                        {
                            if (pRethrowException)
                            {
                                throw;
                            }
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public static void RefreshItem(object pItem)
        {
            // Unlike SaveItem this takes no session lock and reloads pItem's state from the
            // database in its own short-lived session.
            using (ISession session = Service.WatchConfig.Instance.SessionFactory.OpenSession())
            {
                using (var t = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    session.Refresh(pItem);
                }
            }
        }
    }
}
