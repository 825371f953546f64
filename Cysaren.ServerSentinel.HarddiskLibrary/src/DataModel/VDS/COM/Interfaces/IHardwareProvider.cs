/*
 * Gives access to a hardware provider's subsystems. QuerySubSystems returns an enumerator that is
 * walked with IEnumVdsObject.Next.
 */
using System;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS.COM.Interfaces
{
    [Guid("d99bdaae-b13a-4178-9fdb-e27f16b4603e")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IHardwareProvider
    {
        void QuerySubSystems(out IEnumVdsObject subSystems);
        void Reenumerate();
        void Refresh();
    };
}
