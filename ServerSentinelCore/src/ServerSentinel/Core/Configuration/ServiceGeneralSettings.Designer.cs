namespace Cysaren.ServerSentinel.Core.Configuration {
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    public sealed class ServiceGeneralSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static ServiceGeneralSettings defaultInstance = ((ServiceGeneralSettings)(global::System.Configuration.SettingsBase.Synchronized(new ServiceGeneralSettings())));
        
        public ServiceGeneralSettings() {
            XmlFileSettingsProvider provider = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;
            provider.SettingsFileName = "SETTINGS_FILE_NAME";
            provider.UseProgramData = true;
            if (!global::System.IO.File.Exists(provider.SettingsFile)) {
                global::Cysaren.ExtensionMethods.SystemExtensions.Save(this, true);
            }
        }
        
        public static ServiceGeneralSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int ThreadInterval {
            get {
                return ((int)(this["ThreadInterval"]));
            }
            set {
                this["ThreadInterval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1800000")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int MibParserInterval {
            get {
                return ((int)(this["MibParserInterval"]));
            }
            set {
                this["MibParserInterval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SignalLightNotification {
            get {
                return ((bool)(this["SignalLightNotification"]));
            }
            set {
                this["SignalLightNotification"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfGuid xmlns:xsi=\"http" +
            "://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSche" +
            "ma\" />")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Generic.HashSet<System.Guid> SensorsForSignalLight {
            get {
                return ((global::System.Collections.Generic.HashSet<System.Guid>)(this["SensorsForSignalLight"]));
            }
            set {
                this["SensorsForSignalLight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AllSensors")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Cysaren.DataModel.GlobalNotificationMode SignalLightNotificationMode {
            get {
                return ((Cysaren.DataModel.GlobalNotificationMode)(this["SignalLightNotificationMode"]));
            }
            set {
                this["SignalLightNotificationMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12:00:00")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.TimeSpan RestartThresholdTime {
            get {
                return ((global::System.TimeSpan)(this["RestartThresholdTime"]));
            }
            set {
                this["RestartThresholdTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1024")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int RestartThresholdSize {
            get {
                return ((int)(this["RestartThresholdSize"]));
            }
            set {
                this["RestartThresholdSize"] = value;
            }
        }
    }
}
