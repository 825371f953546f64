/*
 * HTTP column definitions: the base ties each column to HttpSensorData, and the subclasses choose
 * only width and grouping. Content length uses aspect grouping through LengthGroup, while the
 * content column fills spare width and keeps default grouping.
 */
using System;

namespace Cysaren.DataModel.ListView
{
    public class HTTPBaseColumnDefinition : BaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override Type SensorDataType => typeof(Cysaren.ServerSentinel.Core.Sensors.HttpSensorData);

        #endregion
    }

    public class ContentLengthDefinition : HTTPBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;

        public override Type GroupingDataType => typeof(LengthGroup);

        #endregion
    }

    public class ContentDefinition : HTTPBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override bool FillsFreeSpace => true;
        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Default;

        #endregion
    }
}
