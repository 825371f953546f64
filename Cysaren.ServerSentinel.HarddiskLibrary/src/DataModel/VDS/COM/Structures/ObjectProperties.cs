/*
 * Property records of the subsystem, LUN and disk objects and the storage hints, in the native sequential
 * layout; strings are LPWSTR, BOOL fields 4 bytes. AsyncOutputInfo and NotificationInfo are the unions of
 * AsyncOutput and Notification: every branch starts at offset 0.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Enumerations;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    /// <summary>
    /// Field order and sizes must match the native record. The two strings arrive as pointers and
    /// are copied into managed strings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct SubSystemProperties
    {
        internal Guid Id;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string FriendlyName;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string Identification;
        /// <summary>
        /// Bit masks are kept raw as UInt32.
        /// </summary>
        internal UInt32 Flags;
        internal UInt32 StripeSizeFlags;
        internal SubSystemStatus Status;
        internal Health Health;
        /// <summary>
        /// Four 16-bit fields close the record and take 8 bytes together.
        /// </summary>
        internal Int16 NumberOfInternalBuses;
        internal Int16 MaxNumberOfSlotsEachBus;
        internal Int16 MaxNumberOfControllers;
        internal Int16 RebuildPriority;
    }

    /// <summary>
    /// The Guid takes 16 bytes, so the 64-bit Size starts at offset 16, on its natural alignment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct LunProperties
    {
        internal Guid Id;
        internal UInt64 Size;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string FriendlyName;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string Identification;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string UnmaskingList;
        internal LunFlags Flags;
        internal LunType Type;
        internal LunStatus Status;
        internal Health Health;
        internal TransitionState TransitionState;
        internal Int16 RebuildPriority;
    }

    /// <summary>
    /// DiskSignature is embedded whole, so its size decides where the five string pointers start.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct DiskProperties
    {
        internal Guid Id;
        internal DiskStatus Status;
        internal LunReserveMode ReserveMode;
        internal Health Health;
        internal UInt32 DeviceType;
        internal UInt32 MediaType;
        internal UInt64 Size;
        internal UInt32 BytesPerSector;
        internal UInt32 SectorsPerTrack;
        internal UInt32 TracksPerCylinder;
        internal DiskFlags Flags;
        internal StorageBusType BusType;
        internal PartitionStyle PartitionStyle;
        internal DiskSignature Signature;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string DiskAddress;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string Name;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string FriendlyName;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string AdaptorName;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string DevicePath;
    }

    /// <summary>
    /// The Int32 fields carry 4-byte BOOL values, and any non-zero value means true. The marshalled
    /// size is 16 + 24 + 36 + 2 = 78 bytes, padded to 80 for the 8-byte alignment of the UInt64
    /// fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct Hints
    {
        internal UInt64 HintMask;
        internal UInt64 ExpectedMaximumSize;
        internal UInt32 OptimalReadSize;
        internal UInt32 OptimalReadAlignment;
        internal UInt32 OptimalWriteSize;
        internal UInt32 OptimalWriteAlignment;
        internal UInt32 MaximumDriveCount;
        internal UInt32 StripeSize;
        internal Int32 FastCrashRecoveryRequired;
        internal Int32 MostlyReads;
        internal Int32 OptimizeForSequentialReads;
        internal Int32 OptimizeForSequentialWrites;
        internal Int32 RemapEnabled;
        internal Int32 ReadBackVerifyEnabled;
        internal Int32 WriteThroughCachingEnabled;
        internal Int32 HardwareChecksumEnabled;
        internal Int32 IsYankable;
        internal Int16 RebuildPriority;
    }

    /// <summary>
    /// All six branches start at offset 0, so the struct is as large as its largest branch. The
    /// caller must read the branch that matches the finished operation, since any other one shows
    /// the same bytes as a different record.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    struct AsyncOutputInfo
    {
        [FieldOffset(0)] internal cp CreatePartition;
        [FieldOffset(0)] internal cv CreateVolume;
        [FieldOffset(0)] internal bvp BreakVolumePlex;
        [FieldOffset(0)] internal cl CreateLun;
        [FieldOffset(0)] internal ct CreateTarget;
        [FieldOffset(0)] internal cpg CreatePortalGroup;
    }

    /// <summary>
    /// Same sharing as AsyncOutputInfo, over sixteen notification records. The caller chooses the
    /// branch, and reading a different one reinterprets the same bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    struct NotificationInfo
    {
        [FieldOffset(0)] internal PackNotification Pack;
        [FieldOffset(0)] internal DiskNotification Disk;
        [FieldOffset(0)] internal VolumeNotification Volume;
        [FieldOffset(0)] internal PartitionNotification Partition;
        [FieldOffset(0)] internal DriveLetterNotification Letter;
        [FieldOffset(0)] internal FileSystemNotification FileSystem;
        [FieldOffset(0)] internal MountPointNotification MountPoint;
        [FieldOffset(0)] internal SubSystemNotification SubSystem;
        [FieldOffset(0)] internal ControllerNotification Controller;
        [FieldOffset(0)] internal DriveNotification Drive;
        [FieldOffset(0)] internal LunNotification Lun;
        [FieldOffset(0)] internal PortNotification Port;
        [FieldOffset(0)] internal PortalNotification Portal;
        [FieldOffset(0)] internal TargetNotification Target;
        [FieldOffset(0)] internal PortalGroupNotification PortalGroup;
        [FieldOffset(0)] internal ServiceNotification Service;
    }
}
