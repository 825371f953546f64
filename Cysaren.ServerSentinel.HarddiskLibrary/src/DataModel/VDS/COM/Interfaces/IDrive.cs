/*
 * Reads a drive's properties, subsystem and extents, and sets its flags and status. Under
 * InterfaceIsIUnknown the method order fixes the vtable slots, so it must not change.
 */
using System;
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Structures;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS.COM.Interfaces
{
    [Guid("ff24efa4-aade-4b6b-898b-eaa6a20887c7")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDrive
    {
        void GetProperties(out DriveProperties pDriveProperties);
        void GetSubSystem(out ISubSystem subSystem);
        /// <summary>
        /// The extents come back as a raw pointer that the marshaller does not read, so the caller
        /// walks numberOfExtents entries itself.
        /// </summary>
        void QueryExtents(out IntPtr driveExtents, out Int32 numberOfExtents);
        void SetFlags([In] DriveFlags flags);
        void ClearFlags([In] DriveFlags flags);
        void SetStatus([In] DriveStatus status);
    };
}
