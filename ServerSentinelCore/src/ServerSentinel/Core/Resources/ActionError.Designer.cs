// The resource class of the ActionError texts (its .resx beside it); the first commit has the callers only.
namespace Cysaren.ServerSentinel.Core.Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class ActionError {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ActionError() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Core.Resources.ActionError", typeof(ActionError).Assembly);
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
        
        internal static string An_error_occured_when_executing_action__0___1__ {
            get {
                return ResourceManager.GetString("An_error_occured_when_executing_action__0___1__", resourceCulture);
            }
        }
        
        internal static string FatalSensorMessagePersistError {
            get {
                return ResourceManager.GetString("FatalSensorMessagePersistError", resourceCulture);
            }
        }
        
        internal static string Sensor_result_cannot_be_persisted___0_ {
            get {
                return ResourceManager.GetString("Sensor_result_cannot_be_persisted___0_", resourceCulture);
            }
        }
    }
}
