/*
 * A single column definition for DNSSensorData. It takes up spare row width and keeps default
 * grouping, with no grouping type of its own.
 */
using System;

namespace Cysaren.DataModel.ListView
{
    public class RecordsDefinition : BaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override Type SensorDataType => typeof(Cysaren.ServerSentinel.Core.Sensors.DNSSensorData);
        public override bool FillsFreeSpace => true;
        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Default;

        #endregion
    }
}
