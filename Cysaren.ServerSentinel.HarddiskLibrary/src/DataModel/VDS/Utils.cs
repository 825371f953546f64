/*
 * Helpers for native COM interop: testing an HRESULT for success and moving an unmanaged pointer
 * forward by a byte offset.
 */
using System;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS{
    internal static class Utils{
        public static bool Succeeded(int pHResult){
            return (pHResult & unchecked((int)0x80000000)) == 0;
        }

        internal static IntPtr IntPtrAddOffset(IntPtr pPointer, uint pOffset){
            // Equal pointer and uint sizes mean a 32-bit process, so the sum is done in Int32;
            // otherwise Int64 is used.
            if (Marshal.SizeOf(typeof(IntPtr)) == Marshal.SizeOf(typeof(uint))){
                return new IntPtr(pPointer.ToInt32() + (int)pOffset);
            }
            else{
                return new IntPtr(pPointer.ToInt64() + pOffset);
            }
        }
    }
}
