namespace Cysaren.ServerSentinel.Core.Properties
{
    internal sealed partial class Resources
    {
        internal static System.Drawing.Bitmap database_create_16
        {
            get
            {
                object obj2 = ResourceManager.GetObject("database_create_16", resourceCulture);
                return (System.Drawing.Bitmap) obj2;
            }
        }

        internal static System.Drawing.Bitmap database_create_32
        {
            get
            {
                object obj2 = ResourceManager.GetObject("database_create_32", resourceCulture);
                return (System.Drawing.Bitmap) obj2;
            }
        }

        internal static string DatabaseConfigurationCurrentFileRecreate { get { return ResourceManager.GetString("DatabaseConfigurationCurrentFileRecreate", resourceCulture); } }
        internal static string DatabaseConfigurationCurrentFileRecreateCaption { get { return ResourceManager.GetString("DatabaseConfigurationCurrentFileRecreateCaption", resourceCulture); } }
        internal static string DatabaseConfigurationException { get { return ResourceManager.GetString("DatabaseConfigurationException", resourceCulture); } }
        internal static string DatabaseConfigurationFirebirdSelectADatabaseFirst { get { return ResourceManager.GetString("DatabaseConfigurationFirebirdSelectADatabaseFirst", resourceCulture); } }
        internal static string DatabaseConfigurationMsAccessQueryComplexityExceed { get { return ResourceManager.GetString("DatabaseConfigurationMsAccessQueryComplexityExceed", resourceCulture); } }
        internal static string DatabaseConfigurationMsSQLSelectACatalogFirst { get { return ResourceManager.GetString("DatabaseConfigurationMsSQLSelectACatalogFirst", resourceCulture); } }
        internal static string DatabaseConfigurationMySQLSelectADatabaseFirst { get { return ResourceManager.GetString("DatabaseConfigurationMySQLSelectADatabaseFirst", resourceCulture); } }
        internal static string DatabaseConfigurationNameDb2 { get { return ResourceManager.GetString("DatabaseConfigurationNameDb2", resourceCulture); } }
        internal static string DatabaseConfigurationNameFirebirdSQL { get { return ResourceManager.GetString("DatabaseConfigurationNameFirebirdSQL", resourceCulture); } }
        internal static string DatabaseConfigurationNameMsAccess { get { return ResourceManager.GetString("DatabaseConfigurationNameMsAccess", resourceCulture); } }
        internal static string DatabaseConfigurationNameMsSQL { get { return ResourceManager.GetString("DatabaseConfigurationNameMsSQL", resourceCulture); } }
        internal static string DatabaseConfigurationNameMySQL { get { return ResourceManager.GetString("DatabaseConfigurationNameMySQL", resourceCulture); } }
        internal static string DatabaseConfigurationNameOracle { get { return ResourceManager.GetString("DatabaseConfigurationNameOracle", resourceCulture); } }
        internal static string DatabaseConfigurationNamePostGreSQL { get { return ResourceManager.GetString("DatabaseConfigurationNamePostGreSQL", resourceCulture); } }
        internal static string DatabaseConfigurationNameSQLite { get { return ResourceManager.GetString("DatabaseConfigurationNameSQLite", resourceCulture); } }
        internal static string DatabaseConfigurationSchemaDetected { get { return ResourceManager.GetString("DatabaseConfigurationSchemaDetected", resourceCulture); } }
        internal static string DatabaseConfigurationSchemaUnavailable { get { return ResourceManager.GetString("DatabaseConfigurationSchemaUnavailable", resourceCulture); } }
        internal static string DatabaseConnectionError { get { return ResourceManager.GetString("DatabaseConnectionError", resourceCulture); } }
        internal static string DatabaseConnectionException { get { return ResourceManager.GetString("DatabaseConnectionException", resourceCulture); } }
        internal static string DatabaseConnectionLost { get { return ResourceManager.GetString("DatabaseConnectionLost", resourceCulture); } }
        internal static string DatabaseMigrationIsNeeded { get { return ResourceManager.GetString("DatabaseMigrationIsNeeded", resourceCulture); } }
        internal static string DatabaseSensorErrorConnectingToDatabase { get { return ResourceManager.GetString("DatabaseSensorErrorConnectingToDatabase", resourceCulture); } }
        internal static string DatabaseSensorErrorQueryingDatabase { get { return ResourceManager.GetString("DatabaseSensorErrorQueryingDatabase", resourceCulture); } }
        internal static string DatabaseSensorInformation { get { return ResourceManager.GetString("DatabaseSensorInformation", resourceCulture); } }
        internal static string DatabaseSensorSettingsInvalidConnectionString { get { return ResourceManager.GetString("DatabaseSensorSettingsInvalidConnectionString", resourceCulture); } }
        internal static string DatabaseSensorSettingsInvalidSqlStatement { get { return ResourceManager.GetString("DatabaseSensorSettingsInvalidSqlStatement", resourceCulture); } }
        internal static string DatabaseSettingsChangedApplyCaption { get { return ResourceManager.GetString("DatabaseSettingsChangedApplyCaption", resourceCulture); } }
        internal static string DatabaseSettingsChangedApplyQuestion { get { return ResourceManager.GetString("DatabaseSettingsChangedApplyQuestion", resourceCulture); } }
        internal static string DatabaseSettingsInvalidCannotApply { get { return ResourceManager.GetString("DatabaseSettingsInvalidCannotApply", resourceCulture); } }
        internal static string DatabaseSettingsInvalidCannotApplyCaption { get { return ResourceManager.GetString("DatabaseSettingsInvalidCannotApplyCaption", resourceCulture); } }
        internal static string DatabaseSuccessfullyCreated { get { return ResourceManager.GetString("DatabaseSuccessfullyCreated", resourceCulture); } }
        internal static string DatabaseWillNotBeCreatedSinceItAlreadyExists { get { return ResourceManager.GetString("DatabaseWillNotBeCreatedSinceItAlreadyExists", resourceCulture); } }
        internal static string DatabaseWritableException { get { return ResourceManager.GetString("DatabaseWritableException", resourceCulture); } }
        internal static string DataProvidersDatabaseAvailableAgainBalloonTip
        {
            get
            {
                return ResourceManager.GetString("DataProvidersDatabaseAvailableAgainBalloonTip", resourceCulture);
            }
        }

        internal static string DataProvidersDatabaseUnavailableBalloonTip { get { return ResourceManager.GetString("DataProvidersDatabaseUnavailableBalloonTip", resourceCulture); } }
        internal static string DataProvidersDatabaseUnavailableMessage { get { return ResourceManager.GetString("DataProvidersDatabaseUnavailableMessage", resourceCulture); } }
        internal static string Day { get { return ResourceManager.GetString("Day", resourceCulture); } }
        internal static string DefaultActionErrorName { get { return ResourceManager.GetString("DefaultActionErrorName", resourceCulture); } }
        internal static string DefaultActionWarningName { get { return ResourceManager.GetString("DefaultActionWarningName", resourceCulture); } }
        internal static string DefaultConditionName { get { return ResourceManager.GetString("DefaultConditionName", resourceCulture); } }
        internal static string DefaultMail1 { get { return ResourceManager.GetString("DefaultMail1", resourceCulture); } }
        internal static string DefaultMail2HTML { get { return ResourceManager.GetString("DefaultMail2HTML", resourceCulture); } }
        internal static string DefaultMail2Plain { get { return ResourceManager.GetString("DefaultMail2Plain", resourceCulture); } }
        internal static string DefaultMail3HTML { get { return ResourceManager.GetString("DefaultMail3HTML", resourceCulture); } }
        internal static string DefaultMail3Plain { get { return ResourceManager.GetString("DefaultMail3Plain", resourceCulture); } }
        internal static string DefaultMail4HMTL { get { return ResourceManager.GetString("DefaultMail4HMTL", resourceCulture); } }
        internal static string DefaultMail4Plain { get { return ResourceManager.GetString("DefaultMail4Plain", resourceCulture); } }
        internal static string DefaultMailSubject { get { return ResourceManager.GetString("DefaultMailSubject", resourceCulture); } }
        internal static string Delay { get { return ResourceManager.GetString("Delay", resourceCulture); } }
        internal static string Delay_Description { get { return ResourceManager.GetString("Delay_Description", resourceCulture); } }
        internal static System.Drawing.Bitmap delete
        {
            get
            {
                return (System.Drawing.Bitmap) ResourceManager.GetObject("delete", resourceCulture);
            }
        }

        internal static string DeletionFinished { get { return ResourceManager.GetString("DeletionFinished", resourceCulture); } }
        internal static string Description { get { return ResourceManager.GetString("Description", resourceCulture); } }
        internal static string DirectoryCount
        {
            get
            {
                return ResourceManager.GetString("DirectoryCount", resourceCulture);
            }
        }

        internal static string DirectoryCount_Description { get { return ResourceManager.GetString("DirectoryCount_Description", resourceCulture); } }
        internal static string DirectoryDoesNotExists { get { return ResourceManager.GetString("DirectoryDoesNotExists", resourceCulture); } }
        internal static string DirectoryIsSelected { get { return ResourceManager.GetString("DirectoryIsSelected", resourceCulture); } }
        internal static string DirectorySensorDefaultCondition { get { return ResourceManager.GetString("DirectorySensorDefaultCondition", resourceCulture); } }
        internal static string DirectorySensorInvalidPath { get { return ResourceManager.GetString("DirectorySensorInvalidPath", resourceCulture); } }
        internal static string DirectSMTPDelivery { get { return ResourceManager.GetString("DirectSMTPDelivery", resourceCulture); } }
        internal static string DiskSensorDefaultConditionName { get { return ResourceManager.GetString("DiskSensorDefaultConditionName", resourceCulture); } }
        internal static string DiskSensorInformation { get { return ResourceManager.GetString("DiskSensorInformation", resourceCulture); } }
        internal static string DiskSensorSettingsInvalidPath { get { return ResourceManager.GetString("DiskSensorSettingsInvalidPath", resourceCulture); } }
        internal static string DNS_RCodeFORMAT_ERRROR { get { return ResourceManager.GetString("DNS_RCodeFORMAT_ERRROR", resourceCulture); } }
        internal static string DNS_RCodeNAME_ERROR { get { return ResourceManager.GetString("DNS_RCodeNAME_ERROR", resourceCulture); } }
        internal static string DNS_RCodeNO_ERROR { get { return ResourceManager.GetString("DNS_RCodeNO_ERROR", resourceCulture); } }
        internal static string DNS_RCodeNOT_IMPLEMENTED { get { return ResourceManager.GetString("DNS_RCodeNOT_IMPLEMENTED", resourceCulture); } }
        internal static string DNS_RCodeREFUSED { get { return ResourceManager.GetString("DNS_RCodeREFUSED", resourceCulture); } }
        internal static string DNS_RCodeSERVER_FAILURE { get { return ResourceManager.GetString("DNS_RCodeSERVER_FAILURE", resourceCulture); } }
        internal static string DnsResponseCode { get { return ResourceManager.GetString("DnsResponseCode", resourceCulture); } }
        internal static string DnsResponseCode_Description { get { return ResourceManager.GetString("DnsResponseCode_Description", resourceCulture); } }
        internal static string DNSSensor_NoInformationFoundForQueryType0 { get { return ResourceManager.GetString("DNSSensor_NoInformationFoundForQueryType0", resourceCulture); } }
        internal static string DNSSensorInformation { get { return ResourceManager.GetString("DNSSensorInformation", resourceCulture); } }
        internal static string DNSSensorSettingsInvalidIps { get { return ResourceManager.GetString("DNSSensorSettingsInvalidIps", resourceCulture); } }
        internal static string DnsTimeout { get { return ResourceManager.GetString("DnsTimeout", resourceCulture); } }
        internal static string DownloadTypeEverything { get { return ResourceManager.GetString("DownloadTypeEverything", resourceCulture); } }
        internal static string DownloadTypeKilobytes { get { return ResourceManager.GetString("DownloadTypeKilobytes", resourceCulture); } }
        internal static string DownloadTypeNoDownload { get { return ResourceManager.GetString("DownloadTypeNoDownload", resourceCulture); } }
        internal static string EditExtendedSensorEventBasedDataCollection { get { return ResourceManager.GetString("EditExtendedSensorEventBasedDataCollection", resourceCulture); } }
        internal static string EditExtendedSensorPollingBasedDataCollection { get { return ResourceManager.GetString("EditExtendedSensorPollingBasedDataCollection", resourceCulture); } }
        internal static string EditFileSystemSensor_CaptionName { get { return ResourceManager.GetString("EditFileSystemSensor_CaptionName", resourceCulture); } }
        internal static string EditSensorDisk_NoHostEntered { get { return ResourceManager.GetString("EditSensorDisk_NoHostEntered", resourceCulture); } }
        internal static string EditSensorWmiDisk_ErrorOccured { get { return ResourceManager.GetString("EditSensorWmiDisk_ErrorOccured", resourceCulture); } }
        internal static string EditSensorWmiDisk_ErrorOccuredMessage { get { return ResourceManager.GetString("EditSensorWmiDisk_ErrorOccuredMessage", resourceCulture); } }
        internal static string EnableActionLogging { get { return ResourceManager.GetString("EnableActionLogging", resourceCulture); } }
        internal static string EnableActionLogging_Description { get { return ResourceManager.GetString("EnableActionLogging_Description", resourceCulture); } }
        internal static string ErrorCode { get { return ResourceManager.GetString("ErrorCode", resourceCulture); } }
        internal static string ErrorCode_Description { get { return ResourceManager.GetString("ErrorCode_Description", resourceCulture); } }
        internal static string ErrorMessage_AnErrorOccurredWhileTryingToConnectToHost { get { return ResourceManager.GetString("ErrorMessage_AnErrorOccurredWhileTryingToConnectToHost", resourceCulture); } }
        internal static string ErrorMessageBox_ErrorOccurred { get { return ResourceManager.GetString("ErrorMessageBox_ErrorOccurred", resourceCulture); } }
        internal static string ErrorOnStartingRemoteServices { get { return ResourceManager.GetString("ErrorOnStartingRemoteServices", resourceCulture); } }
        internal static string ErrorParsingReturnValue { get { return ResourceManager.GetString("ErrorParsingReturnValue", resourceCulture); } }
        internal static string ErrorReport_WriteErrorToRegistry_CouldNotWriteMessageIntoRegistry { get { return ResourceManager.GetString("ErrorReport_WriteErrorToRegistry_CouldNotWriteMessageIntoRegistry", resourceCulture); } }
        internal static string ErrorStreamContent { get { return ResourceManager.GetString("ErrorStreamContent", resourceCulture); } }
        internal static string ErrorStreamContent_Description { get { return ResourceManager.GetString("ErrorStreamContent_Description", resourceCulture); } }
        internal static string ErrorWmiDiskSensorCheck { get { return ResourceManager.GetString("ErrorWmiDiskSensorCheck", resourceCulture); } }
        internal static string ExceptionInformation { get { return ResourceManager.GetString("ExceptionInformation", resourceCulture); } }
        internal static string ExceptionInformation_Description { get { return ResourceManager.GetString("ExceptionInformation_Description", resourceCulture); } }
        internal static string ExceptionOccured { get { return ResourceManager.GetString("ExceptionOccured", resourceCulture); } }
        internal static string ExceptionOccured_Description { get { return ResourceManager.GetString("ExceptionOccured_Description", resourceCulture); } }
        internal static string ExceptionReasonInnerException { get { return ResourceManager.GetString("ExceptionReasonInnerException", resourceCulture); } }
        internal static string ExceptionSensorCheckExceptionOccurred { get { return ResourceManager.GetString("ExceptionSensorCheckExceptionOccurred", resourceCulture); } }
        internal static string ExceptionSevereExceptionOccurred { get { return ResourceManager.GetString("ExceptionSevereExceptionOccurred", resourceCulture); } }
        internal static string ExclusionTimes { get { return ResourceManager.GetString("ExclusionTimes", resourceCulture); } }
        internal static string ExclusionTimes_Description { get { return ResourceManager.GetString("ExclusionTimes_Description", resourceCulture); } }
        internal static string ExecSensorInformation { get { return ResourceManager.GetString("ExecSensorInformation", resourceCulture); } }
        internal static string ExecSensorInvalidExecFileNotFound { get { return ResourceManager.GetString("ExecSensorInvalidExecFileNotFound", resourceCulture); } }
        internal static string ExecSensorInvalidWorkingDirNotExisting { get { return ResourceManager.GetString("ExecSensorInvalidWorkingDirNotExisting", resourceCulture); } }
        internal static string ExecuteAction { get { return ResourceManager.GetString("ExecuteAction", resourceCulture); } }
        internal static string ExecutionTimeout { get { return ResourceManager.GetString("ExecutionTimeout", resourceCulture); } }
        internal static string ExecutionWarning { get { return ResourceManager.GetString("ExecutionWarning", resourceCulture); } }
        internal static string ExitCode { get { return ResourceManager.GetString("ExitCode", resourceCulture); } }
        internal static string ExitCode_Description { get { return ResourceManager.GetString("ExitCode_Description", resourceCulture); } }
        internal static string ExitCodeWasGreaterThanZero { get { return ResourceManager.GetString("ExitCodeWasGreaterThanZero", resourceCulture); } }
        internal static string ExportWasSuccessful { get { return ResourceManager.GetString("ExportWasSuccessful", resourceCulture); } }
        internal static string Extension { get { return ResourceManager.GetString("Extension", resourceCulture); } }

        internal static string CreationTime_Description { get { return ResourceManager.GetString("CreationTime_Description", resourceCulture); } }
    }
}
