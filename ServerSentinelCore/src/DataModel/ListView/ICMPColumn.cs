/*
 * Column definitions for ICMP results, all sharing a base that binds them to ICMPSensorData.
 * Subclasses override only grouping and width. Timing columns use time groups, answered packets
 * use CountGroup, lost and total packets keep default grouping, and the loss percentage uses
 * PercentageDoubleGroup. Only the average-time column sets FillsFreeSpace.
 */
using System;

namespace Cysaren.DataModel.ListView
{
    /// <summary>
    /// Used as a base cass for ICMP List View Columns
    /// </summary>
    public class ICMPBaseColumnDefinition : BaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override Type SensorDataType => typeof(Cysaren.ServerSentinel.Core.Sensors.ICMPSensorData);
        #endregion
    }

    public class AverageTimeDefinition : ICMPBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override bool FillsFreeSpace => true;
        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;
        /// <summary>
        /// TimeDoubleGroup stores its thresholds as doubles, unlike the TimeGroup used by the
        /// minimum and maximum columns, whose thresholds are integers.
        /// </summary>
        public override Type GroupingDataType => typeof(TimeDoubleGroup);

        #endregion
    }

    public class StandardDeviationDefinition : ICMPBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;

        public override System.Type GroupingDataType => typeof(SizeDoubleGroup);

        #endregion
    }

    public class MinimumTimeDefiniton : ICMPBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;

        /// <summary>
        /// Minimum and maximum share TimeGroup, so both use the same millisecond bands, from under
        /// 10ms up to over one day.
        /// </summary>
        public override System.Type GroupingDataType => typeof(TimeGroup);

        #endregion

    }

    public class MaximumTimeDefinition : ICMPBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;

        public override System.Type GroupingDataType => typeof(TimeGroup);
        #endregion
    }

    public class AnswerPackagesDefinition : ICMPBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;

        public override System.Type GroupingDataType => typeof(CountGroup);

        #endregion
    }

    public class LostPackagesDefinition : ICMPBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        /// <summary>
        /// Lost and total packet columns keep default grouping and set no GroupingDataType, unlike
        /// the answered-packet column, which is grouped by CountGroup.
        /// </summary>
        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Default;

        #endregion
    }

    public class NumPackagesDefinition : ICMPBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Default;

        #endregion
    }

    public class LostPackagesPercentageDefinition : ICMPBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;

        /// <summary>
        /// The loss ratio has its own PercentageDoubleGroup bands, separate from the CountGroup
        /// used for answered packets.
        /// </summary>
        public override System.Type GroupingDataType => typeof(PercentageDoubleGroup);

        #endregion
    }
}
