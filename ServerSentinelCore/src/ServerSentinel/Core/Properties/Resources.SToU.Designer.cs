namespace Cysaren.ServerSentinel.Core.Properties {
    using System;
    
    
    internal sealed partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        internal static string Sensor_StatusWarning {
            get {
                return ResourceManager.GetString("Sensor_StatusWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An unspecified error has occurred during checking the sensor status..
        /// </summary>
        internal static string SensorCheckExceptionUnspecifiedMessage {
            get {
                return ResourceManager.GetString("SensorCheckExceptionUnspecifiedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor data.
        /// </summary>
        internal static string SensorData {
            get {
                return ResourceManager.GetString("SensorData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string SensorStatusERROR {
            get {
                return ResourceManager.GetString("SensorStatusERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ok.
        /// </summary>
        internal static string SensorStatusOK {
            get {
                return ResourceManager.GetString("SensorStatusOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        internal static string SensorStatusWARNING {
            get {
                return ResourceManager.GetString("SensorStatusWARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor summary.
        /// </summary>
        internal static string SensorSummaryLabel {
            get {
                return ResourceManager.GetString("SensorSummaryLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon Server_Sentinel {
            get {
                object obj = ResourceManager.GetObject("Server Sentinel", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server IPs.
        /// </summary>
        internal static string ServerIps {
            get {
                return ResourceManager.GetString("ServerIps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performing initial connection test with database caused an exception..
        /// </summary>
        internal static string ServerSentinelInitialConnectionFailed {
            get {
                return ResourceManager.GetString("ServerSentinelInitialConnectionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection failed.
        /// </summary>
        internal static string ServerSentinelInitialConnectionFailedCaption {
            get {
                return ResourceManager.GetString("ServerSentinelInitialConnectionFailedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set status to.
        /// </summary>
        internal static string SetStatusTo {
            get {
                return ResourceManager.GetString("SetStatusTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration is not complete. You have to enter at least one recipient..
        /// </summary>
        internal static string SetupMailSettings_ConfigurationIncomplete {
            get {
                return ResourceManager.GetString("SetupMailSettings_ConfigurationIncomplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must provide at least one recipient to be able to sent a mail..
        /// </summary>
        internal static string SetupMailSettings_YouMustProvideAtLeastOneRecipient {
            get {
                return ResourceManager.GetString("SetupMailSettings_YouMustProvideAtLeastOneRecipient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Severe error. Please check your settings..
        /// </summary>
        internal static string SevereException {
            get {
                return ResourceManager.GetString("SevereException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Severe error has occurred: 0. Please check your settings..
        /// </summary>
        internal static string SevereException_Description {
            get {
                return ResourceManager.GetString("SevereException_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor.
        /// </summary>
        internal static string ShortSensor {
            get {
                return ResourceManager.GetString("ShortSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data.
        /// </summary>
        internal static string ShortSensorData {
            get {
                return ResourceManager.GetString("ShortSensorData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The sensor data..
        /// </summary>
        internal static string ShortSensorData_Description {
            get {
                return ResourceManager.GetString("ShortSensorData_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        internal static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The size of the resource in human readable form..
        /// </summary>
        internal static string Size_Description {
            get {
                return ResourceManager.GetString("Size_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gigabytes.
        /// </summary>
        internal static string SizeGigabytes {
            get {
                return ResourceManager.GetString("SizeGigabytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The size of the resource in gigabytes..
        /// </summary>
        internal static string SizeGigabytes_Description {
            get {
                return ResourceManager.GetString("SizeGigabytes_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kilobytes.
        /// </summary>
        internal static string SizeKilobytes {
            get {
                return ResourceManager.GetString("SizeKilobytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The size of the resource in kilobytes..
        /// </summary>
        internal static string SizeKilobytes_Description {
            get {
                return ResourceManager.GetString("SizeKilobytes_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Megabytes.
        /// </summary>
        internal static string SizeMegabytes {
            get {
                return ResourceManager.GetString("SizeMegabytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The size of the resource in megabytes..
        /// </summary>
        internal static string SizeMegabytes_Description {
            get {
                return ResourceManager.GetString("SizeMegabytes_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor information.
        /// </summary>
        internal static string SizeSensorInformation {
            get {
                return ResourceManager.GetString("SizeSensorInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send warning mail..
        /// </summary>
        internal static string SizeWarningMail {
            get {
                return ResourceManager.GetString("SizeWarningMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        internal static string SMTPPassword {
            get {
                return ResourceManager.GetString("SMTPPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The password of the SMTP server username..
        /// </summary>
        internal static string SMTPPassword_Description {
            get {
                return ResourceManager.GetString("SMTPPassword_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMTP port.
        /// </summary>
        internal static string SMTPPort {
            get {
                return ResourceManager.GetString("SMTPPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The SMTP port of the mail server..
        /// </summary>
        internal static string SMTPPort_Description {
            get {
                return ResourceManager.GetString("SMTPPort_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMTP server.
        /// </summary>
        internal static string SMTPServer {
            get {
                return ResourceManager.GetString("SMTPServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The SMTP server..
        /// </summary>
        internal static string SMTPServer_Description {
            get {
                return ResourceManager.GetString("SMTPServer_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMTP username.
        /// </summary>
        internal static string SMTPUsername {
            get {
                return ResourceManager.GetString("SMTPUsername", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The username for the SMTP server..
        /// </summary>
        internal static string SMTPUsername_Description {
            get {
                return ResourceManager.GetString("SMTPUsername_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] SNMPv2 {
            get {
                object obj = ResourceManager.GetObject("SNMPv2", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 127.0.0.1.
        /// </summary>
        internal static string SocketSensorDefaultIp {
            get {
                return ResourceManager.GetString("SocketSensorDefaultIp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 80.
        /// </summary>
        internal static string SocketSensorDefaultPort {
            get {
                return ResourceManager.GetString("SocketSensorDefaultPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid IP..
        /// </summary>
        internal static string SocketSensorSettingsInvalidIP {
            get {
                return ResourceManager.GetString("SocketSensorSettingsInvalidIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid port..
        /// </summary>
        internal static string SocketSensorSettingsInvalidPort {
            get {
                return ResourceManager.GetString("SocketSensorSettingsInvalidPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid URL..
        /// </summary>
        internal static string SocketSensorSettingsInvalidURL {
            get {
                return ResourceManager.GetString("SocketSensorSettingsInvalidURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not write the database. Please check if the directory which contains the database file is writeable..
        /// </summary>
        internal static string SQLiteCouldNotWrite {
            get {
                return ResourceManager.GetString("SQLiteCouldNotWrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SSL mode.
        /// </summary>
        internal static string SslMode {
            get {
                return ResourceManager.GetString("SslMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The SSL mode to use. Choose none to disable..
        /// </summary>
        internal static string SslMode_Description {
            get {
                return ResourceManager.GetString("SslMode_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string SslModeNone {
            get {
                return ResourceManager.GetString("SslModeNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SSL.
        /// </summary>
        internal static string SslModeSSL {
            get {
                return ResourceManager.GetString("SslModeSSL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TLS.
        /// </summary>
        internal static string SslModeTLS {
            get {
                return ResourceManager.GetString("SslModeTLS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stack trace.
        /// </summary>
        internal static string StackTrace {
            get {
                return ResourceManager.GetString("StackTrace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occured exception stack trace..
        /// </summary>
        internal static string StackTrace_Description {
            get {
                return ResourceManager.GetString("StackTrace_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard deviation.
        /// </summary>
        internal static string StandardDeviation {
            get {
                return ResourceManager.GetString("StandardDeviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The standard deviation value for this resource..
        /// </summary>
        internal static string StandardDeviation_Description {
            get {
                return ResourceManager.GetString("StandardDeviation_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Entering first initialization stage.
        /// </summary>
        internal static string StartupStageEnteringFirstInitializationStage {
            get {
                return ResourceManager.GetString("StartupStageEnteringFirstInitializationStage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Entering second initialization stage.
        /// </summary>
        internal static string StartupStageEnteringSecondInitializationStage {
            get {
                return ResourceManager.GetString("StartupStageEnteringSecondInitializationStage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initialization done.
        /// </summary>
        internal static string StartupStageInitializationDone {
            get {
                return ResourceManager.GetString("StartupStageInitializationDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading user settings.
        /// </summary>
        internal static string StartupStageLoadingUserSettings {
            get {
                return ResourceManager.GetString("StartupStageLoadingUserSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Migrating database.
        /// </summary>
        internal static string StartupStageMigrateDatabase {
            get {
                return ResourceManager.GetString("StartupStageMigrateDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} from {1} migrated.
        /// </summary>
        internal static string StartupStageMigrateDatabaseAdditional {
            get {
                return ResourceManager.GetString("StartupStageMigrateDatabaseAdditional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not initialized.
        /// </summary>
        internal static string StartupStageNotInitialized {
            get {
                return ResourceManager.GetString("StartupStageNotInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performing CREATE SCHEMA.
        /// </summary>
        internal static string StartupStagePerformingCreateSchema {
            get {
                return ResourceManager.GetString("StartupStagePerformingCreateSchema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performing DROP SCHEMA.
        /// </summary>
        internal static string StartupStagePerformingDropSchema {
            get {
                return ResourceManager.GetString("StartupStagePerformingDropSchema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting up logger.
        /// </summary>
        internal static string StartupStageSettingUpLogger {
            get {
                return ResourceManager.GetString("StartupStageSettingUpLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        internal static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The readable represantation of the status flag..
        /// </summary>
        internal static string Status_Description {
            get {
                return ResourceManager.GetString("Status_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status flag.
        /// </summary>
        internal static string StatusFlag {
            get {
                return ResourceManager.GetString("StatusFlag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The flag which tells in which status this resource is..
        /// </summary>
        internal static string StatusFlag_Description {
            get {
                return ResourceManager.GetString("StatusFlag_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status to set.
        /// </summary>
        internal static string StatusToSet {
            get {
                return ResourceManager.GetString("StatusToSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The status to set if a given rule match..
        /// </summary>
        internal static string StatusToSet_Description {
            get {
                return ResourceManager.GetString("StatusToSet_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning Surveillance executable: {0}.
        /// </summary>
        internal static string SubjectTemplate {
            get {
                return ResourceManager.GetString("SubjectTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The subject of the mail to send..
        /// </summary>
        internal static string SubjectTemplate_Description {
            get {
                return ResourceManager.GetString("SubjectTemplate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully exported.
        /// </summary>
        internal static string SuccessfullyExported {
            get {
                return ResourceManager.GetString("SuccessfullyExported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully imported.
        /// </summary>
        internal static string SuccessfullyImported {
            get {
                return ResourceManager.GetString("SuccessfullyImported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor disabled..
        /// </summary>
        internal static string SwitchPowerOperationsInterrupt {
            get {
                return ResourceManager.GetString("SwitchPowerOperationsInterrupt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No operation..
        /// </summary>
        internal static string SwitchPowerOperationsNoop {
            get {
                return ResourceManager.GetString("SwitchPowerOperationsNoop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable.
        /// </summary>
        internal static string SwitchPowerOperationsOff {
            get {
                return ResourceManager.GetString("SwitchPowerOperationsOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable.
        /// </summary>
        internal static string SwitchPowerOperationsOn {
            get {
                return ResourceManager.GetString("SwitchPowerOperationsOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Host.
        /// </summary>
        internal static string TcpActionHost {
            get {
                return ResourceManager.GetString("TcpActionHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The host to send data to..
        /// </summary>
        internal static string TcpActionHost_Description {
            get {
                return ResourceManager.GetString("TcpActionHost_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        internal static string TcpActionPort {
            get {
                return ResourceManager.GetString("TcpActionPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The port where the host listens on..
        /// </summary>
        internal static string TcpActionPort_Description {
            get {
                return ResourceManager.GetString("TcpActionPort_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TCP configuration.
        /// </summary>
        internal static string TCPConfiguration {
            get {
                return ResourceManager.GetString("TCPConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TCP connection.
        /// </summary>
        internal static string TCPConnection {
            get {
                return ResourceManager.GetString("TCPConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TCP sensor information.
        /// </summary>
        internal static string TcpSensorInformation {
            get {
                return ResourceManager.GetString("TcpSensorInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable.
        /// </summary>
        internal static string TemplateEngineToolStripAddVariable {
            get {
                return ResourceManager.GetString("TemplateEngineToolStripAddVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test mail successfully sent..
        /// </summary>
        internal static string TestMailSent {
            get {
                return ResourceManager.GetString("TestMailSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More than.
        /// </summary>
        internal static string Than {
            get {
                return ResourceManager.GetString("Than", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data from {0} could not be inserted cause there is no sensor with id {1}.
        /// </summary>
        internal static string TheDataFrom0CouldNotBeInserted {
            get {
                return ResourceManager.GetString("TheDataFrom0CouldNotBeInserted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The provided authentication credentials are invalid..
        /// </summary>
        internal static string TheProvidedAuthenticationCredentialsAreInvalid {
            get {
                return ResourceManager.GetString("TheProvidedAuthenticationCredentialsAreInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selected database belongs to a version of {0} lower than 3.0 and can&apos;t be migrated..
        /// </summary>
        internal static string TheSelectedDatabaseBelongsToAVersionOf0LowerThan30And {
            get {
                return ResourceManager.GetString("TheSelectedDatabaseBelongsToAVersionOf0LowerThan30And", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t check the header of the sensor response..
        /// </summary>
        internal static string ThreadedSensorCheck_CannotCheckHeader {
            get {
                return ResourceManager.GetString("ThreadedSensorCheck_CannotCheckHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t check the message body of the sensor response..
        /// </summary>
        internal static string ThreadedSensorCheck_CannotCheckMessage {
            get {
                return ResourceManager.GetString("ThreadedSensorCheck_CannotCheckMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error has occurred: 0.
        /// </summary>
        internal static string ThreadedSensorCheck_ErrorOccurredDuringSensorCheck {
            get {
                return ResourceManager.GetString("ThreadedSensorCheck_ErrorOccurredDuringSensorCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timelimit reached at {0}..
        /// </summary>
        internal static string TimelimitReached {
            get {
                return ResourceManager.GetString("TimelimitReached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout.
        /// </summary>
        internal static string Timeout {
            get {
                return ResourceManager.GetString("Timeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout in seconds..
        /// </summary>
        internal static string Timeout_Description {
            get {
                return ResourceManager.GetString("Timeout_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Days.
        /// </summary>
        internal static string TimeSpanUnitDays {
            get {
                return ResourceManager.GetString("TimeSpanUnitDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hours.
        /// </summary>
        internal static string TimeSpanUnitHours {
            get {
                return ResourceManager.GetString("TimeSpanUnitHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minutes.
        /// </summary>
        internal static string TimeSpanUnitMinutes {
            get {
                return ResourceManager.GetString("TimeSpanUnitMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seconds.
        /// </summary>
        internal static string TimeSpanUnitSeconds {
            get {
                return ResourceManager.GetString("TimeSpanUnitSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total bytes.
        /// </summary>
        internal static string TotalBytes {
            get {
                return ResourceManager.GetString("TotalBytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The total size of the resource in bytes..
        /// </summary>
        internal static string TotalBytes_Description {
            get {
                return ResourceManager.GetString("TotalBytes_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (N/A).
        /// </summary>
        internal static string TypeConverterPercentageNotApplicable {
            get {
                return ResourceManager.GetString("TypeConverterPercentageNotApplicable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to configured mail server &apos;{0}:{1}&apos;..
        /// </summary>
        internal static string UnableToConnectToConfiguredMailServer01 {
            get {
                return ResourceManager.GetString("UnableToConnectToConfiguredMailServer01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to the database: {0}. Please check your database..
        /// </summary>
        internal static string UnableToConnectToTheDatabase0PleaseCheckYourDatabase {
            get {
                return ResourceManager.GetString("UnableToConnectToTheDatabase0PleaseCheckYourDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to the server..
        /// </summary>
        internal static string UnableToConnectToTheServer {
            get {
                return ResourceManager.GetString("UnableToConnectToTheServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to get disk information for path: &apos;{0}&apos; (error: {1}, code: {2}).
        /// </summary>
        internal static string UnableToGetDiskInformationForPath0Error1Code2 {
            get {
                return ResourceManager.GetString("UnableToGetDiskInformationForPath0Error1Code2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to import the following items:.
        /// </summary>
        internal static string UnableToImportTheFollowingItems {
            get {
                return ResourceManager.GetString("UnableToImportTheFollowingItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to load sensor data..
        /// </summary>
        internal static string UnableToLoadSensorData {
            get {
                return ResourceManager.GetString("UnableToLoadSensorData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to login on the host..
        /// </summary>
        internal static string UnableToLoginOnTheHost {
            get {
                return ResourceManager.GetString("UnableToLoginOnTheHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failure.
        /// </summary>
        internal static string UnknownFailure {
            get {
                return ResourceManager.GetString("UnknownFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to URL.
        /// </summary>
        internal static string Url {
            get {
                return ResourceManager.GetString("Url", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uniform Resource Locator..
        /// </summary>
        internal static string Url_Description {
            get {
                return ResourceManager.GetString("Url_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Used bytes.
        /// </summary>
        internal static string UsedBytes {
            get {
                return ResourceManager.GetString("UsedBytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The used size of the resource in bytes..
        /// </summary>
        internal static string UsedBytes_Description {
            get {
                return ResourceManager.GetString("UsedBytes_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Used gigabytes.
        /// </summary>
        internal static string UsedGigabytes {
            get {
                return ResourceManager.GetString("UsedGigabytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The used size of the resource in gigabytes..
        /// </summary>
        internal static string UsedGigabytes_Description {
            get {
                return ResourceManager.GetString("UsedGigabytes_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Used kilobytes.
        /// </summary>
        internal static string UsedKilobytes {
            get {
                return ResourceManager.GetString("UsedKilobytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The used size of the resource in kilobytes..
        /// </summary>
        internal static string UsedKilobytes_Description {
            get {
                return ResourceManager.GetString("UsedKilobytes_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Used megabytes.
        /// </summary>
        internal static string UsedMegabytes {
            get {
                return ResourceManager.GetString("UsedMegabytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The used size of the resource in megabytes..
        /// </summary>
        internal static string UsedMegabytes_Description {
            get {
                return ResourceManager.GetString("UsedMegabytes_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply settings.
        /// </summary>
        internal static string UserControlDatabaseConfigApplySettingsCaption {
            get {
                return ResourceManager.GetString("UserControlDatabaseConfigApplySettingsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection problem: {0}.
        /// </summary>
        internal static string UserControlDatabaseConfigApplySettingsProblem {
            get {
                return ResourceManager.GetString("UserControlDatabaseConfigApplySettingsProblem", resourceCulture);
            }
        }
    }
}
