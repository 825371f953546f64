/*
 * Represents a Cleware switch device with switches addressed by the plain integers 0 to 2. Each
 * public method maps the integer to a SwitchId and passes it to the base GetSwitch or SetSwitch.
 */
using System;

namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
    public class ClewareMultiSwitchDevice : ClewareSwitchDeviceBase
    {
        public SwitchState GetSwitchState(int pId)
        {
            return GetSwitch(GetSwitchId(pId));
        }

        public void SwitchOff(int pId)
        {
            SetSwitch(GetSwitchId(pId), SwitchState.Off);
        }

        public void SwitchOn(int pId)
        {
            SetSwitch(GetSwitchId(pId), SwitchState.On);
        }

        private static SwitchId GetSwitchId(int pId)
        {
            switch (pId)
            {
                case 0:
                    return SwitchId.Switch0;
                case 1:
                    return SwitchId.Switch1;
                case 2:
                    return SwitchId.Switch2;
                // Any other id, such as 5 or -1, falls back to switch 0 instead of failing, so an
                // out-of-range call acts on the first switch.
                default:
                    return SwitchId.Switch0;
            }
        }

        public ClewareMultiSwitchDevice(long pSerialNumber, int pVersion, int pIndex)
            : base(pSerialNumber, pVersion, pIndex)
        {
            Type = DeviceType.SwitchDevice1;
            TypeString = Properties.Resources.ClewareDeviceSwitch;
        }
    }
}
