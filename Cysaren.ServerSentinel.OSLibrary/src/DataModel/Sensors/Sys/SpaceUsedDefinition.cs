namespace Cysaren.DataModel.Sensors.Sys
{
    /// <summary>
    /// Definition which collects the used disk space of a logical disk, in bytes.
    /// </summary>
    public class SpaceUsedDefinition : WmiDiskColumnDefinition
    {
        public override Cysaren.DataModel.ListView.SensorListViewGroup GroupOptions
        {
            get { return Cysaren.DataModel.ListView.SensorListViewGroup.UseNumericRanges; }
        }

        public override System.Type GroupingDataType
        {
            get { return typeof(Cysaren.DataModel.ByteSizeLongGroup); }
        }
    }
}
