/*
 * Sequential native layout pairing a notification event with the affected target's GUID; field
 * order must stay as declared.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Enumerations;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct TargetNotification
    {
        internal NotificationEvent Event; // NOTIFICATION_EVENT
        internal Guid TargetId; // GUID
    }
}
