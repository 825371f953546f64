// The resource class of the AddingActionsRessource texts (its .resx beside it); the first commit has the callers only.
namespace Cysaren.ServerSentinel.Core.Actions {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class AddingActionsRessource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AddingActionsRessource() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Core.Actions.AddingActionsRessource", typeof(AddingActionsRessource).Assembly);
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
        
        internal static string Action {
            get {
                return ResourceManager.GetString("Action", resourceCulture);
            }
        }
        
        internal static string ConditionExecution {
            get {
                return ResourceManager.GetString("ConditionExecution", resourceCulture);
            }
        }
        
        internal static string SensorActionError_message {
            get {
                return ResourceManager.GetString("SensorActionError_message", resourceCulture);
            }
        }
    }
}
