/*
 * Callback that receives notifications in batches. The marshaller sizes the array from the first
 * argument, so the count and the array length agree.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Structures;

namespace Cysaren.DataModel.VDS.COM.Interfaces
{
    [Guid("8326cd1d-cf59-4936-b786-5efc08798e25")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAdviseSink
    {
        void OnNotify([In] UInt32 numberOfNotifications, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] Structures.Notification[] notificationArray);
    };
}
