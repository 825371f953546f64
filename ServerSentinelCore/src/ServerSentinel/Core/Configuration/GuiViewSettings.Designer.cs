namespace Cysaren.ServerSentinel.Core.Configuration {
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(XmlFileSettingsProvider))]
    public sealed class GuiViewSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static GuiViewSettings defaultInstance = ((GuiViewSettings)(global::System.Configuration.SettingsBase.Synchronized(new GuiViewSettings())));
        
        public GuiViewSettings() {
            XmlFileSettingsProvider provider = this.Providers[typeof(XmlFileSettingsProvider).FullName] as XmlFileSettingsProvider;
            provider.SettingsFileName = "GuiView.config";
            provider.UseProgramData = false;
            if (!global::System.IO.File.Exists(provider.SettingsFile)) {
                global::Cysaren.ExtensionMethods.SystemExtensions.Save(this, true);
            }
        }
        
        public static GuiViewSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowActionLog {
            get {
                return ((bool)(this["ShowActionLog"]));
            }
            set {
                this["ShowActionLog"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseSplittedPages {
            get {
                return ((bool)(this["UseSplittedPages"]));
            }
            set {
                this["UseSplittedPages"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool OpenEditorOnDoubleClick {
            get {
                return ((bool)(this["OpenEditorOnDoubleClick"]));
            }
            set {
                this["OpenEditorOnDoubleClick"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int DataLimit {
            get {
                return ((int)(this["DataLimit"]));
            }
            set {
                this["DataLimit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<GridView />")]
        public GridViewConfig SensorViewConfig {
            get {
                return ((GridViewConfig)(this["SensorViewConfig"]));
            }
            set {
                this["SensorViewConfig"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<GridViews />")]
        public GridViewConfigCollection DataViewConfigs {
            get {
                return ((GridViewConfigCollection)(this["DataViewConfigs"]));
            }
            set {
                this["DataViewConfigs"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<ChartViews />")]
        public ChartViewConfigCollection ChartViewConfigs {
            get {
                return ((ChartViewConfigCollection)(this["ChartViewConfigs"]));
            }
            set {
                this["ChartViewConfigs"] = value;
            }
        }
    }
}
