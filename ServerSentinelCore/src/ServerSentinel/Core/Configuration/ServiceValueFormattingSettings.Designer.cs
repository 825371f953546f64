namespace Cysaren.ServerSentinel.Core.Configuration {
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    public sealed class ServiceValueFormattingSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static ServiceValueFormattingSettings defaultInstance = ((ServiceValueFormattingSettings)(global::System.Configuration.SettingsBase.Synchronized(new ServiceValueFormattingSettings())));
        
        public ServiceValueFormattingSettings() {
            XmlFileSettingsProvider provider = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;
            provider.SettingsFileName = "ServiceValueFormatting.config";
            provider.UseProgramData = true;
            if (!global::System.IO.File.Exists(provider.SettingsFile)) {
                global::Cysaren.ExtensionMethods.SystemExtensions.Save(this, true);
            }
        }
        
        public static ServiceValueFormattingSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Default")]
        public global::Cysaren.Utils.FormattingMode GeneralNumberFormattingMode {
            get {
                return ((global::Cysaren.Utils.FormattingMode)(this["GeneralNumberFormattingMode"]));
            }
            set {
                this["GeneralNumberFormattingMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MegaByte")]
        public global::Cysaren.Utils.ByteUnit TargetByteUnit {
            get {
                return ((global::Cysaren.Utils.ByteUnit)(this["TargetByteUnit"]));
            }
            set {
                this["TargetByteUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MilliSeconds")]
        public global::Cysaren.Utils.TimeUnit TargetTimeUnit {
            get {
                return ((global::Cysaren.Utils.TimeUnit)(this["TargetTimeUnit"]));
            }
            set {
                this["TargetTimeUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public int FormattingThreshold {
            get {
                return ((int)(this["FormattingThreshold"]));
            }
            set {
                this["FormattingThreshold"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int NumberOfDecimals {
            get {
                return ((int)(this["NumberOfDecimals"]));
            }
            set {
                this["NumberOfDecimals"] = value;
            }
        }
    }
}
