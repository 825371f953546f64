// The resource class of the Messages texts (its .resx beside it); the first commit has the callers only.
namespace Cysaren.DataModel.sensorcontrols {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Messages() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.DataModel.sensorcontrols.Messages", typeof(Messages).Assembly);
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
        
        internal static string EditSensorFile_0 {
            get {
                return ResourceManager.GetString("EditSensorFile_0", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_10 {
            get {
                return ResourceManager.GetString("EditSensorFile_10", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_14 {
            get {
                return ResourceManager.GetString("EditSensorFile_14", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_16 {
            get {
                return ResourceManager.GetString("EditSensorFile_16", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_18 {
            get {
                return ResourceManager.GetString("EditSensorFile_18", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_20 {
            get {
                return ResourceManager.GetString("EditSensorFile_20", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_22 {
            get {
                return ResourceManager.GetString("EditSensorFile_22", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_24 {
            get {
                return ResourceManager.GetString("EditSensorFile_24", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_26 {
            get {
                return ResourceManager.GetString("EditSensorFile_26", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_28 {
            get {
                return ResourceManager.GetString("EditSensorFile_28", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_3 {
            get {
                return ResourceManager.GetString("EditSensorFile_3", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_30 {
            get {
                return ResourceManager.GetString("EditSensorFile_30", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_4 {
            get {
                return ResourceManager.GetString("EditSensorFile_4", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_6 {
            get {
                return ResourceManager.GetString("EditSensorFile_6", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_8 {
            get {
                return ResourceManager.GetString("EditSensorFile_8", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_Name {
            get {
                return ResourceManager.GetString("EditSensorFile_Name", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_RtaFnsLT {
            get {
                return ResourceManager.GetString("EditSensorFile_RtaFnsLT", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_mbKEwU {
            get {
                return ResourceManager.GetString("EditSensorFile_mbKEwU", resourceCulture);
            }
        }
        
        internal static string EditSensorFile_qcQJxZy {
            get {
                return ResourceManager.GetString("EditSensorFile_qcQJxZy", resourceCulture);
            }
        }
    }
}
