/*
 * Holds the sensor data filter settings and exclusion sets, creates the shared instance, and
 * counts how long a sensor has kept its current status. Setting the filter value or operator, or
 * forcing refiltering, raises a modified flag and wakes the background thread; the two paths
 * differ in when the flag is set. GetCurrentStatusCount reads the sensor data history through
 * fresh sessions while holding the shared session lock.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Threading;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using NHibernate.Linq;

namespace Cysaren.ServerSentinel.Model
{
    /// <summary>
    /// Provides the application's in-memory sensor and condition representation.
    /// </summary>
    public sealed partial class ConfiguredObjects : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// The setter stores the value, marks the filter modified only while a filter is active,
        /// always wakes the background thread, then raises a property change notification.
        /// </summary>
        [DefaultValue("")]
        public string FilterValue
        {
            get
            {
                return m_FilterValue;
            }
            set
            {
                m_FilterValue = value;
                SetSensorDataFilterObjectModified();
                OnPropertyChanged("<unreadable>");
            }
        }

        /// <summary>
        /// Same sequence as FilterValue: store, mark modified if a filter is active, wake the
        /// thread, notify.
        /// </summary>
        [DefaultValue("")]
        public string FilterOperator
        {
            get
            {
                return m_FilterOperator;
            }
            set
            {
                m_FilterOperator = value;
                SetSensorDataFilterObjectModified();
                OnPropertyChanged("<unreadable>");
            }
        }

        /// <summary>
        /// There is no setter and the field is readonly, so the same Exclusion instance is returned
        /// for the life of this object.
        /// </summary>
        public Exclusion<Condition> ConditionExclusion
        {
            get
            {
                return m_ConditionExclusion;
            }
        }

        public Exclusion<Sensor> SensorsExclusion
        {
            get
            {
                return m_SensorExclusion;
            }
        }

        /// <summary>
        /// Each call constructs a new instance, whose constructor starts its own background thread,
        /// and replaces the static reference; the previous instance is not stopped here.
        /// </summary>
        public static void InstanceSetup(Dispatcher pDispatcher)
        {
            m_ConfiguredSensors = new ConfiguredObjects(pDispatcher);
        }

        /// <summary>
        /// Retrieves the count of status occurences since the last status mismatch compared to the
        /// sensor's current status.
        /// </summary>
        /// <param name="pSensor">the sensor, whose history we want to investigate</param>
        /// <returns></returns>
        public static int GetCurrentStatusCount(Sensor pSensor)
        {
            // Latest record whose status differs from the current one; stays null if there is none
            // or the current status is unknown.
            SensorData lastMismatchStatus = null;

            // The lock is held for the whole method, across every session opened below.
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                // Prefer the status of the attached sensor data and fall back to LastStatus; a
                // null result skips every query and the method returns 1.
                var currentStatus = pSensor.SensorData != null ? pSensor.SensorData.StatusFlag : pSensor.LastStatus;

                //retrieve information on last status mismatch
                using (var localSession = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    using (var mismatchTransaction = localSession.BeginTransaction(IsolationLevel.ReadCommitted))
                    {
                        if (currentStatus != null)
                        {
                            // Records of this sensor with a different status, sorted oldest first,
                            // so the last element is the most recent mismatch.
                            var query = (from data in localSession.Query<SensorData>()
                                         where (data.DataOrigin.Id == pSensor.Id)
                                             && (int)data.StatusFlag != (int) currentStatus.Value 
                                        orderby data.CheckTime
                                        select data).ToList();
                            //the last state that was an alien to the current is kept in this object
                            if (query != null)
                            {
                                if (query.Count > 0)
                                {
                                    lastMismatchStatus = query[query.Count - 1];
                                }
                            }
                        }
                    }
                }

                //seek all datasets to count, which have the same status
                if (lastMismatchStatus == null)
                {
                    using (var localSession = WatchConfig.Instance.SessionFactory.OpenSession())
                    {
                        using (var resultTransaction = localSession.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            if (currentStatus != null)
                            {
                                var query = (from data in localSession.Query<SensorData>()
                                             where (data.DataOrigin.Id == pSensor.Id)
                                                && ((int)data.StatusFlag == (int)currentStatus.Value)
                                             select data).ToList();
                                if (query != null)
                                {
                                    // No mismatch exists, so every record of this sensor with the
                                    // current status counts; three matching records give 4.
                                    return query.Count + 1;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Only records newer than the last mismatch count. Example: statuses OK, Fail,
                    // OK, OK in time order with current OK; the mismatch is the Fail record, two
                    // records follow it, and the method returns 3.
                    var maxCheckTime = lastMismatchStatus.CheckTime;
                    var lastMismatchingId = lastMismatchStatus.DataOrigin.Id;

                    using (var localSession = WatchConfig.Instance.SessionFactory.OpenSession())
                    {
                        using (var resultTransaction = localSession.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            var query2 = (from data in localSession.Query<SensorData>()
                                          where data.DataOrigin.Id == lastMismatchingId
                                              && data.CheckTime > maxCheckTime
                                          select data).ToList();
                            if (query2 != null)
                            {
                                return query2.Count + 1;
                            }
                        }
                    }
                }

                // Reached only when the current status is null, since ToList never returns null.
                return 1;
            }
        }

        public void SensorDataForceRefiltering()
        {
            SetSensorDataFilterModified();
        }

        /// <summary>
        /// Used by the filter setters: the flag and pending message depend on IsFilterActive, while
        /// the wakeup is unconditional.
        /// </summary>
        private void SetSensorDataFilterObjectModified()
        {
            if (IsFilterActive)
            {
                ApplicationStatus.Instance.SetMessage(true, Resources.ConfiguredObjectsSensorDataFilterUpdatePending);
                m_SensorDataFilterWasModified = true;
            }

            WakeupThread();
        }

        /// <summary>
        /// Used by SensorDataForceRefiltering: does nothing when no sensors are configured,
        /// otherwise sets the pending message and flag whether or not a filter is active, then
        /// wakes the thread.
        /// </summary>
        private void SetSensorDataFilterModified()
        {
            if (Sensors.Count == 0)
            {
                return;
            }
            ApplicationStatus.Instance.SetMessage(true, Resources.ConfiguredObjectsSensorDataFilterUpdatePending);
            m_SensorDataFilterWasModified = true;

            WakeupThread();
        }
    }



}
