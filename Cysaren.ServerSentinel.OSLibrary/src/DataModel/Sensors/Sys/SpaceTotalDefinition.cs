namespace Cysaren.DataModel.Sensors.Sys
{
    /// <summary>
    /// Definition which collects the total capacity of a logical disk, in bytes.
    /// </summary>
    public class SpaceTotalDefinition : WmiDiskColumnDefinition
    {
        public override Cysaren.DataModel.ListView.SensorListViewGroup GroupOptions
        {
            get { return Cysaren.DataModel.ListView.SensorListViewGroup.UseNumericRanges; }
        }

        public override System.Type GroupingDataType
        {
            get { return typeof(Cysaren.DataModel.SizeLongGroup); }
        }
    }
}
