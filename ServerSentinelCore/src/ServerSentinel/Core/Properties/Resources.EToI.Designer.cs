namespace Cysaren.ServerSentinel.Core.Properties {
    internal sealed partial class Resources {
        
        internal static string Extension_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.DataModel.ListView.RecordsDefinition), 383476711, 7), resourceCulture);
            }
        }
        
        internal static string FileCount {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(13, 'ü', 485221447, 3), resourceCulture);
            }
        }
        
        internal static string FileCount_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(1, 4, 109654037, null), resourceCulture);
            }
        }
        
        internal static string Filename {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281418233, 6, null), resourceCulture);
            }
        }
        
        internal static string Filename_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675992061, 21, 0), resourceCulture);
            }
        }
        
        internal static string FileNotFound {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('Û', 1747550394, 3, null), resourceCulture);
            }
        }
        
        internal static string FileOrDirectoryNotFound {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(8, 26, 823741342), resourceCulture);
            }
        }
        
        internal static string Filepath {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(28, 181017417, 1, typeof(global::Cysaren.ServerSentinel.Core.Utils.ISpaceObServerHelper)), resourceCulture);
            }
        }
        
        internal static string Filepath_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281413926, 1, null), resourceCulture);
            }
        }
        
        internal static string FileSensorDefaultCondition {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494600827, 6), resourceCulture);
            }
        }
        
        internal static string FileSensorInformation {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.ServerSentinel.Core.Resources.ActionDontSave), 383476684, 4), resourceCulture);
            }
        }
        
        internal static string FileSensorInvalidPath {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(9, '\u0015', 485221430, 6), resourceCulture);
            }
        }
        
        internal static string FileSystemSensor_Event {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(30, 8, 109654129, null), resourceCulture);
            }
        }
        
        internal static string FileSystemSensor_Event_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321250202, 5, 4), resourceCulture);
            }
        }
        
        internal static string FileSystemSensor_Path {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991081, 16, 5), resourceCulture);
            }
        }
        
        internal static string FileSystemSensor_Path_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\u009A', 1747550280, 0, null), resourceCulture);
            }
        }
        
        internal static string FileSystemSensor_RegexInvalid {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(5, 29, 823741365), resourceCulture);
            }
        }
        
        internal static string FileSystemSensor_SettingsHintsDirectory {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(17, 181017470, 3, typeof(global::Cysaren.DataModel.actioncontrols.AssistanceFormActionOpenWebsite)), resourceCulture);
            }
        }
        
        internal static string FileSystemSensor_SettingsHintsExcludeRegex {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281413904, 0, null), resourceCulture);
            }
        }
        
        internal static string FileSystemSensor_SettingsHintsNotifyFilter {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494600851, 3), resourceCulture);
            }
        }
        
        internal static string FileSystemSensor_SettingsHintsRelativePath {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.DataModel.ListView.BaseColumnDefinition), 383476657, 1), resourceCulture);
            }
        }
        
        internal static string FileSystemSensor_SettingsHintsTrigger {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(14, '\u009B', 485221380, 6), resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap folder_32x32 {
            get {
                object obj = ResourceManager.GetObject(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(3, 3, 109654081, null), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap folder_Add_32x32 {
            get {
                object obj = ResourceManager.GetObject(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321250227, 7, 6), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap folder_Delete_32x32 {
            get {
                object obj = ResourceManager.GetObject(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991118, 11, 5), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FolderSensorInformation {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('g', 1747550332, 8, null), resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap four16 {
            get {
                object obj = ResourceManager.GetObject(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(2, 0, 823741266), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FreeBytes {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675987701, 1, 2), resourceCulture);
            }
        }
        
        internal static string FreeBytes_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414064, 1, null), resourceCulture);
            }
        }
        
        internal static string FreeGigabytes {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494600918, 2), resourceCulture);
            }
        }
        
        internal static string FreeGigabytes_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.ServerSentinel.Core.actioncontrols.WriteToFile.AssistanceStepTextTemplate), 383476615, 8), resourceCulture);
            }
        }
        
        internal static string FreeKilobytes {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(13, '\t', 485221594, 0), resourceCulture);
            }
        }
        
        internal static string FreeKilobytes_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(19, 4, 109654188, null), resourceCulture);
            }
        }
        
        internal static string FreeMegabytes {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321250240, 6, 6), resourceCulture);
            }
        }
        
        internal static string FreeMegabytes_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991170, 15, 8), resourceCulture);
            }
        }
        
        internal static string FreePercentage {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675988370, 28, 5), resourceCulture);
            }
        }
        
        internal static string FreePercentage_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(2, 23, 823741302), resourceCulture);
            }
        }
        
        internal static string FTP_TransferModeActive {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(24, 181017306, 5, typeof(global::Cysaren.ServerSentinel.Model.ConfiguredObjects.bf)), resourceCulture);
            }
        }
        
        internal static string FTP_TransferModePassive {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414045, 7, null), resourceCulture);
            }
        }
        
        internal static string FullPath {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494600908, 8), resourceCulture);
            }
        }
        
        internal static string FullPath_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.ServerSentinel.Core.Sensors.RCODEType), 383476575, 5), resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap green {
            get {
                object obj = ResourceManager.GetObject(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(5, '\u0094', 485221579, 1), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string HasChanged {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(18, 2, 109654166, null), resourceCulture);
            }
        }
        
        internal static string HashFunctionMD5 {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321250256, 11, 6), resourceCulture);
            }
        }
        
        internal static string HashFunctionRIPEMD160 {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991211, 21, 5), resourceCulture);
            }
        }
        
        internal static string HashFunctionSHA1 {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('c', 1747550220, 2, null), resourceCulture);
            }
        }
        
        internal static string HashFunctionSHA256 {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(6, 5, 823741207), resourceCulture);
            }
        }
        
        internal static string HashFunctionSHA384 {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(3, 181017327, 3, typeof(global::Cysaren.DataModel.Editors.EditSensorDatabase)), resourceCulture);
            }
        }
        
        internal static string HashFunctionSHA512 {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414133, 5, null), resourceCulture);
            }
        }
        
        internal static string HmtlPostfix {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494600929, 3), resourceCulture);
            }
        }
        
        internal static string Host {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494607798, 0), resourceCulture);
            }
        }
        
        internal static string Host_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(14, 'Ã', 485221544, 5), resourceCulture);
            }
        }
        
        internal static string HostIsNotReachable {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(30, 6, 109654145, null), resourceCulture);
            }
        }
        
        internal static string HostIsUnreachable {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321249822, 19, 4), resourceCulture);
            }
        }
        
        internal static string HostName {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991232, 20, 6), resourceCulture);
            }
        }
        
        internal static string HostName_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('¥', 1747550235, 2, null), resourceCulture);
            }
        }
        
        internal static string HtmlPrefix {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(1, 6, 823741191), resourceCulture);
            }
        }
        
        internal static string HttpSensorDataLastModified {
            get {
                string s = ResourceManager.GetString(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(2, 181017246, 5, typeof(global::Cysaren.DataModel.Sensors.Net.EditTCPSensor)), resourceCulture);
                global::Cysaren.ServerSentinel.Core.Logging.Extensions.ႠႥ[31] = (char)((global::Cysaren.ServerSentinel.Core.Logging.Extensions.ႠႥ[31] ^ global::Cysaren.ServerSentinel.Core.Logging.Extensions.ႠႥ[179]) & 98);
                return s;
            }
        }
        
        internal static string HttpSensorDataLastModified_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414125, 6, null), resourceCulture);
            }
        }
        
        internal static string HttpSensorInformation {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494600492, 2), resourceCulture);
            }
        }
        
        internal static string HttpSensorSettingsInvalidURL {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.DataModel.Utils.DataOperation.DispatchDelegate), 383476531, 6), resourceCulture);
            }
        }
        
        internal static string HttpStatusCode {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('i', 1747555333, 8, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCode_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(10, 5, 109654255, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeAccepted {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321249873, 7, 1), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeAmbiguous {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991274, 5, 1), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeBadGateway {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('}', 1747554246, 3, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeBadRequest {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(8, 31, 823741175), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeConflict {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(30, 181017274, 4, typeof(global::ႭႥ)), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeContinue {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281413663, 8, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeCreated {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494600570, 3), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeExpectationFailed {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.DataModel.DbSettings.SchemaOperation), 383476503, 5), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeForbidden {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(15, 'ÿ', 485221527, 7), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeFound {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(12, 6, 109654326, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeGatewayTimeout {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321249951, 4, 0), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeGone {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991328, 1, 1), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeHttpVersionNotSupported {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\u008D', 1747554178, 0, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeInternalServerError {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(3, 17, 823740993), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeLengthRequired {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(13, 181017188, 8, typeof(global::Cysaren.ServerSentinel.Core.Configuration.GridViewConfig.d)), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeMethodNotAllowed {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281413720, 2, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeMoved {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494600584, 2), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeMovedPermanently {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.DataModel.Conditions.ConditionOperator), 383475905, 3), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeMultipleChoices {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(4, 'u', 485221705, 6), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeNoContent {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(5, 2, 109654394, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeNonAuthoritativeInformation {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321247534, 21, 2), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeNotAcceptable {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991412, 7, 6), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeNotFound {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\u001F', 1747554123, 5, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeNotImplemented {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(3, 3, 823740947), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeNotModified {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(28, 181017129, 6, typeof(global::bz)), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeOK {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281413835, 8, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodePartialContent {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494600263, 6), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodePaymentRequired {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.ServerSentinel.Core.Notification.StatusChangedEventArgs), 383475849, 1), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodePreconditionFailed {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(0, '$', 485223017, 0), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeProxyAuthenticationRequired {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(25, 0, 109654374, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeRedirect {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321247597, 13, 0), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeRedirectKeepVerb {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991440, 2, 0), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeRedirectMethod {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('½', 1747554048, 7, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeRequestedRangeNotSatisfiable {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(5, 0, 823740938), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeRequestEntityTooLarge {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(28, 181016001, 8, typeof(global::Cysaren.DataModel.Conditions.ConditionDerivationOperatorType)), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeRequestTimeout {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414452, 4, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeRequestUriTooLong {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494600381, 6), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeResetContent {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.DataModel.Attributes.Visibility), 383475715, 4), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeSeeOther {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(7, 'ó', 485223120, 3), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeServiceUnavailable {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(31, 3, 109654422, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeSwitchingProtocols {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321247605, 10, 1), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeTemporaryRedirect {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991478, 0, 7), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeUnauthorized {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\'', 1747554044, 3, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeUnsupportedMediaType {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(4, 5, 823739850), resourceCulture);
            }
        }
        
        internal static string HttpStatusCodeUnused {
            get {
                string s = ResourceManager.GetString(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(18, 181015959, 0, typeof(global::Cysaren.DataModel.ListView.DiskBaseColumnDefinition)), resourceCulture);
                global::Cysaren.ServerSentinel.Core.Resources.Win32_Service.ႤႨ[321] = (byte)((global::Cysaren.ServerSentinel.Core.Resources.Win32_Service.ႤႨ[321] * global::Cysaren.ServerSentinel.Core.Resources.Win32_Service.ႤႨ[181]) & 122);
                return s;
            }
        }
        
        internal static string HttpStatusCodeUseProxy {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281414417, 0, null), resourceCulture);
            }
        }
        
        internal static string HttpStatusDescription {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494600410, 3), resourceCulture);
            }
        }
        
        internal static string HttpStatusDescription_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.DataModel.Attributes.FormattedTemperatureTypeConverter), 383476198, 4), resourceCulture);
            }
        }
        
        internal static string ICMPSensorHostNotFound {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(9, '\u0096', 485223099, 7), resourceCulture);
            }
        }
        
        internal static string ICMPSensorInformation {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(29, 3, 109654505, null), resourceCulture);
            }
        }
        
        internal static string ICMPSensorSettingsInvalidRemoteHost {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321247637, 11, 4), resourceCulture);
            }
        }
        
        internal static string ICMPSensorSocketError {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991506, 25, 1), resourceCulture);
            }
        }
        
        internal static string ICMPSensorSocketException {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('v', 1747553950, 2, null), resourceCulture);
            }
        }
        
        internal static string ICMPSensorSocketSecurityException {
            get {
                return ResourceManager.GetString(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(2, 5, 823739804), resourceCulture);
            }
        }
    }
}
