/*
 * Represents a Cleware switch device with a single switch. The read-write State property maps to
 * switch 0 through the base GetSwitch and SetSwitch.
 */
namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
    public class ClewareSwitchDevice : ClewareSwitchDeviceBase
    {
        public ClewareSwitchDevice(long pSerialNumber, int pVersion, int pIndex)
            : base(pSerialNumber, pVersion, pIndex)
        {
            Type = DeviceType.SwitchDevice1;
            TypeString = Properties.Resources.ClewareDeviceSwitch;
        }

        public SwitchState State
        {
            get
            {
                return GetSwitch(SwitchId.Switch0);
            }
            set
            {
                SetSwitch(SwitchId.Switch0, value);
            }
        }
    }
}
