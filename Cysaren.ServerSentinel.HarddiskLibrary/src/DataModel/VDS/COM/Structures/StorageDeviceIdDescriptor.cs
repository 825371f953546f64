/*
 * Header holding a version and an identifier count; Identifiers stays a raw pointer, so its
 * entries must be read separately.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Enumerations;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct StorageDeviceIdDescriptor
    {
        internal uint Version;
        internal uint NumberOfIdentifiers;
        internal IntPtr Identifiers;	
    }
}
