/*
 * Defines a list-view column for humidity sensor data. The column stretches to fill leftover width
 * and groups rows by their value. It uses PercentageDoubleGroup as the grouping type, so values
 * are bucketed as percentages.
 */
using System;
using Cysaren.DataModel;
using Cysaren.DataModel.ListView;

namespace Cysaren.ServerSentinel.UsbLibrary.Sensors
{
    public class PercentColumnDefinition : BaseColumnDefinition
    {
        public override Type SensorDataType
        {
            get { return typeof(HardwareHumidityData); }
        }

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
                return SensorListViewGroup.Value;
            }
        }

        public override Type GroupingDataType
        {
            get
            {
                return typeof(PercentageDoubleGroup);
            }
        }
    }
}
