/*
 * Disk column definitions built on DiskBaseColumnDefinition. Totals in megabytes and kilobytes are
 * grouped by double-valued size groups. Available bytes is grouped by ByteSizeLongGroup and has a
 * converter that renders each aspect value as a formatted byte size.
 */
namespace Cysaren.DataModel.ListView
{
    public class TotalMegabytesDefinition : DiskBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;

        public override System.Type GroupingDataType => typeof(MegaByteSizeDoubleGroup);

        #endregion

    }

    public class TotalKilobytesDefinition : DiskBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;

        public override System.Type GroupingDataType => typeof(KiloByteSizeDoubleGroup);

        #endregion

    }

    public class AvailableBytesDefinition : DiskBaseColumnDefinition
    {
        #region Overrides of BaseColumnDefinition

        public override SensorListViewGroup GroupOptions => SensorListViewGroup.Aspect;

        public override System.Type GroupingDataType => typeof(ByteSizeLongGroup);

        /// <summary>
        /// Parses the cell's string form as a long and formats it with the configured byte options.
        /// Anything that does not parse, such as "n/a" or a fractional "1536.5", is returned
        /// unchanged. A null cell throws, because ToString is called on it directly.
        /// </summary>
        public override string AspectToStringConverter(object pCellValue)
        {
            long size;
            if (long.TryParse(pCellValue.ToString(), out size))
                return Cysaren.Utils.UnitFormatter.FormatByte(size, Cysaren.ServerSentinel.Core.Configuration.Settings.ByteFormattingOptions).ToString();
            else
                return pCellValue.ToString();
        }

        #endregion
    }
}
