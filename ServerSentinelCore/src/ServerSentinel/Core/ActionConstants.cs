namespace Cysaren.ServerSentinel.Core
{
    /// <summary>
    /// Names of properties the sentinel objects report as changed.
    /// </summary>
    public static class ActionConstants
    {
        /// <summary>The conditions (rules) of a sensor.</summary>
        public const string INTERNAL_NAME_RULES = "Rules";
    }
}
