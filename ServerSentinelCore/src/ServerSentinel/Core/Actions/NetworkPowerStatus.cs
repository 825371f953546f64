namespace Cysaren.ServerSentinel.Core.Actions
{
    /// <summary>
    /// The state a network power socket reports for a port (the number it answers).
    /// </summary>
    public enum NetworkPowerStatus
    {
        Unknown = -1,
        Off = 0,
        On = 1,
    }
}
