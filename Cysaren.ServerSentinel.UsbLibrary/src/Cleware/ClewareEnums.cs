using System;

namespace Cysaren.ServerSentinel.UsbLibrary.Cleware
{
    /// <summary>
    /// USB type of a Cleware device as the native library reports it. A contact device with n inputs
    /// reports ContactDevice00 and n switches; ContactDevice00 + (n - 1) names it.
    /// </summary>
    public enum DeviceType
    {
        SwitchDevice1 = 0x08,
        TemperatureDevice = 0x10,
        HumidityDevice1 = 0x20,
        ContactDevice00 = 0x30,
        ContactDevice15 = 0x3F,
    }

    /// <summary>
    /// Channel of a switch or contact device.
    /// </summary>
    public enum SwitchId
    {
        Switch0, Switch1, Switch2, Switch3, Switch4, Switch5, Switch6, Switch7,
        Switch8, Switch9, Switch10, Switch11, Switch12, Switch13, Switch14, Switch15,
    }

    /// <summary>
    /// Input of a contact device; same numbers as <see cref="SwitchId"/>.
    /// </summary>
    public enum ContactId
    {
        Contact0, Contact1, Contact2, Contact3, Contact4, Contact5, Contact6, Contact7,
        Contact8, Contact9, Contact10, Contact11, Contact12, Contact13, Contact14, Contact15,
    }

    public enum SwitchState
    {
        Off = 0,
        On = 1,
    }

    public enum ContactState
    {
        Open = 0,
        Closed = 1,
    }

    /// <summary>
    /// Lights of the signal light (switch 0 red, 1 yellow, 2 green); the German names are the same lights.
    /// Rot_Blinkt (red, blinking) lights red: the device is only switched.
    /// </summary>
    [Flags]
    public enum AmpelStates
    {
        None = 0,
        Red = 1,
        Yellow = 2,
        Green = 4,
        Blinking = 8,

        Rot = Red,
        Gelb = Yellow,
        Gruen = Green,
        Rot_Blinkt = Red | Blinking,
    }
}
