/*
 * Declares the temperature column of the sensor list: it applies to ClewareTemperatureData, keeps
 * its own width instead of filling free space, and always groups its rows using
 * TemperatureDoubleGroup.
 */
using System;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.ListView;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;

namespace Cysaren.ServerSentinel.UsbLibrary.Sensors
{
    public class TemperatureColumnDefinition : BaseColumnDefinition
    {
        #region SensorViewColumn

        public override Type SensorDataType
        {
            get { return typeof(ClewareTemperatureData); }
        }

        public override bool FillsFreeSpace
        {
            get { return false; }
        }

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Always; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(TemperatureDoubleGroup); }
        }
        #endregion // SensorViewColumn

    }
}
