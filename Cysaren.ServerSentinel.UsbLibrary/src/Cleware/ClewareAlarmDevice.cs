/*
 * Represents a Cleware alarm device, which reports as the SwitchDevice1 USB type and takes its
 * display name from the alarm resource text.
 */
namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
    public class ClewareAlarmDevice : ClewareSwitchDeviceBase
    {
        #region Constructors

        internal ClewareAlarmDevice(long pSerialNumber, int pVersion, int pIndex)
            : base(pSerialNumber, pVersion, pIndex)
        {
            Type = DeviceType.SwitchDevice1;
            TypeString = Properties.Resources.ClewareDeviceAlarm;
        }

        #endregion
    }
}
