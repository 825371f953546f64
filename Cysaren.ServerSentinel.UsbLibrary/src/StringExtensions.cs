namespace Cysaren.ServerSentinel.UsbLibrary
{
    /// <summary>
    /// Support-library string helper the signal light assistant calls; the support library (CysarenUtils) holds none yet.
    /// </summary>
    internal static class StringExtensions
    {
        /// <summary>
        /// An enum name with underscores written with dots (Rot_Blinkt: Rot.Blinkt).
        /// </summary>
        internal static string UnderscoreToDotSeparated(this string pText)
        {
            return pText == null ? null : pText.Replace('_', '.');
        }
    }
}
