// The resource class of the WmiResources texts (its .resx beside it); the first commit has the callers only.
namespace Cysaren.ServerSentinel.Core.WMI {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class WmiResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal WmiResources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Core.WMI.WmiResources", typeof(WmiResources).Assembly);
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
        
        internal static string Error_AccessDenied {
            get {
                return ResourceManager.GetString("Error_AccessDenied", resourceCulture);
            }
        }
        
        internal static string Error_ConnectionRefused {
            get {
                return ResourceManager.GetString("Error_ConnectionRefused", resourceCulture);
            }
        }
        
        internal static string Error_HostNotFound {
            get {
                return ResourceManager.GetString("Error_HostNotFound", resourceCulture);
            }
        }
        
        internal static string Error_InvalidClass {
            get {
                return ResourceManager.GetString("Error_InvalidClass", resourceCulture);
            }
        }
        
        internal static string Error_NoData {
            get {
                return ResourceManager.GetString("Error_NoData", resourceCulture);
            }
        }
        
        internal static string Error_RPCServerUnavailable {
            get {
                return ResourceManager.GetString("Error_RPCServerUnavailable", resourceCulture);
            }
        }
        
        internal static string Error_ServiceDisabled {
            get {
                return ResourceManager.GetString("Error_ServiceDisabled", resourceCulture);
            }
        }
        
        internal static string Error_TimedOut {
            get {
                return ResourceManager.GetString("Error_TimedOut", resourceCulture);
            }
        }
        
        internal static string Error_UnauthorizedAccess {
            get {
                return ResourceManager.GetString("Error_UnauthorizedAccess", resourceCulture);
            }
        }
        
        internal static string Error_UnknownHostError {
            get {
                return ResourceManager.GetString("Error_UnknownHostError", resourceCulture);
            }
        }
    }
}
