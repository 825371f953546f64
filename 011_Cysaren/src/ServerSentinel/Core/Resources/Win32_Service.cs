namespace Cysaren.ServerSentinel.Core.Resources
{
    /// <summary>
    /// Holds a hidden-string table that the resource classes use.
    /// </summary>
    internal static class Win32_Service
    {
        /// <summary>Hidden-string table: zeroes (see README).</summary>
        internal static byte[] ႤႨ = new byte[322];
    }
}
