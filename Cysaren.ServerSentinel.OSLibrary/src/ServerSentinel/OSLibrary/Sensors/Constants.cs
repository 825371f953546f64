namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
    /// <summary>
    /// Management paths of the WMI namespaces the sensors query.
    /// </summary>
    internal static class ManagementPathHelper
    {
        public const string RootCimV2 = @"\root\cimv2";
    }

    /// <summary>
    /// Values shared by the sensors' default conditions.
    /// </summary>
    internal static class Statics
    {
        /// <summary>
        /// A condition on any property with any value.
        /// </summary>
        public const string cWildcard = "*";
    }
}

namespace Cysaren.DataModel.Sensors.Sys
{
    internal static class Strings
    {
        public const string cColon = ":";
    }
}
