/*
 * Numeric codes exchanged with the disk service through the COM interfaces declared alongside,
 * covering status, type, flag and notification values for providers, packs, disks, volumes,
 * subsystems, drives, LUNs and portals. Each value crosses the interface as a raw integer, so a
 * member's number carries the meaning, not its name or its position, and renumbering a member
 * breaks the match. Enums marked Flags are bit sets that are combined with OR and tested with AND;
 * the others hold exactly one value. Only Health and ObjectType are public.
 */
using System;

namespace Cysaren.DataModel.VDS.COM.Enumerations
{
    /// <summary>
    /// The codes fall in bands: 1 to 11 for volume, pack and disk work, the 50s for LUNs, the 60s
    /// for targets and portals, 101 for Format and the 200s for virtual disks. 51 has no member, so
    /// a received 51 prints as the bare number.
    /// </summary>
    internal enum AsyncOutputType
    {
        Unknown = 0,
        CreateVolume = 1,
        ExtendVolume = 2,
        ShrinkVolume = 3,
        AddVolumePlex = 4,
        BreakVolumePlex = 5,
        RemoveVolumePlex = 6,
        RepairVolumePlex = 7,
        RecoverPack = 8,
        ReplaceDisk = 9,
        CreatePartition = 10,
        Clean = 11,
        CreateLun = 50,
        AddLunPlex = 52,
        RemoveLunPlex = 53,
        ExtendLun = 54,
        ShrinkLun = 55,
        RecoverLun = 56,
        LoginToTarget = 60,
        LogoutFromTarget = 61,
        CreateTarget = 62,
        CreatePortalGroup = 63,
        DeleteTarget = 64,
        AddPortal = 65,
        RemovePortal = 66,
        DeletePortalGroup = 67,
        Format = 101,
        CreateVdisk = 200,
        AttachVdsik = 201,
        CompactVdsic = 202,
        MergeVdisk = 203,
        ExpandVdisk = 204,
    };

    /// <summary>
    /// Numbering skips 3, 6 and 7. The numbers for Online, NotReady, Offline and Failed recur in
    /// the drive, LUN, LUN plex and subsystem status types, so a raw 4 means Offline in each of
    /// them.
    /// </summary>
    internal enum ControllerStatus
    {
        Unknown = 0,
        Online = 1,
        NotReady = 2,
        NoMedia = 3,
        Offline = 4,
        Failed = 5,
        Removed = 8,
    };

    /// <summary>
    /// Values run from 1 to 0x45, with 0x3C and 0x3D unnamed. FileSystem (9) is declared before
    /// DiskFileSystem (8), which is harmless because only the numbers count. There is no zero
    /// member, so default(DeviceType) has no name, and Unknown is 0x22 rather than 0.
    /// </summary>
    internal enum DeviceType
    {
        Beep = 0x00000001,
        CdRom = 0x00000002,
        CdRomFileSystem = 0x00000003,
        Controller = 0x00000004,
        Datalink = 0x00000005,
        Dfs = 0x00000006,
        Disk = 0x00000007,
        FileSystem = 0x00000009,
        DiskFileSystem = 0x00000008,
        InportPort = 0x0000000a,
        Keyboard = 0x0000000b,
        Mailslot = 0x0000000c,
        MidiIn = 0x0000000d,
        MidiOut = 0x0000000e,
        Mouse = 0x0000000f,
        MultiUncProvider = 0x00000010,
        NamedPipe = 0x00000011,
        Network = 0x00000012,
        NetworkBrowser = 0x00000013,
        NetworkFileSystem = 0x00000014,
        Null = 0x00000015,
        ParallelPort = 0x00000016,
        PhysicalNetcard = 0x00000017,
        Printer = 0x00000018,
        Scanner = 0x00000019,
        SerialMousePort = 0x0000001a,
        SerialPort = 0x0000001b,
        Screen = 0x0000001c,
        Sound = 0x0000001d,
        Streams = 0x0000001e,
        Tape = 0x0000001f,
        TapeFileSystem = 0x00000020,
        Transport = 0x00000021,
        Unknown = 0x00000022,
        Video = 0x00000023,
        VirtualDisk = 0x00000024,
        WaveIn = 0x00000025,
        WaveOut = 0x00000026,
        Port8042 = 0x00000027,
        NetworkRedirector = 0x00000028,
        Battery = 0x00000029,
        BusExtender = 0x0000002a,
        Modem = 0x0000002b,
        Vdm = 0x0000002c,
        MassStorage = 0x0000002d,
        Smb = 0x0000002e,
        Ks = 0x0000002f,
        Changer = 0x00000030,
        Smartcard = 0x00000031,
        Acpi = 0x00000032,
        Dvd = 0x00000033,
        FullscreenVideo = 0x00000034,
        DfsFileSystem = 0x00000035,
        DfsVolume = 0x00000036,
        Serenum = 0x00000037,
        Termsrv = 0x00000038,
        Ksec = 0x00000039,
        Fips = 0x0000003A,
        Infiniband = 0x0000003B,
        Vmbus = 0x0000003E,
        CryptProvider = 0x0000003F,
        Wpd = 0x00000040,
        Bluetooth = 0x00000041,
        MtComposite = 0x00000042,
        MtTransport = 0x00000043,
        Biometric = 0x00000044,
        Pmi = 0x00000045
    };

    /// <summary>
    /// Unusable sits at 0x7fff, far past the consecutive range 0 to 7, so any range check by
    /// comparison must allow for it.
    /// </summary>
    internal enum DiskExtentType
    {
        Unknown = 0,
        Free = 1,
        Data = 2,
        Oem = 3,
        Esp = 4,
        Msr = 5,
        Ldm = 6,
        Cluster = 7,
        Unusable = 0x7fff,
    };

    /// <summary>
    /// Each member is one bit from 0x0001 to 0x8000. A disk that is both the system disk and the
    /// boot disk reports 0x0180 (SystemDisk | BootDisk), so test a bit with a mask or HasFlag, not
    /// with ==.
    /// </summary>
    [Flags]
    internal enum DiskFlags
    {
        None = 0x0000,
        AudioCd = 0x0001,
        HotSpare = 0x0002,
        ReserveCapable = 0x0004,
        Masked = 0x0008,
        StyleConvertible = 0x0010,
        Clustered = 0x0020,
        ReadOnly = 0x0040,
        SystemDisk = 0x0080,
        BootDisk = 0x0100,
        PageFileDisk = 0x0200,
        HibernationFileDisk = 0x0400,
        CrashDumpDisk = 0x0800,
        HasArcPath = 0x1000,
        Dynamic = 0x2000,
        BootFromDisk = 0x4000,
        CurrentReadOnly = 0x8000,
    };

    /// <summary>
    /// Unlike the controller and drive status codes, 3 and 6 are named here, as NoMedia and
    /// Missing.
    /// </summary>
    internal enum DiskStatus
    {
        Unknown = 0,
        Online = 1,
        NotReady = 2,
        NoMedia = 3,
        Offline = 4,
        Failed = 5,
        Missing = 6,
    };

    /// <summary>
    /// Assigned and Unassigned are separate bits, so a value may carry both of them, either one or
    /// neither.
    /// </summary>
    [Flags]
    internal enum DriveFlags
    {
        None = 0,
        Hotspare = 1,
        Assigned = 2,
        Unassigned = 4,
        HotspareInUse = 8,
        HotspareStandby = 0x10,
    };

    [Flags]
    internal enum DriveLetterFlags
    {
        None = 0,
        NonPersistent = 1
    };

    internal enum DriveStatus
    {
        Unknown = 0,
        Online = 0x01,
        NotReady = 0x02,
        NoMedia = 0x03,
        Offline = 0x04,
        Failed = 0x05,
        Removed = 0x08
    };

    [Flags]
    internal enum FileSystemPropertyFlags
    {
        None = 0x0000,
        Compressed = 0x0001
    };

    internal enum FileSystemType
    {
        Unknown = 0,
        Raw = 1,
        Fat = 2,
        Fat32 = 3,
        Ntfs = 4,
        Cdfs = 5,
        Udf = 6,
        ExFat = 7
    };

    internal enum HardwareProviderType
    {
        Unknown = 0,
        PciRaid = 1,
        FibreChannel = 2,
        IScsi = 3,
        Sas = 4,
        Hybrid = 5
    };

    /// <summary>
    /// The numbers are not a severity scale: PendingFailure (10) and Degraded (11) are larger than
    /// Failed (8). Compare members individually, not with &lt; or &gt;.
    /// </summary>
    public enum Health
    {
        Unknown = 0,
        Healthy = 1,
        Rebuilding = 2,
        Stale = 3,
        Failing = 4,
        FailingRedundancy = 5,
        FailedRedundancy = 6,
        FailedRedundancyFailing = 7,
        Failed = 8,
        Replaced = 9,
        PendingFailure = 10,
        Degraded = 11,
        RaidFailure = 12
    };

    /// <summary>
    /// Nine single bits; a value with all of them set is 0x01FF.
    /// </summary>
    [Flags]
    internal enum LunFlags
    {
        None = 0x0000,
        LbnRemapEnabled = 0x0001,
        ReadBackVerifyEnabled = 0x0002,
        WriteThroughCachingEnabled = 0x0004,
        HardwareChecksumEnabled = 0x0008,
        ReadCacheEnabled = 0x0010,
        WriteCacheEnabled = 0x0020,
        MediaScanEnabled = 0x0040,
        ConsistencyCheckEnabled = 0x0080,
        Snapshot = 0x0100
    };

    [Flags]
    internal enum LunPlexFlags
    {
        None = 0x0000,
        LbnRemapEnabled = 0x0001
    };

    internal enum LunPlexStatus
    {
        Unknown = 0,
        Online = 0x01,
        NotReady = 0x02,
        Offline = 0x04,
        Failed = 0x05
    };

    /// <summary>
    /// Simple, Span, Stripe and Parity use 0xa, 0xb, 0xc and 0xe, the same numbers as in VolumeType
    /// and VolumePlexType. 0xd, 0x14 and 0x1b are unnamed here.
    /// </summary>
    internal enum LunPlexType
    {
        Unknown = 0,
        Simple = 0xa,
        Span = 0xb,
        Stripe = 0xc,
        Parity = 0xe,
        Raid2 = 0xf,
        Raid3 = 0x10,
        Raid4 = 0x11,
        Raid5 = 0x12,
        Raid6 = 0x13,
        Raid03 = 0x15,
        Raid05 = 0x16,
        Raid10 = 0x17,
        Raid15 = 0x18,
        Raid30 = 0x19,
        Raid50 = 0x1a,
        Raid53 = 0x1c,
        Raid60 = 0x1d
    };

    internal enum LunReserveMode
    {
        None = 0,
        ExclusiveReadWrite = 0x01,
        ExclusiveReadOnly = 0x02,
        SharedReadOnly = 0x03,
        SharedReadWrite = 0x04
    };

    internal enum LunStatus
    {
        Unknown = 0,
        Online = 0x01,
        NotReady = 0x02,
        Offline = 0x04,
        Failed = 0x05,
    };

    internal enum MediaType
    {
        Unknown = 0x00000000,
        F5_1Pt2_512 = 0x00000001,
        F3_1Pt44_512 = 0x00000002,
        F3_2Pt88_512 = 0x00000003,
        F3_20Pt8_512 = 0x00000004,
        F3_720_512 = 0x00000005,
        F5_360_512 = 0x00000006,
        F5_320_512 = 0x00000007,
        F5_320_1024 = 0x00000008,
        F5_180_512 = 0x00000009,
        F5_160_512 = 0x0000000a,
        RemovableMedia = 0x0000000b,
        FixedMedia = 0x0000000c,
        F3_120M_512 = 0x0000000d,
        F3_640_512 = 0x0000000e,
        F5_640_512 = 0x0000000f,
        F5_720_512 = 0x00000010,
        F3_1Pt2_512 = 0x00000011,
        F3_1Pt23_1024 = 0x00000012,
        F5_1Pt23_1024 = 0x00000013,
        F3_128Mb_512 = 0x00000014,
        F3_230Mb_512 = 0x00000015,
        F8_256_128 = 0x00000016,
        F3_200Mb_512 = 0x00000017,
        F3_240M_512 = 0x00000018,
        F3_32M_512 = 0x00000019
    };

    /// <summary>
    /// Events fall in bands: 1 to 0x0d for packs, volumes, disks and partitions, 101 to 131 for
    /// subsystems through portal groups, 201 to 205 for drive letters, file systems and mount
    /// points, and 301 for the service. There is no zero member, so an uninitialised value has no
    /// name.
    /// </summary>
    internal enum NotificationEvent
    {
        PackArrive = 0x01,
        PackDepart = 0x02,
        PackModify = 0x03,
        VolumeArrive = 0x04,
        VolumeDepart = 0x05,
        VolumeModify = 0x06,
        VolumeRebuildingProgress = 0x07,
        DiskArrive = 0x08,
        DiskDepart = 0x09,
        DiskModify = 0x0a,
        PartitionArrive = 0x0b,
        PartitionDepart = 0x0c,
        PartitionModify = 0x0d,

        SubSystemArrive = 101,
        SubSystemDepart = 102,
        ControllerArrive = 103,
        ControllerDepart = 104,
        DriveArrive = 105,
        DriveDepart = 106,
        DriveModify = 107,
        LunArrive = 108,
        LunDepart = 109,
        LunModify = 110,
        PortArrive = 121,
        PortDepart = 122,
        PortalArrive = 123,
        PortalDepart = 124,
        PortalModify = 125,
        TargetArrive = 126,
        TargetDepart = 127,
        TargetModify = 128,
        PortalGroupArrive = 129,
        PortalGroupDepart = 130,
        PortalGroupModify = 131,

        DriveLetterFree = 201,
        DriveLetterAssign = 202,
        FileSystemModify = 203,
        FileSystemFormatProgress = 204,

        MountPointsChange = 205,

        ServiceOutOfSync = 301
    };

    /// <summary>
    /// The shared names carry the same numbers as in ObjectType, from Pack (10) through PortalGroup
    /// (38), so a cast between the two enums keeps the name. Partition, DriveLetter, FileSystem and
    /// MountPoint (60 to 63) and Service (200) exist only here.
    /// </summary>
    internal enum NotificationTargetType
    {
        Unknown = 0,
        Pack = 10,
        Volume = 11,
        Disk = 13,
        Partition = 60,
        DriveLetter = 61,
        FileSystem = 62,
        MountPoint = 63,

        SubSystem = 30,
        Controller = 31,
        Drive = 32,
        Lun = 33,
        Port = 35,
        Portal = 36,
        Target = 37,
        PortalGroup = 38,
        Service = 200
    };

    /// <summary>
    /// Provider (1), VolumePlex (12), LunPlex (34), HbaPort to InitPortal (90 to 92), Async (100)
    /// and Enum (101) have no counterpart in NotificationTargetType.
    /// </summary>
    public enum ObjectType
    {
        Unknown = 0,
        Provider = 1,
        Pack = 10,
        Volume = 11,
        VolumePlex = 12,
        Disk = 13,
        SubSystem = 30,
        Controller = 31,
        Drive = 32,
        Lun = 33,
        LunPlex = 34,
        Port = 35,
        Portal = 36,
        Target = 37,
        PortalGroup = 38,
        HbaPort = 90,
        InitAdapter = 91,
        InitPortal = 92,
        Async = 100,
        Enum = 101
    }

    [Flags]
    internal enum PackFlags
    {
        None = 0,
        Foreign = 1,
        NoQuorum = 2,
        Policy = 4,
        Corrupted = 8,
        OnlineError = 0x10
    };

    /// <summary>
    /// Only 0, 1 and 4 are named; there is no NotReady or Failed value for a pack.
    /// </summary>
    internal enum PackStatus
    {
        Unknown = 0,
        Online = 1,
        Offline = 4,
    };

    [Flags]
    internal enum PartitionFlags
    {
        None = 0x0000,
        System = 0x0001,
    };

    internal enum PartitionStyle
    {
        Unknown = 0,
        Mbr = 1,
        Gpt = 2,
    };

    /// <summary>
    /// The base type is uint because SupportDynamic, 0x80000000, does not fit in a signed int. The
    /// inline comments group the bits, and nothing is named between 0x40 and 0x20000000.
    /// </summary>
    [Flags]
    internal enum ProviderFlags : uint
    {
        None = 0x0000,
        //  Software provider flags:
        Dynamic = 0x00000001,

        //  Hardware provider flags:
        InternalHardwareProvider = 0x00000002,
        OneDiskOnlyPerPack = 0x00000004,
        OnePackOnlineOnly = 0x00000008,
        VolumeSpaceMustBeContiguous = 0x00000010,

        //  Either provider flags:
        SupportMirror = 0x00000020,
        SupportRaid5 = 0x00000040,

        SupportDynamic1394 = 0x20000000,
        SupportFaultTolerant = 0x40000000,
        SupportDynamic = 0x80000000,
    };

    /// <summary>
    /// Max (4) is one past VirtualDisk and names no provider, so a loop from 0 while the value is
    /// below Max covers every real type.
    /// </summary>
    internal enum ProviderType
    {
        Unknown = 0,
        Software = 1,
        Hardware = 2,
        VirtualDisk = 3,

        Max = 4
    };

    /// <summary>
    /// There is no zero member. Request several kinds with OR: SoftwareProviders |
    /// HardwareProviders is 3, and all three together are 7.
    /// </summary>
    [Flags]
    internal enum QueryProviderFlags
    {
        SoftwareProviders = 0x00000001,
        HardwareProviders = 0x00000002,
        VirtualDiskProviders = 0x00000004,
    };

    /// <summary>
    /// The values are consecutive from 10, so the value minus 10 equals the RAID level only from
    /// Raid0 to Raid6 (Raid5 = 15). From Raid01 onward it does not (Raid10 = 20).
    /// </summary>
    internal enum RaidType
    {
        Unknown = 0,
        Raid0 = 10,
        Raid1 = 11,
        Raid2 = 12,
        Raid3 = 13,
        Raid4 = 14,
        Raid5 = 15,
        Raid6 = 16,
        Raid01 = 17,
        Raid03 = 18,
        Raid05 = 19,
        Raid10 = 20,
        Raid15 = 21,
        Raid30 = 22,
        Raid50 = 23,
        Raid51 = 24,
        Raid53 = 25,
        Raid60 = 26,
        Raid61 = 27
    };

    /// <summary>
    /// The base type is ulong, matching the 64-bit literals. SupportRaid5 follows SupportMirror at
    /// 0x200.
    /// </summary>
    [Flags]
    internal enum ServiceFlags : ulong
    {
        None = 0x0000000000000000,
        SupportDynamic = 0x0000000000000001,
        SupportFaultTolerant = 0x0000000000000002,
        SupportGpt = 0x0000000000000004,
        SupportDynamic1394 = 0x0000000000000008,
        ClusterServiceConfigured = 0x0000000000000010,
        AutoMountOff = 0x0000000000000020,
        OsUninstallValid = 0x0000000000000040,
        Efi = 0x0000000000000080,
        SupportMirror = 0x0000000000000100,
        SupportRaid5 = 0x0000000000000200,
    };

    internal enum ServiceRecoverAction
    {
        Unknown = 0,
        Refresh = 1,
        Restart = 2,
    };

    /// <summary>
    /// Max (0x0E) is not the highest value: FileBackedVirtual is 0x0F and MaxReserved is 0x7F. A
    /// check such as value &lt; Max therefore treats FileBackedVirtual as out of range.
    /// </summary>
    internal enum StorageBusType
    {
        Unknown = 0x00,
        Scsi = 0x01,
        Atapi = 0x02,
        Ata = 0x03,
        Type1394 = 0x04,
        Ssa = 0x05,
        Fibre = 0x06,
        Usb = 0x07,
        RAID = 0x08,
        iScsi = 0x09,
        Sas = 0x0A,
        Sata = 0x0B,
        Sd = 0x0C,
        Mmc = 0x0D,
        Max = 0x0E,
        FileBackedVirtual = 0x0F,
        MaxReserved = 0x7F
    };

    internal enum StoragePoolStatus
    {
        Unknown = 0,
        Online = 0x01,
        NotReady = 0x02,
        Offline = 0x04,
    };

    internal enum StoragePoolType
    {
        Unknown = 0,
        Rimordial = 0x01,
        Concrete = 0x02,
    };

    /// <summary>
    /// Adds PartiallyManaged (9) to the status numbers it shares with the controller and drive
    /// codes.
    /// </summary>
    internal enum SubSystemStatus
    {
        Unknown = 0,
        Online = 0x01,
        NotReady = 0x02,
        Offline = 0x04,
        Failed = 0x05,
        PartiallyManaged = 0x09,
    };

    /// <summary>
    /// 1 to 4 are consecutive, then Restriping jumps to 8.
    /// </summary>
    internal enum TransitionState
    {
        Unknown = 0,
        Stable = 0x01,
        Extending = 0x02,
        Shrinking = 0x03,
        Reconfiging = 0x04,
        Restriping = 0x08,
    };

    /// <summary>
    /// One bit per member, up to 0x00400000, which still fits in int. A volume that is read-only
    /// and hidden reports 0x18 (ReadOnly | Hidden).
    /// </summary>
    [Flags]
    internal enum VolumeFlags
    {
        None = 0x000000,
        SystemVolume = 0x00000001,
        BootVolume = 0x00000002,
        Active = 0x00000004,
        ReadOnly = 0x00000008,
        Hidden = 0x00000010,
        CanExtend = 0x00000020,
        CanShrink = 0x00000040,
        PageFile = 0x00000080,
        Hibernation = 0x00000100,
        CrashDump = 0x00000200,
        Installable = 0x00000400,

        LbnRemapEnabled = 0x00000800,

        Formatting = 0x00001000,
        NotFormattable = 0x00002000,
        NtfsNotSupported = 0x00004000,
        Fat32NotSupported = 0x00008000,
        FatNotSupported = 0x00010000,

        NoDefaultDriveLetter = 0x00020000,

        PermanentlyDismounted = 0x00040000,
        PermanentDismountSupported = 0x00080000,
        ShadowCopy = 0x00100000,
        FveEnabled = 0x00200000,
        Dirty = 0x00400000,
    };

    internal enum VolumePlexStatus
    {
        Unknown = 0,
        Online = 0x01,
        NoMedia = 0x03,
        Failed = 0x05,
    };

    internal enum VolumePlexType
    {
        Unknown = 0,
        Simple = 0x00a,
        Span = 0x00b,
        Stripe = 0x00c,
        Parity = 0x00e,
    };

    internal enum VolumeStatus
    {
        Unknown = 0,
        Online = 0x01,
        NoMedia = 0x03,
        Offline = 0x04,
        Failed = 0x05,
    };

    /// <summary>
    /// Shares Simple, Span, Stripe and Parity (0xa, 0xb, 0xc, 0xe) with the plex types and fills
    /// 0xd with Mirror.
    /// </summary>
    internal enum VolumeType
    {
        Unknown = 0,
        Simple = 0x00a,
        Span = 0x00b,
        Stripe = 0x00c,
        Mirror = 0x00d,
        Parity = 0x00e,
        Cdrom = 0x00f,
        Dvdrom = 0x010,
        Removable = 0x011,
        Partition = 0x012,
    };





    internal enum LunType
    {
        Unknown = 0,
        Default = 1,
        FaultTolerant = 2,
        NonFaultTolerant = 3,
        Simple = 10,
        Span = 11,
        Stripe = 12,
        Mirror = 13,
        Parity = 14,
        Raid2 = 15,
        Raid3 = 16,
        Raid4 = 17,
        Raid5 = 18,
        Raid6 = 19,
        Raid01 = 20,
        Raid03 = 21,
        Raid05 = 22,
        Raid10 = 23,
        Raid15 = 24,
        Raid30 = 25,
        Raid50 = 26,
        Raid51 = 27,
        Raid53 = 28,
        Raid60 = 29,
        Raid61 = 30
    }

    [Flags]
    internal enum HintFlags : ulong
    {
        FastCrashRecoveryRequired = 0x1,
        MostlyReads = 0x2,
        OptimizeForSequentialReads = 0x4,
        OptimizeForSequentialWrites = 0x8,
        ReadBackVerifyEnabled = 0x10,
        RemapEnabled = 0x20,
        WriteThroughCachingEnabled = 0x40,
        HardwareChecksumEnabled = 0x80,
        IsYankable = 0x100
    }
}
