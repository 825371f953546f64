/*
 * Sequential native layout pairing a notification event with a recovery action; fields are read in
 * declared order, so keep that order.
 */
using Cysaren.DataModel.VDS.COM.Enumerations;
using System;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct ServiceNotification
    {
        internal NotificationEvent Event; // NOTIFICATION_EVENT
        internal ServiceRecoverAction Action; // VDS_RECOVER_ACTION
    }
}
