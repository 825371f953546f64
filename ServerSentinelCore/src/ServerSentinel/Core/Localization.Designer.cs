// The resource class of the Localization texts (its .resx beside it); the first commit has the callers only.
namespace Cysaren.ServerSentinel.Core {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class Localization {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Localization() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Core.Localization", typeof(Localization).Assembly);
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
        
        internal static string SerializingAssemblyMappings {
            get {
                return ResourceManager.GetString("SerializingAssemblyMappings", resourceCulture);
            }
        }
        
        internal static string ShouldNeverHappen_InvalidPattern {
            get {
                return ResourceManager.GetString("ShouldNeverHappen_InvalidPattern", resourceCulture);
            }
        }
    }
}
