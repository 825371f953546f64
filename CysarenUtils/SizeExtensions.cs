using System;
using Cysaren.Utils;

namespace Cysaren
{
    /// <summary>
    /// Byte counts as readable sizes. In namespace Cysaren so that every Cysaren.* namespace sees it.
    /// </summary>
    public static class SizeExtensions
    {
        private static readonly FormattingOptions<ByteUnit> cAutomatic = new FormattingOptions<ByteUnit> { Mode = FormattingMode.Default, NumberOfDecimals = 2 };

        /// <summary>
        /// The byte count in the largest unit of at least 1 (e.g. "10 Byte", "1.50 KB", "3.00 MB").
        /// </summary>
        public static string ConvertBytesToHumanReadableSizeString(this long pBytes)
        {
            return UnitFormatter.FormatByte(pBytes, cAutomatic).ToString();
        }

        public static string ConvertBytesToHumanReadableSizeString(this int pBytes)
        {
            return ConvertBytesToHumanReadableSizeString((long)pBytes);
        }

        public static string ConvertBytesToHumanReadableSizeString(this double pBytes)
        {
            return UnitFormatter.Format(pBytes, FormattingMode.Default, 0, 2, 0, UnitFormatter.cByteUnits, UnitFormatter.cByteFactors).ToString();
        }
    }
}
