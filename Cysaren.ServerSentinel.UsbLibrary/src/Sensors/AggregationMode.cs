namespace Cysaren.ServerSentinel.UsbLibrary.Sensors
{
    /// <summary>
    /// How a contact sensor on a device with several inputs reads them: the chosen input only (NONE),
    /// closed when all are closed (AND) or when any is closed (OR).
    /// </summary>
    public enum AggregationMode
    {
        NONE = 0,
        AND = 1,
        OR = 2,
    }
}
