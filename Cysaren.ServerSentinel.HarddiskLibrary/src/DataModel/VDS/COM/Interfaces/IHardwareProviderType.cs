/*
 * Reports what kind of hardware provider an object is, as a HardwareProviderType value such as
 * PciRaid or Sas.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Enumerations;

namespace Cysaren.DataModel.VDS.COM.Interfaces
{
    [Guid("3e0f5166-542d-4fc6-947a-012174240b7e")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IHardwareProviderType
    {
        void GetProviderType(out HardwareProviderType type);
    };
}
