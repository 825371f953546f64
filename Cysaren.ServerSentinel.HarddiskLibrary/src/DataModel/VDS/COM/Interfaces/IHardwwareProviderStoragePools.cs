/*
 * Creates LUNs in a storage pool, queries the pools, and reports the largest LUN a pool can take.
 * Creation hands back an IAsync, and the outcome is known only after waiting on it. Hints are
 * passed by ref, so the structure is sent by address.
 */
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Structures;
using System;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS.COM.Interfaces
{
    [Guid("d5b5937a-f188-4c79-b86c-11c920ad11b8")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IHardwwareProviderStoragePools
    {
        void QueryStoragePools(UInt32 flags, UInt64 remainingFreeSpace, ref PoolAttributes poolAttributes, out IEnumVdsObject ppEnum);
        void CreateLunInStoragePool(LunType type, UInt64 ullSizeInBytes, Guid DStoragePoolId, [MarshalAs(UnmanagedType.LPWStr)] String pwszUnmaskingList, ref Hints pHints, out IAsync async);
        void QueryMaxLunCreateSizeInStoragePool(LunType type, Guid StoragePoolId, ref Hints pHints, out UInt64 ullMaxLunSize);
    };
}
