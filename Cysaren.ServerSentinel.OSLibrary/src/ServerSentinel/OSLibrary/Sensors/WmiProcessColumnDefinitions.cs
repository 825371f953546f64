/*
 * Describes the list-view columns for the process sensor's readings and carries one CPU reading
 * between methods. QueryRawDataResult pairs a CPU load with a private-bytes count, as produced by
 * the sensor's two-sample CPU query. WmiProcessColumnDefinition ties each column to
 * WmiProcessSensorData. Each subclass groups by count and picks a grouping type that matches the
 * unit of its value.
 */
using System;

using Cysaren.DataModel;
using Cysaren.DataModel.ListView;
using NHibernate.Mapping.Attributes;


namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
    /// <summary>
    /// CpuLoad is a whole percentage from 0 to 100, or -1 when both samples carry the same
    /// timestamp. PrivateBytes is taken from the first sample only.
    /// </summary>
    public class QueryRawDataResult
    	{
    		public int CpuLoad { get; set; }
    		public long PrivateBytes { get; set; }
            public QueryRawDataResult(int pCpuLoad, long pPrivateBytes)
            {
                CpuLoad= pCpuLoad;
                PrivateBytes= pPrivateBytes;
            }
    	}

    /// <summary>
    /// Every subclass inherits this data type, so each column reads its values from
    /// WmiProcessSensorData records.
    /// </summary>
    public class WmiProcessColumnDefinition : BaseColumnDefinition
    {
        public override Type SensorDataType
        {
            get
            {
                return typeof(WmiProcessSensorData);
            }
        }

    }

    public class ThreadCountDefinition : WmiProcessColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get
            {
                return SensorListViewGroup.ByCount;
            }
        }
        public override Type GroupingDataType
        {
            get
            {
                return typeof(CountGroup);
            }
        }
    }

    public class CpuLoadDefinition : WmiProcessColumnDefinition
    {
        /// <summary>
        /// CpuLoadDefinition is the only column in this file that overrides this property to claim
        /// the list's spare width.
        /// </summary>
        public override bool FillsFreeSpace
        {
            get
            {
                return true;
            }
        }
        public override SensorListViewGroup GroupOptions
        {
            get
            {
                return SensorListViewGroup.ByCount;
            }
        }
        public override Type GroupingDataType
        {
            get
            {
                // The CPU value is an int percentage, for example 12 after 12.5 is truncated, so
                // it uses the integer percentage group.
                return typeof(PercentageIntegerGroup);
            }
        }
    }

    /// <summary>
    /// The three memory columns differ only in their grouping type: the megabyte and kilobyte
    /// columns use double-based groups, and the byte column uses a long-based group.
    /// </summary>
    public class MemoryUsageMegabytesDefinition : WmiProcessColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get
            {
                return SensorListViewGroup.ByCount;
            }
        }
        public override Type GroupingDataType
        {
            get
            {
                return typeof(MegaByteSizeDoubleGroup);
            }
        }
    }

    public class MemoryUsageKilobytesDefinition : WmiProcessColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get
            {
                return SensorListViewGroup.ByCount;
            }
        }
        public override Type GroupingDataType
        {
            get
            {
                return typeof(KiloByteSizeDoubleGroup);
            }
        }
    }

    public class MemoryUsageBytesDefinition : WmiProcessColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get
            {
                return SensorListViewGroup.ByCount;
            }
        }
        public override Type GroupingDataType
        {
            get
            {
                return typeof(ByteSizeLongGroup);
            }
        }
    }

}
