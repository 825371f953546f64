/*
 * Watches one process by name on a local or remote Windows host over WMI and fills a
 * WmiProcessSensorData record on each check. Check resets the sensor data, reads the process's
 * Win32_Process properties through QueryProcess, then samples raw performance counters twice in
 * QueryCpuLoad to derive CPU load and private bytes. Failures are mapped to ERROR
 * results. Separately, reading SettingsInvalid starts a BackgroundWorker that connects to the host
 * and flags old systems where CPU load is unsupported, caching the outcome per host in fields
 * shared between the caller's thread and the worker. MigrateSchema adds the columns these readings
 * and settings need.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using OSVersionEnum = Cysaren.DataModel.Settings.OSVersionEnum;
using Cysaren.ExtensionMethods;
using Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.SensorLibrary.SensorControls;
using Cysaren.TemplateEngine;
using LantaTra;
using log4net;
using NHibernate;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.DbSettings;
using Cysaren.ServerSentinel.OSLibrary.Properties;
using Cysaren.DataModel.sensorcontrols;
using System.Linq;
using NHibernate.SqlTypes;

namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
	/// <summary>
	/// Mapped by NHibernate as a joined subclass of WmiSensor, so its own table row is keyed by the
	/// WmiSensor_Id column of the parent row.
	/// </summary>
	[JoinedSubclass(0, ExtendsType = typeof(WmiSensor))]
	[NHibernate.Mapping.Attributes.KeyAttribute(
		1//Order
		, Column = "WmiSensor_Id"
		)]
    // Type
    [SentinelObject(Group = SensorGroupEnum.Performance, HelpUrl = "Sensors_ProcessSensor.html")]

    // Editor
    [SensorEditor(typeof(EditSensorWmiProcess))]
    public class WmiProcessSensor : WmiSensor, IListProcesses, IDisposable
    {
        public const string _PropertyProcessName = "ProcessName";
        public const string cPropertyWMIName = "Caption";
        public const string cLogFilesDefault = "Application|System";
        private static readonly ILog logger = LogManager.GetLogger(typeof(WmiProcessSensor));

        #region Columns
        
        /// <summary>
        /// One name used for the property-changed notification, the template source, the localized
        /// resource keys and the database column added in MigrateSchema.
        /// </summary>
        private const String cProcessName = "ProcessName";
        private String m_ProcessName;

        [Property(Length = 255)]
        [TemplateEngineToolStripIcon(cWmiprocessIcon)]
        [ImportantProperty]
        [TemplateEngineSource(typeof(WmiProcessSensor), cProcessName, "Sensor")]

        // Properties
        [LocalizedDescription(typeof(WmiProcessSensor), cProcessName + "_Description")]
        [LocalizedDisplayName(typeof(WmiProcessSensor), cProcessName)]
        
        public virtual String ProcessName
        {
            get { return m_ProcessName; }
            set
            {
                // Cutting to 255 characters keeps the value within the mapped property length and
                // the column created in MigrateSchema.
                m_ProcessName = value.Truncate(255);
                OnPropertyChanged(cProcessName);
            }
        }
        
        #endregion

        #region Helper
        
        private const String cWmiprocessIcon = "sensor_wmiprocess_16";
        private const String cWmiprocessLargeIcon = "sensor_wmiprocess_32";
        private const float cFactor = 0.0001f;
        private const String cWmiProcessQuery = "select {0} from Win32_Process Where Name = '{1}'";

        /// <summary>
        /// Created lazily by the OperatingSystem getter, and replaced by the background settings
        /// check each time it reconnects.
        /// </summary>
        private OperatingSystemEx m_OperatinSystem;

        [XmlIgnore]
        public virtual OperatingSystemEx OperatingSystem
        {
            get { return m_OperatinSystem ?? (m_OperatinSystem = new OperatingSystemEx(this.UncHost, this.Username, this.PasswordPlain)); }
            set { m_OperatinSystem = value; }
        }

        #endregion

        #region Constructor
        
        public WmiProcessSensor()
        {
            // Win32_Process, Win32_ComputerSystem and the process performance classes all live in
            // the root\cimv2 namespace.
            ManagementPath = ManagementPathHelper.RootCimV2;
            Query = String.Format("select {0} from Win32_Process", ProcessName);
        }

        public override void SetupInitialValues()
        {
            base.SetupInitialValues();

            // Applied after the base defaults, so a new sensor starts with a process name that
            // Check accepts as non-empty.
            ProcessName = "calculator";
        }
        
        #endregion

        #region Sensor
        
        public override SensorData CreateSensorData()
        {
            // Check casts SensorData to WmiProcessSensorData, so this factory must keep returning
            // that type.
            return new WmiProcessSensorData();
        }

        public override Cysaren.DataModel.Conditions.Condition CreateDefaultCondition()
        {
            // Builds a relation condition on the check's status flag using not-equal
            // against the text of SensorStatus.OK, and attaches the default mail action so a
            // match triggers mail.
            var result = new Cysaren.DataModel.Conditions.ConditionRelation();
            result.Name = Cysaren.DataModel.Conditions.Condition.DefaultConditionName;
            result.Description = String.Format(CultureInfo.CurrentCulture, Cysaren.DataModel.Conditions.Condition.DefaultConditionDescription, this.Name, GetType().Name);

            result.PropertyName = SensorData.cPropertySensorStatus;
            result.Operator = Cysaren.DataModel.Conditions.ConditionOperator.NotEqual;
            result.Value = SensorStatus.OK.ToString();

            result.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);

            return result;
        }

        /// <summary>
        /// These three fields carry the background settings check's result from the worker thread
        /// to later reads of SettingsInvalid and SettingsHints; an empty host forces the first
        /// check.
        /// </summary>
        private String m_LastQueriedHost = String.Empty;
        private String[] m_SettingsHints = new String[] {};
        private SettingsStatus m_LastState;
        private readonly object m_SettingsLock = new object();
        
        /// <summary>
        /// Returns SensorStatus.OK if the query is successful. Otherwise SensorStatus.ERROR is returned
        /// </summary>
        public override CheckResult Check()
        {
            // Returns before touching the sensor data or opening a session, so a sensor without a
            // process name keeps its previous readings.
            if(String.IsNullOrEmpty(ProcessName))
            {
                return new CheckResult(Properties.Resources.NoProcessSelected, SensorStatus.ERROR);
            }

            // Reset comes first so no value from an earlier check survives into this one.
            ResetSensorData();

            var sensorData = (WmiProcessSensorData)this.SensorData;
            var session = new WmiSession(this.UncHostCleared, this.Username, this.PasswordPlain, this.Domain);
            
            QueryRawDataResult result;
            try
            {
                // A socket failure means the host is unreachable (ERROR); an access failure or a
                // missing process is treated as a configuration problem (ERROR).
                QueryProcess(ProcessName, sensorData, session);
                result = QueryCpuLoad(sensorData.ProcessId, session);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                return new CheckResult(ex.Message, SensorStatus.ERROR);
            }
            catch (UnauthorizedAccessException)
            {
                return new CheckResult(Properties.Resources.UnableToLoginOnTheHost, SensorStatus.ERROR);
            }
            catch (SensorCheckException exc)
            {
                return new CheckResult(exc.Message, SensorStatus.ERROR);
            }
            catch (System.Management.ManagementException ex)
            {
                return new CheckResult(ex.Message, SensorStatus.ERROR);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                return new CheckResult(ex.Message, SensorStatus.ERROR);
            }

            sensorData.CpuLoad = result.CpuLoad;
            sensorData.MemoryUsagePrivateBytes = result.PrivateBytes;

            return new CheckResult(SensorStatus.OK);
        }

        public static void QueryProcess(String pProcessName, WmiProcessSensorData pSensorData, WmiSession pSession)
        {
            // Reads nine properties of every process whose Name matches; several instances of the
            // same executable can match.
            IList<Win32_Process> processes = pSession.Query<Win32_Process>()
                .Select(p => p.Caption, p => p.CommandLine, p => p.CreationDate)
                .Select(p => p.ParentProcessId, p => p.Priority, p => p.ProcessId)
                .Select(p => p.ThreadCount, p => p.VirtualSize, p => p.WorkingSetSize)
                .Where(p => p.Name == pProcessName)
                .ToList();

            if (processes.Count == 0)
            {
                throw new SensorCheckException(String.Format(CultureInfo.CurrentCulture, Properties.Resources.Process0NotFound, pProcessName));
            }

            if (processes.Count > 1)
            {
                logger.DebugFormat("More than one process named {0} found, the oldest one is used", pProcessName);
            }

            // With several matches, the one with the earliest CreationDate wins, so the reading
            // follows the longest-running instance.
            var process = processes.OrderBy(x => x.CreationDate).First();

            if (pSensorData == null)
            {
                pSensorData = new WmiProcessSensorData();
            }

            pSensorData.Caption = process.Caption;
            pSensorData.CommandLine = process.CommandLine;
            // WMI returns unsigned and 64-bit values; identifiers, priority and thread count are
            // narrowed to int, and the two memory sizes go to long.
            pSensorData.ParentProcessId = Convert.ToInt32(process.ParentProcessId);
            pSensorData.Priority = Convert.ToInt32(process.Priority);
            pSensorData.ProcessId = Convert.ToInt32(process.ProcessId);
            pSensorData.ThreadCount = Convert.ToInt32(process.ThreadCount);
            pSensorData.MemoryUsageVirtualBytes = Convert.ToInt64(process.VirtualSize);
            pSensorData.MemoryUsageBytes = Convert.ToInt64(process.WorkingSetSize);
        }

        public static void QueryProcess(int pPID, WmiProcessSensorData pSensorData, WmiSession pSession)
        {
            // Same property set as the name-based overload, but filtered by process id and taking
            // the first match.
            var process = pSession.Query<Win32_Process>()
                .Select(p => p.Caption, p => p.CommandLine, p => p.CreationDate)
                .Select(p => p.ParentProcessId, p => p.Priority, p => p.ProcessId)
                .Select(p => p.ThreadCount, p => p.VirtualSize, p => p.WorkingSetSize)
                .Where(p => p.ProcessId == pPID)
                .FirstOrDefault();

            if (process == null)
            {
                throw new SensorCheckException(String.Format(CultureInfo.CurrentCulture, "Process with the ID {0} not found", pPID));
            }

            if (pSensorData == null)
            {
                pSensorData = new WmiProcessSensorData();
            }

            pSensorData.Caption = process.Caption;
            pSensorData.CommandLine = process.CommandLine;
            pSensorData.ParentProcessId = Convert.ToInt32(process.ParentProcessId);
            pSensorData.Priority = Convert.ToInt32(process.Priority);
            pSensorData.ProcessId = Convert.ToInt32(process.ProcessId);
            pSensorData.ThreadCount = Convert.ToInt32(process.ThreadCount);
            pSensorData.MemoryUsageVirtualBytes = Convert.ToInt64(process.VirtualSize);
            pSensorData.MemoryUsageBytes = Convert.ToInt64(process.WorkingSetSize);
        }

        public static QueryRawDataResult QueryCpuLoad(int pID, WmiSession pSession)
        {
            // Stays 1 when the processor count can't be queried, so the load is then not divided
            // per processor.
            ulong processorCount = 1;
            try
            {
                processorCount = pSession.Query<Win32_ComputerSystem>()
                    .Select(c => c.NumberOfLogicalProcessors)
                    .FirstOrDefault().NumberOfLogicalProcessors;
            }
            catch (System.Management.ManagementException ex)
            {
                // Only an invalid-query error is tolerated here; any other management error is
                // rethrown to the caller.
                if (ex.ErrorCode != System.Management.ManagementStatus.InvalidQuery)
                {
                    throw;
                }

                logger.Debug("The number of logical processors could not be queried", ex);
            }

            // The first sample also supplies PrivateBytes, which the second sample doesn't
            // re-read.
            var first = pSession.Query<Win32_PerfRawData_PerfProc_Process>()
                .Select(p => p.PrivateBytes, p => p.PercentProcessorTime, p => p.Timestamp_Sys100NS)
                .Where(p => p.IDProcess == pID)
                .FirstOrDefault();

            if (first == null)
            {
                throw new SensorCheckException(String.Format(CultureInfo.CurrentCulture, "The performance data of the process could not be queried"));
            }

            ulong firstProcessorTime = first.PercentProcessorTime;
            ulong firstTimestamp = first.Timestamp_Sys100NS;
            ulong privateBytes = first.PrivateBytes;

            // A short pause between the two samples gives a time span over which the
            // processor-time counter can grow.
            System.Threading.Thread.Sleep(100);

            var second = pSession.Query<Win32_PerfRawData_PerfProc_Process>()
                .Select(p => p.PercentProcessorTime, p => p.Timestamp_Sys100NS)
                .Where(p => p.IDProcess == pID)
                .FirstOrDefault();

            if (second == null)
            {
                throw new SensorCheckException(String.Format(CultureInfo.CurrentCulture, "The performance data of the process could not be queried again"));
            }

            ulong secondProcessorTime = second.PercentProcessorTime;
            ulong secondTimestamp = second.Timestamp_Sys100NS;

            // Identical timestamps give no interval to divide by, so CPU load comes back as -1
            // while the private bytes already read are kept, and Check stores them as such.
            if (secondTimestamp - firstTimestamp == 0)
            {
                return new QueryRawDataResult(-1, (long)privateBytes);
            }

            // Both counters count 100-nanosecond units. Example: processor time rising by 500,000
            // while the timestamp rises by 1,000,000 gives 50,000,000 / 1,000,000 = 50 percent of
            // one processor; with 4 logical processors that becomes 12.5, returned as 12.
            decimal processorTime = (secondProcessorTime - firstProcessorTime) * 100;
            decimal elapsedTime = secondTimestamp - firstTimestamp;

            decimal cpuLoad = 0;
            if (elapsedTime != 0)
            {
                cpuLoad = processorTime / elapsedTime;
            }

            cpuLoad /= processorCount;
            // Sampling jitter can push the ratio past 100, so it is capped there.
            if (cpuLoad > 100)
            {
                cpuLoad = 100;
            }

            // The cast to int drops the fractional part of the load.
            return new QueryRawDataResult((int)cpuLoad, (long)privateBytes);
        }

        private BackgroundWorker m_Worker;
        /// <summary>
        /// Created on first use, with both handlers attached once, so repeated reads of
        /// SettingsInvalid reuse a single worker.
        /// </summary>
        private BackgroundWorker Worker
        {
            get
            {
                if (m_Worker == null)
                {
                    m_Worker = new BackgroundWorker();
                    m_Worker.DoWork += OnWorkerDoWork;
                    m_Worker.RunWorkerCompleted += OnWorkerRunWorkerCompleted;
                }

                return m_Worker;
            }
            set { m_Worker = value; }
        }

        [Browsable(false)]
        public override IEnumerable<string> SettingsHints
        {
            get { return m_SettingsHints; }
        }

        public override SettingsStatus SettingsInvalid
        {
            get
            {
                // The base hints are copied first so hints from this class are added after the
                // inherited ones, not instead of them.
                var baseResult = base.SettingsInvalid;

                // Chain the settings hints together
                var hints = new List<string>();
                foreach (var settingsHint in base.SettingsHints)
                {
                    hints.Add(settingsHint);
                }

                lock (m_SettingsLock)
                {
                    // Only re-check this if the host has changed or the last check failed
                    if (string.IsNullOrEmpty(m_LastQueriedHost) || !m_LastQueriedHost.Equals(this.UncHost) || m_LastState == SettingsStatus.Error)
                    {
                        // A check already running is not restarted; this read then returns the base
                        // result, and the worker's outcome is seen on a later read.
                        if (!this.Worker.IsBusy)
                        {
                            // This process is an asynchronous query to a remote host, so it will make the application hang if it's performed on the UI's thread
                            this.Worker.RunWorkerAsync();
                        }
                    }
                    else
                    {
                        // Same host and no failure last time: the cached state from the worker is
                        // returned without contacting the host again.
                        return m_LastState;
                    }

                    m_SettingsHints = hints.ToArray();
                }

                return baseResult;
            }
        }

        void OnWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only a Hint result raises the settings-changed notification, which prompts a new
            // read that then takes the cached branch and sees the hint.
            if (m_LastState == SettingsStatus.Hint)
            {
                // Settings have changed. Force a recheck
                OnSettingsChanged();
            }
        }

        void OnWorkerDoWork(object pSender, DoWorkEventArgs pArgs)
        {
            var hints = new List<String>();
            foreach (var item in base.SettingsHints)
            {
                hints.Add(item);
            }

            // The state is shared with the reading thread; it starts as Normal so a connection
            // failure below is the only path to Error, and the host stays cleared until the
            // result is complete.
            lock (m_SettingsLock)
            {
                m_LastState = SettingsStatus.Normal;
                m_LastQueriedHost = String.Empty;
            }
            // get to operating system
            try
            {
                this.OperatingSystem = new OperatingSystemEx(this.UncHost, this.Username, this.PasswordPlain);
            }
            catch (Exception)
            {
                // Returning before recording the host keeps the next read of SettingsInvalid
                // re-running this check.
                lock (m_SettingsLock)
                {
                    m_LastState = SettingsStatus.Error;
                }
                return;
            }

            // Windows 2003 and XP hosts get a Hint state plus a hint text saying CPU load isn't
            // supported there.
            if (OperatingSystem.OSVersion == OSVersionEnum.Win2003 || OperatingSystem.OSVersion == OSVersionEnum.WinXP)
            {
                hints.Add(Properties.Resources.CPULoadIsNotSupportedOnThatSystem);
                lock (m_SettingsLock)
                {
                    m_LastState = SettingsStatus.Hint;
                    m_SettingsHints = hints.ToArray();
                    m_LastQueriedHost = this.UncHost;
                }

                return;
            }

            lock (m_SettingsLock)
            {
                m_LastState = SettingsStatus.Normal;
                m_SettingsHints = hints.ToArray();
                m_LastQueriedHost = this.UncHost;
            }
        }

        #endregion

        #region Schema

        [System.ComponentModel.Description("Migrates the database schema to the most actual version")]
        public static void MigrateSchema(IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
        {
            // Each call names a table, a column and its SQL type; the private and virtual byte
            // columns hold 64-bit counts, matching the long values QueryProcess and QueryCpuLoad
            // produce.
            pIConfigureNHibernate.CreateIfNotExists(pSession, "WmiProcessSensorData", "MemoryUsagePrivateBytes", new SqlType(System.Data.DbType.Int64));
            pIConfigureNHibernate.CreateIfNotExists(pSession, "WmiProcessSensorData", "MemoryUsageVirtualBytes", new SqlType(System.Data.DbType.Int64));
            pIConfigureNHibernate.CreateIfNotExists(pSession, "WmiProcessSensor", "ProcessId", new SqlType(System.Data.DbType.Int32));
            pIConfigureNHibernate.CreateIfNotExists(pSession, "WmiProcessSensor", cProcessName, new SqlType(System.Data.DbType.String, 255));
        }

        #endregion

        #region Dispose

        private bool m_Disposed;

        /// <summary>
        /// The finalizer passes false, which only sets the disposed flag; the worker is released
        /// only through an explicit Dispose.
        /// </summary>
        ~WmiProcessSensor()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool pDisposing)
        {
            // The flag makes repeated Dispose calls do nothing.
            if (m_Disposed)
            {
                return;
            }

            if (pDisposing)
            {
                if (m_Worker != null)
                {
                    m_Worker.Dispose();
                    // Clearing the field means a later read of Worker would build a new worker
                    // rather than hand out the disposed one.
                    m_Worker = null;
                }
            }

            m_Disposed = true;
        }

        #endregion
    }
}
