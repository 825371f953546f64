// Resource members the callers use that no Designer piece of Resources declares.
namespace Cysaren.ServerSentinel.Core.Properties {
    
    
    internal sealed partial class Resources {
        
        /// <summary>
        ///   Looks up the NHibernate configuration template that the database configurations fill ($Dialect$, $ConnectionDriver$, $ConnectionString$, $AdditionalProperties$).
        /// </summary>
        internal static string NHibernateConfigurationTemplate {
            get {
                return ResourceManager.GetString("NHibernateConfigurationTemplate", resourceCulture);
            }
        }
        
        internal static string Sensor_StatusOk {
            get {
                return ResourceManager.GetString("Sensor_StatusOk", resourceCulture);
            }
        }
        
        internal static string Sensor_StatusError {
            get {
                return ResourceManager.GetString("Sensor_StatusError", resourceCulture);
            }
        }
        
        internal static string Sensor_ResultNotAvailable {
            get {
                return ResourceManager.GetString("Sensor_ResultNotAvailable", resourceCulture);
            }
        }
        
        internal static string Sensor_CheckInterval_ValueMilliseconds {
            get {
                return ResourceManager.GetString("Sensor_CheckInterval_ValueMilliseconds", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap orange {
            get {
                object obj = ResourceManager.GetObject("orange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap red {
            get {
                object obj = ResourceManager.GetObject("red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string AbstractSentinelVersion {
            get {
                return ResourceManager.GetString("AbstractSentinelVersion", resourceCulture);
            }
        }
        
        internal static string ActionExecute_ShellCodeFormat {
            get {
                return ResourceManager.GetString("ActionExecute_ShellCodeFormat", resourceCulture);
            }
        }
        
        internal static string ActionIsActive_Subject {
            get {
                return ResourceManager.GetString("ActionIsActive_Subject", resourceCulture);
            }
        }
        
        internal static string ActionNotificationNetSend {
            get {
                return ResourceManager.GetString("ActionNotificationNetSend", resourceCulture);
            }
        }
        
        internal static string ActionNotificationNetSend_SensorCheckIntervalValue_Days {
            get {
                return ResourceManager.GetString("ActionNotificationNetSend_SensorCheckIntervalValue_Days", resourceCulture);
            }
        }
        
        internal static string ActionNotificationNetSend_SensorCheckIntervalValue_Hours {
            get {
                return ResourceManager.GetString("ActionNotificationNetSend_SensorCheckIntervalValue_Hours", resourceCulture);
            }
        }
        
        internal static string ActionNotificationNetSend_SensorCheckIntervalValue_Minutes {
            get {
                return ResourceManager.GetString("ActionNotificationNetSend_SensorCheckIntervalValue_Minutes", resourceCulture);
            }
        }
        
        internal static string ActionNotificationNetSend_SensorCheckIntervalValue_Seconds {
            get {
                return ResourceManager.GetString("ActionNotificationNetSend_SensorCheckIntervalValue_Seconds", resourceCulture);
            }
        }
        
        internal static string ActionNotificationNetSend_SettingsHints {
            get {
                return ResourceManager.GetString("ActionNotificationNetSend_SettingsHints", resourceCulture);
            }
        }
        
        internal static string ActionOpenWebsite_useragent {
            get {
                return ResourceManager.GetString("ActionOpenWebsite_useragent", resourceCulture);
            }
        }
        
        internal static string ArgNameControl {
            get {
                return ResourceManager.GetString("ArgNameControl", resourceCulture);
            }
        }
        
        internal static string ArgNameSensor {
            get {
                return ResourceManager.GetString("ArgNameSensor", resourceCulture);
            }
        }
        
        internal static string ArgNameSensorObject {
            get {
                return ResourceManager.GetString("ArgNameSensorObject", resourceCulture);
            }
        }
        
        internal static string AssemblyInfoNotValidMessageTemplate {
            get {
                return ResourceManager.GetString("AssemblyInfoNotValidMessageTemplate", resourceCulture);
            }
        }
        
        internal static string CaptionComment {
            get {
                return ResourceManager.GetString("CaptionComment", resourceCulture);
            }
        }
        
        internal static string ClassSensorGroupEntitySensorType {
            get {
                return ResourceManager.GetString("ClassSensorGroupEntitySensorType", resourceCulture);
            }
        }
        
        internal static string ClassSpecifierCharFormatter {
            get {
                return ResourceManager.GetString("ClassSpecifierCharFormatter", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon Client_Sentinel {
            get {
                object obj = ResourceManager.GetObject("Client_Sentinel", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string CloneConfigurationUseError {
            get {
                return ResourceManager.GetString("CloneConfigurationUseError", resourceCulture);
            }
        }
        
        internal static string CommonStringDelimiter {
            get {
                return ResourceManager.GetString("CommonStringDelimiter", resourceCulture);
            }
        }
        
        internal static string CorruptAssemblyMessageTemplate {
            get {
                return ResourceManager.GetString("CorruptAssemblyMessageTemplate", resourceCulture);
            }
        }
        
        internal static string Cysaren_DataModel_Sensors_Database_DatabaseSensor_UnableToOpenConnectionStringDialog {
            get {
                return ResourceManager.GetString("Cysaren_DataModel_Sensors_Database_DatabaseSensor_UnableToOpenConnectionStringDialog", resourceCulture);
            }
        }
        
        internal static string DNSSensor_DataARecord {
            get {
                return ResourceManager.GetString("DNSSensor_DataARecord", resourceCulture);
            }
        }
        
        internal static string DNSSensor_DataCNAMERecord {
            get {
                return ResourceManager.GetString("DNSSensor_DataCNAMERecord", resourceCulture);
            }
        }
        
        internal static string DNSSensor_DataHINFORecord {
            get {
                return ResourceManager.GetString("DNSSensor_DataHINFORecord", resourceCulture);
            }
        }
        
        internal static string DNSSensor_DataMXRecord {
            get {
                return ResourceManager.GetString("DNSSensor_DataMXRecord", resourceCulture);
            }
        }
        
        internal static string DNSSensor_DataNAPTRRecord {
            get {
                return ResourceManager.GetString("DNSSensor_DataNAPTRRecord", resourceCulture);
            }
        }
        
        internal static string DNSSensor_DataNSRecord {
            get {
                return ResourceManager.GetString("DNSSensor_DataNSRecord", resourceCulture);
            }
        }
        
        internal static string DNSSensor_DataPTRRecord {
            get {
                return ResourceManager.GetString("DNSSensor_DataPTRRecord", resourceCulture);
            }
        }
        
        internal static string DNSSensor_DataQuadRecord {
            get {
                return ResourceManager.GetString("DNSSensor_DataQuadRecord", resourceCulture);
            }
        }
        
        internal static string DNSSensor_DataSOARecord {
            get {
                return ResourceManager.GetString("DNSSensor_DataSOARecord", resourceCulture);
            }
        }
        
        internal static string DNSSensor_DataSRVRecord {
            get {
                return ResourceManager.GetString("DNSSensor_DataSRVRecord", resourceCulture);
            }
        }
        
        internal static string DNSSensor_DataTXTRecord {
            get {
                return ResourceManager.GetString("DNSSensor_DataTXTRecord", resourceCulture);
            }
        }
        
        internal static string EnumHttpWebRequestTypeBasicString {
            get {
                return ResourceManager.GetString("EnumHttpWebRequestTypeBasicString", resourceCulture);
            }
        }
        
        internal static string EnumHttpWebRequestTypeDigestString {
            get {
                return ResourceManager.GetString("EnumHttpWebRequestTypeDigestString", resourceCulture);
            }
        }
        
        internal static string EnumHttpWebRequestTypeNtlmString {
            get {
                return ResourceManager.GetString("EnumHttpWebRequestTypeNtlmString", resourceCulture);
            }
        }
        
        internal static string ErrorMessage_MaximumValue {
            get {
                return ResourceManager.GetString("ErrorMessage_MaximumValue", resourceCulture);
            }
        }
        
        internal static string ExceptionMessageWatchServiceTypeNotFoud {
            get {
                return ResourceManager.GetString("ExceptionMessageWatchServiceTypeNotFoud", resourceCulture);
            }
        }
        
        internal static string FirstNotification_Subject {
            get {
                return ResourceManager.GetString("FirstNotification_Subject", resourceCulture);
            }
        }
        
        internal static string ImportOrExportDetectedInvalidObject {
            get {
                return ResourceManager.GetString("ImportOrExportDetectedInvalidObject", resourceCulture);
            }
        }
        
        internal static string LLogCodeGenException {
            get {
                return ResourceManager.GetString("LLogCodeGenException", resourceCulture);
            }
        }
        
        internal static string LLogCreateSensorDataFailed {
            get {
                return ResourceManager.GetString("LLogCreateSensorDataFailed", resourceCulture);
            }
        }
        
        internal static string LLogUnknownTypeErrorMessage {
            get {
                return ResourceManager.GetString("LLogUnknownTypeErrorMessage", resourceCulture);
            }
        }
        
        internal static string LogShortSensorDataLength {
            get {
                return ResourceManager.GetString("LogShortSensorDataLength", resourceCulture);
            }
        }
        
        internal static string MessageStartWatchDogServiceDenyingAccess1 {
            get {
                return ResourceManager.GetString("MessageStartWatchDogServiceDenyingAccess1", resourceCulture);
            }
        }
        
        internal static string MessageThreadTimeOut {
            get {
                return ResourceManager.GetString("MessageThreadTimeOut", resourceCulture);
            }
        }
        
        internal static string NameStartingServiceCaller {
            get {
                return ResourceManager.GetString("NameStartingServiceCaller", resourceCulture);
            }
        }
        
        internal static string NameValueSplitter {
            get {
                return ResourceManager.GetString("NameValueSplitter", resourceCulture);
            }
        }
        
        internal static string NetworkSensorNoValidDomainName {
            get {
                return ResourceManager.GetString("NetworkSensorNoValidDomainName", resourceCulture);
            }
        }
        
        internal static string NewLine {
            get {
                return ResourceManager.GetString("NewLine", resourceCulture);
            }
        }
        
        internal static string NoHardDiskSelected {
            get {
                return ResourceManager.GetString("NoHardDiskSelected", resourceCulture);
            }
        }
        
        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string OutputReturnedByTheTCPServer {
            get {
                return ResourceManager.GetString("OutputReturnedByTheTCPServer", resourceCulture);
            }
        }
        
        internal static string PathLongerThanMAXPATH {
            get {
                return ResourceManager.GetString("PathLongerThanMAXPATH", resourceCulture);
            }
        }
        
        internal static string PleaseCheckIfTheSettingsOfYourActionAreValidAndIfThe {
            get {
                return ResourceManager.GetString("PleaseCheckIfTheSettingsOfYourActionAreValidAndIfThe", resourceCulture);
            }
        }
        
        internal static string PleaseExecuteDatabaseMigrationInTheStartmenuUnder0Maintenance {
            get {
                return ResourceManager.GetString("PleaseExecuteDatabaseMigrationInTheStartmenuUnder0Maintenance", resourceCulture);
            }
        }
        
        internal static byte[] RFC1213 {
            get {
                object obj = ResourceManager.GetObject("RFC1213", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string ReflectiveAccessGetPropertyMethodAccessException {
            get {
                return ResourceManager.GetString("ReflectiveAccessGetPropertyMethodAccessException", resourceCulture);
            }
        }
        
        internal static string ReflectiveAccessGetPropertyNotReadable {
            get {
                return ResourceManager.GetString("ReflectiveAccessGetPropertyNotReadable", resourceCulture);
            }
        }
        
        internal static string ReflectiveAccessGetPropertyPropertyNotFound {
            get {
                return ResourceManager.GetString("ReflectiveAccessGetPropertyPropertyNotFound", resourceCulture);
            }
        }
        
        internal static string ReflectiveAccessGetPropertyTargetException {
            get {
                return ResourceManager.GetString("ReflectiveAccessGetPropertyTargetException", resourceCulture);
            }
        }
        
        internal static string ReflectiveAccessGetPropertyTargetInvocationException {
            get {
                return ResourceManager.GetString("ReflectiveAccessGetPropertyTargetInvocationException", resourceCulture);
            }
        }
        
        internal static string ReflectiveAccessGetPropertyTargetParameterCountException {
            get {
                return ResourceManager.GetString("ReflectiveAccessGetPropertyTargetParameterCountException", resourceCulture);
            }
        }
        
        internal static string Regex0IsNotCorrect {
            get {
                return ResourceManager.GetString("Regex0IsNotCorrect", resourceCulture);
            }
        }
        
        internal static string RegexGroupName {
            get {
                return ResourceManager.GetString("RegexGroupName", resourceCulture);
            }
        }
        
        internal static string Restart {
            get {
                return ResourceManager.GetString("Restart", resourceCulture);
            }
        }
        
        internal static byte[] Root {
            get {
                object obj = ResourceManager.GetObject("Root", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string SendMailIfTheSizeIsLesserThan {
            get {
                return ResourceManager.GetString("SendMailIfTheSizeIsLesserThan", resourceCulture);
            }
        }
        
        internal static string SendsAnMailToTheAdministrator {
            get {
                return ResourceManager.GetString("SendsAnMailToTheAdministrator", resourceCulture);
            }
        }
        
        internal static string SettingsChangedNotIConfigurationMsSQL {
            get {
                return ResourceManager.GetString("SettingsChangedNotIConfigurationMsSQL", resourceCulture);
            }
        }
        
        internal static string TheApplicationsName {
            get {
                return ResourceManager.GetString("TheApplicationsName", resourceCulture);
            }
        }
        
        internal static string ThreadNameSensorCheck {
            get {
                return ResourceManager.GetString("ThreadNameSensorCheck", resourceCulture);
            }
        }
        
        internal static string ThreadedSensorCheck_ExpectedOfTypeSensor {
            get {
                return ResourceManager.GetString("ThreadedSensorCheck_ExpectedOfTypeSensor", resourceCulture);
            }
        }
        
        internal static string UnknownAuthenticationScheme {
            get {
                return ResourceManager.GetString("UnknownAuthenticationScheme", resourceCulture);
            }
        }
        
        internal static string UserSettingsAddUserdefinedAssemblyAdded {
            get {
                return ResourceManager.GetString("UserSettingsAddUserdefinedAssemblyAdded", resourceCulture);
            }
        }
        
        internal static string UserSettingsAddUserdefinedAssemblyUpdateLibrary {
            get {
                return ResourceManager.GetString("UserSettingsAddUserdefinedAssemblyUpdateLibrary", resourceCulture);
            }
        }
        
        internal static string UserSettingsDefaultMailServer {
            get {
                return ResourceManager.GetString("UserSettingsDefaultMailServer", resourceCulture);
            }
        }
        
        internal static string UserSettingsNoConfigurationFoundTryCreate {
            get {
                return ResourceManager.GetString("UserSettingsNoConfigurationFoundTryCreate", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap reload_16 {
            get {
                object obj = ResourceManager.GetObject("reload_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ActionExecute_SingleCommand {
            get {
                return ResourceManager.GetString("ActionExecute_SingleCommand", resourceCulture);
            }
        }
        
        internal static string ActionNotificationNetSend_ActiontestButton_Execute_Testing {
            get {
                return ResourceManager.GetString("ActionNotificationNetSend_ActiontestButton_Execute_Testing", resourceCulture);
            }
        }
        
        internal static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName", resourceCulture);
            }
        }
        
        internal static string CCRConversion {
            get {
                return ResourceManager.GetString("CCRConversion", resourceCulture);
            }
        }
        
        internal static string CCRLFConversion {
            get {
                return ResourceManager.GetString("CCRLFConversion", resourceCulture);
            }
        }
        
        internal static string Comma {
            get {
                return ResourceManager.GetString("Comma", resourceCulture);
            }
        }
        
        internal static string CommandButtonOk {
            get {
                return ResourceManager.GetString("CommandButtonOk", resourceCulture);
            }
        }
        
        internal static string ContinuingInitialisation {
            get {
                return ResourceManager.GetString("ContinuingInitialisation", resourceCulture);
            }
        }
        
        internal static string DnsSensorQueryTextDefaultValue {
            get {
                return ResourceManager.GetString("DnsSensorQueryTextDefaultValue", resourceCulture);
            }
        }
        
        internal static string FileSensorPropertyContentBytes {
            get {
                return ResourceManager.GetString("FileSensorPropertyContentBytes", resourceCulture);
            }
        }
        
        internal static string ICMPSensorSerializationOfTheIcmpPacketError {
            get {
                return ResourceManager.GetString("ICMPSensorSerializationOfTheIcmpPacketError", resourceCulture);
            }
        }
        
        internal static string ImportPluginLibraries {
            get {
                return ResourceManager.GetString("ImportPluginLibraries", resourceCulture);
            }
        }
        
        internal static string NTLM {
            get {
                return ResourceManager.GetString("NTLM", resourceCulture);
            }
        }
        
        internal static string NTLM_NONE {
            get {
                return ResourceManager.GetString("NTLM_NONE", resourceCulture);
            }
        }
        
        internal static string NetworkSensorData_ActionNetworkPowerSocket_ExecuteCommand_CreateCommand_login_0__1_ {
            get {
                return ResourceManager.GetString("NetworkSensorData_ActionNetworkPowerSocket_ExecuteCommand_CreateCommand_login_0__1_", resourceCulture);
            }
        }
        
        internal static string NumberOfSamplesIsSetTo0 {
            get {
                return ResourceManager.GetString("NumberOfSamplesIsSetTo0", resourceCulture);
            }
        }
        
        internal static string PluginLibraryInitializationFinishedSuccessfully {
            get {
                return ResourceManager.GetString("PluginLibraryInitializationFinishedSuccessfully", resourceCulture);
            }
        }
        
        internal static string PluginVersionExceptionInstalledLibraryIsNewer {
            get {
                return ResourceManager.GetString("PluginVersionExceptionInstalledLibraryIsNewer", resourceCulture);
            }
        }
        
        internal static string SendNetMessage_TestMessage {
            get {
                return ResourceManager.GetString("SendNetMessage_TestMessage", resourceCulture);
            }
        }
        
        internal static string SendTestmailFailed {
            get {
                return ResourceManager.GetString("SendTestmailFailed", resourceCulture);
            }
        }
        
        internal static string Sensor_UnableToOpenFileForReading {
            get {
                return ResourceManager.GetString("Sensor_UnableToOpenFileForReading", resourceCulture);
            }
        }
        
        internal static string SlashSlash {
            get {
                return ResourceManager.GetString("SlashSlash", resourceCulture);
            }
        }
        
        internal static string SocketSensorRemoteHostValidIP {
            get {
                return ResourceManager.GetString("SocketSensorRemoteHostValidIP", resourceCulture);
            }
        }
        
        internal static string SocketSensorSettingsValidIP {
            get {
                return ResourceManager.GetString("SocketSensorSettingsValidIP", resourceCulture);
            }
        }
        
        internal static string Star {
            get {
                return ResourceManager.GetString("Star", resourceCulture);
            }
        }
        
        internal static string WatchConfigInstanceInitializationFinishedSuccessfully {
            get {
                return ResourceManager.GetString("WatchConfigInstanceInitializationFinishedSuccessfully", resourceCulture);
            }
        }
        
        internal static string ActionExecute {
            get {
                return ResourceManager.GetString("ActionExecute", resourceCulture);
            }
        }
        
        internal static string DatabaseOperationFailed {
            get {
                return ResourceManager.GetString("DatabaseOperationFailed", resourceCulture);
            }
        }
        
        internal static string DatabaseOperationTimeOut {
            get {
                return ResourceManager.GetString("DatabaseOperationTimeOut", resourceCulture);
            }
        }
        
        internal static string SensorRepresentive_Description {
            get {
                return ResourceManager.GetString("SensorRepresentive_Description", resourceCulture);
            }
        }
        
        internal static string NameCurrentConfiguration {
            get {
                return ResourceManager.GetString("NameCurrentConfiguration", resourceCulture);
            }
        }
    }
}
