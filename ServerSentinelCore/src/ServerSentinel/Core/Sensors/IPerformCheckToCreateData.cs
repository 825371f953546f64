namespace Cysaren.ServerSentinel.Core.Sensors
{
    /// <summary>
    /// A sensor whose check creates its sensor data class; while it does, property change events of its data are suppressed.
    /// </summary>
    public interface IPerformCheckToCreateData
    {
        bool SupressPropertyChangedEvents { get; }
    }
}
