/*
 * Sequential native layout of a storage pool's identity, status, health, type, UTF-16 name and
 * description, followed by three space totals.
 */
using Cysaren.DataModel.VDS.COM.Enumerations;
using System;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct StoragePoolProperties
    {
        internal Guid ID;// GUID
        internal StoragePoolStatus Status;// VDS_STORAGE_POOL_STATUS
        internal Health Health;// VDS_HEALTH
        internal StoragePoolType Type;// VDS_STORAGE_POOL_TYPE
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string Name;// LPWSTR
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string pwszDescription;// LPWSTR
        /// <summary>
        /// Declared ulong to match the 64-bit native ULONGLONG; a narrower type would shift the
        /// fields after it.
        /// </summary>
        internal ulong TotalConsumedSpace;// ULONGLONG
        internal ulong TotalManagedSpace;// ULONGLONG
        internal ulong RemainingFreeSpace;// ULONGLONG
    }
}
