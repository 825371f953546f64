namespace Cysaren.DataModel
{
    /// <summary>
    /// The units a time span is shown in.
    /// </summary>
    public enum TimeSpanUnit
    {
        Seconds,
        Minutes,
        Hours,
        Days,
    }
}
