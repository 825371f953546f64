namespace Cysaren.DataModel.Editors
{
    /// <summary>
    /// Property names the hard-disk editors react to.
    /// </summary>
    internal static class Constants
    {
        internal const string host = "Host";
    }
}
