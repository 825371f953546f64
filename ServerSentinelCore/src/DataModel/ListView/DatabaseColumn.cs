/*
 * Column definitions for database sensor results. A shared base ties every column to
 * DatabaseSensorData, and each subclass changes only sizing and grouping. The result column fills
 * spare width and has grouping set to None, while the two row counters use aspect grouping with
 * CountGroup.
 */
using System;

namespace Cysaren.DataModel.ListView
{
    public class DatabaseColumnDefinition : BaseColumnDefinition
    {
        public override Type SensorDataType => typeof(ServerSentinel.Core.Sensors.DatabaseSensorData);
    }

    public class ResultDefinition : DatabaseColumnDefinition
    {
        /// <summary>Hidden-string table: zeroes (see README).</summary>
        internal static byte[] Ⴐ = new byte[467];

        public override bool FillsFreeSpace => true;
        public override SensorListViewGroup GroupOptions => SensorListViewGroup.None;
    }

    public class RecordsAffectedDefinition : DatabaseColumnDefinition
    {
        /// <summary>
        /// Records affected and rows selected are configured the same way, so a change to one
        /// usually belongs in the other too.
        /// </summary>
        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;
        public override Type GroupingDataType => typeof(CountGroup);
    }

    public class RowsSelectedDefinition : DatabaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;
        public override Type GroupingDataType => typeof(CountGroup);
    }
}
