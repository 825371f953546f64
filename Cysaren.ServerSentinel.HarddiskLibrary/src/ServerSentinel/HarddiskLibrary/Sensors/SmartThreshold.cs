/*
 * Sequential record of an attribute type, a threshold byte and ten inline raw bytes; every field
 * is byte-sized, so it spans 12 bytes without padding.
 */
using System;
using System.Runtime.InteropServices;

namespace Cysaren.ServerSentinel.HarddiskLibrary.Sensors
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SmartThreshold
    {
        public SmartAttributeType AttributeType;
        public byte Value;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = sizeof(byte) * 10)]
        public Byte[] RawData;
    }
}
