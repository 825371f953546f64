/*
 * Sequential layout of a 64-bit unsigned Offset followed by a VolumeId GUID.
 */
using System;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct cp
    {
        internal ulong Offset;
        internal Guid VolumeId;

    }
}
