/*
 * Measures CPU usage, disk load and available memory on a host over WMI and stores them in a
 * WmiCpuSensorData record. Check opens one WmiSession and takes a first raw sample of the
 * processor and physical-disk counters. It then reads memory, waits out the rest of SleepInterval,
 * and samples the same two queries again, turning each pair of readings into a percentage. Only
 * the processor sample is required; a failed disk read leaves DiskLoadPercent unset. The column
 * definition classes at the end tell the list view how to display and group the three result
 * values.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Sensors;
using Cysaren.SensorLibrary.SensorControls;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Management.CIMV2;
using log4net;
using NHibernate;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;
using NHProperty = NHibernate.Mapping.Attributes.PropertyAttribute;

namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
    /// <summary>
    /// NHibernate stores this sensor in its own table, joined to the WmiSensor table through the
    /// WmiSensor_Id key column; SensorEditor attaches EditSensorWmiCpuLoad as its editing UI.
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(WmiSensor))]
    [NHibernate.Mapping.Attributes.Key(1, Column = "WmiSensor_Id")]
    [SentinelSince(Version = "1.6.0.4")]
    [SentinelObject(Group = SensorGroupEnum.System, HelpUrl = "Sensors_SystemloadSensor.html")]
    [SensorEditor(typeof(EditSensorWmiCpuLoad))]
    public class WmiCpuSensor : WmiSensor, IProvideInitialSetup
    {
        #region Constants

        private const string cPerformanceCounterCatMemory = "Memory";
        private const string cPerformanceCounterCatPhysicalDisk = "PhysicalDisk";
        private const string cPerformanceCounterCatProcessor = "Processor";
        private const string cPerformanceCounterCountAvailableMBytes = "Available MBytes";
        private const string cPerformanceCounterCountDiskTime = "% Disk Time";
        private const string cPerformanceCounterCountProcessorTime = "% Processor Time";
        private const string cPerformanceCounterInstance_Total = "_Total";
        private const string cPercentProcessorTime = "PercentProcessorTime";
        private const string cTimeStamp_Sys100NS = "TimeStamp_Sys100NS";
        private const string cInterruptsPersec = "InterruptsPersec";
        private const int cDefaultSleepInterval = 500;

        #endregion

        private static readonly ILog logger = LogManager.GetLogger(typeof(WmiCpuSensor));

        #region Properties

        /// <summary>
        /// Milliseconds Check aims to leave between the first and second counter samples. It is
        /// persisted but hidden from the editor and property grids.
        /// </summary>
        private int m_SleepInterval = cDefaultSleepInterval;
        [DefaultValue(cDefaultSleepInterval)]
        [Visibility(Visibility.None)]
        [NHProperty]
        [Browsable(false)]
        public virtual int SleepInterval
        {
            get { return m_SleepInterval; }
            set { m_SleepInterval = value; }
        }

        #endregion

        public WmiCpuSensor()
        {
            ManagementPath = "";
        }

        public override void SetupInitialValues()
        {
            base.SetupInitialValues();
        }

        public override SensorData CreateSensorData()
        {
            return new WmiCpuSensorData();
        }

        /// <summary>
        /// The default condition compares with Greater and carries the default mail action; its
        /// description is formatted with the sensor name and runtime type name.
        /// </summary>
        public override Condition CreateDefaultCondition()
        {
            ConditionRelation condition = new ConditionRelation();
            condition.Name = Condition.DefaultConditionName;
            condition.Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name);
            condition.PropertyName = "";
            condition.Operator = ConditionOperator.Greater;
            condition.Value = "";
            condition.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
            return condition;
        }

        public override CheckResult Check()
        {
            ResetSensorData();
            WmiCpuSensorData data = (WmiCpuSensorData)SensorData;
            // One session serves every query. processorQuery and diskQuery are built once and run
            // twice, so both samples read the same counters.
            WmiSession session = new WmiSession(UncHostCleared, Username, PasswordPlain, Domain);
            ISelectQuery<Win32_PerfRawData_PerfOS_Processor> processorQuery = session.Query<Win32_PerfRawData_PerfOS_Processor>()
                .Select(p => p.PercentProcessorTime, p => p.Timestamp_Sys100NS)
                .Where(p => p.Name == "");
            try
            {
                Win32_PerfRawData_PerfOS_Processor processor = processorQuery.FirstOrDefault();
                // Without a processor sample no usage can be derived, so the check throws
                // SensorCheckException, which is not caught here and leaves the method.
                if (processor == null)
                {
                    throw new SensorCheckException("");
                }
                double processorTimeStart = Convert.ToDouble(processor.PercentProcessorTime);
                ulong timestampStart = processor.Timestamp_Sys100NS;
                // Zero marks that no disk start sample was taken, and the disk calculation below
                // is skipped in that case.
                ulong diskTimestampStart = 0ul;
                ulong diskTimeStart = 0ul;

                ISelectQuery<Win32_PerfRawData_PerfDisk_PhysicalDisk> diskQuery = session.Query<Win32_PerfRawData_PerfDisk_PhysicalDisk>()
                    .Select(d => d.PercentDiskTime, d => d.Timestamp_Sys100NS)
                    .Where(d => d.Name == "");
                // A failure reading the disk counters is only logged at debug level, so it does
                // not stop CPU and memory reporting.
                try
                {
                    Win32_PerfRawData_PerfDisk_PhysicalDisk disk = diskQuery.FirstOrDefault();
                    diskTimestampStart = disk.Timestamp_Sys100NS;
                    diskTimeStart = disk.PercentDiskTime;
                }
                catch (Exception ex)
                {
                    logger.Debug("" + ex);
                }

                // Times the memory query so the sleep below can subtract it, keeping the gap
                // between the two samples near SleepInterval.
                int elapsed = Environment.TickCount;
                Win32_PerfRawData_PerfOS_Memory memory = session.Query<Win32_PerfRawData_PerfOS_Memory>()
                    .Select(m => m.AvailableBytes)
                    .FirstOrDefault();
                ulong availableBytes = memory.AvailableBytes;
                // Dividing bytes by 1024 gives kilobytes: 2,147,483,648 bytes become 2,097,152.
                data.MemoryAvailable = (long)(availableBytes/1024);
                elapsed = Environment.TickCount - elapsed;

                int sleepInterval = SleepInterval;
                // Example: with the default 500 ms and a memory query taking 120 ms, the thread
                // sleeps 380 ms. If the query took 500 ms or more, there is no sleep.
                if (sleepInterval - elapsed > 0)
                {
                    Thread.Sleep(sleepInterval - elapsed);
                }

                processor = processorQuery.FirstOrDefault();
                double processorTimeEnd = Convert.ToDouble(processor.PercentProcessorTime);
                ulong timestampEnd = processor.Timestamp_Sys100NS;
                // Equal timestamps would divide by zero, so CpuUsagePercent is not set in that
                // case.
                if (timestampEnd - timestampStart != 0ul)
                {
                    // The raw PercentProcessorTime counter grows with idle time, so usage is one
                    // minus the idle fraction. A counter rise of 3,000,000 over a timestamp rise
                    // of 5,000,000 gives (1 - 0.6) * 100 = 40%.
                    data.CpuUsagePercent = (float)((1d - (processorTimeEnd - processorTimeStart) / (timestampEnd - timestampStart)) * 100d);
                    // An idle fraction above one would give a negative usage, which is clamped to
                    // 0.
                    if (data.CpuUsagePercent < 0)
                    {
                        data.CpuUsagePercent = 0f;
                    }
                }

                ulong diskTimestampEnd = 0ul;
                ulong diskTimeEnd = 0ul;
                // A failed second disk read is ignored without logging. The end values stay at
                // zero, so the check below skips the disk load.
                try
                {
                    Win32_PerfRawData_PerfDisk_PhysicalDisk disk = diskQuery.FirstOrDefault();
                    diskTimestampEnd = disk.Timestamp_Sys100NS;
                    diskTimeEnd = disk.PercentDiskTime;
                }
                catch (Exception)
                {
                }

                // Decimal keeps the raw counter values exact and lets the difference go negative
                // instead of wrapping as ulong would.
                decimal diskTimeStartValue = Convert.ToDecimal(diskTimeStart);
                decimal diskTimeEndValue = Convert.ToDecimal(diskTimeEnd);
                // Both samples must exist and the disk timestamp must have advanced; otherwise
                // DiskLoadPercent is left unset.
                if (diskTimestampStart != 0ul && diskTimestampEnd > diskTimestampStart)
                {
                    // Example: a disk-time rise of 2,500,000 while the timestamp rises by
                    // 5,000,000 gives 2,500,000 * 100 / 5,000,000 = 50%.
                    decimal diskTimeDelta = (diskTimeEndValue - diskTimeStartValue) * 100m;
                    ulong timestampDelta = diskTimestampEnd - diskTimestampStart;
                    decimal diskLoad = 0m;
                    if (timestampDelta != 0ul)
                    {
                        diskLoad = diskTimeDelta / Convert.ToDecimal(timestampDelta);
                    }
                    data.DiskLoadPercent = (float)diskLoad;
                    // Loads above 100 are capped at 100.
                    if (data.DiskLoadPercent > 100f)
                    {
                        data.DiskLoadPercent = 100f;
                    }
                }
            }
            catch (SocketException ex)
            {
                // A socket failure while reaching the host is reported as a warning carrying the
                // exception message, not as an error.
                return new CheckResult(ex.Message, SensorStatus.WARNING);
            }
            catch (UnauthorizedAccessException)
            {
                // Access denied maps to an error with the localized login failure text. Exception
                // types other than these two are not caught and leave the method.
                return new CheckResult(Properties.Resources.UnableToLoginOnTheHost, SensorStatus.ERROR);
            }
            return new CheckResult(SensorStatus.OK);
        }

        /// <summary>
        /// Reads one performance counter on UncHost through a throwaway PerformanceSensor and
        /// returns the value that sensor's Check stored in its result.
        /// </summary>
        private double PerformanceCheck(string pCategory, string pCounter, string pInstance)
        {
            PerformanceSensor sensor = new PerformanceSensor();
            sensor.MachineName = UncHost;
            sensor.CategoryName = pCategory;
            sensor.CounterName = pCounter;
            sensor.InstanceName = pInstance;
            sensor.Check();
            return sensor.PerformanceCounterSensorData.Result;
        }

        [Description("Migrates the database schema to the most actual version")]
        public static void MigrateSchema(IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
        {
            pIConfigureNHibernate.AlterTable(pSession, "", "", new SqlType(DbType.Int64));
        }
    }

    /// <summary>
    /// Base for the list-view column definitions below; binds each of them to WmiCpuSensorData.
    /// </summary>
    public class WmiCpuColumnDefinition : BaseColumnDefinition
    {
        public override Type SensorDataType
        {
            get { return typeof(WmiCpuSensorData); }
        }
    }

    /// <summary>
    /// The available-memory column takes up the remaining width of the list and groups its values
    /// through MegaByteSizeIntGroup.
    /// </summary>
    public class MemoryAvailableDefinition : WmiCpuColumnDefinition
    {
        public override bool FillsFreeSpace
        {
            get { return true; }
        }

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.All; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(MegaByteSizeIntGroup); }
        }
    }

    /// <summary>
    /// The disk load column offers every grouping option and groups its values as percentages
    /// through PercentageFloatGroup.
    /// </summary>
    public class DiskLoadPercentDefinition : WmiCpuColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.All; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(PercentageFloatGroup); }
        }
    }

    /// <summary>
    /// The CPU usage column offers every grouping option and groups its values as percentages
    /// through PercentageFloatGroup.
    /// </summary>
    public class CpuUsagePercentDefinition : WmiCpuColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.All; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(PercentageFloatGroup); }
        }
    }
}
