/*
 * Sequential layout wrapping one raw pointer field, PortalGroupUnknown, passed through by the
 * marshaler unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct cpg
    {
        internal IntPtr PortalGroupUnknown;
    }
}
