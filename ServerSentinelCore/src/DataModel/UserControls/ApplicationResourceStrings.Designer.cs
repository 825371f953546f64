// The resource class of the ApplicationResourceStrings texts (its .resx beside it); the first commit has the callers only.
namespace Cysaren.DataModel.UserControls {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class ApplicationResourceStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ApplicationResourceStrings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.DataModel.UserControls.ApplicationResourceStrings", typeof(ApplicationResourceStrings).Assembly);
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
        
        internal static string CannotFindConditionInClass {
            get {
                return ResourceManager.GetString("CannotFindConditionInClass", resourceCulture);
            }
        }
    }
}
