/*
 * Defines list-view columns for disk sensor data. A shared base fixes SensorDataType to
 * DiskSensorData, and each subclass returns Aspect grouping plus a group type matching its unit:
 * kilobyte, megabyte and gigabyte columns use double-based size groups, the percentage columns a
 * percentage group, and the byte columns long-based groups. The three byte columns also render
 * values through UnitFormatter with the global byte formatting options, and show the raw text for
 * anything that is not an integer.
 */
using System;

using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Utils;

using NHibernate.Mapping.Attributes;

namespace Cysaren.DataModel.ListView
{
    /// <summary>
    /// Every disk column derives from this class so SensorDataType is set in one place; a disk
    /// column derived directly from BaseColumnDefinition would keep the base value instead of
    /// DiskSensorData.
    /// </summary>
    public class DiskBaseColumnDefinition : BaseColumnDefinition
    {
        public override Type SensorDataType
        {
            get { return typeof(DiskSensorData); }
        }
    }

    /// <summary>
    /// The kilobyte, megabyte and gigabyte columns differ from one another only in the type
    /// returned by GroupingDataType.
    /// </summary>
    public class AvailableMegabytesDefinition : DiskBaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(MegaByteSizeDoubleGroup); }
        }
    }

    public class FreeGigabytesDefinition : DiskBaseColumnDefinition
    {
        /// <summary>
        /// FreeGigabytesDefinition is the only column in this file that returns true for
        /// FillsFreeSpace.
        /// </summary>
        public override bool FillsFreeSpace
        {
            get { return true; }
        }

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(GigaByteSizeDoubleGroup); }
        }
    }

    public class UsedGigabytesDefinition : DiskBaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(GigaByteSizeDoubleGroup); }
        }
    }

    public class AvailableGigabytesDefinition : DiskBaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(GigaByteSizeDoubleGroup); }
        }
    }

    public class UsedMegabytesDefinition : DiskBaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(MegaByteSizeDoubleGroup); }
        }
    }

    public class FreeMegabytesDefinition : DiskBaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(MegaByteSizeDoubleGroup); }
        }
    }

    public class AvailableKilobytesDefinition : DiskBaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(KiloByteSizeDoubleGroup); }
        }
    }

    public class UsedKilobytesDefinition : DiskBaseColumnDefinition
    {
        internal const string cCreateParentColumnQuery = "SELECT COUNT(*) FROM ExecutionTask";
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(KiloByteSizeDoubleGroup); }
        }
    }

    public class FreeKilobytesDefinition : DiskBaseColumnDefinition
    {
        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴅ(int pOffset, int pLength, int pKey)
        {
            return string.Empty;
        }

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(KiloByteSizeDoubleGroup); }
        }
    }

    /// <summary>
    /// Free and used percentage columns share PercentageDoubleGroup as their grouping data type.
    /// </summary>
    public class FreePercentageDefinition : DiskBaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(PercentageDoubleGroup); }
        }
    }

    public class UsedPercentageDefinition : DiskBaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(PercentageDoubleGroup); }
        }
    }

    public class FreeBytesDefinition : DiskBaseColumnDefinition
    {
        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴈ(System.Type pContext, int pKey, int pLength)
        {
            return string.Empty;
        }

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            // Free bytes group by SizeLongGroup, whereas UsedBytesDefinition and
            // TotalBytesDefinition use ByteSizeLongGroup.
            get { return typeof(SizeLongGroup); }
        }

        public override string AspectToStringConverter(object pCellValue)
        {
            long lByte;
            // long.TryParse without a NumberStyles argument uses the Integer style under the
            // current culture, so "1048576" parses but "1,048,576" or "12.5" fail and are shown
            // unchanged; the time columns, by contrast, accept group separators.
            if (long.TryParse(pCellValue.ToString(), out lByte))
            {
                // Settings.ByteFormattingOptions is read on each call, so the text reflects the
                // options in force when the cell is converted; the result of FormatByte is turned
                // into the display string with ToString.
                return UnitFormatter.FormatByte(lByte, ServerSentinel.Core.Configuration.Settings.ByteFormattingOptions).ToString();
            }
            else
            {
                // Non-integer values are displayed as their own text with no unit formatting.
                return pCellValue.ToString();
            }
        }
    }

    public class UsedBytesDefinition : DiskBaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(ByteSizeLongGroup); }
        }

        public override string AspectToStringConverter(object pCellValue)
        {
            long lByte;
            // Same parse-then-format path as the free-bytes column; the cell value must be
            // non-null, since ToString is called on it before parsing.
            if (long.TryParse(pCellValue.ToString(), out lByte))
            {
                return UnitFormatter.FormatByte(lByte, ServerSentinel.Core.Configuration.Settings.ByteFormattingOptions).ToString();
            }
            else
            {
                return pCellValue.ToString();
            }
        }
    }

    public class TotalBytesDefinition : DiskBaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(ByteSizeLongGroup); }
        }

        public override string AspectToStringConverter(object pCellValue)
        {
            long lByte;
            // Total bytes use the identical conversion, so the free, used and total byte columns
            // all render with the same global formatting options.
            if (long.TryParse(pCellValue.ToString(), out lByte))
            {
                return UnitFormatter.FormatByte(lByte, ServerSentinel.Core.Configuration.Settings.ByteFormattingOptions).ToString();
            }
            else
            {
                return pCellValue.ToString();
            }
        }
    }
}
