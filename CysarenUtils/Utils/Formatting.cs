using System;
using System.Globalization;

namespace Cysaren.Utils
{
    /// <summary>
    /// How a value is given its unit.
    /// </summary>
    public enum FormattingMode
    {
        /// <summary>The largest unit whose value is at least 1; a smaller unit is kept while the value stays below the threshold.</summary>
        Default = 0,
        /// <summary>The target unit; values below one target unit are formatted as in <see cref="Default"/>.</summary>
        TargetUnit = 1,
        /// <summary>Always the target unit.</summary>
        SpecificUnit = 2,
        /// <summary>Always the target unit (one single unit for a series of values).</summary>
        Singular = 3,
    }

    /// <summary>
    /// Units of a byte count (factor 1024).
    /// </summary>
    public enum ByteUnit
    {
        Byte = 0,
        KiloByte = 1,
        MegaByte = 2,
        GigaByte = 3,
        TeraByte = 4,
    }

    /// <summary>
    /// Units of a size (factor 1024).
    /// </summary>
    public enum SizeUnit
    {
        Byte = 0,
        KB = 1,
        MB = 2,
        GB = 3,
        TB = 4,
    }

    /// <summary>
    /// Units of a duration given in milliseconds.
    /// </summary>
    public enum TimeUnit
    {
        MilliSeconds = 0,
        Seconds = 1,
        Minutes = 2,
        Hours = 3,
        Days = 4,
    }

    /// <summary>
    /// Options to format a value with a unit of <typeparamref name="TUnit"/>.
    /// </summary>
    public class FormattingOptions<TUnit> where TUnit : struct
    {
        public FormattingOptions()
        {
            Mode = FormattingMode.Default;
            NumberOfDecimals = 2;
        }

        public FormattingMode Mode { get; set; }

        public TUnit TargetUnit { get; set; }

        public int NumberOfDecimals { get; set; }

        /// <summary>
        /// In <see cref="FormattingMode.Default"/>: a unit is kept while the value in it stays below this number (0: one of the next unit).
        /// </summary>
        public int CustomThreshold { get; set; }
    }

    /// <summary>
    /// A value to format in bytes, with its options.
    /// </summary>
    public class SizeFormattingOptions : FormattingOptions<SizeUnit>
    {
        public SizeFormattingOptions(object pValue, FormattingMode pMode, int pThreshold, int pNumberOfDecimals, SizeUnit pTargetUnit)
        {
            Value = Convert.ToDouble(pValue, CultureInfo.InvariantCulture);
            Mode = pMode;
            CustomThreshold = pThreshold;
            NumberOfDecimals = pNumberOfDecimals;
            TargetUnit = pTargetUnit;
        }

        public double Value { get; set; }
    }

    /// <summary>
    /// A value to format in milliseconds, with its options.
    /// </summary>
    public class TimeFormattingOptions : FormattingOptions<TimeUnit>
    {
        public TimeFormattingOptions(object pValue, FormattingMode pMode, int pThreshold, int pNumberOfDecimals, TimeUnit pTargetUnit)
        {
            Value = Convert.ToDouble(pValue, CultureInfo.InvariantCulture);
            Mode = pMode;
            CustomThreshold = pThreshold;
            NumberOfDecimals = pNumberOfDecimals;
            TargetUnit = pTargetUnit;
        }

        public double Value { get; set; }
    }

    /// <summary>
    /// A formatted value: its number text, its unit and the index of the unit.
    /// </summary>
    public class FormattedObject
    {
        public FormattedObject()
        {
            Index = -1;
        }

        public FormattedObject(string pValue) : this(pValue, null)
        {
        }

        public FormattedObject(string pValue, string pUnitString)
        {
            Value = pValue;
            UnitString = pUnitString;
            Index = -1;
        }

        public FormattedObject(string pValue, string pUnitString, int pIndex)
        {
            Value = pValue;
            UnitString = pUnitString;
            Index = pIndex;
        }

        public string Value { get; set; }

        public string UnitString { get; set; }

        /// <summary>
        /// Index of the unit in its enum; -1 without a unit.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Text shown when there is no value.
        /// </summary>
        public string InvalidString { get; set; }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(Value))
                return InvalidString ?? Value ?? string.Empty;
            return string.IsNullOrEmpty(UnitString) ? Value : Value + " " + UnitString;
        }
    }

    /// <summary>
    /// Formats byte counts and durations with units.
    /// </summary>
    public static class UnitFormatter
    {
        internal static readonly string[] cByteUnits = { "Byte", "KB", "MB", "GB", "TB" };
        internal static readonly double[] cByteFactors = { 1024, 1024, 1024, 1024 };
        internal static readonly string[] cTimeUnits = { "ms", "s", "min", "h", "d" };
        internal static readonly double[] cTimeFactors = { 1000, 60, 60, 24 };

        public static FormattedObject FormatByte(long pBytes, FormattingOptions<ByteUnit> pOptions)
        {
            return Format(pBytes, pOptions.Mode, pOptions.CustomThreshold, pOptions.NumberOfDecimals, (int)pOptions.TargetUnit, cByteUnits, cByteFactors);
        }

        public static FormattedObject FormatTime(long pMilliSeconds, FormattingOptions<TimeUnit> pOptions)
        {
            return Format(pMilliSeconds, pOptions.Mode, pOptions.CustomThreshold, pOptions.NumberOfDecimals, (int)pOptions.TargetUnit, cTimeUnits, cTimeFactors);
        }

        /// <summary>
        /// Formats <paramref name="pValue"/> (given in the first unit) after <paramref name="pMode"/>.
        /// </summary>
        internal static FormattedObject Format(double pValue, FormattingMode pMode, int pThreshold, int pDecimals, int pTarget, string[] pUnits, double[] pFactors)
        {
            int vTarget = Math.Max(0, Math.Min(pUnits.Length - 1, pTarget));
            int vIndex;
            double vValue;
            switch (pMode)
            {
                case FormattingMode.SpecificUnit:
                case FormattingMode.Singular:
                    vIndex = vTarget;
                    vValue = InUnit(pValue, vIndex, pFactors);
                    break;
                case FormattingMode.TargetUnit:
                    vValue = InUnit(pValue, vTarget, pFactors);
                    if (Math.Abs(vValue) >= 1 || pValue == 0)
                    {
                        vIndex = vTarget;
                        break;
                    }
                    vIndex = Automatic(pValue, pThreshold, pFactors, out vValue);
                    break;
                default:
                    vIndex = Automatic(pValue, pThreshold, pFactors, out vValue);
                    break;
            }
            int vDecimals = vIndex == 0 && vValue == Math.Floor(vValue) ? 0 : Math.Max(0, pDecimals);
            return new FormattedObject(vValue.ToString("N" + vDecimals, CultureInfo.CurrentCulture), pUnits[vIndex], vIndex);
        }

        private static double InUnit(double pValue, int pIndex, double[] pFactors)
        {
            double vValue = pValue;
            for (int i = 0; i < pIndex; i++)
                vValue /= pFactors[i];
            return vValue;
        }

        private static int Automatic(double pValue, int pThreshold, double[] pFactors, out double pResult)
        {
            int vIndex = 0;
            double vValue = pValue;
            while (vIndex < pFactors.Length)
            {
                double vLimit = pThreshold > 0 ? Math.Max(pThreshold, pFactors[vIndex]) : pFactors[vIndex];
                if (Math.Abs(vValue) < vLimit)
                    break;
                vValue /= pFactors[vIndex];
                vIndex++;
            }
            pResult = vValue;
            return vIndex;
        }
    }

    /// <summary>
    /// Formats the values of <see cref="SizeFormattingOptions"/> and <see cref="TimeFormattingOptions"/>.
    /// </summary>
    public static class UnitFormater
    {
        public static FormattedObject AutomaticFormattedValue(SizeFormattingOptions pOptions)
        {
            return UnitFormatter.Format(pOptions.Value, pOptions.Mode, pOptions.CustomThreshold, pOptions.NumberOfDecimals, (int)pOptions.TargetUnit, UnitFormatter.cByteUnits, UnitFormatter.cByteFactors);
        }

        public static FormattedObject AutomaticFormattedValue(TimeFormattingOptions pOptions)
        {
            return UnitFormatter.Format(pOptions.Value, pOptions.Mode, pOptions.CustomThreshold, pOptions.NumberOfDecimals, (int)pOptions.TargetUnit, UnitFormatter.cTimeUnits, UnitFormatter.cTimeFactors);
        }
    }
}
