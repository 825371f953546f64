/*
 * Names the self-monitoring attribute identifiers as single-byte values, so a SmartAttribute or
 * SmartThreshold can read its type byte straight into this enum.
 */
namespace Cysaren.ServerSentinel.HarddiskLibrary.Sensors
{
    /// <summary>
    /// Backed by byte to fill exactly one byte in the packed records; identifiers not listed, such
    /// as those between 0x0D and 0xBF, still fit but match no name.
    /// </summary>
    public enum SmartAttributeType : byte
    {
        /// <summary>
        /// Zero, so a default SmartAttribute or SmartThreshold reports Invalid until a type is read
        /// in.
        /// </summary>
        Invalid = 0,
        NotSupported = Invalid,
        Unknown = Invalid,
        Reserved = 0xFF,
        ReadErrorRate = 0x01,
        ThroughputPerformance = 0x02,
        SpinUpTime = 0x03,
        StartStopCount = 0x04,
        ReallocatedSectorCount = 0x05,
        ReadChannelMargin = 0x06,
        SeekErrorRate = 0x07,
        SeekTimePerformance = 0x08,
        PowerOnHoursCount = 0x09,
        SpinupRetryCount = 0x0A,
        CalibrationRetryCount = 0x0B,
        PowerCycleCount = 0x0C,
        SoftReadErrorRate = 0x0D,
        /// <summary>
        /// Numbering jumps from 0x0D to 0xBF here; values in that gap have no name.
        /// </summary>
        GSenseErrorRate = 0xBF,
        PowerOffRetractCount = 0xC0,
        LoadUnloadCycleCount = 0xC1,
        Temperature = 0xC2,
        HardwareECCRecovered = 0xC3,
        ReallocationEventCount= 0xC4,
        CurrentPendingSectorCount= 0xC5,
        UncorrectableSectorCount = 0xC6,
        UltraDMACRCErrorRate = 0xC7,
        WriteErrorRate = 0xC8,
        SoftReadErrorRate2 = 0xC9,
        DataAddressMarkErrors = 0xCA,
        RunOutCancel = 0xCB,
        SoftECCCorrection = 0xCC,
        ThermalAsperityRate = 0xCD,
        FlyingHeight = 0xCE,
        SpinHighCurrent = 0xCF,
        SpinBuzz = 0xD0,
        OfflineSeekPerformance = 0xD1,
        DiskShift = 0xDC,
        GSenseErrorRate2 = 0xDD,
        LoadedHours = 0xDE,
        LoadUnloadRetryCount = 0xDF,
        LoadFriction = 0xE0,
        LoadUnloadCycleCount2 = 0xE1,
        LoadinTime = 0xE2,
        TorqueAmplificationCount = 0xE3,
        PowerOffRetractCount2 = 0xE4,
        GMRHeadAmplitude = 0xE6,
        Temperature2 = 0xE7,
        HeadFlyingHours = 0xF0,
        ReadErrorRetryRate = 0xFA
    }
}
