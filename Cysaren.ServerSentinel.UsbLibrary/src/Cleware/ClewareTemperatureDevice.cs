/*
 * Represents a Cleware temperature sensor and is the base class of the humidity device.
 * Temperature queries the shared ClewareApi instance on every get, so nothing is cached here.
 */
namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
    public class ClewareTemperatureDevice : ClewareDevice
    {
        #region Constructors

        internal ClewareTemperatureDevice(long pSerialNumber, int pVersion, int pIndex)
            : base(pSerialNumber, pVersion, pIndex)
        {
            Type = DeviceType.TemperatureDevice;
            TypeString = Properties.Resources.ClewareDeviceTemperature;
        }

        #endregion

        #region Properties

        public double Temperature
        {
            get { return ClewareApi.Instance.GetTemperature(this); }
        }

        #endregion
    }
}
