/*
 * Persists property changes of sensors and conditions and provides a lock-free PropertyChanged
 * event for the ConfiguredObjects model. A sensor change that passes the filters is stamped with
 * the current time and queued as an update for the worker thread. A condition change is saved
 * directly. Both handlers return early for senders of the wrong type or for excluded items. The
 * event accessors and OnPropertyChanged share m_PropertyChangedHandler, which is updated by
 * compare-and-swap so that subscriptions from several threads do not lose each other.
 */
using Cysaren.DataModel;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.GUI.HelperForms;
using log4net;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using System.ComponentModel;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Resources;
using Cysaren.ServerSentinel.Core.Logging;
using System.Threading;
using Cysaren.ServerSentinel.Core;
using System.Collections.Concurrent;

namespace Cysaren.ServerSentinel.Model
{
    public sealed partial class ConfiguredObjects : IDisposable, INotifyPropertyChanged
    {
        #region Private Member
        /// <summary>
        /// Shared by all parts of this partial class; the worker-thread and UI-collection code log
        /// through it too.
        /// </summary>
        internal static readonly ILog logger = LogManager.GetLogger(typeof(ConfiguredObjects));
        private static bool m_ApplicationRestarted = false;

        #endregion //Private Member

        #region Delegates

        /// <summary>
        /// Replacement delegat for replacing items that are closed out with the replacement item
        /// </summary>
        internal delegate void ReplacementUIDelegate<T>(T oldItem, T replacementItem);


        /// <summary>
        /// Delegate for updating the UI from a worker thread with the newly loaded items
        /// </summary>
        private delegate void UpdateUIDelegate<T>(List<T> items);

        /// <summary>
        /// Used by the worker loop to pass the list of notification items to
        /// ProcessNotificationItems on the UI dispatcher.
        /// </summary>
        private delegate void UpdateListDelegate<T>(List<T> data);


        /// <summary>
        /// Matches ChangeSensorDataCollection, so the worker loop can send a loaded sensor-data
        /// list to the UI dispatcher.
        /// </summary>
        private delegate void UpdateSensorDataCollection(List<SensorData> sensorDatas);
        #endregion

        #region Methods 

        #region Configuration 

        /// <summary>
        /// Protyection method that handles the scenario when the event does not fire in the original thread
        /// </summary>
        private delegate void MethodCall();

        #endregion //Configuration

        /// <summary>
        /// Attached to each loaded sensor; saving the change is left to the worker thread's
        /// database-operation queue rather than done on the calling thread.
        /// </summary>
        internal void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            // Re-entry guard: setting Timestamp below raises this handler again, and the flag
            // makes that nested call return at once.
            if (m_InOnSensorPropertyChanged)
                return;
            if (pSender == null)
                return;

            Sensor sensor = pSender as Sensor;
            if (sensor == null)
            {
                logger.Info(VariableProvider.widgetid);
                return;
            }

            // Timestamp changes come from this handler itself; ignoring them avoids a second
            // queued update for each edit.
            if ("Timestamp".Equals(pArgs.PropertyName))
                return;

            if ("UNREADABLE_PROPERTY_NAME".Equals(pArgs.PropertyName))
                return;

            // Excluded sensors are neither time-stamped nor saved.
            if (m_SensorExclusion.IsInExclusionList(sensor))
                return;

            m_InOnSensorPropertyChanged = true;

            // The guard covers only this assignment, so later changes to other properties still
            // reach the queue.
            sensor.Timestamp = DateTime.Now;

            m_InOnSensorPropertyChanged = false;

            // Queued instead of saved here; the worker loop runs pending operations on its next
            // pass, before any reload.
            QueueDatabaseOperation(new DatabaseOperationUpdateItem<Sensor>(sensor));
        }

        /// <summary>
        /// Unlike sensors, conditions are saved at once on the calling thread and get no timestamp.
        /// </summary>
        private void OnConditionPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            Condition condition = pSender as Condition;
            if (condition == null)
            {
                logger.Info(VariableProvider.widgetid);
                return;
            }

            if (ConditionExclusion.IsInExclusionList(condition))
                return;

            DatasbaseUtilsHelper.SaveItem(condition);
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free add: combine with the current list and publish it only if no other thread
            // replaced the field in between; otherwise retry with the value CompareExchange
            // returned.
            add
            {
                PropertyChangedEventHandler current = m_PropertyChangedHandler;
                PropertyChangedEventHandler previous;
                do
                {
                    previous = current;
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref m_PropertyChangedHandler, combined, previous);
                }
                while (current != previous);
            }
            // Same retry loop as add; Delegate.Remove yields null once the last handler is gone.
            remove
            {
                PropertyChangedEventHandler current = m_PropertyChangedHandler;
                PropertyChangedEventHandler previous;
                do
                {
                    previous = current;
                    PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref m_PropertyChangedHandler, reduced, previous);
                }
                while (current != previous);
            }
        }

        private void OnPropertyChanged(string pPropertyName)
        {
            // Read once into a local so that a concurrent remove cannot make the field null
            // between the check and the call.
            PropertyChangedEventHandler handler = m_PropertyChangedHandler;
            if (handler == null)
                return;
            handler(this, new PropertyChangedEventArgs(pPropertyName));
        }
        #endregion //Methods 
    }
}
