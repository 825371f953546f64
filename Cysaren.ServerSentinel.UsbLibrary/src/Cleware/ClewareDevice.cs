using System;

namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
    /// <summary>
    /// A Cleware USB device found by <see cref="ClewareApi"/>. Devices are the same when their serial numbers are.
    /// </summary>
    public abstract class ClewareDevice : IEquatable<ClewareDevice>
    {
        #region Constructors

        protected ClewareDevice(long pSerialNumber, int pVersion, int pIndex)
        {
            SerialNumber = pSerialNumber;
            Version = pVersion;
            Index = pIndex;
        }

        #endregion

        #region Properties

        public long SerialNumber { get; private set; }

        public int Version { get; private set; }

        public DeviceType Type { get; protected set; }

        public string TypeString { get; protected set; }

        /// <summary>
        /// Index of the device in the native library's last enumeration; null while it is not connected.
        /// </summary>
        internal int? Index { get; private set; }

        #endregion

        #region Methods

        internal void UpdateIndex(int? pIndex)
        {
            Index = pIndex;
        }

        public bool Equals(ClewareDevice pOther)
        {
            return pOther != null && pOther.SerialNumber == SerialNumber;
        }

        public override bool Equals(object pObject)
        {
            return Equals(pObject as ClewareDevice);
        }

        public override int GetHashCode()
        {
            return SerialNumber.GetHashCode();
        }

        public override string ToString()
        {
            return TypeString + " " + SerialNumber;
        }

        #endregion
    }
}
