using System;

namespace Cysaren.ServerSentinel.Core.Configuration
{
    /// <summary>
    /// The fixed names and texts of the sentinel runtime (service name, registry paths, log texts);
    /// the paths read from the registry come from <see cref="Cysaren.DataModel.Settings.RegistrySettings"/>.
    /// </summary>
    public class RegistrySettings
    {
        /// <summary>The settings of the default configuration (the disk warning threshold, the default mail action).</summary>
        public static readonly RegistrySettings Default = new RegistrySettings();

        /// <summary>Gets the free disk space in percent below which the default disk condition warns.</summary>
        public int OnePercentAvailable
        {
            get { return 10; }
        }

        /// <summary>Gets the fixed internal id of the default mail action.</summary>
        public string DefaultMailId
        {
            get { return "DefaultMailAction"; }
        }

        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴗ(Type pContext, int pKey, int pLength)
        {
            return string.Empty;
        }

        /// <summary>Gets the installation folder of the application.</summary>
        public static string ApplicationPath
        {
            get { return Cysaren.DataModel.Settings.RegistrySettings.ApplicationPath; }
        }

        /// <summary>Gets the registry base key of the application.</summary>
        public static string ServerSentinelRegistryBase
        {
            get { return Cysaren.DataModel.Settings.RegistrySettings.ServerSentinelRegistryBase; }
        }

        /// <summary>Gets the version of the application, as stored in the database.</summary>
        public static string Version
        {
            get { return ApplicationSettings.ApplicationVersion.ToString(); }
        }

        public static string AppName
        {
            get { return "ServerSentinel"; }
        }

        /// <summary>Gets the name of the monitoring service.</summary>
        public static string SentinelServiceName
        {
            get { return "ServerSentinelService"; }
        }

        /// <summary>Gets the language used when the user interface language is neither German nor English.</summary>
        public static string DefaultCulture
        {
            get { return "EN"; }
        }

        public static string E1610455059
        {
            get { return "Unable to connect to the database (E1610455059)"; }
        }

        public static string E1610455060
        {
            get { return "Unable to connect to the database: {0} (E1610455060)"; }
        }

        public static string SensorOverviewLabel
        {
            get { return "SensorOverview"; }
        }

        public static string Lba_RunAs
        {
            get { return "runas"; }
        }

        public static string LiveReminderKeyRelativePath
        {
            get { return @"MainForm\LiveReminder"; }
        }

        public static string ActionTCP_InterruptDelay
        {
            get { return "InterruptDelay"; }
        }

        public static string LogExceptionStackTrace
        {
            get { return "Stack trace: {0}"; }
        }

        public static string Exec_Conditions_Relation_ActionRequired_Exception_PropertyNameNotFound72
        {
            get { return "The property {0} was not found."; }
        }
    }
}
