/*
 * Drives a sensor's check lifecycle and its availability bookkeeping. The constructor hooks the
 * before- and after-check handlers, which time each check with a stopwatch and copy the check time
 * from SensorData. Availability and last status are refreshed in one of two ways: queued
 * asynchronously through ConfiguredObjects, or computed directly through an NHibernate session and
 * SensorHelper. Two flags, m_AvailabilityTaskInProgress and m_AvailabilityValid, stop duplicate
 * requests. The LastStatus and SetAvailability setters update them and raise
 * PropertyAvailabilityChanged. LifetimeInitialize and LifetimeDestruct must alternate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Specialized;

using NHibernate;
using NHibernate.Mapping.Attributes;


using log4net;

using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions; using Cysaren.DataModel.Editors; using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Settings;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Model;
using Action=Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    public partial class Sensor : ExecutionTask, IActivatable, ITimestamped, IDescriptive, IValidateSettings, IGroupSensor, INotifyPropertyChanged
    {
        #region Constructors

        public Sensor()
        {
            // Hooking these handlers here means every check is timed and stamped without each
            // subclass doing it.
            this.BeforeCheck += new EventHandler(this.OnSensorBeforeCheck);
            this.AfterCheck  += new EventHandler<CheckEventArgs>(this.OnSensorAfterCheck);
            // The handler is created once and kept, so the Rules setter can detach exactly the
            // same delegate instance it attached.
            this.RulesCollectionChangedEventHandler = new NotifyCollectionChangedEventHandler(this.OnRulesCollectionChanged);
        }

        #endregion



        #region ISensor

		public virtual void ResetSensorData()
		{
			this.SensorData = null;
		}

        public virtual event EventHandler<ConditionEventArgs> AfterCondition
        {
            add { this.m_AfterCondition += value; }
            remove { this.m_AfterCondition -= value; }
        }
		/// <summary>
		/// Raises AfterCondition with this sensor as sender; it does nothing when there are no
		/// subscribers.
		/// </summary>
		protected virtual void OnAfterCondition(ConditionEventArgs pConditionEventArgs)
        {
            if (this.m_AfterCondition != null)
            {
                this.m_AfterCondition(this, pConditionEventArgs);
            }
        }

		public virtual event EventHandler CreatedNewSensorData
        {
            add { this.m_CreatedNewSensorData += value; }
            remove { this.m_CreatedNewSensorData -= value; }
        }
		private void OnCreatedNewSensorData()
        {
			if (this.m_CreatedNewSensorData != null)
            {
				this.m_CreatedNewSensorData(this, new EventArgs());
            }
        }

        public virtual event EventHandler PropertyAvailabilityChanged
        {
            add { this.m_PropertyAvailabilityChanged += value; }
            remove { this.m_PropertyAvailabilityChanged -= value; }
        }
        private void OnPropertyAvailabilityChanged()
        {
            if (this.m_PropertyAvailabilityChanged != null)
            {
                this.m_PropertyAvailabilityChanged(this, new EventArgs());
            }
        }

        public virtual event EventHandler PropertySensorDataChanged
        {
            add { this.m_PropertySensorDataChanged += value; }
            remove { this.m_PropertySensorDataChanged -= value; }
        }
        private void OnPropertySensorDataChanged()
        {
            if (this.m_PropertySensorDataChanged != null)
            {
                this.m_PropertySensorDataChanged(this, new EventArgs());
            }
        }

        #endregion ISensor

        #region ISensor Settings

        /// <summary>
        /// Starts as an observable list, so the Rules setter and the persistence mapping can work
        /// with collection-change notifications.
        /// </summary>
        private IList<Condition> m_Rules    = new ObservableCollection<Condition>();



        public virtual event SettingsChangedEventHandler SettingsChanged
        {
            add { this.m_SettingsChanged += value; }
            remove { this.m_SettingsChanged -= value; }
        }
        protected virtual void OnSettingsChanged()
        {
            // fire event
            if (this.m_SettingsChanged != null)
            {
                this.m_SettingsChanged(this, new SettingsChangedEventArgs());
            }
        }

        /// <summary>
        /// Any add, remove or move in the rules collection is reported as a property change under
        /// ActionConstants.INTERNAL_NAME_RULES.
        /// </summary>
        protected virtual void OnRulesCollectionChanged(Object pSender, NotifyCollectionChangedEventArgs pArgs)
        {
            this.OnPropertyChanged(ActionConstants.INTERNAL_NAME_RULES);
        }

        public virtual SensorData CreateSensorData()
        {
            return new SensorData();
        }

        /// <summary>
        /// Returns null, meaning the base sensor offers no default condition; subclasses may
        /// override it.
        /// </summary>
        public virtual Condition CreateDefaultCondition()
        {
            return null;
        }

        /// <summary>
        /// Fails with InvalidOperationException when called a second time before LifetimeDestruct.
        /// Otherwise it marks the sensor initialized, restarts LifetimeCheckCount at 0 and always
        /// returns true.
        /// </summary>
        public virtual bool LifetimeInitialize()
        {
            if (this.LifetimeInitialized)
            {
                throw new InvalidOperationException("MSGE042");
            }

            this.LifetimeInitialized = true;
            this.LifetimeCheckCount = 0;
            return (true);
        }

        /// <summary>
        /// Clearing the flag is what lets LifetimeInitialize succeed again.
        /// </summary>
        public virtual void LifetimeDestruct()
        {
            this.LifetimeInitialized = false;
        }

        public virtual void EditorInitialize()
        {
        }

        #endregion ISensor Settings

        #region ISensor Editor


        public virtual void EditorDestruct()
        {
        }

        #endregion ISensor Editor


        private DateTime m_LastCheckTimeObsolete = new DateTime(1970, 1, 1);
        private DateTime m_Timestamp = DateTime.Now;
        /// <summary>
        /// -1 means no dependency; the DependsOnSensor setter writes the sensor's Id, or -1 when it
        /// is set to null.
        /// </summary>
        private long m_SerializableDependsOnSensor = -1L;
        /// <summary>
        /// -1 means not yet resolved; the SerializableGroup getter fills it from ParentGroup on
        /// first read.
        /// </summary>
        private long m_SerializableGroup = -1L;


        private SensorStatus? m_LastStatus = null;
        private readonly Stopwatch m_LatencyTimer = new Stopwatch();


        private object m_SensorDataLock = new object();

        #region ISensor Methods

        /// <summary>
        /// When the sensor measures its own response time, this leaves the stopwatch alone.
        /// Otherwise it restarts it from zero for this check.
        /// </summary>
        void OnSensorBeforeCheck(object pSender, EventArgs pArgs)
		{
            if (this.UseDefaultResponseTimeMechanism == false)
            {
                return;
            }

            this.LatencyTimer.Reset();
            this.LatencyTimer.Start();
        }

        /// <summary>
        /// Copies SensorData.CheckTime into LastCheckTime in both modes. In default mode it first
        /// stops the stopwatch and stores the elapsed time: a check lasting 1.5 s gives a
        /// ResponseTime of 1500. It assumes SensorData is non-null after a check.
        /// </summary>
        void OnSensorAfterCheck(object pSender, CheckEventArgs pArgs)
        {
            if (this.UseDefaultResponseTimeMechanism == false)
            {
                this.LastCheckTime = this.SensorData.CheckTime;
                return;
            }

            this.LatencyTimer.Stop();
            this.SensorData.ResponseTime = this.LatencyTimer.ElapsedMilliseconds;
            this.LastCheckTime    = this.SensorData.CheckTime;
        }

        private DateTime m_LastRefresh = DateTime.MinValue;
        private TimeSpan m_Delay = TimeSpan.FromSeconds(2);

        #endregion ISensor Methods

        #region ITask

        /// <summary>
        /// Tells every IStatusAction on every rule, active or not, that this sensor is going away,
        /// before it is removed.
        /// </summary>
        public override void BeforeRemoved()
        {
            foreach (Condition condition in this.Rules)
            {
                foreach (Action action in condition.AssociatedActions)
                {
                    IStatusAction statusAction = action as IStatusAction;
                    if (statusAction != null)
                    {
                        statusAction.SensorRemoved(this);
                    }
                }
            }
        }

        #endregion ITask


        public virtual SensorStatus? LastStatus
        {
            get { return this.m_LastStatus; }
            // Every assignment, even of an unchanged value, clears the in-progress flag and raises
            // PropertyAvailabilityChanged. An async status result arriving here is what lets the
            // next availability request be queued.
            set {
                this.m_LastStatus = value;
                m_AvailabilityTaskInProgress = false;
                this.OnPropertyAvailabilityChanged();
            }
        }


        /// <summary>
        /// Marks the cached availability stale, so the following call queues an availability
        /// request along with the last-check and status refresh.
        /// </summary>
        public virtual void ResetAvailability()
        {
            this.m_AvailabilityValid = false;
            DetermineAvailabilityLastCheckTimeAndStatus();
        }

        /// <summary>
        /// Returns early while an availability task is pending, or when ConfiguredObjects has no
        /// instance. The in-progress flag is set before queueing so that concurrent calls do not
        /// queue a second availability request. The last-check-time and status request is queued on
        /// every call that gets past the guards. Exceptions are logged, not thrown.
        /// </summary>
        private void DetermineAvailabilityLastCheckTimeAndStatus()
        {
            try
            {
                if (this.m_AvailabilityTaskInProgress)
                {
                    return;
                }

                ConfiguredObjects lConfiguredObjects = ConfiguredObjects.Instance;
                if (lConfiguredObjects == null)
                {
                    return;
                }

                if (this.m_AvailabilityValid == false)
                {
                    this.m_AvailabilityTaskInProgress = true;
                    lConfiguredObjects.AsyncDetermineAvailability(this);
                }

                lConfiguredObjects.AsyncDetermineLastCheckTimeAndStatus(this);
            }
            catch (Exception ex)
            {
                logger.Error("Error in DetermineAvailabilityLastCheckTimeAndStatus", ex);
            }
        }

        /// <summary>
        /// Is to be called in an async way for every sensor (since this might take quite some time)
        /// </summary>
        public virtual void DetermineSyncAvailabilityLastCheckTimeAndStatus(ISession pSession)
        {
            try
            {
                DateTime lLastCheckTime = DateTime.MinValue;
                SensorStatus? lLastStatus = null;

                // SensorHelper fills the two ref values and reports whether it found data at all.
                bool lFoundNewData = SensorHelper.DetermineLastCheckTimeAndStatus(pSession, this, ref lLastCheckTime, ref lLastStatus);
                if (lFoundNewData)
                {
                    // Recomputes availability only if no check time was known yet, or the stored
                    // one is older. For example, a stored 10:00 against a found 10:05 recomputes;
                    // a found 10:00 does not. In both cases status and time are updated below.
                    if (this.LastCheckTime == null || this.LastCheckTime < lLastCheckTime)
                    {
                        Availability = SensorHelper.DetermineAvailability(pSession, this);
                    }
                    // Status is set before the time, so its setter clears the in-progress flag and
                    // raises PropertyAvailabilityChanged first.
                    LastStatus = lLastStatus;
                    LastCheckTime = lLastCheckTime;
                }
            }
            catch (Exception ex)
            {
                logger.Error("Error in DetermineSyncAvailabilityLastCheckTimeAndStatus by ISession", ex);
            }
        }

        /// <summary>
        /// Opens a short-lived session from the configured factory and disposes it once the session
        /// overload returns.
        /// </summary>
        public virtual void DetermineSyncAvailabilityLastCheckTimeAndStatus()
        {
            using (ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                DetermineSyncAvailabilityLastCheckTimeAndStatus(lSession);
            }
        }

        /// <summary>
        /// Marks availability valid, so later refreshes skip the availability request until
        /// ResetAvailability. It leaves m_AvailabilityTaskInProgress unchanged; that flag is
        /// cleared by the LastStatus setter.
        /// </summary>
        public virtual void SetAvailability(double pAvailability)
        {
            this.m_AvailabilityValid = true;
            this.m_Availability = pAvailability;
            this.OnPropertyAvailabilityChanged();
        }
    }

}
