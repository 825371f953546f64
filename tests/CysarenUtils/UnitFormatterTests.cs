/*
 * Checks how UnitFormatter picks the unit for a byte count under each FormattingMode and
 * threshold, and how a time given in milliseconds is shown in minutes.
 */
using System.Globalization;
using System.Threading;
using Cysaren.Utils;
using Xunit;

namespace Cysaren.Tests.CysarenUtils
{
    public class UnitFormatterTests
    {
        public UnitFormatterTests()
        {
            // xUnit builds this class anew for each test, so every test runs with the invariant
            // culture's point and comma.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        private static FormattingOptions<ByteUnit> Bytes(FormattingMode pMode, ByteUnit pTarget, int pThreshold)
        {
            // Every byte case uses two decimals; the threshold is passed through as given.
            return new FormattingOptions<ByteUnit> { Mode = pMode, TargetUnit = pTarget, NumberOfDecimals = 2, CustomThreshold = pThreshold };
        }

        [Fact]
        public void DefaultModeTakesTheLargestUnitOfAtLeastOne()
        {
            // 1536 / 1024 = 1.5, so the value is shown in kilobytes, and Index reports the chosen
            // unit.
            var vResult = UnitFormatter.FormatByte(1536, Bytes(FormattingMode.Default, ByteUnit.Byte, 0));
            Assert.Equal("1.50 KB", vResult.ToString());
            Assert.Equal((int)ByteUnit.KiloByte, vResult.Index);
            // 512 is under one kilobyte, so it stays in bytes and is written without decimals.
            Assert.Equal("512 Byte", UnitFormatter.FormatByte(512, Bytes(FormattingMode.Default, ByteUnit.Byte, 0)).ToString());
        }

        [Fact]
        public void ThresholdKeepsTheSmallerUnit()
        {
            // With a threshold of 10000, 5000 stays in bytes. 20000 passes the threshold and
            // becomes 20000 / 1024 = 19.53 KB.
            Assert.Equal("5,000 Byte", UnitFormatter.FormatByte(5000, Bytes(FormattingMode.Default, ByteUnit.Byte, 10000)).ToString());
            Assert.Equal("19.53 KB", UnitFormatter.FormatByte(20000, Bytes(FormattingMode.Default, ByteUnit.Byte, 10000)).ToString());
        }

        [Fact]
        public void TargetUnitFallsBackBelowOneUnitButSpecificUnitDoesNot()
        {
            Assert.Equal("2.00 MB", UnitFormatter.FormatByte(2 * 1024 * 1024, Bytes(FormattingMode.TargetUnit, ByteUnit.MegaByte, 0)).ToString());
            // 10240 bytes is under one megabyte, so TargetUnit falls back to 10240 / 1024 = 10 KB.
            // SpecificUnit keeps megabytes and rounds 0.0098 to 0.01.
            Assert.Equal("10.00 KB", UnitFormatter.FormatByte(10240, Bytes(FormattingMode.TargetUnit, ByteUnit.MegaByte, 0)).ToString());
            Assert.Equal("0.01 MB", UnitFormatter.FormatByte(10240, Bytes(FormattingMode.SpecificUnit, ByteUnit.MegaByte, 0)).ToString());
        }

        [Fact]
        public void TimeIsGivenInMilliseconds()
        {
            var vOptions = new TimeFormattingOptions(90000L, FormattingMode.Default, 0, 1, TimeUnit.MilliSeconds);
            // 90000 ms is 90 s, which is shown as 1.5 min.
            Assert.Equal("1.5 min", UnitFormater.AutomaticFormattedValue(vOptions).ToString());
        }
    }
}
