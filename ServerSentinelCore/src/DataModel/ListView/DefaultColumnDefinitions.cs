/*
 * Supplies column definitions for a sensor list view, each overriding base members with fixed
 * values: grouping mode, the group type used for grouping data, column widths, and a converter
 * that turns a cell value into display text. The two time columns turn a whole-number cell value
 * into a DateTime string and fall back to the value's own text when it does not parse.
 */
using System;
using System.Globalization;

using Cysaren.DataModel.UserControls;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.Utils;

using NHibernate.Mapping.Attributes;
using System.Windows.Forms;

namespace Cysaren.DataModel.ListView
{
    /// <summary>
    /// Overrides only GroupOptions, returning None; every other member keeps the base behaviour.
    /// </summary>
    public class DefaultNoneGroupingDefinition : BaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.None; }
        }
    }

    public class ResponseTimeDefiniton : BaseColumnDefinition
    {
        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.Aspect; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(ResponseTimeGroup); }
        }
    }

    public class CheckTimeDefiniton : BaseColumnDefinition
    {
        public override int Width
        {
            get { return 100; }
        }
        public override int MinimumWidth
        {
            get { return 110; }
        }

        /// <summary>
        /// Parses the cell text with current-culture number rules; NumberStyles.Number accepts
        /// signs, group separators and a decimal point, so "1,500" under en-US yields 1500, while
        /// "1.5" fails because a long cannot hold a fraction and the raw text is returned.
        /// </summary>
        public override string AspectToStringConverter(object pCellValue)
        {
            // There is no null check here, so the cell value must be non-null before ToString is
            // called; NullableDateTimeDefiniton adds that check.
            long lTimeMilliSeconds;
            if (long.TryParse(pCellValue.ToString(),
                              NumberStyles.Number,
                              CultureInfo.CurrentCulture.NumberFormat,
                              out lTimeMilliSeconds))
            {
                // DateTime(long) reads the number as 100-nanosecond ticks from DateTime.MinValue,
                // so 10000000 becomes one second past MinValue; a negative value or one above
                // DateTime.MaxValue.Ticks throws ArgumentOutOfRangeException.
                var lDateTime = new DateTime(lTimeMilliSeconds);
                // ToString without arguments uses the current culture's general date and time
                // pattern.
                return lDateTime.ToString();
            }
            return pCellValue.ToString();
        }

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.None; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(CheckTimeGroup); }
        }
    }

    public class NullableDateTimeDefiniton : BaseColumnDefinition
    {
        public override int Width
        {
            get { return 100; }
        }
        public override int MinimumWidth
        {
            get { return 110; }
        }

        public override string AspectToStringConverter(object pCellValue)
        {
            // A null cell yields an empty string instead of reaching ToString; otherwise the path
            // matches CheckTimeDefiniton.
            if (pCellValue == null) return string.Empty;

            long lTimeMilliSeconds;
            if (long.TryParse(pCellValue.ToString(),
                              NumberStyles.Number,
                              CultureInfo.CurrentCulture.NumberFormat,
                              out lTimeMilliSeconds))
            {
                var lDateTime = new DateTime(lTimeMilliSeconds);
                return lDateTime.ToString();
            }
            return pCellValue.ToString();
        }

        public override SensorListViewGroup GroupOptions
        {
            get { return SensorListViewGroup.None; }
        }

        public override Type GroupingDataType
        {
            get { return typeof(CheckTimeGroup); }
        }
    }
}
