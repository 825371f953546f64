// The resource class of the ActionExecute texts (its .resx beside it); the first commit has the callers only.
namespace Cysaren.ServerSentinel.Core.Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class ActionExecute {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ActionExecute() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Core.Resources.ActionExecute", typeof(ActionExecute).Assembly);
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
        
        internal static string ActionResults_Executing {
            get {
                return ResourceManager.GetString("ActionResults_Executing", resourceCulture);
            }
        }
        
        internal static string ApplicationRegistryFolder {
            get {
                return ResourceManager.GetString("ApplicationRegistryFolder", resourceCulture);
            }
        }
        
        internal static string AssemblyInFile {
            get {
                return ResourceManager.GetString("AssemblyInFile", resourceCulture);
            }
        }
        
        internal static string CountLong100K {
            get {
                return ResourceManager.GetString("CountLong100K", resourceCulture);
            }
        }
        
        internal static string CountLong10K {
            get {
                return ResourceManager.GetString("CountLong10K", resourceCulture);
            }
        }
        
        internal static string CountLong15K {
            get {
                return ResourceManager.GetString("CountLong15K", resourceCulture);
            }
        }
        
        internal static string CountLong1K {
            get {
                return ResourceManager.GetString("CountLong1K", resourceCulture);
            }
        }
        
        internal static string CountLong20K {
            get {
                return ResourceManager.GetString("CountLong20K", resourceCulture);
            }
        }
        
        internal static string CountLong25K {
            get {
                return ResourceManager.GetString("CountLong25K", resourceCulture);
            }
        }
        
        internal static string CountLong30K {
            get {
                return ResourceManager.GetString("CountLong30K", resourceCulture);
            }
        }
        
        internal static string CountLong40K {
            get {
                return ResourceManager.GetString("CountLong40K", resourceCulture);
            }
        }
        
        internal static string CountLong50K {
            get {
                return ResourceManager.GetString("CountLong50K", resourceCulture);
            }
        }
        
        internal static string CountLong5K {
            get {
                return ResourceManager.GetString("CountLong5K", resourceCulture);
            }
        }
        
        internal static string CountLong60K {
            get {
                return ResourceManager.GetString("CountLong60K", resourceCulture);
            }
        }
        
        internal static string CountLong70K {
            get {
                return ResourceManager.GetString("CountLong70K", resourceCulture);
            }
        }
        
        internal static string CountLong80K {
            get {
                return ResourceManager.GetString("CountLong80K", resourceCulture);
            }
        }
        
        internal static string CountLong90K {
            get {
                return ResourceManager.GetString("CountLong90K", resourceCulture);
            }
        }
        
        internal static string CountPh1 {
            get {
                return ResourceManager.GetString("CountPh1", resourceCulture);
            }
        }
        
        internal static string CountPh10 {
            get {
                return ResourceManager.GetString("CountPh10", resourceCulture);
            }
        }
        
        internal static string CountPh100 {
            get {
                return ResourceManager.GetString("CountPh100", resourceCulture);
            }
        }
        
        internal static string CountPh15 {
            get {
                return ResourceManager.GetString("CountPh15", resourceCulture);
            }
        }
        
        internal static string CountPh20 {
            get {
                return ResourceManager.GetString("CountPh20", resourceCulture);
            }
        }
        
        internal static string CountPh25 {
            get {
                return ResourceManager.GetString("CountPh25", resourceCulture);
            }
        }
        
        internal static string CountPh30 {
            get {
                return ResourceManager.GetString("CountPh30", resourceCulture);
            }
        }
        
        internal static string CountPh40 {
            get {
                return ResourceManager.GetString("CountPh40", resourceCulture);
            }
        }
        
        internal static string CountPh5 {
            get {
                return ResourceManager.GetString("CountPh5", resourceCulture);
            }
        }
        
        internal static string CountPh50 {
            get {
                return ResourceManager.GetString("CountPh50", resourceCulture);
            }
        }
        
        internal static string CountPh60 {
            get {
                return ResourceManager.GetString("CountPh60", resourceCulture);
            }
        }
        
        internal static string CountPh70 {
            get {
                return ResourceManager.GetString("CountPh70", resourceCulture);
            }
        }
        
        internal static string CountPh80 {
            get {
                return ResourceManager.GetString("CountPh80", resourceCulture);
            }
        }
        
        internal static string CountPh90 {
            get {
                return ResourceManager.GetString("CountPh90", resourceCulture);
            }
        }
        
        internal static string ErrorMessage_ExitCodeNotEqualZero {
            get {
                return ResourceManager.GetString("ErrorMessage_ExitCodeNotEqualZero", resourceCulture);
            }
        }
        
        internal static string Exec_Condition_Sensor_ActionRequired_Error_PropertyNameIsNull50 {
            get {
                return ResourceManager.GetString("Exec_Condition_Sensor_ActionRequired_Error_PropertyNameIsNull50", resourceCulture);
            }
        }
        
        internal static string ExistingFile {
            get {
                return ResourceManager.GetString("ExistingFile", resourceCulture);
            }
        }
        
        internal static string Fatal1 {
            get {
                return ResourceManager.GetString("Fatal1", resourceCulture);
            }
        }
        
        internal static string Fatal2 {
            get {
                return ResourceManager.GetString("Fatal2", resourceCulture);
            }
        }
        
        internal static string Filename_Extension {
            get {
                return ResourceManager.GetString("Filename_Extension", resourceCulture);
            }
        }
        
        internal static string LengthChar1 {
            get {
                return ResourceManager.GetString("LengthChar1", resourceCulture);
            }
        }
        
        internal static string LengthChar10 {
            get {
                return ResourceManager.GetString("LengthChar10", resourceCulture);
            }
        }
        
        internal static string LengthChar100 {
            get {
                return ResourceManager.GetString("LengthChar100", resourceCulture);
            }
        }
        
        internal static string LengthChar15 {
            get {
                return ResourceManager.GetString("LengthChar15", resourceCulture);
            }
        }
        
        internal static string LengthChar20 {
            get {
                return ResourceManager.GetString("LengthChar20", resourceCulture);
            }
        }
        
        internal static string LengthChar25 {
            get {
                return ResourceManager.GetString("LengthChar25", resourceCulture);
            }
        }
        
        internal static string LengthChar30 {
            get {
                return ResourceManager.GetString("LengthChar30", resourceCulture);
            }
        }
        
        internal static string LengthChar40 {
            get {
                return ResourceManager.GetString("LengthChar40", resourceCulture);
            }
        }
        
        internal static string LengthChar5 {
            get {
                return ResourceManager.GetString("LengthChar5", resourceCulture);
            }
        }
        
        internal static string LengthChar50 {
            get {
                return ResourceManager.GetString("LengthChar50", resourceCulture);
            }
        }
        
        internal static string LengthChar60 {
            get {
                return ResourceManager.GetString("LengthChar60", resourceCulture);
            }
        }
        
        internal static string LengthChar70 {
            get {
                return ResourceManager.GetString("LengthChar70", resourceCulture);
            }
        }
        
        internal static string LengthChar80 {
            get {
                return ResourceManager.GetString("LengthChar80", resourceCulture);
            }
        }
        
        internal static string LengthChar90 {
            get {
                return ResourceManager.GetString("LengthChar90", resourceCulture);
            }
        }
        
        internal static string LogicalEvaluationFailed {
            get {
                return ResourceManager.GetString("LogicalEvaluationFailed", resourceCulture);
            }
        }
        
        internal static string Message_InfoFor {
            get {
                return ResourceManager.GetString("Message_InfoFor", resourceCulture);
            }
        }
        
        internal static string RegistrySerialKeys {
            get {
                return ResourceManager.GetString("RegistrySerialKeys", resourceCulture);
            }
        }
        
        internal static string SensorStatusConditions {
            get {
                return ResourceManager.GetString("SensorStatusConditions", resourceCulture);
            }
        }
        
        internal static string Str_Cond_Relation_ToString_TargetIdItemId46 {
            get {
                return ResourceManager.GetString("Str_Cond_Relation_ToString_TargetIdItemId46", resourceCulture);
            }
        }
        
        internal static string Time10Sec {
            get {
                return ResourceManager.GetString("Time10Sec", resourceCulture);
            }
        }
        
        internal static string Time12Hour {
            get {
                return ResourceManager.GetString("Time12Hour", resourceCulture);
            }
        }
        
        internal static string Time1Min {
            get {
                return ResourceManager.GetString("Time1Min", resourceCulture);
            }
        }
        
        internal static string Time1Sec {
            get {
                return ResourceManager.GetString("Time1Sec", resourceCulture);
            }
        }
        
        internal static string Time2Day {
            get {
                return ResourceManager.GetString("Time2Day", resourceCulture);
            }
        }
        
        internal static string Time30Min {
            get {
                return ResourceManager.GetString("Time30Min", resourceCulture);
            }
        }
        
        internal static string Time30Sec {
            get {
                return ResourceManager.GetString("Time30Sec", resourceCulture);
            }
        }
        
        internal static string Time7Day {
            get {
                return ResourceManager.GetString("Time7Day", resourceCulture);
            }
        }
        
        internal static string _0_1_Is_not_processed_because_of_excluded_time {
            get {
                return ResourceManager.GetString("_0_1_Is_not_processed_because_of_excluded_time", resourceCulture);
            }
        }
        
        internal static string LogHasErrors {
            get {
                return ResourceManager.GetString("LogHasErrors", resourceCulture);
            }
        }
        
        internal static string cApplicationUrl {
            get {
                return ResourceManager.GetString("cApplicationUrl", resourceCulture);
            }
        }
        
        internal static string cErrorLogKey {
            get {
                return ResourceManager.GetString("cErrorLogKey", resourceCulture);
            }
        }
        
        internal static string cExceptionApplicationSettingsCreated {
            get {
                return ResourceManager.GetString("cExceptionApplicationSettingsCreated", resourceCulture);
            }
        }
        
        internal static string cExceptionApplicationSettingsNotSet {
            get {
                return ResourceManager.GetString("cExceptionApplicationSettingsNotSet", resourceCulture);
            }
        }
        
        internal static string cExceptionApplicationSettingsTableMissing {
            get {
                return ResourceManager.GetString("cExceptionApplicationSettingsTableMissing", resourceCulture);
            }
        }
        
        internal static string cExceptionApplicationSettingsVersionError {
            get {
                return ResourceManager.GetString("cExceptionApplicationSettingsVersionError", resourceCulture);
            }
        }
        
        internal static string cProductPath {
            get {
                return ResourceManager.GetString("cProductPath", resourceCulture);
            }
        }
        
        internal static string cPublisherUrlGerman {
            get {
                return ResourceManager.GetString("cPublisherUrlGerman", resourceCulture);
            }
        }
        
        internal static string cRegKeyListViews {
            get {
                return ResourceManager.GetString("cRegKeyListViews", resourceCulture);
            }
        }
        
        internal static string cRegistryKeyOptions {
            get {
                return ResourceManager.GetString("cRegistryKeyOptions", resourceCulture);
            }
        }
        
        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴅ(object pContext, int pKey, int pLength) {
            return string.Empty;
        }
    }
}
