namespace Cysaren.ServerSentinel.Core.Configuration {
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    public sealed class GuiGeneralSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static GuiGeneralSettings defaultInstance = ((GuiGeneralSettings)(global::System.Configuration.SettingsBase.Synchronized(new GuiGeneralSettings())));
        
        public GuiGeneralSettings() {
            XmlFileSettingsProvider provider = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;
            provider.SettingsFileName = "GuiGeneral.config";
            provider.UseProgramData = false;
            if (!global::System.IO.File.Exists(provider.SettingsFile)) {
                global::Cysaren.ExtensionMethods.SystemExtensions.Save(this, true);
            }
        }
        
        public static GuiGeneralSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowBalloonTips {
            get {
                return ((bool)(this["ShowBalloonTips"]));
            }
            set {
                this["ShowBalloonTips"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ask")]
        public global::Cysaren.ServerSentinel.Core.Settings.CloseOperation CloseOperation {
            get {
                return ((global::Cysaren.ServerSentinel.Core.Settings.CloseOperation)(this["CloseOperation"]));
            }
            set {
                this["CloseOperation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int SensorTreeThreadInterval {
            get {
                return ((int)(this["SensorTreeThreadInterval"]));
            }
            set {
                this["SensorTreeThreadInterval"] = value;
            }
        }
    }
}
