/*
 * Manages the lifetime of the instance's background thread and the synchronization fields it
 * shares with the rest of the class, plus static helpers for clearing notification items, draining
 * pending lists and rolling back tolerantly. The constructor starts the thread at once; Stop,
 * JoinBackgroundWorker and Dispose end it by clearing ThreadRunning and then setting
 * manualResetEvent, so a waiting thread wakes and sees the flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Cysaren.DataModel;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Management;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using log4net;
using NHibernate;
using NHibernate.Linq;

namespace Cysaren.ServerSentinel.Model {
    public sealed partial class ConfiguredObjects : IDisposable, INotifyPropertyChanged {
        #region Fields

        /// <summary>
        /// Wake-up signal for the thread; as a manual reset event it stays set until reset, so one
        /// Set releases any wait on it.
        /// </summary>
        private readonly ManualResetEvent manualResetEvent = new(false);
        private          AutoResetEvent   notificationEvent = new(false);
        private          bool             m_Initializing    = true;

        private readonly object m_LockConditionCollectionChange = new();
        private readonly object m_LockSensorCollectionChange    = new();
        private readonly object m_LockActionCollectionChange    = new();

        private readonly Dictionary<long, Core.Actions.Action> m_ActionsDictionary = new();
        private readonly Dictionary<long, Sensor>              m_SensorsDictionary = new();

        private readonly List<DatabaseOperation> m_DatabaseOperationsToBePerformed = new();

        private readonly Exclusion<Sensor>    m_SensorExclusion    = new();
        private readonly Exclusion<Condition> m_ConditionExclusion = new();

        private IQuerySensorData m_QueryFilteredSensorData = new DefaultQuerySensorData();

        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConfiguredObjects" /> class.
        /// </summary>
        private ConfiguredObjects(System.Windows.Threading.Dispatcher pDispatcher) {
            m_UiDispatcher      = pDispatcher;
            m_Thread            = new Thread(ThreadFunction) {Name = "ExecThreadFunction"};
            // The apartment state must be chosen before Start; TrySetApartmentState returns false
            // instead of throwing when it cannot be applied, and that result is ignored here.
            m_Thread.TrySetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive if Stop or Dispose is never
            // called.
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        #endregion Constructors

        /// <summary>
        /// Signals the thread to stop without waiting for it; the flag is cleared before the event
        /// is set so the woken thread sees it.
        /// </summary>
        public void Stop() {
            m_ConfiguredSensors = null;
            ThreadRunning       = false;
            manualResetEvent.Set();
        }

        #region Thread functions

        /// <summary>
        ///     Stops the sensor execution thread and waits for it to finish.
        /// </summary>
        public void JoinBackgroundWorker() {
            ThreadRunning = false;
            manualResetEvent.Set();
            // Blocks until ThreadFunction returns; the static instance is cleared only afterwards.
            m_Thread.Join();

            m_ConfiguredSensors = null;
        }

        #endregion

        /// <summary>
        ///     Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose() {
            Stop();
            // The handles are closed only after the thread has ended, so it is no longer waiting
            // on them.
            m_Thread.Join();
            manualResetEvent.Close();
            notificationEvent.Close();
        }

        /// <summary>
        ///     Remove all notification items in the database.
        /// </summary>
        /// <param name="pSession"></param>
        /// <returns>Returns a list of the notification items that where removed</returns>
        private static List<NotificationItem> CleanUpNotificationItems(ISession pSession) {
            // Loads every notification item, oldest first, and marks each for deletion in the
            // caller's session; the rows are removed when that session flushes or commits.
            var listOfNotifyItems = from notyItem in pSession.Query<NotificationItem>() orderby notyItem.Timestamp select notyItem;
            var notifyList        = listOfNotifyItems.ToList();

            foreach (var item in notifyList) pSession.Delete(item);
            return notifyList;
        }

        /// <summary>
        ///     Checks if there are pending items and clear the pending list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pPendingItems"></param>
        /// <returns></returns>
        public static List<T> CheckPending<T>(IList<T> pPendingItems) where T : class {
            var localList = new List<T>();

            // Copy and clear happen under one lock on the list, so items added by code locking the
            // same list land either in this batch or in the next; an empty list yields a new empty
            // list.
            lock (pPendingItems) {
                if (pPendingItems.Count > 0) {
                    localList.AddRange(pPendingItems);
                    pPendingItems.Clear();
                }
            }

            return localList;
        }

        /// <summary>
        ///     Rollbacks the specified p transaction.
        /// </summary>
        /// <param name="pTransaction">The p transaction.</param>
        internal static void Rollback(ITransaction pTransaction) {
            try {
                pTransaction.Rollback();
            } catch (TransactionException transactionException) {
                // Only a TransactionException whose message contains this text is swallowed; any
                // other is rethrown with its stack intact.
                if (transactionException.Message.Contains("was already begun")) return;
                throw;
            }
        }
    }
}
