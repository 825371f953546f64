/*
 * Represents a Cleware humidity sensor. It extends the temperature device, so Temperature is still
 * available, and Humidity asks the shared ClewareApi instance for a reading on every get.
 */
namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
    public class ClewareHumidityDevice : ClewareTemperatureDevice
    {
        #region Constructors

        internal ClewareHumidityDevice(long pSerialNumber, int pVersion, int pIndex)
            : base(pSerialNumber, pVersion, pIndex)
        {
            Type = DeviceType.HumidityDevice1;
            TypeString = Properties.Resources.ClewareDeviceHumidity;
        }

        #endregion

        #region Properties

        public double Humidity
        {
            get { return ClewareApi.Instance.GetHumidity(this); }
        }

        #endregion
    }
}
