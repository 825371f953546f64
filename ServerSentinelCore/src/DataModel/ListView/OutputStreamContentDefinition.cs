/*
 * A single column definition for ExecSensorData results, with default grouping and no overrides
 * beyond the sensor type.
 */
using System;

namespace Cysaren.DataModel.ListView
{
    public class OutputStreamContentDefinition : BaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override Type SensorDataType => typeof(Cysaren.ServerSentinel.Core.Sensors.ExecSensorData);
        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Default;

        #endregion
    }
}
