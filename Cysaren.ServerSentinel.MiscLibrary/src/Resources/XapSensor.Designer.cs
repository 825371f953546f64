namespace Cysaren.ServerSentinel.MiscLibrary.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed partial class XapSensor {
        
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal XapSensor() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.MiscLibrary.Resources.XapSensor", typeof(XapSensor).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Type_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(3, 6, 576119415), resourceCulture);
            }
        }
        
        internal static string Type_DisplayName {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(5, 27, 576119452), resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Type_IconLarge {
            get {
                object obj = ResourceManager.GetObject(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(2, 29, 576119464), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Type_IconSmall {
            get {
                object obj = ResourceManager.GetObject(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(4, 14, 576119481), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
