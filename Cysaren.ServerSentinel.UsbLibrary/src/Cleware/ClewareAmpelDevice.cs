/*
 * Presents a three-lamp signal light as a set of colour flags on top of the switch device base.
 * Switch0 drives red, Switch1 yellow and Switch2 green. The State getter builds flags from the
 * three switch reads, and the setter writes all three switches.
 */
using System;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.UsbLibrary.Properties;

namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
    public class ClewareAmpelDevice : ClewareSwitchDeviceBase
    {
        public AmpelStates State
        {
            get
            {
                // Starts from None so a light with all switches off reads back as None, and each
                // lit lamp ORs in its own flag.
                var states = AmpelStates.None;
                if (GetSwitch(SwitchId.Switch0) == SwitchState.On)
                    states |= AmpelStates.Red;
                if (GetSwitch(SwitchId.Switch1) == SwitchState.On)
                    states |= AmpelStates.Yellow;
                if (GetSwitch(SwitchId.Switch2) == SwitchState.On)
                    states |= AmpelStates.Green;
                return states;
            }
            set
            {
                // All three switches are written on every set, so any colour missing from the
                // value is switched off; for example, Red|Green turns Switch0 and Switch2 on and
                // Switch1 off.
                SwitchState switchState = (value.HasFlag(AmpelStates.Red) ? SwitchState.On : SwitchState.Off);
                SetSwitch(SwitchId.Switch0, switchState);
                switchState = (value.HasFlag(AmpelStates.Yellow) ? SwitchState.On : SwitchState.Off);
                SetSwitch(SwitchId.Switch1, switchState);
                switchState = (value.HasFlag(AmpelStates.Green) ? SwitchState.On : SwitchState.Off);
                SetSwitch(SwitchId.Switch2, switchState);
            }
        }

        internal ClewareAmpelDevice(long pSerialNumber, int pVersion, int pIndex)
            : base(pSerialNumber, pVersion, pIndex)
        {
            // Set after the base constructor runs so it overrides whatever the base assigned.
            Type = DeviceType.SwitchDevice1;
            TypeString = Properties.Resources.ClewareDeviceSignalLight;
        }

    }
}
