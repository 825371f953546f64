namespace Cysaren.ServerSentinel.Core.Configuration {
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    public sealed class GuiLogSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static GuiLogSettings defaultInstance = ((GuiLogSettings)(global::System.Configuration.SettingsBase.Synchronized(new GuiLogSettings())));
        
        public GuiLogSettings() {
            XmlFileSettingsProvider provider = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;
            provider.SettingsFileName = "GuiLog.config";
            provider.UseProgramData = false;
            if (!global::System.IO.File.Exists(provider.SettingsFile)) {
                global::Cysaren.ExtensionMethods.SystemExtensions.Save(this, true);
            }
        }
        
        public static GuiLogSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Info")]
        public global::Cysaren.ServerSentinel.Core.Logging.LogLevel CommonLogLevel {
            get {
                return ((global::Cysaren.ServerSentinel.Core.Logging.LogLevel)(this["CommonLogLevel"]));
            }
            set {
                this["CommonLogLevel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10485760")]
        public long CommonLogFileSize {
            get {
                return ((long)(this["CommonLogFileSize"]));
            }
            set {
                this["CommonLogFileSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int CommonLogBackups {
            get {
                return ((int)(this["CommonLogBackups"]));
            }
            set {
                this["CommonLogBackups"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Warn")]
        public global::Cysaren.ServerSentinel.Core.Logging.LogLevel NHibernateLogLevel {
            get {
                return ((global::Cysaren.ServerSentinel.Core.Logging.LogLevel)(this["NHibernateLogLevel"]));
            }
            set {
                this["NHibernateLogLevel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Off")]
        public global::Cysaren.ServerSentinel.Core.Logging.LogLevel NHibernateSqlLogLevel {
            get {
                return ((global::Cysaren.ServerSentinel.Core.Logging.LogLevel)(this["NHibernateSqlLogLevel"]));
            }
            set {
                this["NHibernateSqlLogLevel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10485760")]
        public long NHibernateLogFileSize {
            get {
                return ((long)(this["NHibernateLogFileSize"]));
            }
            set {
                this["NHibernateLogFileSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int NHibernateLogBackups {
            get {
                return ((int)(this["NHibernateLogBackups"]));
            }
            set {
                this["NHibernateLogBackups"] = value;
            }
        }
    }
}
