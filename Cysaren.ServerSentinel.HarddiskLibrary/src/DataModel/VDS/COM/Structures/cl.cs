/*
 * Sequential layout wrapping one raw pointer field, LunUnknown, which the marshaler passes through
 * unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct cl
    {
        internal IntPtr LunUnknown;
    }
}
