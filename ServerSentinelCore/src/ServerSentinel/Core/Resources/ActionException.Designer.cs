// The resource class of the ActionException texts (its .resx beside it); the first commit has the callers only.
namespace Cysaren.ServerSentinel.Core.Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class ActionException {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ActionException() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Core.Resources.ActionException", typeof(ActionException).Assembly);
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
        
        internal static string Service_is_stopping1_of_current_action__0_ {
            get {
                return ResourceManager.GetString("Service_is_stopping1_of_current_action__0_", resourceCulture);
            }
        }
    }
}
