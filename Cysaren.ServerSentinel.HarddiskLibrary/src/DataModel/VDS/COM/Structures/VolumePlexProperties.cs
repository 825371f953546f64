/*
 * Sequential native layout of a volume plex's identity, type, status, health, transition state,
 * size, stripe size and member count; fields are copied in declared order, so reordering corrupts
 * every later value.
 */
using Cysaren.DataModel.VDS.COM.Enumerations;
using System;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct VolumePlexProperties
    {
        internal Guid Id; // GUID
        internal VolumePlexType Type; // VDS_VOLUME_PLEX_TYPE
        internal VolumePlexStatus Status; // VDS_VOLUME_PLEX_STATUS
        internal Health Health; // VDS_HEALTH
        internal TransitionState TransitionState; // VDS_ASYNCOUT
        internal ulong Size; // ULONGLONG
        internal uint StripeSize; // ULONG
        internal uint NumberOfMembers; // ULONG
    }
}
