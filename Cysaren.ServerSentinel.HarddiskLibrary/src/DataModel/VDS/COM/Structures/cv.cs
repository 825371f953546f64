/*
 * Sequential layout wrapping one raw pointer field, VolumeUnknown, which the marshaler passes
 * through unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct cv
    {
        internal IntPtr VolumeUnknown;
    }
}
