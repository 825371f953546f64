/*
 * Packed with one-byte alignment so the record reads as 12 bytes: type 1, Flags 2, Value 1, Worst
 * 1, RawData 7.
 */
using System;
using System.Runtime.InteropServices;

namespace Cysaren.ServerSentinel.HarddiskLibrary.Sensors
{
     [StructLayout(LayoutKind.Sequential,Pack=1)]
    public struct SmartAttribute
    {
         public SmartAttributeType  AttributeType;
         /// <summary>
         /// Marshaled inline as exactly two bytes, not as a pointer to an array.
         /// </summary>
         [MarshalAs(UnmanagedType.ByValArray, SizeConst = sizeof(byte)*2)]
         public Byte[] Flags;
         public byte Value;
         public byte Worst;
        
         [MarshalAs(UnmanagedType.ByValArray, SizeConst = sizeof(byte)*7)]
         public Byte[] RawData;
    }
}
