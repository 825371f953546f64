namespace Cysaren.ServerSentinel.UsbLibrary.Sensors
{
    /// <summary>
    /// State of a contact as a contact sensor stores it: True when closed.
    /// </summary>
    public enum ContactStatusEnumeration
    {
        False = 0,
        True = 1,
        Unknown = 2,
    }
}
