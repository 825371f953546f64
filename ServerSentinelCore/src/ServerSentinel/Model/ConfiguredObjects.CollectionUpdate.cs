/*
 * Keeps in-memory collections of database objects in step with fresh query results and relays
 * filter and refresh notifications to the UI thread. A query result is compared with a dictionary
 * keyed by Id through DetermineSetDifference, which sorts entries into added, removed and, for
 * versioned or timestamped types, updated ones. QueryObjectAndUpdateCollection then edits the
 * dictionary under its monitor, moves PropertyChanged subscriptions and hands removals and
 * additions to the UI dispatcher, waiting up to two seconds for each. The two custom events store
 * their handlers in fields changed by compare-and-swap loops, so concurrent subscribers don't
 * overwrite each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using NHibernate;
using System.Windows.Threading;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Sensors;
using System.Globalization;

namespace Cysaren.ServerSentinel.Model
{
    public sealed partial class ConfiguredObjects : IDisposable, INotifyPropertyChanged
    {
        #region Private Methods

        /// <summary>
        /// Returns true when the exception message contains either of two text fragments, so
        /// callers can treat the failure as a locked database rather than a general error; the
        /// match is a case-sensitive Contains, and a null pArgs throws.
        /// </summary>
        public static bool CheckLockedDatabase(Exception pArgs)
        {
            if (pArgs.Message.Contains(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675996195, 11, 5)))
                return true;
            if (pArgs.Message.Contains(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(12, 0, 109658080, null)))
                return true;
            return false;
        }

        /// <summary>
        /// Detaches the sensor, each of its rule conditions and each condition's exclusion times
        /// from the session, so that session no longer tracks or flushes changes to them;
        /// pSensor.Rules must not be null.
        /// </summary>
        public static void EvictSensor(ISession pSession, Sensor pSensor)
        {
            pSession.Evict(pSensor);

            using (IEnumerator<Condition> localCondition = pSensor.Rules.GetEnumerator())
            {
                Condition condition;
                while (localCondition.MoveNext())
                {
                    condition = localCondition.Current;
                    pSession.Evict(condition);

                    // Exclusion times are optional on a condition, so they are evicted only when
                    // present.
                    if (condition.ExclusionTimes != null)
                        pSession.Evict(condition.ExclusionTimes);
                }
            }
        }

        /// <summary>
        /// Signals manualResetEvent, letting a thread that waits on it continue.
        /// </summary>
        public void WakeupThread()
        {
            manualResetEvent.Set();
        }

        /// <summary>
        /// Waits at most one second for notificationEvent and returns false on timeout, so the
        /// caller is never blocked longer than that.
        /// </summary>
        public bool WaitForDatabaseRefresh()
        {
            return notificationEvent.WaitOne(1000);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Updated pairs only go into pObjectsUpdated; the dictionary keeps the old instances for
        /// them, so the caller must handle those pairs itself.
        /// </summary>
        private void QueryObjectAndUpdateCollection<T>(IQueryable<T> pQuery, Dictionary<long, T> pObjectDictionary,
                                                       ICollection<KeyValuePair<T, T>> pObjectsUpdated, PropertyChangedEventHandler pPropertyChangedHandler,
                                                       UpdateUIDelegate<T> pRemovalDelegate, UpdateUIDelegate<T> pAdditionDelegate)
            where T : class, IIdentifiable, INotifyPropertyChanged
        {
            try
            {
                var localAddedElements = new List<T>();
                var localRemovedElements = new List<T>();

                // The query runs before the lock is taken, so the database round trip never holds
                // up other users of the dictionary.
                List<T> localCurrentObjects = pQuery.ToList();
                var lockTaken = false;

                try
                {
                    // The ref lockTaken form lets the finally block release the monitor only if it
                    // was actually acquired.
                    Monitor.Enter(pObjectDictionary, ref lockTaken);

                    // The result is true only for additions or removals, so a refresh with nothing
                    // but updates skips this block, though pObjectsUpdated has already been
                    // filled.
                    if (DetermineSetDifference(pObjectDictionary, localCurrentObjects,
                        localAddedElements, localRemovedElements, pObjectsUpdated))
                    {
                        foreach (T localObject in localRemovedElements)
                        {
                            pObjectDictionary.Remove(localObject.Id);

                            if (pPropertyChangedHandler != null)
                                localObject.PropertyChanged -= pPropertyChangedHandler;
                        }

                        foreach (T localObject in localAddedElements)
                        {
                            // If the query returns two objects with the same unseen Id, both are
                            // in the added list and the second Add throws ArgumentException, which
                            // the catch below does not handle.
                            pObjectDictionary.Add(localObject.Id, localObject);

                            if (pPropertyChangedHandler != null)
                                localObject.PropertyChanged += pPropertyChangedHandler;
                        }

                        // Each dispatcher wait is capped at two seconds; the calling thread still
                        // holds the dictionary lock during it.
                        TimeSpan localMaxWaitTime = new TimeSpan(0, 0, 2);

                        if (localRemovedElements.Count > 0)
                        {
                            // BeginInvoke queues pRemovalDelegate on the UI thread with the
                            // removed list as its argument. On timeout the error is logged but the
                            // operation stays queued and may still run later.
                            DispatcherOperation localOPeration =
                                UiDispatcher.BeginInvoke(DispatcherPriority.Normal,
                                    pRemovalDelegate, localRemovedElements);

                            if (localOPeration.Wait(localMaxWaitTime) !=
                                DispatcherOperationStatus.Completed)
                            {
                                logger.ErrorFormat(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(
                                        13, 181015612, 5, typeof(Cysaren.DataModel.ListView.UsedPercentageDefinition)),
                                    localMaxWaitTime);
                            }
                        }

                        if (localAddedElements.Count > 0)
                        {
                            // Unit tests have no running dispatcher, so the addition delegate is
                            // called directly on this thread there.
                            if (WatchConfig.Instance.IsUnitTest)
                            {
                                pAdditionDelegate(localAddedElements);
                            }
                            else
                            {
                                DispatcherOperation localOperation =
                                    UiDispatcher.BeginInvoke(DispatcherPriority.Normal,
                                        pAdditionDelegate, localAddedElements);

                                if (localOperation.Wait(localMaxWaitTime) !=
                                    DispatcherOperationStatus.Completed)
                                {
                                    logger.ErrorFormat(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
                                            typeof(Cysaren.DataModel.ListView.ListViewColumnData), 383479732, 3),
                                        localMaxWaitTime);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(pObjectDictionary);
                }
            }
            catch (StaleObjectStateException e)
            {
                // An NHibernate concurrency failure is logged with its message and not rethrown;
                // if it comes from the query, the dictionary is left unchanged.
                logger.ErrorFormat(CultureInfo.CurrentCulture,
                    Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('B', 1747553158, 1, null) + e.Message);
            }
        }

        /// <summary>
        /// Convenience overload that reports only additions and removals.
        /// </summary>
        public static bool DetermineSetDifference<T>(Dictionary<long, T> pOldElements, IEnumerable<T> pNewElements,
                                                     ICollection<T> pAddedElements, ICollection<T> pRemovedElements)
            where T : class, IIdentifiable
        {
            return DetermineSetDifference(pOldElements, pNewElements, pAddedElements, pRemovedElements, null);
        }

        /// <summary>
        /// Example: old Ids {1,2,3} and new {2,3,4} give added [4] and removed [1] and return true;
        /// if object 3 went from version 5 to 6, the pair (new 3, old 3) is also reported as
        /// updated. Identical Id sets return false even when updates are reported.
        /// </summary>
        public static bool DetermineSetDifference<T>(Dictionary<long, T> pOldElements, IEnumerable<T> pNewElements,
                                                     ICollection<T> pAddedElements, ICollection<T> pRemovedElements,
                                                     ICollection<KeyValuePair<T, T>> pUpdatedElements) where T : class, IIdentifiable
        {
            var localModified = false;

            // A copy is taken so pOldElements is not changed; whatever is left in the copy after
            // the loop is exactly the old entries the new set lacks.
            var localRemovedElements = new Dictionary<long, T>(pOldElements);

            using (IEnumerator<T> localEnumerator = pNewElements.GetEnumerator())
            {
                T localEntry;
                while (localEnumerator.MoveNext())
                {
                    localEntry = localEnumerator.Current;
                    T localValue = default(T);

                    if (localRemovedElements.TryGetValue(localEntry.Id, out localValue))
                    {
                        localRemovedElements.Remove(localEntry.Id);

                        // Only entries present in both sets are candidates for an update.
                        if (pUpdatedElements != null)
                        {
                            // Only report changed elements, which exist in both Dictionaries.

                            IVersioned localNewElement = localEntry as IVersioned;
                            IVersioned localOldElement = localValue as IVersioned;

                            // When both sides are IVersioned, only Version decides and the
                            // timestamp check is skipped: old 4 and new 5 is reported, while new 3
                            // after a reload is not.
                            if (localNewElement != null)
                            {
                                if (localOldElement != null)
                                {
                                    // When the new object has a lower versionnumber than the old one, chances
                                    // are that the old one had been reloaded from database which resetted
                                    // the version number in the process
                                    if (localNewElement.Version > localOldElement.Version)
                                    {
                                        pUpdatedElements.Add(new KeyValuePair<T, T>(localEntry, localValue));
                                    }

                                    continue;
                                }
                            }

                            // Reached only when either side is not IVersioned; a strictly newer
                            // Timestamp on both ITimestamped objects marks an update, equal or
                            // older ones do not.
                            var localNewTimestampElement = localEntry as ITimestamped;

                            if (localNewTimestampElement != null)
                            {
                                var localOldTimestampElement = localValue as ITimestamped;

                                if (localOldTimestampElement != null)
                                {
                                    if (localNewTimestampElement.Timestamp > localOldTimestampElement.Timestamp)
                                    {
                                        pUpdatedElements.Add(new KeyValuePair<T, T>(localEntry, localValue));
                                        continue;
                                    }
                                }
                            }
                        }

                        // Matched entries never count as additions and never set localModified.
                        continue;
                    }

                    pAddedElements.Add(localEntry);
                    localModified = true;
                }
            }

            // Any leftover old entry is a removal and marks the sets as different.
            localModified |= localRemovedElements.Count > 0;

            // Removed elements are added in the copy's enumeration order, not in any sorted order.
            using (IEnumerator<KeyValuePair<long, T>> localEnumerator =
                    localRemovedElements.GetEnumerator())
            {
                KeyValuePair<long, T> localEntry;
                while (localEnumerator.MoveNext())
                {
                    localEntry = localEnumerator.Current;
                    pRemovedElements.Add(localEntry.Value);
                }
            }

            return localModified;
        }

        /// <summary>
        /// Reads the handler field, builds the combined delegate, and CompareExchange stores it
        /// only if the field still holds the value read; otherwise the loop retries with the value
        /// another thread stored, so no concurrent subscription is lost.
        /// </summary>
        public event EventHandler<FilterObjectsChangedEventArgs> FilterObjectChanged
        {
            add
            {
                EventHandler<FilterObjectsChangedEventArgs> localCurrentHandler = m_FilterObjectChangedHandler;

                EventHandler<FilterObjectsChangedEventArgs> localPreviousHandler;

                do
                {
                    localPreviousHandler = localCurrentHandler;
                    var localEvent = (EventHandler<FilterObjectsChangedEventArgs>)Delegate.Combine(
                            localCurrentHandler, value);

                    localCurrentHandler = Interlocked.CompareExchange(
                            ref m_FilterObjectChangedHandler, localEvent,
                            localPreviousHandler);
                } while (localCurrentHandler != localPreviousHandler);
            }
            remove
            {
                EventHandler<FilterObjectsChangedEventArgs> localCurrentHandler = m_FilterObjectChangedHandler;

                EventHandler<FilterObjectsChangedEventArgs> localPreviousHandler;

                do
                {
                    localPreviousHandler = localCurrentHandler;
                    EventHandler<FilterObjectsChangedEventArgs> localEvent =
                            (EventHandler<FilterObjectsChangedEventArgs>)Delegate.Remove(
                                    localCurrentHandler, value);

                    localCurrentHandler = Interlocked.CompareExchange(ref m_FilterObjectChangedHandler, localEvent,
                                                                        localPreviousHandler);
                } while (localCurrentHandler != localPreviousHandler);
            }
        }

        /// <summary>
        /// Copies the filter settings onto Instance and raises FilterObjectChanged; with no
        /// subscriber, Instance keeps its old filter settings. The handler is read once into a
        /// local, so an unsubscribe after the null check can't cause a null call.
        /// </summary>
        public void ProcessFilterObjects(SensorDataFilterObject pFilterObject)
        {
            FilterObjectsChangedEventArgs localEvent = null;
            EventHandler<FilterObjectsChangedEventArgs> handler = m_FilterObjectChangedHandler;

            if (handler != null)
            {
                localEvent = new FilterObjectsChangedEventArgs(pFilterObject);

                Instance.IsFilterActive = pFilterObject.Active;
                Instance.FilterOperator = pFilterObject.Operator.ToString();
                Instance.FilterProperty = pFilterObject.Property;
                Instance.FilterValue = pFilterObject.Value;

                handler(this, localEvent);
            }
        }

        /// <summary>
        /// Same compare-and-swap subscription pattern as FilterObjectChanged, on
        /// m_SensorDataFilterProcessedHandler.
        /// </summary>
        public event EventHandler SensorDataFilterProcessed
        {
            add
            {
                EventHandler localCurrentHandler = m_SensorDataFilterProcessedHandler;
                EventHandler localPreviousHandler;

                do
                {
                    localPreviousHandler = localCurrentHandler;
                    var localEvent = (EventHandler)Delegate.Combine(localCurrentHandler, value);

                    localCurrentHandler = Interlocked.CompareExchange(
                            ref m_SensorDataFilterProcessedHandler, localEvent, localPreviousHandler);
                } while (localCurrentHandler != localPreviousHandler);
            }
            remove
            {
                EventHandler localCurrentHandler = m_SensorDataFilterProcessedHandler;
                EventHandler localPreviousHandler;

                do
                {
                    localPreviousHandler = localCurrentHandler;
                    var localEvent = (EventHandler)Delegate.Remove(localCurrentHandler, value);

                    localCurrentHandler = Interlocked.CompareExchange(ref m_SensorDataFilterProcessedHandler, localEvent,
                                                                        localPreviousHandler);
                } while (localCurrentHandler != localPreviousHandler);
            }
        }

        /// <summary>
        /// Raises SensorDataFilterProcessed on the UI thread without waiting; with no subscriber
        /// nothing is queued.
        /// </summary>
        private void OnSensorDataFilterProcessed()
        {
            if (m_SensorDataFilterProcessedHandler != null)
            {
                var localEvent = new MethodCall(OnInternalSensorDataFilterProcessed);
                UiDispatcher.BeginInvoke(DispatcherPriority.Normal, localEvent);
            }
        }

        /// <summary>
        /// The handler is checked again because subscribers may leave between queuing and running
        /// this call.
        /// </summary>
        private void OnInternalSensorDataFilterProcessed()
        {
            EventHandler handler = m_SensorDataFilterProcessedHandler;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// Returns m_QueryFilteredSensorData as it is, with no lazy creation here.
        /// </summary>
        public IQuerySensorData QueryFilteredSensorData
        {
            get
            {
                return m_QueryFilteredSensorData;
            }
        }

        #endregion
    }
}
