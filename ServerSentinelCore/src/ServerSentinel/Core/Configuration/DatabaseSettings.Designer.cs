namespace Cysaren.ServerSentinel.Core.Configuration {
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    public sealed class DatabaseSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static DatabaseSettings defaultInstance = ((DatabaseSettings)(global::System.Configuration.SettingsBase.Synchronized(new DatabaseSettings())));
        
        public DatabaseSettings() {
            XmlFileSettingsProvider provider = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;
            provider.SettingsFileName = "Database.config";
            provider.UseProgramData = true;
            if (!global::System.IO.File.Exists(provider.SettingsFile)) {
                global::Cysaren.ExtensionMethods.SystemExtensions.Save(this, true);
            }
        }
        
        public static DatabaseSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string Version {
            get {
                return ((string)(this["Version"]));
            }
            set {
                this["Version"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int PurgeOlderThanXDays {
            get {
                return ((int)(this["PurgeOlderThanXDays"]));
            }
            set {
                this["PurgeOlderThanXDays"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime LastPurgeDate {
            get {
                return ((global::System.DateTime)(this["LastPurgeDate"]));
            }
            set {
                this["LastPurgeDate"] = value;
            }
        }
    }
}
