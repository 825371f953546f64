namespace Cysaren.DataModel.Utils.Enums
{
    /// <summary>
    /// What a switchable power socket is told to do (persisted by name through <see cref="SwitchPowerOperationsType"/>).
    /// The other spellings used by the libraries are aliases of the same values.
    /// </summary>
    public enum SwitchPowerOperations
    {
        Noop = 0,
        On = 1,
        Off = 2,
        Interrupt = 3,

        PowerOn = On,
        PowerOff = Off,
        SwitchPower = Interrupt,
    }
}
