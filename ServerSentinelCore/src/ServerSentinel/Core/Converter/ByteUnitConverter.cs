/*
 * Formats a numeric property value as a byte size with the application's byte formatting settings,
 * either as configured or pinned to one chosen unit.
 */
using System;
using Cysaren.Utils;
using Cysaren.DataModel.Attributes;
using System.Globalization;
using Cysaren.ServerSentinel.Core.Configuration;

namespace Cysaren.ServerSentinel.Core.Converter
{
    public class ByteUnitConverter : BaseFormattedTypeConverter
    {
        /// <summary>Hidden-string table: zeroes (see README).</summary>
        internal static byte[] ႭႣ = new byte[219];

        public override FormattedObject FormatObject(Object pValue)
        {
            FormattingOptions<ByteUnit> options = Configuration.Settings.ByteFormattingOptions;

            // Convert.ToInt64 with the invariant culture parses a string "1024" the same on every
            // locale, and a null value becomes 0.
            return UnitFormatter.FormatByte(Convert.ToInt64(pValue, CultureInfo.InvariantCulture), options);
        }

        public override FormattedObject FormatObject(Object pValue, int pUnitIndex)
        {
            FormattingOptions<ByteUnit> options = Configuration.Settings.ByteFormattingOptions;
            // SpecificUnit mode makes the formatter use TargetUnit, the ByteUnit member whose
            // numeric value equals pUnitIndex, instead of the configured mode.
            options.Mode = FormattingMode.SpecificUnit;
            options.TargetUnit = (ByteUnit) pUnitIndex;
            
            return UnitFormatter.FormatByte(Convert.ToInt64(pValue, CultureInfo.InvariantCulture), options);
        }
    }
}
