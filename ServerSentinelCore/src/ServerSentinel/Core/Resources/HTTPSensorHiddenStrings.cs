namespace Cysaren.ServerSentinel.Core.Resources
{
    /// <summary>
    /// A type the hidden-string calls of the resource classes name (typeof); it holds nothing.
    /// </summary>
    internal static class HTTPSensor
    {
    }
}
