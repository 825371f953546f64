namespace Cysaren.ServerSentinel.Core.Properties {
    internal sealed partial class Resources {
        
        internal static string UserControlDatabaseConfigCannotApplySettings {
            get {
                return Resources.ResourceManager.GetString(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(3, 181014669, 6, typeof(Cysaren.DataModel.CodeGeneration.GeneratedValueList.f)), resourceCulture);
            }
        }
        
        internal static string UserControlDatabaseConfigCannotApplySettingsCaption {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281427933, 1, null), resourceCulture);
            }
        }
        
        internal static string UserControlDatabaseConfigRestartService {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494615904, 3), resourceCulture);
            }
        }
        
        internal static string UserControlDatabaseConfigRestartServiceCaption {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Utils.SNMPHelper), 383478281, 8), resourceCulture);
            }
        }
        
        internal static string Username {
            get {
                return Resources.ResourceManager.GetString(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(15, '\u0092', 485223438, 7), resourceCulture);
            }
        }
        
        internal static string Username_Description {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(5, 5, 109657013, null), resourceCulture);
            }
        }
        
        internal static string UserSettingsDefaultNotificationBody {
            get {
                return Resources.ResourceManager.GetString(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321248661, 15, 1), resourceCulture);
            }
        }
        
        internal static string UserSettingsDefaultNotificationBodyOld {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675994822, 19, 0), resourceCulture);
            }
        }
        
        internal static string UserSettingsDefaultNotificationSubject {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\u0002', 1747552301, 3, null), resourceCulture);
            }
        }
        
        internal static string UserSettingsDefaultNotificationSubjectBranding {
            get {
                return Resources.ResourceManager.GetString(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(6, 1, 823739078), resourceCulture);
            }
        }
        
        internal static string UserSettingsDefaultNotificationSubjectBrandingOld {
            get {
                return Resources.ResourceManager.GetString(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(21, 181014621, 5, typeof(Cysaren.DataModel.Editors.EditSensorHttp)), resourceCulture);
            }
        }
        
        internal static string UserSettingsDefaultNotificationSubjectOld {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281427478, 0, null), resourceCulture);
            }
        }
        
        internal static string UserSettingsDefaultSenderEmail {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494615949, 4), resourceCulture);
            }
        }
        
        internal static string UserSettingsDefaultSenderEmailBranding {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.Components.SentinelPropertyGrid), 383478742, 6), resourceCulture);
            }
        }
        
        internal static string Value {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494607430, 8), resourceCulture);
            }
        }
        
        internal static string Value_Description {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(12, 6, 109656991, null), resourceCulture);
            }
        }
        
        internal static string WaitForExit {
            get {
                return Resources.ResourceManager.GetString(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321248695, 21, 5), resourceCulture);
            }
        }
        
        internal static string WaitForExit_Description {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675994863, 18, 0), resourceCulture);
            }
        }
        
        internal static string WaitForInput {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('®', 1747564499, 4, null), resourceCulture);
            }
        }
        
        internal static string WaitForInput_Description {
            get {
                return Resources.ResourceManager.GetString(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(8, 28, 823739033), resourceCulture);
            }
        }
        
        internal static string WatchConfigExtendedVersionInfo {
            get {
                return Resources.ResourceManager.GetString(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(7, 181014548, 0, typeof(Cysaren.DataModel.Attributes.IvertedBooleanToStringConverter)), resourceCulture);
            }
        }
        
        internal static string WatchConfigExtendedVersionInfoTrial {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281427583, 5, null), resourceCulture);
            }
        }
        
        internal static string WatchConfigUnableToLoadUserSettings {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494615977, 1), resourceCulture);
            }
        }
        
        internal static string WorkingDirectory {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\u001D', 1747555044, 4, null), resourceCulture);
            }
        }
        
        internal static string WorkingDirectory_Description {
            get {
                return Resources.ResourceManager.GetString(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(0, 'e', 485223430, 2), resourceCulture);
            }
        }
        
        internal static string XmlSensor_AlternativeDefaultNamespace {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(17, 8, 109656965, null), resourceCulture);
            }
        }
        
        internal static string XmlSensor_GeneralException {
            get {
                return Resources.ResourceManager.GetString(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321248711, 23, 7), resourceCulture);
            }
        }
        
        internal static string XmlSensor_Result {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675994886, 23, 7), resourceCulture);
            }
        }
        
        internal static string XmlSensor_Result_Description {
            get {
                return Resources.ResourceManager.GetString(Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('ÿ', 1747564515, 5, null), resourceCulture);
            }
        }
        
        internal static string XmlSensor_XPathDoesNotExist {
            get {
                return Resources.ResourceManager.GetString(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(2, 2, 823739022), resourceCulture);
            }
        }
        
        internal static string YouMustEnterADatabaseName {
            get {
                return Resources.ResourceManager.GetString(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(23, 181014578, 5, typeof(Cysaren.ServerSentinel.Core.Sensors.QueryTypeType)), resourceCulture);
            }
        }
    }
}
