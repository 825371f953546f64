/*
 * Column definitions for size sensors and performance counters. SizeSensorDefinition binds columns
 * to SizeSensorData. The raw size column groups by SizeLongGroup and fills spare width, and the
 * kilobyte, megabyte and gigabyte variants each group by a matching double-valued group. The
 * allocated-size column reuses the raw size settings but rebinds them to DirectorySensorData.
 */
using Cysaren.ServerSentinel.Core.Sensors;
using System;

namespace Cysaren.DataModel.ListView
{
    public class SizeSensorDefinition : BaseColumnDefinition
    {
        public override Type SensorDataType => typeof(SizeSensorData);
    }

    public class SizeColumnDefinition : SizeSensorDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override bool FillsFreeSpace => true;
        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;
        public override Type GroupingDataType => typeof(SizeLongGroup);

        #endregion
    }

    public class AllocatedSizeColumnDefinition : SizeColumnDefinition
    {
        /// <summary>Hidden-string table: zeroes (see README).</summary>
        internal static byte[] Ⴃ = new byte[116];

        #region Overrides of BaseColumnDefinition

        /// <summary>
        /// Free-space filling and SizeLongGroup grouping are inherited from SizeColumnDefinition;
        /// only the sensor data type changes here.
        /// </summary>
        public override Type SensorDataType => typeof(DirectorySensorData);

        #endregion
    }

    public class SizeKilobytesColumnDefinition : SizeSensorDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;

        /// <summary>
        /// Unlike the raw size column, the scaled columns do not override FillsFreeSpace, and they
        /// group by double-valued group types.
        /// </summary>
        public override Type GroupingDataType => typeof(KiloByteSizeDoubleGroup);

        #endregion
    }

    public class SizeMegabytesColumnDefinition : SizeSensorDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;
        public override Type GroupingDataType => typeof(MegaByteSizeDoubleGroup);

        #endregion
    }

    public class SizeGigabytesColumnDefinition : SizeSensorDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;
        public override Type GroupingDataType => typeof(GigaByteSizeDoubleGroup);

        #endregion
    }

    public class PerformanceCounterColumn : BaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        /// <summary>
        /// Nothing else is overridden, so width and grouping come entirely from
        /// BaseColumnDefinition.
        /// </summary>
        public override System.Type SensorDataType => typeof (PerformanceCounterSensorData);

        #endregion
    }
}
