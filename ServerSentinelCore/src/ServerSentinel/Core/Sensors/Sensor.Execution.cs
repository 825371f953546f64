namespace Cysaren.ServerSentinel.Core.Sensors {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;

    using log4net;

    using NHibernate;

    using Cysaren.DataModel;
    using Cysaren.DataModel.Attributes;
    using Cysaren.DataModel.Conditions;
    using Cysaren.DataModel.Interfaces;
    using Cysaren.DataModel.Management;
    using Cysaren.DataModel.Sensors;
    using Cysaren.DataModel.Service;
    using Cysaren.DataModel.Time;
  

    using Cysaren.ServerSentinel.Core.Actions;
    using Cysaren.ServerSentinel.Core.Notification;
    using Cysaren.ServerSentinel.GUI.HelperForms;
    

    /// <summary>
    /// <para>The base class that is common to all sensors. If you want to add your own sensor type you should extend
    /// this class.</para>
    /// </summary>
    /// <remarks>
    /// <para>
    /// Creation date: (15.02.2006 20:55:12)
    /// </para>
    /// </remarks>
    public partial class Sensor : ExecutionTask, IActivatable, ITimestamped, IDescriptive, IValidateSettings, IGroupSensor, INotifyPropertyChanged {

        /// <summary>
        /// Determines the last check time and status if this sensor. We use a temporary session for this,
        /// since if we call this method explicitly the session we are using for execution is unlocked. The
        /// (potential) reload of the sensor data from the database would then override the in memory changes.
        /// </summary>
        /// <returns><c>true</c> if the last check time and status could be determined; otherwise, <c>false</c>.</returns>
        protected bool DetermineLastCheckTimeAndStatus() {

            if (WatchConfig.Instance.SessionFactory == null) {
                return false;
            }

            if (!WatchConfig.IsService) {
                return false;
            }

            using (ISynchronizeSession lockCookie = WatchConfig.Instance.SessionAccess.Lock) {
                using (ISession s = WatchConfig.Instance.SessionFactory.OpenSession()) {
                    return DetermineLastCheckTimeAndStatus(s);
                }
            }
        }

        private bool DetermineLastCheckTimeAndStatus(ISession pSession) {

            DateTime lCheckTime = DateTime.Now;
            SensorStatus? lSensorStatus = null;
            bool lResult = SensorHelper.DetermineLastCheckTimeAndStatus(pSession, this, ref lCheckTime, ref lSensorStatus);
            if (lResult) {
                LastCheckTime = lCheckTime;
                m_LastStatus = lSensorStatus;
            }
            return lResult;
        }

        /// <summary>
        /// Determines whether the sensor is due (time to check). This is the case if the last check time is before the current date/time minus the check interval.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the sensor is due; otherwise, <c>false</c>.
        /// </returns>
        [Browsable(false)]
        public virtual bool IsDue() {

            DateTime lEvaluationTime;
            if (LastCheckTime.HasValue) {
                lEvaluationTime = LastCheckTime.Value;
                lEvaluationTime = lEvaluationTime.Add(CheckIntervalTimeSpan);
            }
            else {
                return true;
            }

            return lEvaluationTime.CompareTo(DateTime.Now) <= 0;
        }

        protected override bool IsTimedOut(DateTime? pStartTime) {

            if (!pStartTime.HasValue) {
                return false;
            }

            if (this.TaskTimeout <= 0) {
                return false;
            }

            DateTime lEndTime = DateTime.Now;
            TimeSpan lTimeSpan = lEndTime.Subtract(pStartTime.Value);
            if (lTimeSpan.TotalMilliseconds > this.TaskTimeout) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if is within exclusion times.
        /// </summary>
        /// <returns><c>true</c> if the current time is excluded; otherwise, <c>false</c>.</returns>
        protected bool IsWithinExclusionTimes() {

            if (ExclusionTimes == null) {
                return false;
            }

            DateTime lTime = DateTime.Now;
            if (ExclusionTimes.IsWithinExcludedTime(lTime)) {
                logger.InfoFormat("There was a call to execute sensor '{0}' with id {1} and excluded time of {2}", Name, Id, lTime);
                return true;
            }

            return false;
        }

        protected bool IsDependent() {

            if (DependsOnSensor != null) {

                if (DependsOnSensor.Active) {
                    DependsOnSensor.DetermineLastCheckTimeAndStatus();
                }

                SensorStatus? lDependendSensorStatus = DependsOnSensor.LastStatus;

                if (lDependendSensorStatus.HasValue && lDependendSensorStatus.Value != SensorStatus.OK) {
                    logger.InfoFormat(CultureInfo.CurrentCulture, "Could not get valid status from sensor '{0}' with id {1}, which is required for sensor {2} with id {3}.", DependsOnSensor.Name, DependsOnSensor.Id, Name, Id);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks this sensor. The actual check is implemented in the concrete sensor types.
        /// </summary>
        /// <returns>The check result, or <c>null</c> if there is none.</returns>
        public virtual CheckResult Check() {
            return null;
        }

        /// <summary>
        /// Executes this sensor check.
        /// </summary>
        public override void Execute() {
            Execute(true);
        }

        /// <summary>
        /// Executes this sensor check.
        /// </summary>
        public virtual void Execute(bool pPerformActionDirectly) {

            CheckResult lCheckResult;

            if (SuppressExecution) {
                return;
            }

            if (pPerformActionDirectly) {
                if (!IsDue()) {
                    return;
                }
            }

            ResetSensorData();
            OnBeforeCheck();

            try {

                lCheckResult = Check();
                if (lCheckResult != null) {

                    if (lCheckResult.Status != SensorStatus.OK) {

                        this.SensorData.StatusFlag = lCheckResult.Status;
                        SensorData.CheckExceptionMessage = new SensorCheckExceptionMessage(lCheckResult);

                        if (lCheckResult.Exception != null) {
                            this.SensorData.SevereException = lCheckResult.Exception;
                        }
                    }
                }

                LifetimeCheckCount = LifetimeCheckCount + 1;
            }

            catch (SensorCheckException sc) {

                SensorData.CheckExceptionMessage = new SensorCheckExceptionMessage(sc);
                SensorData.StatusFlag = SensorStatus.WARNING;
            }
            catch (Exception e) {

                logger.InfoFormat("Exception checking sensor '{0}': {1}", Name, e.Message);
                logger.DebugFormat("Stacktrace:" + Environment.NewLine + "{0}", e.StackTrace);

                SensorData.SevereException = e;
                SensorData.CheckExceptionMessage = new SensorCheckExceptionMessage(e);
                SensorData.StatusFlag = SensorStatus.ERROR;
            }

            var lCheckEventArgs = new CheckEventArgs(this);
            OnAfterCheck(lCheckEventArgs);

            // Condition verarbeiten
            List<ConditionEvaluationException> lConditionEvaluationExceptions = new List<ConditionEvaluationException>();
            var lConditionEventArgs = new ConditionEventArgs(this);
            lConditionEventArgs.PerformActionDirectly = pPerformActionDirectly;
            bool lPersisted = ProcessConditions(lConditionEvaluationExceptions, lConditionEventArgs);

            // Sensor Data - Persistieren veranlassen, wenn möglich.
            var lCheckPersistEventArgs = new CheckEventArgs(this);
            OnBeforePersist(lCheckPersistEventArgs);
            if (lCheckEventArgs.PersistResult) {

                // Sensor Data persistieren?
                if (lConditionEventArgs.PersistResult && lCheckPersistEventArgs.PersistResult) {
                    if (LifetimeOperation != LifetimeOperation.EventCollector) {
                        if (lCheckEventArgs.PersistDirectly || lCheckPersistEventArgs.PersistDirectly) {
                            PersistCheckResult(this.SensorData, false);
                        }
                        else {
                            PersistCheckResult(this.SensorData, true);
                        }
                    }
                }
            }

            ResetAvailability();

            OnAfterPersistCheck(lCheckEventArgs);


            if (lPersisted) {
                if (lConditionEvaluationExceptions.Count > 0) {
                    this.SensorData.ConditionEvaluationException = lConditionEvaluationExceptions[0];
                }
            }

            if (m_LastStatus != null) {
                if (m_LastStatus.Value != this.SensorData.StatusFlag) {
                    StatusChangedNotifier.Notify(this, m_LastStatus, this.SensorData.StatusFlag);
                }
            }

            m_LastStatus = this.SensorData.StatusFlag;

            // Only clear the sensor data of this object when this is a Windows service.
            // Otherwise the result is used directly without retrieving it from the database.
            if (!WatchConfig.WatchConfigTestEnvironment) {
                if (WatchConfig.IsService) {
                    this.SensorData = null;
                }
            }
        }

        /// <summary>
        /// <para>Processes and evaluates the condition parts with the actions assigned to.</para>
        /// </summary>
        /// <param name="pConditionEvaluationExceptions">The condition evaluation exceptions.</param>
        /// <param name="pConditionEventArgs">The _condition event args.</param>
        /// <returns>
        /// <c>true</c> if data was persisted; otherwise, <c>false</c>.
        /// </returns>
        protected bool ProcessConditions(List<ConditionEvaluationException> pConditionEvaluationExceptions, ConditionEventArgs pConditionEventArgs) {
            return ProcessConditions(Rules, pConditionEvaluationExceptions, pConditionEventArgs);
        }
    }
}
