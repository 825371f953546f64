/*
 * Sequential native layout pairing a notification event with the affected portal's GUID; fields
 * are copied in declared order, so that order must stay.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Enumerations;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct PortalNotification
    {
        internal NotificationEvent Event; // NOTIFICATION_EVENT
        internal Guid PortalId; // GUID
    }
}
