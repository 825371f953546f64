namespace Cysaren.ServerSentinel.Core.Configuration {
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    public sealed class GuiValueFormattingSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static GuiValueFormattingSettings defaultInstance = ((GuiValueFormattingSettings)(global::System.Configuration.SettingsBase.Synchronized(new GuiValueFormattingSettings())));
        
        public GuiValueFormattingSettings() {
            XmlFileSettingsProvider provider = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;
            provider.SettingsFileName = "GuiValueFormatting.config";
            provider.UseProgramData = false;
            if (!global::System.IO.File.Exists(provider.SettingsFile)) {
                global::Cysaren.ExtensionMethods.SystemExtensions.Save(this, true);
            }
        }
        
        public static GuiValueFormattingSettings Default {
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
        [global::System.Configuration.DefaultSettingValueAttribute("Default")]
        public global::Cysaren.Utils.FormattingMode ChartViewNumberFormattingMode {
            get {
                return ((global::Cysaren.Utils.FormattingMode)(this["ChartViewNumberFormattingMode"]));
            }
            set {
                this["ChartViewNumberFormattingMode"] = value;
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
