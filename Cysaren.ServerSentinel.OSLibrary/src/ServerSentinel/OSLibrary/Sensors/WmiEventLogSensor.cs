/*
 * Watches Windows event logs and turns each new entry into sensor data that is passed to
 * ProcessSensorData. PerformEventRegistration picks a path: for the local host it attaches
 * EventLog objects whose EntryWritten handler builds data from the entry, and for other hosts it
 * starts a WMI query for creation events of Win32_NTLogEvent instances, with OnEvent and OnError
 * as callbacks. The pipe-separated TargetInstanceLogFiles string drives both paths, through
 * LogFiles and the OR filter built by CreateLogFilesExpression. m_EventLogs and m_Query hold the
 * live subscriptions until PerformEventLogRelease or Dispose tears them down.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.OSLibrary.Resources;
using Cysaren.TemplateEngine;
using NHibernate;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;
using Cysaren.SensorLibrary.SensorControls;

namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
    [JoinedSubclass(ExtendsType = typeof(WmiEventSensor))]
    [NHibernate.Mapping.Attributes.KeyAttribute(Column = "WmiEventSensor_Id")]
    [SensorEditor(typeof(EditSensorWmiEventLog))]
    [SentinelObject(Group = SensorGroupEnum.OsEventLog, HelpUrl = "Sensors_WindowsEventLogSensor.html", TestButtonEnabled = false)]
    public class WmiEventLogSensor : WmiEventSensor, IEventbasedSensor
    {
        #region Constants and Fields

        /// <summary>
        /// Table name used by MigrateSchema when altering columns of this joined subclass.
        /// </summary>
        private const string cSensorTableName = "Sensors_WmiEventLogSensor_tbl";

        private const string cPropertyTargetInstanceLogFiles = "TargetInstanceLogFiles";

        /// <summary>
        ///   A EventLogEntry can be assigned to only one EventLog per PerformLocalhostEventRegistration(), because they are only informing about new Entries
        ///   So we have to add all EventLogs in PerformLocalhostEventLogRelease() to ensure, nothing else is using these EventLogs
        /// </summary>
        private readonly List<EventLog> m_EventLogs = new List<EventLog>();

        private IEventQuery<__InstanceCreationEvent> m_Query;
        /// <summary>
        /// Starts with the default log list shared with WmiProcessSensor, so a new sensor watches
        /// those logs until the user edits the list.
        /// </summary>
        private string m_TargetInstanceLogFiles = WmiProcessSensor.cLogFilesDefault;

        #endregion

        #region Public Properties

        public override LifetimeOperation LifetimeOperation
        {
            get { return LifetimeOperation.PerformEvent; }
        }

        public virtual IList<string> LogFiles
        {
            // Splits the stored string on '|', so "Application|System" yields two log names.
            // String.Split always returns at least one element, which CreateLogFilesExpression
            // relies on when it reads index 0.
            get { return TargetInstanceLogFiles.Split('|').ToList(); }
        }

        [PropertyAttribute(Length = 1024)]
        [TemplateEngineSource(cPropertyTargetInstanceLogFiles, "Sensor")]
        public virtual string TargetInstanceLogFiles
        {
            get { return m_TargetInstanceLogFiles; }
            set
            {
                // Truncated to 1024 characters to fit the mapped column length declared above,
                // before raising the change notification.
                m_TargetInstanceLogFiles = value.Truncate(1024);
                OnPropertyChanged(cPropertyTargetInstanceLogFiles);
            }
        }

        #endregion

        #region Implemented Interfaces

        #region IEventbasedSensor

        /// <summary>
        ///   You nave to listen for events via WMI. 
        /// </summary>
        public override void PerformEventRegistration()
        {
            // Reset first, so a failure below reports on fresh sensor data rather than values from
            // an earlier event.
            ResetSensorData();
            var lSensorData = SensorData as WmiEventLogSensorData;
            try
            {
                if (Network.IsLocalHost(UncHost))
                {
                    PerformLocalhostEventRegistration();
                }
                else
                {
                    Expression<Func<Win32_NTLogEvent, bool>> lLogFilesExpression = CreateLogFilesExpression();
                    var lWmiSession = new WmiSession(UncHostCleared, Username, PasswordPlain, Domain);
                    // Observes WMI instance creation events, keeps only those whose TargetInstance
                    // is a Win32_NTLogEvent, then applies the log-name filter to that target
                    // instance; 5 is passed to Within.
                    m_Query = lWmiSession.ObserveEvents<__InstanceCreationEvent>().Within(5).Where
                        (p => p.TargetInstance is Win32_NTLogEvent).Where<Win32_NTLogEvent>(q => q.TargetInstance,
                        lLogFilesExpression);
                    // Events arrive later on OnEvent and query failures on OnError; m_Query is
                    // kept so release can stop it and Dispose can dispose it.
                    m_Query.Start(OnEvent, OnError);
                }
            }
            catch (Exception lException)
            {
                // A socket failure while registering is reported as WARNING, and any other
                // exception as ERROR; in both cases the data is processed, so the failure appears
                // as a sensor result.
                if (lException is SocketException)
                {
                    lSensorData.StatusFlag = SensorStatus.WARNING;
                }
                else
                {
                    lSensorData.StatusFlag = SensorStatus.ERROR;
                }
                lSensorData.CheckExceptionMessage = new SensorCheckExceptionMessage(lException);
                ProcessSensorData(lSensorData);
            }
        }

        #endregion

        #endregion

        #region Public Methods
        #region Overrides of Sensor

        public override CheckResult Check()
        {
            // Whatever the base check finds, this sensor reports OK, because its real results come
            // from events and not from polling.
            base.Check();
            return new CheckResult(SensorStatus.OK);
        }

        #endregion
        #region Overrides of SentinelObject

        public override Condition CreateDefaultCondition()
        {
            // The default condition uses the wildcard for both property name and value.
            Condition lRetVal = new ConditionRelation
            {
                ConsecutiveMatches = -1,
                PropertyName = Statics.cWildcard,
                Operator = ConditionOperator.Equal,
                Value = Statics.cWildcard
            };
            // The default mail action is attached only when a watch configuration instance exists.
            if (WatchConfig.InstanceAvailable)
            {
                lRetVal.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
            }
            return lRetVal;
        }

        /// <summary>
        ///   Creates a default sensor data representation
        /// </summary>
        /// <returns>An object of ereignissensor data containing default values</returns>
        public override SensorData CreateSensorData()
        {
            return new WmiEventLogSensorData();
        }

        protected override void Dispose(bool pDisposing)
        {
            // Unlike PerformEventLogRelease, this disposes the WMI query instead of stopping it.
            base.Dispose(pDisposing);
            // cleanup
            lock (m_EventLogs)
            {
                foreach (var lEventLog in m_EventLogs)
                {
                    lEventLog.Dispose();
                }
                m_EventLogs.Clear();
            }
            if (m_Query != null)
            {
                m_Query.Dispose();
                m_Query = null;
            }
        }

        #endregion

        [System.ComponentModel.Description("Migrates the database schema to the most actual version")]
        public static void MigrateSchema(IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
        {
            // Changes the WatchDuration column to a double and adds the log-file column when
            // absent, with the same 1024 length as the property.
            pIConfigureNHibernate.AlterTable(pSession, cSensorTableName, "WatchDuration", new SqlType(DbType.Double));
            pIConfigureNHibernate.CreateIfNotExists(pSession, cSensorTableName, cPropertyTargetInstanceLogFiles, new SqlType(DbType.StringFixedLength, 1024));
        }

        public override void PerformEventLogRelease()
        {
            if (m_Query != null)
            {
                // The query is stopped and dropped, so a later registration builds a new one.
                m_Query.Stop();
                m_Query = null;
            }
            // cleanup
            lock (m_EventLogs)
            {
                foreach (var lEventLog in m_EventLogs)
                {
                    lEventLog.Dispose();
                }
                m_EventLogs.Clear();
            }
            // The base release runs after this class's subscriptions are gone.
            base.PerformEventLogRelease();
        }

        #endregion

        #region Non-Public Methods

        /// <summary>
        /// Frees only the local EventLog subscriptions; the WMI query is left alone.
        /// </summary>
        protected virtual void PerformLocalhostEventLogRelease()
        {
            // cleanup
            lock (m_EventLogs)
            {
                foreach (var lEventLog in m_EventLogs)
                {
                    lEventLog.Dispose();
                }
                m_EventLogs.Clear();
            }
        }

        protected virtual void PerformLocalhostEventRegistration()
        {
            // The caller holds this lock while calling PerformLocalhostEventLogRelease, which
            // takes it again; C# lock is reentrant on the same thread, so this does not deadlock.
            lock (m_EventLogs)
            {
                // Existing EventLog objects are released first, so registering again does not
                // attach a second handler to the same logs.
                if (m_EventLogs.Count != 0)
                {
                    PerformLocalhostEventLogRelease();
                }
                string lHost = UncHost;
                if (Network.IsLocalHost(lHost))
                {
                    // "." is the EventLog machine name for the local computer.
                    lHost = ".";
                }
                UpdateEventLogs(lHost);
            }
        }

        /// <summary>
        /// Creates one EventLog per configured log name and appends it to m_EventLogs; callers hold
        /// the m_EventLogs lock.
        /// </summary>
        private void UpdateEventLogs(string pHost)
        {
            try
            {
                foreach (string lLogName in LogFiles)
                {
                    try
                    {
                        // EnableRaisingEvents must be true, or EntryWritten is never raised.
                        var lEventLog = new EventLog(lLogName, pHost) { EnableRaisingEvents = true };
                        lEventLog.EntryWritten += EventArrivedLocalhost;
                        m_EventLogs.Add(lEventLog);
                    }
                    catch (ArgumentException lException)
                    {
                        // An ArgumentException for one log name is logged and skipped, so the
                        // remaining logs still get registered.
                        cLogger.ErrorFormat("The local log file {0} at {1} cannot be registered. Exception message: {2}.",
                            lLogName, pHost, lException.Message);
                    }
                }
            }
            catch (InvalidOperationException lException)
            {
                // An InvalidOperationException ends the loop, so logs not yet added stay
                // unregistered; logs already added remain in m_EventLogs.
                cLogger.ErrorFormat("The log files of host {0} cannot be retrieved. Exception message: {1}.", pHost, lException.Message);
            }
        }

        /// <summary>
        /// Synchronized locks on the instance, so this handler, OnError and OnEvent never run at
        /// the same time on one sensor.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void EventArrivedLocalhost(object pSender, EntryWrittenEventArgs pArgs)
        {
            WmiEventLogSensorData lSensorData = null;
            // The base is told about every entry, before the suppression and exclusion-time check
            // below.
            base.EventArrived(pSender, null);
            if (SuppressExecution || IsWithinExclusionTimes())
            {
                return;
            }
            // Unlike OnEvent, each local entry gets a new data object built from the
            // EventLogEntry, not the reset SensorData.
            lSensorData = new WmiEventLogSensorData(this, pArgs.Entry);
            lSensorData.CheckTime = DateTime.Now;
            ProcessSensorData(lSensorData);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnError(Exception pException)
        {
            ResetSensorData();
            // Casts directly, so SensorData must be a WmiEventLogSensorData, as CreateSensorData
            // produces.
            var lSensorData = (WmiEventLogSensorData)SensorData;
            lSensorData.CheckExceptionMessage = new SensorCheckExceptionMessage(pException);
            lSensorData.StatusFlag = SensorStatus.ERROR;
            ProcessSensorData(lSensorData);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnEvent(WmiWrapperBase pWrapperInstance)
        {
            var lWin32NTLogEvent = pWrapperInstance as Win32_NTLogEvent;
            // Wrappers of any other type are ignored.
            if (lWin32NTLogEvent == null)
            {
                return;
            }
            if (SuppressExecution || IsWithinExclusionTimes())
            {
                return;
            }
            ResetSensorData();
            var lSensorData = (WmiEventLogSensorData)SensorData;
            lSensorData.Category = lWin32NTLogEvent.CategoryString;
            lSensorData.ComputerName = lWin32NTLogEvent.ComputerName;
            lSensorData.EventCode = lWin32NTLogEvent.EventCode;
            lSensorData.EventType = lWin32NTLogEvent.EventType;
            lSensorData.EventIdentifier = lWin32NTLogEvent.EventIdentifier;
            // RecordNumber is narrowed to int by an explicit cast.
            lSensorData.RecordNumber = (int)lWin32NTLogEvent.RecordNumber;
            lSensorData.Time = lWin32NTLogEvent.TimeGenerated;
            // The message is copied, trimmed, only when it is non-empty; otherwise the reset value
            // stays.
            if (lWin32NTLogEvent.Message.IsNotNullOrEmpty())
            {
                lSensorData.Message = lWin32NTLogEvent.Message.Trim();
            }
            lSensorData.SourceName = lWin32NTLogEvent.SourceName;
            // Error and FailureAudit map to ERROR and Warning to WARNING; any other type keeps the
            // status set by ResetSensorData.
            switch (lSensorData.EventType)
            {
                case EventLogEntryType.Error:
                    lSensorData.StatusFlag = SensorStatus.ERROR;
                    break;
                case EventLogEntryType.Warning:
                    lSensorData.StatusFlag = SensorStatus.WARNING;
                    break;
                default:
                    if (lSensorData.EventType == EventLogEntryType.FailureAudit)
                    {
                        lSensorData.StatusFlag = SensorStatus.ERROR;
                    }
                    break;
            }
            ProcessSensorData(lSensorData);
        }

        private static string TypeName<T>()
        {
            return typeof(T).Name;
        }

        private Expression<Func<Win32_NTLogEvent, bool>> CreateLogFilesExpression()
        {
            IList<string> lLogFiles = LogFiles;
            // The lambda parameter is named after the type, here "Win32_NTLogEvent".
            ParameterExpression lGetParameter = Expression.Parameter(typeof(Win32_NTLogEvent), TypeName<Win32_NTLogEvent>());
            // Builds the access to the Logfile property once, reused for every comparison.
            MemberExpression lGetLogFiles = Expression.Property(lGetParameter, SystemExtensions.GetPropertyName<Win32_NTLogEvent, string>(null, p => p.Logfile));
            ConstantExpression lLogConst = Expression.Constant(lLogFiles[0]);
            BinaryExpression lLogsEquals = Expression.Equal(lGetLogFiles, lLogConst);
            // Each further name is ORed on, so "Application|System" gives Logfile == "Application"
            // || Logfile == "System".
            for (int i = 1; i < lLogFiles.Count; i++)
            {
                lLogConst = Expression.Constant(lLogFiles[i]);
                BinaryExpression lTmpLogsEqual = Expression.Equal(lGetLogFiles, lLogConst);
                lLogsEquals = Expression.OrElse(lLogsEquals, lTmpLogsEqual);
            }
            // Wraps the OR chain as a predicate over Win32_NTLogEvent for the WMI query's Where.
            Expression<Func<Win32_NTLogEvent, bool>> lLogFilesExpression = Expression.Lambda<Func<Win32_NTLogEvent, bool>>(lLogsEquals, lGetParameter);
            return lLogFilesExpression;
        }

        #endregion

        /// <summary>
        /// Shared logger for registration failures in UpdateEventLogs.
        /// </summary>
        private static readonly log4net.ILog cLogger = log4net.LogManager.GetLogger(typeof(WmiEventLogSensor));
    }
}
