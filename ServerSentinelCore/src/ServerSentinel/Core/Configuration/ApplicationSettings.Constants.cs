// Written for the project: the constant holders ApplicationSettings reads (missing from the repo); values in the plainest working form.
namespace Cysaren.ServerSentinel.Core.Configuration
{
    internal static class ReflectionDefinitions
    {
        public const string cApplicationUrlGerman = "de";
    }

    internal static class ExportableExtensionsFunctions
    {
        public const string cApplicationUrlEnglish = "en";
    }

    internal static class ExportableExtension
    {
        public const string cBrandingEMailHelp = "support@example.com";
        public const string cRootRegistryFolderDefinition = "Server Sentinel";
    }

    internal static class ListViewHistory
    {
        public const string cEMailHelp = "support@example.com";
    }

    internal static class Entity
    {
        public const string cServiceExe = "ServerSentinelService.exe";
    }

    internal static class DatabaseAllocationMapException
    {
        public const string cAppExe = "ServerSentinel.exe";
    }

    internal static class Transaction
    {
        public const string cRootRegistryFolderDefinition = "ServerSentinel";
    }

    // Probes of a database without version entry: does it hold tasks already (an older database) or not (a fresh one)?
    internal static class ColumnDefinition
    {
        public const string cProductVersionMaxLengthQuery = "SELECT COUNT(*) FROM ExecutionTask";
    }
}
