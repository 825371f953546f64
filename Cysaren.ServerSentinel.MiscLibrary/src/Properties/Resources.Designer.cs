namespace Cysaren.ServerSentinel.MiscLibrary.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.MiscLibrary.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static string Description_curr {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(0, 16, 576119500), resourceCulture);
            }
        }
        
        internal static string Description_fanAuxFan {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(6, 8, 576119511), resourceCulture);
            }
        }
        
        internal static string Description_fanChassis {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(6, 31, 576119551), resourceCulture);
            }
        }
        
        internal static string Description_fanCPUFan {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(2, 31, 576120066), resourceCulture);
            }
        }
        
        internal static string Description_fanFan {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(4, 14, 576120108), resourceCulture);
            }
        }
        
        internal static string Description_fanSysFan {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(8, 27, 576120119), resourceCulture);
            }
        }
        
        internal static string Description_tempAmbient {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(5, 11, 576120130), resourceCulture);
            }
        }
        
        internal static string Description_tempAUX {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(4, 25, 576120165), resourceCulture);
            }
        }
        
        internal static string Description_tempCore {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(0, 19, 576120183), resourceCulture);
            }
        }
        
        internal static string Description_tempCPU {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(7, 13, 576120219), resourceCulture);
            }
        }
        
        internal static string Description_tempGPU {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(2, 29, 576120224), resourceCulture);
            }
        }
        
        internal static string Description_tempHD {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(6, 28, 576120270), resourceCulture);
            }
        }
        
        internal static string Description_tempMB {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(2, 19, 576120285), resourceCulture);
            }
        }
        
        internal static string Description_tempRemote {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(1, 12, 576120291), resourceCulture);
            }
        }
        
        internal static string Description_tempSystem {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(8, 29, 576119813), resourceCulture);
            }
        }
        
        internal static string Description_tempTemp {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(6, 1, 576119826), resourceCulture);
            }
        }
        
        internal static string Description_want {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(8, 6, 576119861), resourceCulture);
            }
        }
        
        internal static string Description_warn {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(6, 20, 576119880), resourceCulture);
            }
        }
        
        internal static string DescriptionName_fanCPU {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(1, 30, 576119890), resourceCulture);
            }
        }
        
        internal static string DisplayName_curr {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(6, 1, 576119932), resourceCulture);
            }
        }
        
        internal static string DisplayName_fanAuxFan {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(3, 27, 576119948), resourceCulture);
            }
        }
        
        internal static string DisplayName_fanChassis {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(3, 27, 576119956), resourceCulture);
            }
        }
        
        internal static string DisplayName_fanCPU {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(5, 5, 576119995), resourceCulture);
            }
        }
        
        internal static string DisplayName_fanCPUFan {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(6, 2, 576120003), resourceCulture);
            }
        }
        
        internal static string DisplayName_fanFan {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(6, 25, 576120043), resourceCulture);
            }
        }
        
        internal static string DisplayName_fanSysFan {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(7, 20, 576120055), resourceCulture);
            }
        }
        
        internal static string DisplayName_tempAmbient {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(0, 1, 576120600), resourceCulture);
            }
        }
        
        internal static string DisplayName_tempAUX {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(1, 4, 576120611), resourceCulture);
            }
        }
        
        internal static string DisplayName_tempCore {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(7, 27, 576120655), resourceCulture);
            }
        }
        
        internal static string DisplayName_tempCPU {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(0, 3, 576120657), resourceCulture);
            }
        }
        
        internal static string DisplayName_tempGPU {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(7, 29, 576120672), resourceCulture);
            }
        }
        
        internal static string DisplayName_tempHD {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(0, 18, 576120717), resourceCulture);
            }
        }
        
        internal static string DisplayName_tempMB {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(6, 28, 576120726), resourceCulture);
            }
        }
        
        internal static string DisplayName_tempRemote {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(7, 11, 576120736), resourceCulture);
            }
        }
        
        internal static string DisplayName_tempSystem {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(5, 28, 576120779), resourceCulture);
            }
        }
        
        internal static string DisplayName_tempTemp {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(5, 2, 576120812), resourceCulture);
            }
        }
        
        internal static string DisplayName_want {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(7, 25, 576120825), resourceCulture);
            }
        }
        
        internal static string DisplayName_warn {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(8, 11, 576120331), resourceCulture);
            }
        }
        
        internal static string Host {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(4, 27, 576120336), resourceCulture);
            }
        }
        
        internal static string Host_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(2, 1, 576120367), resourceCulture);
            }
        }
        
        internal static string Result {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(8, 1, 576120374), resourceCulture);
            }
        }
        
        internal static string Result_Description {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(6, 4, 576120399), resourceCulture);
            }
        }
        
        internal static string SensorLibraryXAP {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(0, 0, 576120412), resourceCulture);
            }
        }
        
        internal static string SensorStatusERROR {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(8, 30, 576120425), resourceCulture);
            }
        }
        
        internal static string SensorStatusOK {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(8, 18, 576120445), resourceCulture);
            }
        }
        
        internal static string SensorStatusWARNING {
            get {
                return ResourceManager.GetString(global::Cysaren.ServerSentinel.MiscLibrary.SensorControls.EditSensorXap.Ⴄ.Ⴍ(7, 9, 576120451), resourceCulture);
            }
        }
    }
}
