namespace Cysaren.DataModel
{
    /// <summary>
    /// Units of the time span input; the order is the order of the entries in <see cref="Cysaren.ServerSentinel.GUI.controls.Condition.DateTimeInput"/>.
    /// </summary>
    public enum TimeSpanUnit
    {
        Seconds,
        Minutes,
        Hours,
        Days,
    }
}
