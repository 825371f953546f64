/*
 * Sequential native layout carrying a notification event, the affected volume and plex GUIDs, and
 * a completion percentage as an unsigned 32-bit value.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Enumerations;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct VolumeNotification
    {
        internal NotificationEvent Event; // NOTIFICATION_EVENT
        internal Guid VolumeId; // GUID
        internal Guid PlexId; // GUID
        internal uint PercentCompleted; // ULONG
    }
}
