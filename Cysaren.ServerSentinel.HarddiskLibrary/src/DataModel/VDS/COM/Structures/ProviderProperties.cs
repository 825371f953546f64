/*
 * Sequential native layout of a provider's properties: two GUIDs, two UTF-16 strings, type, flags,
 * stripe-size flags and a rebuild priority.
 */
using Cysaren.DataModel.VDS.COM.Enumerations;
using System;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS.COM.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct ProviderProperties
    {
        internal Guid Id; // GUID
        /// <summary>
        /// Marshaled from a native pointer to a null-terminated UTF-16 string and copied into a
        /// managed string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string Name; // LPWSTR
        internal Guid VersionId; // GUID
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string Version; // LPWSTR
        internal ProviderType Type; // VDS_PROVIDER_TYPE
        internal ProviderFlags Flags; //VDS_PROVIDER_FLAG
        internal uint StripeSizeFlags; // DWORD
        internal short RebuildPriority; // SHORT
    }
}
