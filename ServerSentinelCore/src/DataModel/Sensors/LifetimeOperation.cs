namespace Cysaren.DataModel.Sensors
{
    /// <summary>
    /// How a sensor gets its data: polled on each check, or collected from events during its lifetime.
    /// The other spellings used by the libraries are aliases of the same values.
    /// </summary>
    public enum LifetimeOperation
    {
        PullData = 0,
        EventCollector = 1,
        AllInstances = 2,

        Persistent = EventCollector,
        Asynchronous = EventCollector,
        PerformEvent = EventCollector,
    }
}
