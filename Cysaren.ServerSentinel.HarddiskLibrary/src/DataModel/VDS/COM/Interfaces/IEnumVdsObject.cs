/*
 * Walks objects one at a time. Next has a single out object, so request 1 per call and stop when
 * numberFetched is 0; a short fetch is a success code, so it raises no exception.
 */
using System;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS.COM.Interfaces
{
    [Guid("118610b7-8d94-4030-b5b8-500889788e4e")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEnumVdsObject
    {
        void Next([In] UInt32 numberOfObjects, [MarshalAs(UnmanagedType.IUnknown)] out object objectUnk, out UInt32 numberFetched);
        void Skip([In] UInt32 numberOfObjects);
        void Reset();
        void Clone(out IEnumVdsObject Enum);
    };
}
