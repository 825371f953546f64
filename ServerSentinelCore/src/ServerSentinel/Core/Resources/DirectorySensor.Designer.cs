// The resource class of the DirectorySensor texts (its .resx beside it); the first commit has the callers only.
namespace Cysaren.ServerSentinel.Core.Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class DirectorySensor {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DirectorySensor() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Core.Resources.DirectorySensor", typeof(DirectorySensor).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Error_SpaceObServer_RootNotAvailable {
            get {
                return ResourceManager.GetString("Error_SpaceObServer_RootNotAvailable", resourceCulture);
            }
        }
        
        internal static string Error_SpaceObServer_ScanStateInitialScanRunning {
            get {
                return ResourceManager.GetString("Error_SpaceObServer_ScanStateInitialScanRunning", resourceCulture);
            }
        }
        
        internal static string Error_SpaceObServer_ScanStateUnknown {
            get {
                return ResourceManager.GetString("Error_SpaceObServer_ScanStateUnknown", resourceCulture);
            }
        }
        
        internal static string Error_SpaceObServer_ScanState_NotYetScanned {
            get {
                return ResourceManager.GetString("Error_SpaceObServer_ScanState_NotYetScanned", resourceCulture);
            }
        }
        
        internal static string Error_TreeSize_Timeout {
            get {
                return ResourceManager.GetString("Error_TreeSize_Timeout", resourceCulture);
            }
        }
        
        internal static string Error_TreeSize_WrongNumberOfValues {
            get {
                return ResourceManager.GetString("Error_TreeSize_WrongNumberOfValues", resourceCulture);
            }
        }
    }
}
