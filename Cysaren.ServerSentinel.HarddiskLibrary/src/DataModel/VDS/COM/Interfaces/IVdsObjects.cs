/*
 * The VDS objects the program walks: service, subsystem, controller, LUN and LUN plex (hardware side), pack,
 * disk and volume (software side). Each is bound by its Guid and its methods by slot order, so the methods
 * stand in the order of the native interface up to the last one the program calls.
 * IsServiceReady and WaitForServiceReady are read as HRESULT values by their callers (PreserveSig).
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Structures;

namespace Cysaren.DataModel.VDS.COM.Interfaces
{
    /// <summary>
    /// Entry point of the walk: providers, masked disks and unallocated disks come back as
    /// IEnumVdsObject enumerators, and GetObject resolves one object by its Guid.
    /// </summary>
    [Guid("0818a8ef-9ba9-40d8-a6f9-e22833cc771e")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IService
    {
        /// <summary>
        /// Returns the HRESULT as an int instead of throwing, so the caller can branch on the code.
        /// </summary>
        [PreserveSig]
        int IsServiceReady();
        [PreserveSig]
        int WaitForServiceReady();
        void GetProperties(out ServiceProperties serviceProperties);
        void QueryProviders([In] QueryProviderFlags masks, out IEnumVdsObject providers);
        void QueryMaskedDisks(out IEnumVdsObject disks);
        void QueryUnallocatedDisks(out IEnumVdsObject disks);
        /// <summary>
        /// The object arrives as a plain IUnknown, and the caller casts it to the interface that
        /// matches the requested type.
        /// </summary>
        void GetObject([In] Guid objectId, [In] Enumerations.ObjectType type, [MarshalAs(UnmanagedType.IUnknown)] out object objectUnk);
        /// <summary>
        /// The caller allocates driveLetterPropArray, and SizeParamIndex 1 ties its length to
        /// count. For example, 'C' with count 3 fills three entries.
        /// </summary>
        void QueryDriveLetters([In] char firstLetter, [In] uint count, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] DriveLetterProperties[] driveLetterPropArray);
        /// <summary>
        /// Returns an unmanaged array and its length; the caller marshals numberOfFileSystems
        /// records from the pointer.
        /// </summary>
        void QueryFileSystemTypes(out IntPtr fileSystemTypeProps, out int numberOfFileSystems);
        void Reenumerate();
    }

    /// <summary>
    /// Hardware side: controllers, LUNs and drives each come back as an enumerator of VDS objects.
    /// </summary>
    [Guid("6fcee2d3-6d90-4f91-80e2-a5c7caaca9d8")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ISubSystem
    {
        void GetProperties(out SubSystemProperties subSystemProperties);
        void GetProvider(out IProvider provider);
        void QueryControllers(out IEnumVdsObject controllers);
        void QueryLuns(out IEnumVdsObject luns);
        void QueryDrives(out IEnumVdsObject drives);
    }

    [Guid("cb53d96e-dffb-474a-a078-790d1e2bc082")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IController
    {
        void GetProperties(out ControllerProperties controllerProperties);
    }

    [Guid("3540a9c7-e60f-4111-a840-8bba6c2c83d8")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ILun
    {
        void GetProperties(out LunProperties lunProperties);
        /// <summary>
        /// Leads from a LUN back to the subsystem that holds it.
        /// </summary>
        void GetSubSystem(out ISubSystem subSystem);
        void GetIdentificationData(out LunInformation lunInfo);
        void QueryActiveControllers(out IEnumVdsObject activeControllers);
        /// <summary>
        /// driveIdArray is an unmanaged pointer to numberOfDrives drive ids. Extend and Shrink both
        /// hand back an IAsync for the running operation.
        /// </summary>
        void Extend([In] ulong numberOfBytesToAdd, [In] IntPtr driveIdArray, [In] int numberOfDrives, out IAsync async);
        void Shrink([In] ulong numberOfBytesToRemove, out IAsync async);
        void QueryPlexes(out IEnumVdsObject plexes);
    }

    [Guid("0ee1a790-5d2e-4abb-8c99-c481e8be2138")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ILunPlex
    {
        void GetProperties(out LunPlexProperties plexProperties);
        void GetLun(out ILun lun);
        /// <summary>
        /// Pointer and count, read the same way as in QueryFileSystemTypes.
        /// </summary>
        void QueryExtents(out IntPtr driveExtents, out int numberOfExtents);
    }

    [Guid("3b69d7f5-9d94-4648-91ca-79939ba263bf")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPack
    {
        void GetProperties(out PackProperties packProperties);
        void GetProvider(out IProvider provider);
        void QueryVolumes(out IEnumVdsObject volumes);
        void QueryDisks(out IEnumVdsObject disks);
    }

    /// <summary>
    /// Software side: GetPack leads from a disk to its pack, and QueryExtents returns a pointer and
    /// a count.
    /// </summary>
    [Guid("07e5c822-f00c-47a1-8fce-b244da56fd06")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDisk
    {
        void GetProperties(out DiskProperties diskProperties);
        void GetPack(out IPack pack);
        void GetIdentificationData(out LunInformation lunInfo);
        void QueryExtents(out IntPtr diskExtents, out int numberOfExtents);
    }

    [Guid("88306bb2-e71f-478c-86a2-79da200a0f11")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IVolume
    {
        void GetProperties(out VolumeProperties volumeProperties);
        void GetPack(out IPack pack);
        void QueryPlexes(out IEnumVdsObject plexes);
    }

    /// <summary>
    /// File-system view of a volume: properties, formatting and mount paths.
    /// </summary>
    [Guid("ee2d5ded-6236-4169-931d-b9778ce03dc6")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IVolumeMF
    {
        void GetFileSystemProperties(out FileSystemProperties fileSystemProperties);
        /// <summary>
        /// The three flags are marshalled as 4-byte BOOL values and the label as a wide string. The
        /// format keeps running after the call and reports through the returned IAsync.
        /// </summary>
        void Format([In] FileSystemType type, [In, MarshalAs(UnmanagedType.LPWStr)] string label, [In] uint unitAllocationSize,
            [In, MarshalAs(UnmanagedType.Bool)] bool force, [In, MarshalAs(UnmanagedType.Bool)] bool quickFormat,
            [In, MarshalAs(UnmanagedType.Bool)] bool enableCompression, out IAsync async);
        void AddAccessPath([In, MarshalAs(UnmanagedType.LPWStr)] string path);
        /// <summary>
        /// pathArray points to numberOfAccessPaths wide-string pointers.
        /// </summary>
        void QueryAccessPaths(out IntPtr pathArray, out int numberOfAccessPaths);
    }
}
