/*
 * Deletes sensor data older than a configured number of days on a pooled worker thread, at most
 * once a day. Purge checks a volatile running flag, the setting and the time since the last run,
 * and fixes the cutoff before queuing the work. The worker loads all sensors and repeatedly
 * fetches and deletes small groups of each sensor's old data until a pass deletes nothing. It then
 * saves the database settings and clears the flag in finally.
 */
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

using Cysaren.ServerSentinel.Core.Logging;
using MSLog = log4net;

namespace Cysaren.DataModel.Database
{
    public static class DatabasePurge
    {
        private static DateTime m_LastPurge = DateTime.MinValue;
        private const int cDeletionsPerTransaction = 100;

        internal static readonly MSLog.ILog logger =
            MSLog.LogManager.GetLogger(typeof(DatabasePurge));

        private static Shell.IWorkItem m_PurgeThread = null;
        /// <summary>
        /// Volatile so the worker's reset is seen by callers on other threads; no lock guards it.
        /// </summary>
        private static volatile bool m_PurgeRunning = false;

        public static void Purge()
        {
            if(m_PurgeRunning)
                return;

            // Zero or negative disables purging; the setting is left unchanged.
            if(Cysaren.ServerSentinel.Core.Configuration.Settings.Database.PurgeOlderThanXDays <= 0)
                return;

            TimeSpan ts = DateTime.Now - m_LastPurge;

            // Same gate as elsewhere: more than one full day must pass since the last run
            // finished.
            if(ts.TotalDays <= 1)
                return;

            // Fixed on the calling thread before queuing; with 30 days, data up to exactly 30 days
            // before this call is purged.
            DateTime time = DateTime.Now.AddDays(-Cysaren.ServerSentinel.Core.Configuration.Settings.Database.PurgeOlderThanXDays);

            m_PurgeRunning = true;

            m_PurgeThread = Shell.WorkerThreadPool.Instance.QueueUserWorkItem(delegate(object obj)
            {
                try
                {
                    using(ISession s = Cysaren.DataModel.Service.WatchConfig.Instance.SessionFactory.OpenSession())
                    {
                        logger.InfoFormat("Purging sensor data older than {0}.", time.ToString());

                        // Set in memory before deleting; it is only persisted by Save, which is
                        // reached only if every sensor is processed without an exception.
                        Cysaren.ServerSentinel.Core.Configuration.Settings.Database.LastPurgeDate = DateTime.Now;

                        IQueryable<Cysaren.ServerSentinel.Core.Sensors.Sensor> query = s.Query<Cysaren.ServerSentinel.Core.Sensors.Sensor>().Select(S => S);

                        List<Cysaren.ServerSentinel.Core.Sensors.Sensor> sensors = query.ToList();

                        foreach(var sen in sensors)
                        {
                            int tempDeleted = 0;

                            int deleted = 0;

                            // Each pass asks for at most cDeletionsPerTransaction entries up to
                            // the cutoff. It deletes them through a fresh stateless session and
                            // stops once a pass deletes zero.
                            do
                            {
                                // The query helper is chosen by the runtime type of a data object
                                // the sensor creates.
                                var instance = Cysaren.DataModel.Management.QuerySensorData.CachedFactory(sen.CreateSensorData().GetType());

                                var objs = instance.QuerySensorDataAsList(s, sen, null, time, cDeletionsPerTransaction);

                                using(var ss = Cysaren.DataModel.Service.WatchConfig.Instance.SessionFactory.OpenStatelessSession())
                                {
                                    deleted = Cysaren.ServerSentinel.Model.ConfiguredObjects.SensorDataDeleteObjects(ss, objs);
                                }

                                tempDeleted += deleted;
                            }
                            while(deleted > 0);

                            logger.InfoFormat("A total of {0} sensor data entries for sensor {1} have been deleted.", tempDeleted, sen.Name);
                        }
                    }

                    Cysaren.ServerSentinel.Core.Configuration.Settings.Database.Save();
                }
                catch(Exception e)
                {
                    logger.Error("An exception while purging old sensor data.", e);
                }
                finally
                {
                    // Set even after a failure, so the next attempt waits another day.
                    m_LastPurge = DateTime.Now;

                    m_PurgeThread = null;

                    m_PurgeRunning = false;
                }

            });

        }
    }
}
