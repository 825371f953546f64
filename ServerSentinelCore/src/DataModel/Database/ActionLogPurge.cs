/*
 * Deletes action log entries older than a configured number of days, in batches, on a pooled
 * worker thread. Purge checks under m_PurgeLock that no purge is running, that purging is enabled
 * and that more than a day has passed since the last run, then sets m_Purging and queues the work.
 * The worker loads every matching entry through one session and deletes them batch by batch. It
 * then clears the flags under the same lock.
 */
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

using Cysaren.ServerSentinel.Core.Logging;
using MSLog = log4net;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.Shell;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Logging;

namespace Cysaren.DataModel.Database
{
    public static class ActionLogPurge
    {
        /// <summary>
        /// MinValue makes the first call pass the one-day gate; it is reset after every run,
        /// successful or not.
        /// </summary>
        private static DateTime m_LastPurge = DateTime.MinValue;
        private const int cDeletionsPerTransaction = 100;

        internal static readonly MSLog.ILog logger =
            MSLog.LogManager.GetLogger(typeof(ActionLogPurge));

        private static IWorkItem m_PurgeThread = null;
        /// <summary>
        /// Guarded by m_PurgeLock so at most one purge is queued by this method at a time.
        /// </summary>
        private static bool m_Purging = false;
        private static readonly object m_PurgeLock = new object();

        public static void Purge()
        {
            lock(m_PurgeLock)
            {
                if(m_Purging)
                    return;

                // Zero disables purging; a negative value is written back to the setting as 60
                // before continuing.
                if(ApplicationSettings.ActionLogPurgeInterval == 0)
                    return;

                if(ApplicationSettings.ActionLogPurgeInterval < 0)
                    ApplicationSettings.ActionLogPurgeInterval = 60;

                TimeSpan ts = DateTime.Now - m_LastPurge;

                // Twenty hours since the last run gives 0.83 days and returns; twenty-five hours
                // gives 1.04 and proceeds.
                if(ts.TotalDays <= 1)
                    return;

                m_Purging = true;
            }

            m_PurgeThread = WorkerThreadPool.Instance.QueueUserWorkItem(delegate(object obj)
            {
                // The cutoff is computed when the worker runs, so with an interval of 60 every
                // entry created 60 or more days earlier is deleted.
                DateTime time = DateTime.Now.AddDays(-ApplicationSettings.ActionLogPurgeInterval);

                try
                {
                    using(ISession s = Cysaren.DataModel.Service.WatchConfig.Instance.SessionFactory.OpenSession())
                    {
                        ActionLogPurge.logger.InfoFormat("Purging action log entries older than {0}.", time.ToString());

                        // Recorded before any deletion, so it is set even if the deletes later
                        // fail.
                        ApplicationSettings.LastTimeActionLogPurge = DateTime.Now;

                        IQueryable<ActionLog> query = s.Query<ActionLog>().
                            Where(A => A.CreationTime <= time);

                        // All matching entries are loaded into memory before deletion starts.
                        List<ActionLog> objs = query.ToList();

                        List<List<ActionLog>> splitedList =
                            objs.GetSplittedList(cDeletionsPerTransaction);

                        foreach(var batch in splitedList)
                        {
                            // Each batch commits in its own transaction, so batches deleted before
                            // a failure stay deleted.
                            using(var tr = s.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                            {
                                foreach(var o in batch)
                                {
                                    s.Delete(o);
                                }

                                tr.Commit();
                            }

                            ActionLogPurge.logger.InfoFormat("Deleted {0} action log entries.", batch.Count);
                        }
                    }
                }
                catch(HibernateException e)
                {
                    // Only HibernateException is caught here; the finally block still runs for
                    // other exceptions.
                    ActionLogPurge.logger.Error("An exception while purging old sensor data.", e);
                }
                finally
                {
                    lock(m_PurgeLock)
                    {
                        // Set on failure too, so a failed purge is not retried for another day.
                        m_LastPurge = DateTime.Now;

                        m_PurgeThread = null;

                        m_Purging = false;
                    }
                }

            });

        }
    }
}
