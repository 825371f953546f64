/*
 * Loads filtered sensor data through NHibernate and applies the results to the model's
 * collections, along with added, removed or replaced sensors, conditions and actions. The worker
 * loop in ThreadFunction builds the lists. ChangeSensorDataCollection and ProcessNotificationItems
 * run on the UI dispatcher, and the add and remove methods are passed as callbacks to
 * QueryObjectAndUpdateCollection. Each collection has its own lock object, and sensor and action
 * edits set an ignore flag while they run. Notification items go through the
 * NotificationItemProcessed event, whose handlers may cancel each one, before being shown from a
 * pool thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using log4net;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Actions;
using System.Threading;
using Cysaren.ServerSentinel.Core.Logging;
using NHibernate;
using Cysaren.DataModel.CodeGeneration;
using NHibernate.Linq;
using Cysaren.ServerSentinel.Core;
using System.Windows.Forms;
using Cysaren.DataModel.Management;
using System.Reflection;
using System.Windows.Threading;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.DataModel.Utils;
using System.Diagnostics;
using Cysaren.ComponentModel;
using Cysaren.Shell;
using System.Globalization;
using Cysaren.ServerSentinel.Core.Properties;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.ServerSentinel.Model
{
    /// <summary>
    /// Class presenting the different <see cref="Condition"/> ,
    /// </summary>
    public sealed partial class ConfiguredObjects : IDisposable, INotifyPropertyChanged
    {
        #region Helper-Methods

        /// <summary>
        /// Appends to pSensorDataList the sensor data that matches SensorDataFilter, the date range
        /// and the limit, read through pSession; the ref list is only added to and never replaced.
        /// </summary>
        private void ProcessSensorDataFilter(ISession pSession, ref List<SensorData> pSensorDataList)
        {
            IOrderedQueryable lQuerySensorData = null;

            try
            {
                // The query implementation is chosen by the runtime type of a sample object that
                // the filter creates, so each sensor data type can have its own query.
                var lQuerySensorDataImpl = QuerySensorData.CachedFactory( SensorDataFilter.CreateSensorData().GetType());

                lQuerySensorData = lQuerySensorDataImpl.QuerySensorData(pSession, SensorDataFilter, SensorDataDateFrom, SensorDataDateTo, SensorDataLimit);

                // A null query means no specific implementation handled this type, so the default
                // one runs with the same arguments.
                if (lQuerySensorData == null)
                {
                    logger.Info("Unable to determine extended implementation of IQuerySensorData, using default implementation");

                    lQuerySensorData = QuerySensorData.DefaultQuerySensorData.QuerySensorData(pSession, SensorDataFilter, SensorDataDateFrom, SensorDataDateTo, SensorDataLimit);
                }

                // The query is non-generic, so each row is type-tested, and rows that are not
                // SensorData are skipped.
                foreach (object lItem in lQuerySensorData)
                {
                    var lSensorData = lItem as SensorData;

                    if (lSensorData != null)
                    {
                        // A code-generated entity is replaced in the list by the object that
                        // GenerateInterface returns.
                        var lCodeGenerationItem = lSensorData as IGenerateSubClassInterface;

                        if (lCodeGenerationItem != null)
                        {
                            pSensorDataList.Add(lCodeGenerationItem.GenerateInterface());
                        }
                        else
                        {
                            pSensorDataList.Add(lSensorData);
                        }

                        // The lists show the check's exception message after the session is closed.
                        NHibernateUtil.Initialize(lSensorData.CheckExceptionMessage);
                        // Eviction detaches the row so the worker's session does not keep every
                        // loaded entity; it comes after Initialize because a detached entity can
                        // no longer load the message lazily.
                        pSession.Evict(lSensorData);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and passed on to ThreadFunction, unless a code generation
                // failure has been flagged; then the list keeps whatever was added before the
                // error.
                logger.ErrorFormat(CultureInfo.CurrentCulture, ex.Message);

                if (!CodeGenerator.CodeGenerationExceptionOccured)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// True when the entry assembly's name contains WatchKernelServiceName, compared
        /// case-insensitively and as a substring rather than an exact match.
        /// </summary>
        public static bool IsService
        {
            get
            {
                var lEntryAssemblyName = string.Empty;

                try
                {
                    // GetEntryAssembly returns null when there is no managed entry point; the
                    // resulting exception is caught and reported as not being a service.
                    lEntryAssemblyName = Assembly.GetEntryAssembly().GetName().Name;
                }
                catch (Exception)
                {
                    return false;
                }

                return lEntryAssemblyName.ToUpperInvariant().Contains(WatchKernelServiceName.ToUpperInvariant());
            }
        }

        #endregion

        #region Change-Sensor Data

        /// <summary>
        /// Runs on the UI dispatcher through the worker loop's BeginInvoke and replaces the whole
        /// content of SensorDataCollection with the new list.
        /// </summary>
        private void ChangeSensorDataCollection(List<SensorData> pNewSensorDataList)
        {
            try
            {
                // A null list leaves the current collection untouched, whereas an empty list
                // clears it.
                if (pNewSensorDataList == null)
                {
                    return;
                }

                SensorDataCollection.Clear();

                foreach (var lSensorData in pNewSensorDataList)
                {
                    SensorDataCollection.Add(lSensorData);
                }

                // The list passed in is emptied after copying; the worker has already moved on to
                // a fresh list, so this does not touch data it is still filling.
                pNewSensorDataList.Clear();

                OnInternalSensorDataFilterProcessed();
            }
            catch (ObjectDisposedException)
            {
                // Disposal after shutdown is expected and passes silently; only while the
                // application still runs is it logged as fatal.
                if (!ApplicationStatus.Instance.Exited)
                {
                    logger.FatalFormat(CultureInfo.CurrentCulture, "Unbehandelte ObjectDisposedException - Exit: {0}", ApplicationStatus.Instance.Exited);
                }
            }
            catch (Exception ex)
            {
                // Any other failure is shown to the user in a message box, and the collection may
                // be left partly filled.
                MessageBox.Show(ex.Message, Resources.UnableToLoadSensorData, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region NotificationItems

        /// <summary>
        /// Same compare-and-swap retry as PropertyChanged: the combined list is published only if
        /// the field still holds the value it was built from.
        /// </summary>
        public event EventHandler<NotificationItemEventArgs> NotificationItemProcessed
        {
            add
            {
                EventHandler<NotificationItemEventArgs> lOldHandler;
                EventHandler<NotificationItemEventArgs> lDesiredHandler;

                do
                {
                    lOldHandler = m_NotificationItemProcessedHandler;

                    lDesiredHandler = (EventHandler<NotificationItemEventArgs>)Delegate.Combine(lOldHandler, value);
                }
                while (Interlocked.CompareExchange(ref this.m_NotificationItemProcessedHandler, lDesiredHandler, lOldHandler) != lOldHandler);
            }
            remove
            {
                EventHandler<NotificationItemEventArgs> lOldHandler;
                EventHandler<NotificationItemEventArgs> lDesiredHandler;

                do
                {
                    lOldHandler = m_NotificationItemProcessedHandler;

                    lDesiredHandler = (EventHandler<NotificationItemEventArgs>)Delegate.Remove(lOldHandler, value);
                }
                while (Interlocked.CompareExchange(ref this.m_NotificationItemProcessedHandler, lDesiredHandler, lOldHandler) != lOldHandler);
            }
        }

        /// <summary>
        /// Runs on the UI dispatcher. Subscribers see each item first and can set CancelNotify to
        /// suppress it; with no subscribers every item is shown.
        /// </summary>
        private void ProcessNotificationItems(List<NotificationItem> pNotificationItems)
        {
            foreach (NotificationItem lNotificationItem in pNotificationItems)
            {
                NotificationItemEventArgs args = null;
                // Read for each item, so a handler attached during the loop applies to the items
                // after it.
                EventHandler<NotificationItemEventArgs> handler = m_NotificationItemProcessedHandler;

                if (handler != null)
                {
                    args = new NotificationItemEventArgs(lNotificationItem);

                    handler(this, args);

                    if (args.CancelNotify)
                    {
                        continue;
                    }
                }

                // Creating, positioning and loading the notification happen on a WorkerThreadPool
                // thread, not on the dispatcher thread.
                WaitCallback notificationDelegate = delegate(object state)
                {
                    var notification = lNotificationItem.CreateNotification();

                    notification.Rectangle = NotificationTopLeft.Instance.GetNextNotificationRectangle(notification.Height);

                    notification.ChangeState(DataModel.Database.State.Loaded);
                };

                WorkerThreadPool.Instance.QueueUserWorkItem(notificationDelegate);
            }
        }

        #endregion

        #region Sensors

        /// <summary>
        /// Removes sensors under m_LockSensorCollectionChange; the worker loop passes it as a
        /// callback to QueryObjectAndUpdateCollection.
        /// </summary>
        private void RemoveSensorItems(List<Sensor> pItems)
        {
            var lSyncRoot = m_LockSensorCollectionChange;

            var nLockTaken = false;

            try
            {
                // This Enter overload reports through the flag whether the lock was taken, so the
                // finally block releases the monitor only when it was acquired.
                Monitor.Enter(lSyncRoot, ref nLockTaken);

                // The ignore flag stays set for the whole bulk edit so that collection-change
                // events caused by it can be told apart from other edits.
                m_IgnoreCollectionChangeEvents = true;

                foreach (Sensor lSensor in pItems)
                {
                    Sensors.Remove(lSensor);
                }

                m_IgnoreCollectionChangeEvents = false;
            }
            finally
            {
                if (nLockTaken)
                {
                    Monitor.Exit(lSyncRoot);
                }
            }
        }

        /// <summary>
        /// Adds sensors in list order under the same lock and ignore flag as RemoveSensorItems.
        /// </summary>
        private void AddSensorItems(List<Sensor> pItems)
        {
            var lSyncRoot = m_LockSensorCollectionChange;

            var nLockTaken = false;

            try
            {
                Monitor.Enter(lSyncRoot, ref nLockTaken);

                m_IgnoreCollectionChangeEvents = true;

                foreach (Sensor lSensor in pItems)
                {
                    Sensors.Add(lSensor);
                }

                m_IgnoreCollectionChangeEvents = false;
            }
            finally
            {
                if (nLockTaken)
                {
                    Monitor.Exit(lSyncRoot);
                }
            }
        }

        /// <summary>
        /// Swaps a sensor for its replacement at the same position. For example, with [a, b, old,
        /// c], IndexOf gives 2, Remove leaves [a, b, c], and Insert at 2 gives [a, b, new, c].
        /// </summary>
        private void ReplaceSensorItem(Sensor pOldSensor, Sensor pReplacementSensor)
        {
            var nLockTaken = false;

            var lSyncRoot = m_LockSensorCollectionChange;

            try
            {
                Monitor.Enter(lSyncRoot, ref nLockTaken);

                m_IgnoreCollectionChangeEvents = true;

                int lIndex = Sensors.IndexOf(pOldSensor);

                // An unknown old sensor is a no-op in release builds; the flag is cleared before
                // the early return because the reset below is skipped.
                if (lIndex < 0)
                {
                    Debug.Assert(lIndex > -1);

                    m_IgnoreCollectionChangeEvents = false;

                    return;
                }

                Sensors.Remove(pOldSensor);
                Sensors.Insert(lIndex, pReplacementSensor);

                m_IgnoreCollectionChangeEvents = false;
            }
            finally
            {
                if (nLockTaken)
                {
                    Monitor.Exit(lSyncRoot);
                }
            }
        }

        #endregion

        #region Conditions

        /// <summary>
        /// Conditions have their own lock but, unlike sensors and actions, no ignore flag while
        /// they are edited.
        /// </summary>
        private void RemoveConditionItems(List<DataModel.Conditions.Condition> pItems)
        {
            var lSyncRoot = m_LockConditionCollectionChange;

            var lLockTaken = false;

            try
            {
                Monitor.Enter(lSyncRoot, ref lLockTaken);

                foreach (DataModel.Conditions.Condition lCondition in pItems)
                {
                    Conditions.Remove(lCondition);
                }
            }
            finally
            {
                if (lLockTaken)
                {
                    Monitor.Exit(lSyncRoot);
                }
            }
        }

        private void AddConditionItems(List<DataModel.Conditions.Condition> pItems)
        {
            var lSyncRoot = m_LockConditionCollectionChange;

            var lLockTaken = false;

            try
            {
                Monitor.Enter(lSyncRoot, ref lLockTaken);

                foreach (DataModel.Conditions.Condition lCondition in pItems)
                {
                    Conditions.Add(lCondition);
                }
            }
            finally
            {
                if (lLockTaken)
                {
                    Monitor.Exit(lSyncRoot);
                }
            }
        }
        #endregion

        #region Actions
        /// <summary>
        /// Actions use a lock and ignore flag separate from those for sensors, so action edits and
        /// sensor edits do not block each other.
        /// </summary>
        private void RemoveActionItems(List<Action> pItems)
        {
            var lSyncRoot = m_LockActionCollectionChange;

            var nLockTaken = false;

            try
            {
                Monitor.Enter(lSyncRoot, ref nLockTaken);

                m_IgnoreActionCollectionChangeEvents = true;

                foreach (Action lAction in pItems)
                {
                    Actions.Remove(lAction);
                }

                m_IgnoreActionCollectionChangeEvents = false;
            }
            finally
            {
                if (nLockTaken)
                {
                    Monitor.Exit(lSyncRoot);
                }
            }
        }

        private void AddActionItems(List<Action> pItems)
        {
            var lSyncRoot = m_LockActionCollectionChange;

            var nLockTaken = false;

            try
            {
                Monitor.Enter(lSyncRoot, ref nLockTaken);

                m_IgnoreActionCollectionChangeEvents = true;

                foreach (Action lAction in pItems)
                {
                    Actions.Add(lAction);
                }

                m_IgnoreActionCollectionChangeEvents = false;
            }
            finally
            {
                if (nLockTaken)
                {
                    Monitor.Exit(lSyncRoot);
                }
            }
        }
        #endregion

        /// <summary>
        /// Created on first use and then reused, so every sensor is subscribed with the same
        /// delegate instance bound to OnSensorPropertyChanged.
        /// </summary>
        private PropertyChangedEventHandler SensorPropertyChangedHandler
        {
            get
            {
                if (m_SensorPropertyChangedHandler == null)
                {
                    m_SensorPropertyChangedHandler = new PropertyChangedEventHandler(this.OnSensorPropertyChanged);
                }

                return m_SensorPropertyChangedHandler;
            }
        }

        /// <summary>
        /// The same lazily created, reused delegate for conditions, bound to
        /// OnConditionPropertyChanged.
        /// </summary>
        private PropertyChangedEventHandler ConditionPropertyChangedHandler
        {
            get
            {
                if (m_ConditionPropertyChangedHandler == null)
                {
                    m_ConditionPropertyChangedHandler = new PropertyChangedEventHandler(this.OnConditionPropertyChanged);
                }

                return m_ConditionPropertyChangedHandler;
            }
        }

    }
}
