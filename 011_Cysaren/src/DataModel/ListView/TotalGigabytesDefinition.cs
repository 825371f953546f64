namespace Cysaren.DataModel.ListView
{
    public class TotalGigabytesDefinition : DiskBaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override System.Type GroupingDataType
        {
            get { return typeof(GigaByteSizeDoubleGroup); }
        }
    }
}
