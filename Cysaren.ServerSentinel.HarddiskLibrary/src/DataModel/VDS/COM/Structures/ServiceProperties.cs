/*
 * Sequential native layout pairing a UTF-16 version string with service flags, in that fixed
 * order.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Enumerations;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    struct ServiceProperties
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        string Version;
        ServiceFlags Flags; 
    }
}
