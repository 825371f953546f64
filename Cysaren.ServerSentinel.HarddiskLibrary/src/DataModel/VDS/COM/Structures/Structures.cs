/*
 * Defines the value types that carry Virtual Disk Service records across the COM boundary. Structs
 * with sequential layout get their native offsets from field order and field widths, so
 * reordering, removing or resizing a field shifts every later field. Structs with explicit layout
 * and several fields at offset 0 stand in for native unions. In a union only one member is
 * meaningful, and a discriminator held beside it (Style, ObjectType, Type) says which. The
 * notification structs share one shape: an event kind followed by the identifier of the object
 * that changed. Fields marshalled as LPWStr or LPStr are read from native string pointers into
 * managed strings when a record is unmarshalled.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Enumerations;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    #region VDS_ASYNC_OUTPUT
    /// <summary>
    /// The VDS_ASYNC_OUTPUT structure specifies the result of completing a weakly asynchronous operation.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct AsyncOutput {

	    /// <summary>
	    /// The type of asynchronous operation represented by this output.
	    /// </summary>
	    internal AsyncOutputType Type;

	    /// <summary>
	    /// <para>The object returned by the operation. 
	    /// The specific component is determined by the Type parameter, 
	    /// which typically specifies one of the following values. 
	    /// The output that is returned for one type of operation might 
	    /// not be the same for another type of operation. 
	    /// Unlike other VDS 
	    /// components that return interface pointers, 
	    /// there are no versioned 
	    /// alternates for these objects; the structures returned are 
	    /// those defined by VDS at the time of its release.</para>
	    /// </summary>
	    internal AsyncOutputInfo Info;
    }
    #endregion

    #region VDS_CHANGE_ATTRIBUTES_PARAMETERS
    /// <summary>
    /// The VDS_CHANGE_ATTRIBUTES_PARAMETERS structure specifies the information needed to modify attributes of a partition on a basic disk or a GPT disk.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct ChangeAttributesParameters {

	    /// <summary>
	    /// <para>The style of partition described by the parameters. </para>
	    /// </summary>
	    internal PartitionStyle Style;

	    /// <summary>
	    /// Changeable attributes.
	    /// </summary>
	    internal ChangeAttributesParametersAttribute Attribute;
    }
    #endregion

    #region VDS_CHANGE_ATTRIBUTES_PARAMETERS Attribute
    /// <summary>
    /// UNION
    /// ChangeAttributesParametersAttribute
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    struct ChangeAttributesParametersAttribute {
	    /// <summary>
	    /// The attributes of a GPT partition that are to be changed.
	    /// </summary>
	    [FieldOffset(0)]
	    internal UInt64 Attributes;

	    /// <summary>
	    /// <para>The boot indicator of a MBR partition that is to be changed. If this member is set, the partition is made the system partition, and the VDS_PI_BOOT_INDICATOR bit is set in the DwFlags member of the VDS_PARTITION_PROPERTIES structure for this partition. All other partitions that are currently set as the system partition are changed to have the VDS_PI_BOOT_INDICATOR bit not set.</para>
	    /// <para>This member must be zero to clear the boot indicator.</para>
	    /// </summary>
	    [FieldOffset(0)]
	    internal UInt32 BootIndicator;
    }
    #endregion

    #region VDS_CONTROLLER_NOTIFICATION notification
    /// <summary>
    /// Notification payload for a controller: the event kind first, then the controller's
    /// identifier, in the same order as the native record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct ControllerNotification {

	    /// <summary>
        /// Indicates the type of event in the NotificationInfo member.
	    /// </summary>
	    internal NotificationEvent Event;

	    /// <summary>
	    /// The unique identifier of the Controller object.
	    /// </summary>
	    internal Guid ControllerId;
    }
    #endregion

    #region VDS_CONTROLLER_PROP controller properties
    /// <summary>
    /// The VDS_CONTROLLER_PROP structure contains additional identifying information about an object supplied by a Provider.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct ControllerProperties {
	    /// <summary>
	    /// <para>A VDS-supplied Globally Unique Identifier (GUID) that uniquely identifies the object. The VDS object identifier is presdefined and returned in the following structures: </para>
	    /// <para>VDS_DRIVE_PROP</para>
	    /// <para>VDS_CONTROLLER_PROP</para>
	    /// <para>VDS_VOLUME_PROP</para>
	    /// <para>VDS_LUN_INFORMATION</para>
	    /// <para>VDS_LUN_PLEX_PROP</para>
	    /// <para>VDS_PACK_PROP</para>
	    /// <para>VDS_PARTITION_PROP</para>
	    /// <para>VVDS_PORT_PROP</para>
	    /// <para>VDS_PORGAL_GROUP_PROP</para>
	    /// <para>VDS_STORAGE_POOL_PROP</para>
	    /// </summary>
	    internal Guid Id;

	    /// <summary>
	    /// The description that a user can associate with this controller. This member is optional and can be an empty string.
	    /// </summary>
	    [MarshalAs(UnmanagedType.LPWStr)]
	    internal string FriendlyName;

	    /// <summary>
	    /// The unique serial number that identifies a controller with a unique identifier assigned by the manufacturer. This number can be an empty string if the manufacturer does not define an identifier.
	    /// </summary>
	    [MarshalAs(UnmanagedType.LPWStr)]
	    internal string Identification;

	    /// <summary>
	    /// <para>A set of flags describing the status of the controller. The flags that indicate the status of the controller follow. Each flag has a corresponding macro that tests whether the flag is true for the status object. For example, <code>flags == VDS_CF_FOREIGN</code></para>
	    /// </summary>
	    internal ControllerStatus Status;

	    /// <summary>
	    /// Health state of the controller, kept separate from the Status flags above.
	    /// </summary>
	    internal Health Health;

	    /// <summary>
	    /// A 16-bit field at the end of the record; changing its width changes the struct's total
	    /// size and so the stride used when stepping through arrays of these records.
	    /// </summary>
	    internal UInt16 NumberOfPorts;
    }
    #endregion

    #region VDS_DISK_EXTENT
    /// <summary>
    /// The VDS_DISK_EXTENT structure describes an extent on a disk.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct DiskExtent {
	    /// <summary>
	    /// Identifier of the disk on which this extent lies.
	    /// </summary>
	    internal Guid DiskId;
	    /// <summary>
	    /// Kind of extent; it tells whether the Volume and Plex fields below describe an owner.
	    /// </summary>
	    internal DiskExtentType Type;
	    /// <summary>
	    /// Start of the extent on the disk; together with Size it gives the end, e.g. Offset
	    /// 1048576 and Size 2097152 end at 3145728.
	    /// </summary>
	    internal UInt64 Offset;
	    /// <summary>
	    /// Length of the extent, in the same unit as Offset.
	    /// </summary>
	    internal UInt64 Size;
	    /// <summary>
	    /// Identifier of the volume that the extent belongs to.
	    /// </summary>
	    internal Guid VolumeId;
	    /// <summary>
	    /// Identifier of the plex inside that volume that uses the extent.
	    /// </summary>
	    internal Guid PlexId;
	    /// <summary>
	    /// Position of this extent's member within the plex.
	    /// </summary>
	    internal UInt32 MemberIndex;
    }
    #endregion

    #region DISK_NOTIFICATION
    /// <summary>
    /// Notification payload for a disk: event kind followed by the disk's identifier.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct DiskNotification {

	    /// <summary>
	    /// Indicates the type of event in the NotificationInfo member.
	    /// </summary>
	    internal NotificationEvent Event;

	    /// <summary>
	    /// The unique identifier of the Disk object.
	    /// </summary>
	    internal Guid DiskId;
    }

    /// <summary>
    /// A union: both fields start at offset 0, so the struct is as large as a Guid (16 bytes), and
    /// writing one member overwrites the start of the other. Which member is valid depends on the
    /// disk's partition style, held outside this struct.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    struct DiskSignature {
	    /// <summary>
	    /// Meaningful for GPT disks; it fills all 16 bytes.
	    /// </summary>
	    [FieldOffset(0)]
	    internal Guid GptDiskGuid;
	    /// <summary>
	    /// Meaningful for MBR disks; it covers only the first 4 bytes, so the remaining 12 bytes of
	    /// the union carry nothing for MBR.
	    /// </summary>
	    [FieldOffset(0)]
	    internal UInt32 MbrSignature;
    }
    #endregion

    #region VDS_DRIVE_EXTENT
    /// <summary>
    /// Describes one portion of a physical drive that a LUN occupies.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct DriveExtent {

	    /// <summary>
	    /// Identifier of the drive holding this extent.
	    /// </summary>
	    internal Guid DriveId;

	    /// <summary>
	    /// Identifier of the LUN the extent is allocated to.
	    /// </summary>
	    internal Guid LunId;

        /// <summary>
        /// The number of blocks used by the underlying LUN.
        /// </summary>
	    internal UInt64 Size;

	    /// <summary>
	    /// A 32-bit value rather than bool, so the field keeps its native four-byte width; test it
	    /// against zero.
	    /// </summary>
	    internal UInt32 Used;
    }
    #endregion

    #region VDS_DRIVE_LETTER_NOTIFICATION
    /// <summary>
    /// Notification payload for a drive letter: event kind, the letter, then the volume it
    /// concerns.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct DriveLetterNotification {

	    /// <summary>
	    /// Indicates the type of event in the NotificationInfo member.
	    /// </summary>
	    internal NotificationEvent Event;

	    /// <summary>
	    /// A unique drive letter. 
        /// Must specify the drive letter as an uppercase value 
        /// that is a character in the range A through Z. 
	    /// Omit the colon (:) usually associated with drive letters.
	    /// </summary>
	    internal Char Letter;

	    /// <summary>
	    /// Identifier of the volume the letter in this notification refers to.
	    /// </summary>
	    internal Guid VolumeId;
    }
    #endregion

    #region VDS_DRIVE_LETTER_PROP
    /// <summary>
    /// The VDS_DRIVE_LETTER_PROP structure describes a drive letter and the volume it is assigned to.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct DriveLetterProperties {

	    /// <summary>
	    /// The drive letter.
	    /// </summary>
	    internal Char Letter;

	    /// <summary>
	    /// The unique identifier of the volume that uses the drive letter.
	    /// </summary>
	    internal Guid VolumeId;

	    /// <summary>
	    /// Flag set describing the letter's state, declared by the DriveLetterFlags enumeration.
	    /// </summary>
	    internal DriveLetterFlags Flags;

	    /// <summary>
	    /// Forced to a 4-byte unsigned native field so the record keeps the native width of this
	    /// slot.
	    /// </summary>
	    [MarshalAs(UnmanagedType.U4)]
	    internal UInt32 Used;
    }
    #endregion

    #region VDS_DRIVE_NOTIFICATION
    /// <summary>
    /// Notification payload for a drive: event kind followed by the drive's identifier.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct DriveNotification {

	    /// <summary>
	    /// Indicates the type of event in the NotificationInfo member.
	    /// </summary>
	    internal NotificationEvent Event;

	    /// <summary>
	    /// The unique identifier of the Drive object.
	    /// </summary>
	    internal Guid DriveId;
    }
    #endregion

    #region VDS_DRIVE_PROP
    /// <summary>
    /// The VDS_DRIVE_PROP structure contains additional identifying information about an object supplied by a Provider.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct DriveProperties {
	    /// <summary>
	    /// <para>A VDS-supplied Globally Unique Identifier (GUID) that uniquely identifies the object. The VDS object identifier is predefined and returned in the following structures:</para>
	    /// <para>VDS_DRIVE_PROP</para>
	    /// <para>VDS_CONTROLLER_PROP</para>
	    /// <para>VDS_VOLUME_PROP</para>
	    /// <para>VDS_LUN_INFORMATION</para>
	    /// <para>VDS_LUN_PLEX_PROP</para>
	    /// <para>VDS_PACK_PROP</para>
	    /// <para>VDS_PARTITION_PROP</para>
	    /// <para>VDS_POSTAL_PROP</para>
	    /// <para>VDS_PORTAL_GROUP_PROP</para>
	    /// <para>VDS_STORAGE_POOL_PROP</para>
	    /// </summary>
	    internal Guid Id;

	    /// <summary>
	    /// The capacity, in bytes, of the drive.
	    /// </summary>
	    internal UInt64 Size;

	    /// <summary>
	    /// The description that a user can associate with this object. 
	    /// This member is optional and can be an empty string.
	    /// </summary>
	    [MarshalAs(UnmanagedType.LPWStr)]
	    internal string FriendlyName;

	    /// <summary>
	    /// The unique serial number that identifies an object with a unique identifier assigned by the manufacturer. This number can be an empty string if the manufacturer does not define an identifier.
	    /// </summary>
	    [MarshalAs(UnmanagedType.LPWStr)]
	    internal string Identification;

	    /// <summary>
	    /// DriveFlags - A set of flags describing the status of the drive.
	    /// </summary>
	    internal DriveFlags Flags;

	    /// <summary>
	    /// DriveStatus - A set of flags describing the status of the drive.
	    /// </summary>
	    internal DriveStatus Status;

	    /// <summary>
	    /// Health state of the drive, reported separately from the Flags and Status sets above.
	    /// </summary>
	    internal Health Health;

	    /// <summary>
	    /// The internal bus identifier of a device on a bus. 
        /// A value of -1 indicates that the internal bus 
	    /// identifier in not valid or cannot be determined.
	    /// </summary>
	    internal Int16 InternalBusNumber;

	    /// <summary>
	    /// The slot number of a device in an enclosure. 
        /// A value of -1 indicates 
	    /// that the slot number is invalid or cannot be determined.
	    /// </summary>
	    internal Int16 SlotNumber;

    }
    
    #endregion

    #region VDS_FILE_SYSTEM_NOTIFICATION
    /// <summary>
    /// Notification payload for a file system: event kind, the volume holding the file system, and
    /// a progress value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct FileSystemNotification {

	    /// <summary>
	    /// Kind of file-system event; it decides whether PercentCompleted carries progress.
	    /// </summary>
	    internal NotificationEvent Event;

	    /// <summary>
	    /// Identifier of the volume whose file system raised the event.
	    /// </summary>
	    internal Guid VolumeId;

	    /// <summary>
	    /// Progress of the operation named by Event, read as a percentage.
	    /// </summary>
	    internal UInt32 PercentCompleted;
    }
    #endregion

    #region VDS_FILE_SYSTEM_PROP
    /// <summary>
    /// Describes the file system on a volume. Sizes are expressed as counts of allocation units, so
    /// byte-like totals come from multiplying those counts by AllocationUnitSize.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct FileSystemProperties
    {
        #region Struct Members

        /// <summary>
        /// Private, yet it still occupies the first slot of the record; the marshaller fills
        /// private fields too, so removing it would move every later field.
        /// </summary>
        private FileSystemType Type;
        /// <summary>
        /// The unique identifier of the volume that contains the file system.
        /// </summary>
        internal Guid VolumeId;

        /// <summary>
        /// Flag set describing properties of the file system.
        /// </summary>
        internal FileSystemPropertyFlags Flags;

        /// <summary>
        /// Total capacity as a number of allocation units; e.g. 1000 units with AllocationUnitSize
        /// 4096 give 4096000.
        /// </summary>
        internal ulong TotalAllocationUnits;

        /// <summary>
        /// Free space as a number of allocation units; scaled the same way, 250 units of 4096 give
        /// 1024000 free.
        /// </summary>
        internal ulong AvailableAllocationUnits;

        /// <summary>
        /// Size of one allocation unit, the multiplier for the two counts above.
        /// </summary>
        internal UInt32 AllocationUnitSize;

        /// <summary>
        /// Volume label marshalled from a wide-character string pointer; a null native pointer
        /// produces a null string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string Label;

        #endregion
    }
    #endregion

    #region VDS_INPUT_DISK
    /// <summary>
    /// The VDS_INPUT_DISK structure supplies information about partitions or disk extents on an input disk.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct InputDisk {
	    /// <summary>
	    /// Identifier of the disk that supplies space for the operation.
	    /// </summary>
	    internal System.Guid DiskId;
	    /// <summary>
	    /// Amount of space to take from that disk.
	    /// </summary>
	    internal ulong Size;
	    /// <summary>
	    /// Identifier of the plex the disk's space is added to.
	    /// </summary>
	    internal System.Guid PlexId;
	    /// <summary>
	    /// Position within that plex that this disk fills; IVolumePlex.Repair receives an array of
	    /// these records.
	    /// </summary>
	    internal uint MemberIndex;
    }
    #endregion

    #region VDS_LUN_INFORMATION
    /// <summary>
    /// Identity record for a LUN. It holds inquiry-style fields, bus type, identity strings, a
    /// device-id descriptor and a pointer to interconnect records.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct LunInformation {

	    /// <summary>
	    /// The INQUIRY version of the operating
	    /// system.
	    /// </summary>
	    internal UInt32 Version;

	    /// <summary>
	    /// The device type. The constants defined in SCSI.H
	    /// provide additional information about the device type.
	    /// </summary>
	    internal byte DeviceType;

	    /// <summary>
	    /// Modifier byte that accompanies DeviceType; as two adjacent bytes, the pair sits between
	    /// the 32-bit fields around it.
	    /// </summary>
	    internal byte DeviceTypeModifier;

	    /// <summary>
        /// 
        /// <para>IfFALSE, the device supports
        /// untagged queuing. When bus type is BusTypeAta
        /// or BusTypeSata, FALSE indicates that the device
        /// implements a single-word DMA or multi-word DMA
        /// mode that is not beyond 2, as defined by the ATA
        /// standard.</para>
	    /// </summary>
	    internal UInt32 CommandQueueing;

	    /// <summary>
	    /// Bus over which the LUN is attached, as a StorageBusType value.
	    /// </summary>
	    internal StorageBusType BusType;

	    /// <summary>
	    /// Marshalled as LPStr, a single-byte ANSI string, unlike the wide strings elsewhere in
	    /// this file; declaring it as wide would garble the text.
	    /// </summary>
	    [MarshalAs(UnmanagedType.LPStr)]
	    internal String VendorId;

	    /// <summary>
	    /// Product identifier, also read as an ANSI string.
	    /// </summary>
	    [MarshalAs(UnmanagedType.LPStr)]
	    internal String ProductId;

	    /// <summary>
	    /// Product revision, also read as an ANSI string.
	    /// </summary>
	    [MarshalAs(UnmanagedType.LPStr)]
	    internal String ProductRevision;

	    /// <summary>
	    /// Serial number, also read as an ANSI string.
	    /// </summary>
	    [MarshalAs(UnmanagedType.LPStr)]
	    internal String SerialNumber;

	    /// <summary>
	    /// Disk signature held as a 16-byte Guid value.
	    /// </summary>
	    internal Guid DiskSignature;

	    /// <summary>
	    /// The descriptor is embedded by value, not by pointer, so its full size lies inside this
	    /// record and sets the offsets of NumberOfInterconnects and Interconnects.
	    /// </summary>
	    internal StorageDeviceIdDescriptor DeviceIdDescriptor;

	    /// <summary>
	    /// The number of Serial Attached SCSI (SAS) devices to which this multipath LUN is connected.
	    /// </summary>
	    internal UInt32 NumberOfInterconnects;

	    /// <summary>
	    /// Pointer to an array of storage interconnect structures that indicate connection speed between devices.
	    /// </summary>
	    internal IntPtr Interconnects;
    }
    #endregion

    #region VDS_LUN_NOTIFICATION
    /// <summary>
    /// Notification payload for a LUN: event kind followed by the LUN's identifier.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct LunNotification {

	    /// <summary>
	    /// Kind of LUN event.
	    /// </summary>
	    internal NotificationEvent Event;

	    /// <summary>
	    /// Identifier of the LUN that changed.
	    /// </summary>
	    internal Guid LunId;
    }
    #endregion

    #region VDS_LUN_PLEX_PROP
    /// <summary>
    /// The VDS_LUN_PLEX_PROP structure contains additional identifying information about an object supplied by a Provider. This object can refer to a simple, spanned, striped, 
    /// mirrored, or RAID-5 storage object.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct LunPlexProperties {

	    /// <summary>
	    /// </para><para>A VDS-supplied Globally Unique Identifier (GUID) that uniquely identifies the object.
        /// The VDS object identifier is predefined and returned in the following structures:
        /// VDS_DRIVE_PROP, VDS_CONTROLLER_PROP, VDS_VOLUME_PROP, VDS_LUN_INFORMATION, 
        /// VDS_LUN_PLEX_PROP, VDS_PACK_PROP, VDS_PARTITION_PROP, VDS_POSTAL_PROP, 
        /// VDS_PORTAL_GROUP_PROP, or VDS_STORAGE_POOL_PROP. 
        /// When newly created or imported they are given a new VDS Object ID. 
        /// The VDS object identifiers are defined using the version 4 UUID 
        /// definition of VDS Object ID and might or might not reflect the actual 
        /// hardware manufacturer identifier such as disk signature or GPT disk id.
	    /// </summary>
	    internal Guid Id;

	    /// <summary>
        /// </para><para>The size, in bytes, of the device.</para><para>The unit of transfer
        /// is 1 byte, unless VDS_DRIVE_FLAG_AU_CAPACITY is set.
        /// In this case, the unit of transfer is an allocation 
        /// unit of size Size of the VDS_STORAGE_BUS_DESCRIPTOR 
        /// structure for the bus that the drive is on.</para>
	    /// </summary>
	    internal UInt64 Size;

	    /// <summary>
	    /// The type of the LUN plex.
	    /// </summary>
	    internal LunPlexType Type;

	    /// <summary>
	    /// The status of the LUN plex.
	    /// </summary>
	    internal LunPlexStatus Status;

	    /// <summary>
	    /// The health of the LUN plex.
	    /// </summary>
	    internal Health Health;

	    /// <summary>
	    /// The transition state of the LUN plex.
	    /// </summary>
	    internal TransitionState TransitionState;

	    /// <summary>
	    /// </para><para>A set of flags describing the usage properties of the LUN as a whole.
        /// Most flags apply only when a VDS LUN is used to create a VDS storage pool. 
        /// When VDS storage pools are not supported by the VDS provider, 
        /// it is expected that these flags are not set.</para>
	    /// </summary>
	    internal LunPlexFlags Flags;

	    /// <summary>
	    /// </para><para>The size, in bytes, of an atomic unit of array access.</para>
	    /// </summary>
	    internal UInt32 StripeSize;

	    /// <summary>
	    /// </para><para>A data redundancy rebuild priority hint. The VDS hardware provider
        /// can use this hint to indicate a preference to VDS or VDS-aware applications
        /// about which LUNs, or arrays, to rebuild first. Accepted VDS range is 
        /// 0 (highest) through VDS_REBUILD_PRIORITY_MAX. A value of -1 means no preference.
	    /// </summary>
	    internal Int16 RebuildPriority;
    }
    #endregion

    #region VDS_MOUNTPOINT_NOTIFICATION
    /// <summary>
    /// Notification payload for a mount point: event kind plus the volume whose mount points
    /// changed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct MountPointNotification {

	    /// <summary>
	    /// Kind of mount-point event.
	    /// </summary>
	    internal NotificationEvent Event;

	    /// <summary>
	    /// Identifier of the volume concerned.
	    /// </summary>
	    internal Guid VolumeId;
    }
    #endregion

    #region VDS_NOTIFICATION
    /// <summary>
    /// Outer notification record: ObjectType names the kind of object that changed, and
    /// NotificationInfo carries the matching payload, one of the notification shapes in this file.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct Notification {

	    /// <summary>
	    /// Read this first; it decides how NotificationInfo is to be interpreted.
	    /// </summary>
	    internal NotificationTargetType ObjectType;

	    /// <summary>
	    /// Payload whose shape depends on ObjectType; reading it as the wrong shape yields
	    /// meaningless fields.
	    /// </summary>
	    internal NotificationInfo NotificationInfo;
    }
    #endregion

    #region VDS_PACK_NOTIFICATION
    /// <summary>
    /// Notification payload for a pack: event kind followed by the pack's identifier.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct PackNotification {

	    /// <summary>
	    /// Indicates the type of event in the NotificationInfo member.
	    /// </summary>
	    internal NotificationEvent Event;

	    /// <summary>
	    /// The unique identifier of the Pack object.
	    /// </summary>
	    internal Guid PackId;
    }
    #endregion

    #region VDS_PACK_PROP
    /// <summary>
    /// The VDS_PACK_PROP structure contains an identifier and a friendly name that has been assigned to the pack.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct PackProperties {

	    /// <summary>
	    /// A VDS-supplied Globally Unique Identifier (GUID) that uniquely identifies the object. The VDS object identifier is presdefined and returned in the following structures: 
	    /// </para><para>VDS_DRIVE_PROP, VDS_CONTROLLER_PROP,
        /// VDS_VOLUME_PROP,VDS_LUN_INFORMATION, VDS_LUN_PLEX_PROP, 
        /// VDS_PACK_PROP, VDS_PARTITION_PROP, VDS_POSTAL_PROP, 
        /// VDS_PORTAL_GROUP_PROP, VDS_STORAGE_POOL_PROP.
	    /// </summary>
	    internal Guid Id;

	    /// <summary>
	    /// The friendly name that has been assigned to the disk group for administrative purposes.
	    /// </summary>
	    [MarshalAs(UnmanagedType.LPWStr)]
	    internal String Name;

	    /// <summary>
	    /// A bitmask of pack status information, comprising one or more of the following constants: VDS_PACK_HOT_SPARE, VDS_PACK_FAILED, VDS_PACK_FAILING, VDS_PACK_MISSING, VDS_PACK_OFFLINE, VDS_PACK_ONLINE, VDS_PACK_PENDING_OFFLINE, VDS_PACK_PENDING_ONLINE,VDS_PACK_REGEN, VDS_PACK_REGENERATING, VDS_PACK_SPARE_IN_USE, or VDS_PACK_UNKNOWN.
	    /// </summary>
	    internal PackStatus Status;

	    /// <summary>
	    /// <para>A set of flags describing the status of the pack. The flags that describe the status of the pack are in the attached table. Each flag has a corresponding macro that tests whether the flag is true for the given pack object. For example:</para>
	    /// <para><code>flags == VDS_PF_FOREIGN</code></para>
	    /// </summary>
	    internal PackFlags Flags;
    }
    #endregion

    #region VDS_PARTITION_INFO
    /// <summary>
    /// The VDS_PARTITION_INFO structure specifies the type and attributes of a partition on a basic disk.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    struct PartitionInfo {

	    /// <summary>
	    /// <para>Additional attributes for a GPT partition</para>
	    /// </summary>
	    [FieldOffset(0)]
	    internal PartitionInfoGpt PartitionInfoGpt;

	    /// <summary>
	    /// <para>Additional attributes for a MBR partition</para>
	    /// </summary>
	    [FieldOffset(0)]
	    internal PartitionInfoMbr PartitionInfoMbr;
    }
    #endregion

    #region VDS_PARTITION_INFO PartitionInfoGpt
    /// <summary>
    /// GPT branch of the PartitionInfo union. It is two Guids (32 bytes), an 8-byte attribute mask
    /// and a 72-byte inline name, so 112 bytes, which makes it the larger member and sets the
    /// union's size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct PartitionInfoGpt {

	    /// <summary>
	    /// <para>The GPT partition type. This value is a constant value recorded in the GPT partition table entry for the partition type. It can be set using IVdsDisk::AssignPartitionType.</para>
	    /// </summary>
	    internal Guid PartitionType;

	    /// <summary>
	    /// The GPT partition identifier, which is a GUID that uniquely identifies this partition within the disk. 
        /// The гpartition identifier is recorded in the GPT disk descriptor.
	    /// </summary>
	    internal Guid PartitionId;

	    /// <summary>
	    /// The attributes for a GPT partition. This member can be changed to the following values using IVdsDisk::ChangePartitionType: 
        /// VDS_PTA_REQUIRED_PARTITION, VDS_PTA_HIDDEN_PARTITION, VDS_PTA_READ_ONLY_PARTITION, 
	    /// VDS_PTA_NO_DRIVE_LETTER_PARTITION, VDS_PTA_SHADOW_COPY_PARTITION.
	    /// </summary>
	    internal UInt64 Attributes;

	    /// <summary>
	    /// The partition name on the disk.
	    /// </summary>
	    internal PartitionInfoGptName Name;
    }

    /// <summary>
    /// Fixed 72-byte block holding the partition name inline; at two bytes per UTF-16 character
    /// that is room for 36 characters.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 72)]
    struct PartitionInfoGptName {
	    /// <summary>
	    /// Only the first character is a named field. Character i lies at byte offset 2 * i inside
	    /// the 72-byte block, so i ranges from 0 to 35.
	    /// </summary>
	    [FieldOffset(0)]
	    internal char chars;
    }
    #endregion

    #region VDS_PARTITION_INFO PartitionInfoMbr
    /// <summary>
    /// MBR branch of the PartitionInfo union. Under sequential layout the one-byte PartitionType is
    /// followed by the one-byte BootIndicator at offset 1, as in the native record, whose
    /// recognized flag and hidden-sector count come after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct PartitionInfoMbr {

	    /// <summary>
	    /// The partition type. See Partition Types: MBR and GPT Disks (part of VDC API) for a list of defined partition types.
	    /// </summary>
	    internal byte PartitionType;

	    /// <summary>
	    /// The boot indicator. 
        /// If the VDS_PI_BOOT_INDICATOR value for the DwFlags 
        /// member of the VDS_PARTITION_PROP structure is not 
        /// set, this parameter must be 0 (zero). 
	    /// </summary>
	    internal byte BootIndicator;
    }
    #endregion

    #region VDS_PARTITION_NOTIFICATION
    /// <summary>
    /// Notification payload for a partition. The partition has no identifier of its own here and is
    /// located by its disk plus its start offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct PartitionNotification {
	    /// <summary>
	    /// Kind of partition event.
	    /// </summary>
	    internal NotificationEvent Event;
	    /// <summary>
	    /// Identifier of the disk holding the partition.
	    /// </summary>
	    internal Guid DiskId;
	    /// <summary>
	    /// Start offset of the partition on that disk; together with DiskId it picks out one
	    /// partition.
	    /// </summary>
	    internal UInt64 Offset;
    }
    #endregion

    #region VDS_PARTITION_PROP
    /// <summary>
    /// The VDS_PARTITION_PROP structure contains additional identifying information about an object supplied by a Provider.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct PartitionProperties
    {
        #region Struct Members

        /// <summary>
        /// Partition style; it decides whether Info is read through its GPT member or its MBR
        /// member.
        /// </summary>
        internal PartitionStyle Style;

        /// <summary>
        /// Flag set for the partition, such as the boot indicator bit mentioned on the MBR boot
        /// field.
        /// </summary>
        internal PartitionFlags Flags;

        /// <summary>
        /// Partition number on the disk.
        /// </summary>
        internal UInt32 PartitionNumber;

        /// <summary>
        /// Start of the partition on the disk.
        /// </summary>
        internal UInt64 Offset;

        /// <summary>
        /// Length of the partition; Offset + Size gives its end, e.g. 1048576 + 524288 = 1572864.
        /// </summary>
        internal UInt64 Size;

        /// <summary>
        /// Union of GPT and MBR details, valid only for the member that matches Style.
        /// </summary>
        internal PartitionInfo Info;

        #endregion
    }
    #endregion

    #region PoolAttributes
    /// <summary>
    /// Attribute set of a storage pool, filled as a whole by IStoragePool.GetAttributes. Every
    /// field is private, so the struct only reproduces the native layout; ullAttributeMask marks
    /// which of the other fields carry data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct PoolAttributes
    {
        #region Struct Members

        /// <summary>
        /// Indicates which of the below input data has been filled in by the caller, using the VDS_SA_* bits.  
        /// <para>The provider must check for valid requests in this input bitmask according to any further 
        /// constraints imposed on the relationship between these parameters.  
        /// For example, the caller may try to set data or attribute redundancy to a level not 
        /// supported by the provider, or in conflict with the specified resiliency level.</para>
        /// </summary>
        private UInt64 ullAttributeMask;

        /// <summary>
        /// A supplied preferred RAID (Data Redundancy) level for this pool; see VDS_RAID_LEVEL
        /// </summary>
        private RaidType raidType;

        /// <summary>
        /// The intended bus type of LUNs to be allocated from the pool; see VDS_STORAGE_BUS_TYPE.  
        /// This is not meant to restrict the provider from allocating LUNs with any bus type supported 
        /// by the storage pool, but may be useful for optimization purposes.
        /// 
        /// Two specific bus types have special significance for provider support:  BusTypeAdapterUnknown and
        /// BusTypeRAID.
        /// </summary>
        private StorageBusType BusType;

        /// <summary>
        /// Any hints about the intended usage of this storage (e.g. backup, boot file storage, etc.), 
        /// expressed as a human-readable string intended for display purposes.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        private string pwszIntendedUsage;

        /// <summary>
        /// The supplied assertion that LUNs allocated from the pool will be spun down, or disabled from 
        /// spinning down, when not in use; or neither.
        /// </summary>
        private bool bSpinDown;

        /// <summary>
        /// The supplied assertion that LUNs allocated from the pool are thinly- or selectively-provisioned on 
        /// allocation, rather than being fully allocated to physical storage, or not.
        /// </summary>
        private bool bIsThinProvisioned;

        /// <summary>
        /// Space provisioned for the pool.
        /// </summary>
        private UInt64 ullProvisionedSpace;

        /// <summary>
        /// Like the other bool fields here, it is marshalled with the default four-byte Boolean
        /// form inside a struct, so it takes 4 bytes, not 1.
        /// </summary>
        private bool bNoSinglePointOfFailure;

        /// <summary>
        /// Upper bound of data redundancy; it is one of a max, min and default triple.
        /// </summary>
        private UInt32 ulDataRedundancyMax;

        /// <summary>
        /// Lower bound of data redundancy.
        /// </summary>
        private UInt32 ulDataRedundancyMin;

        /// <summary>
        /// Default data redundancy.
        /// </summary>
        private UInt32 ulDataRedundancyDefault;

        /// <summary>
        /// Upper bound of package redundancy; it is one of a second max, min and default triple.
        /// </summary>
        private UInt32 ulPackageRedundancyMax;

        /// <summary>
        /// Lower bound of package redundancy.
        /// </summary>
        private UInt32 ulPackageRedundancyMin;

        /// <summary>
        /// Default package redundancy.
        /// </summary>
        private UInt32 ulPackageRedundancyDefault;

        /// <summary>
        /// Requested stripe size, followed by its maximum, minimum and default.
        /// </summary>
        private UInt32 ulStripeSize;

        /// <summary>
        /// Largest stripe size.
        /// </summary>
        private UInt32 ulStripeSizeMax;

        /// <summary>
        /// Smallest stripe size.
        /// </summary>
        private UInt32 ulStripeSizeMin;

        /// <summary>
        /// Default stripe size.
        /// </summary>
        private UInt32 ulDefaultStripeSize;

        /// <summary>
        /// Requested number of columns, followed by its maximum, minimum and default.
        /// </summary>
        private UInt32 ulNumberOfColumns;

        /// <summary>
        /// Largest number of columns.
        /// </summary>
        private UInt32 ulNumberOfColumnsMax;

        /// <summary>
        /// Smallest number of columns.
        /// </summary>
        private UInt32 ulNumberOfColumnsMin;

        /// <summary>
        /// Default number of columns.
        /// </summary>
        private UInt32 ulDefaultNumberofColumns;

        /// <summary>
        /// First of the usage hints, which run through ulStorageEfficiencyHint; each one is a
        /// 32-bit slot in fixed order.
        /// </summary>
        private UInt32 ulDataAvailabilityHint;

        /// <summary>
        /// Hint about how random the access is.
        /// </summary>
        private UInt32 ulAccessRandomnessHint;

        /// <summary>
        /// Hint about the direction of access.
        /// </summary>
        private UInt32 ulAccessDirectionHint;

        /// <summary>
        /// Hint about the size of accesses.
        /// </summary>
        private UInt32 ulAccessSizeHint;

        /// <summary>
        /// Hint about access latency.
        /// </summary>
        private UInt32 ulAccessLatencyHint;

        /// <summary>
        /// Hint about the weight given to bandwidth.
        /// </summary>
        private UInt32 ulAccessBandwidthWeightHint;

        /// <summary>
        /// Hint about storage cost.
        /// </summary>
        private UInt32 ulStorageCostHint;

        /// <summary>
        /// Hint about storage efficiency.
        /// </summary>
        private UInt32 ulStorageEfficiencyHint;

        /// <summary>
        /// Number of custom attribute pairs reported for the pool.
        /// </summary>
        private UInt32 ulNumOfCustomAttributes;

        /// <summary>
        /// One name and value pair held inline, so it is two string pointers wide within the
        /// record.
        /// </summary>
        private PoolCustomAttributes m_PoolCustomAttributes;

        /// <summary>
        /// Reserved slots keep the record the size the native side expects; they carry no pool
        /// data.
        /// </summary>
        private bool bReserved1;

        /// <summary>
        /// Reserved bool, four bytes wide like the other bools here.
        /// </summary>
        private bool bReserved2;

        /// <summary>
        /// Reserved 32-bit slot.
        /// </summary>
        private UInt32 ulReserved1;

        /// <summary>
        /// Reserved 32-bit slot.
        /// </summary>
        private UInt32 ulReserved2;

        /// <summary>
        /// Reserved 64-bit slot.
        /// </summary>
        private UInt64 ullReserved1;

        /// <summary>
        /// Last reserved slot; the record ends here.
        /// </summary>
        private UInt64 ullReserved2;

        #endregion
    }
    #endregion

    #region PoolCustomAttributes
    /// <summary>
    /// One custom attribute of a pool as a pair of wide-character strings, name first, then value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct PoolCustomAttributes
    {
        /// <summary>
        /// The name string of this custom attribute pair.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        private string pwszName;

        /// <summary>
        /// The value string of this custom attribute pair.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        private string pwszValue;
    }
    #endregion

    #region PortNotification
    /// <summary>
    /// Notification payload for a port: event kind followed by the port's identifier.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct PortNotification {

	    /// <summary>
	    /// Indicates the type of notification event.
	    /// </summary>
	    internal NotificationEvent Event;

	    /// <summary>
	    /// The unique identifier of the port.
	    /// </summary>
	    internal Guid PortId;
    }
    #endregion

    #region PortalGroupNotification
    /// <summary>
    /// Notification payload for a portal group, with the same event-then-identifier shape as the
    /// other notifications.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct PortalGroupNotification {
	    /// <summary>
	    /// Kind of portal-group event.
	    /// </summary>
	    internal NotificationEvent Event;
	    /// <summary>
	    /// Identifier of the portal group that changed.
	    /// </summary>
	    internal Guid PortalGroupId;
    }
    #endregion
}
