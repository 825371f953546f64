/*
 * Handle to a running operation: poll QueryStatus for the percentage done, or block in Wait.
 * Wait's hrResult reports the operation's own outcome separately from whether the call itself
 * succeeded.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Structures;

namespace Cysaren.DataModel.VDS.COM.Interfaces
{
    [Guid("d5d23b6d-5a55-4492-9889-397a3c2d2dbc")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAsync
    {
        void Cancel();
        void Wait([MarshalAs(UnmanagedType.Error)]out UInt32 hrResult, out AsyncOutput asyncOut);
        void QueryStatus([MarshalAs(UnmanagedType.Error)] out UInt32 hrResult, out UInt32 percentCompleted);
    };
}
