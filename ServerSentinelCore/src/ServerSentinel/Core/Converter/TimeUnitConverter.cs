/*
 * Formats a numeric property value as a duration the same way the byte converter does: the value
 * is read as a 64-bit integer and formatted through the time formatting settings, optionally
 * pinned to one TimeUnit.
 */
using System;
using Cysaren.Utils;
using Cysaren.DataModel.Attributes;
using System.Globalization;
using Cysaren.ServerSentinel.Core.Configuration;

namespace Cysaren.ServerSentinel.Core.Converter
{
    public class TimeUnitConverter : BaseFormattedTypeConverter
    {
        public override FormattedObject FormatObject(Object pValue)
        {
            FormattingOptions<TimeUnit> options = Configuration.Settings.TimeFormattingOptions;

            return UnitFormatter.FormatTime(Convert.ToInt64(pValue, CultureInfo.InvariantCulture), options);
        }

        public override FormattedObject FormatObject(Object pValue, int pUnitIndex)
        {
            FormattingOptions<TimeUnit> options = Configuration.Settings.TimeFormattingOptions;
            // TargetUnit is the TimeUnit member whose numeric value equals pUnitIndex; the base
            // three-argument overload drops the decimals count and ends here.
            options.Mode = FormattingMode.SpecificUnit;
            options.TargetUnit = (TimeUnit) pUnitIndex;

            return UnitFormatter.FormatTime(Convert.ToInt64(pValue, CultureInfo.InvariantCulture), options);
        }
    }
}
