/*
 * Sequential native layout of a volume's identity, type, status, health, transition state, size,
 * flags and recommended file system, ending with its name.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Enumerations;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct VolumeProperties
    {
        internal Guid Id; // GUID
        internal VolumeType Type; // VDS_VOLUME_TYPE
        internal VolumeStatus Status; // VDS_VOLUME_STATUS
        internal Health Health; // VDS_HEALTH
        internal TransitionState TransitionState; //VDS_ASYNCOUT
        internal ulong Size; // ULONGLONG
        internal VolumeFlags Flags; // VDS_VOLUME_FLAG
        internal FileSystemType RecommendedFileSystemType; // VDS_FILE_SYSTEM_TYPE
        /// <summary>
        /// Read from a native pointer to a null-terminated UTF-16 string and copied into a managed
        /// string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string Name; // LPWSTR
    }
}
