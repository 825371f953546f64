// The resource class of the ActionNotificationNetSend texts (its .resx beside it); the first commit has the callers only.
namespace Cysaren.ServerSentinel.Core.Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class ActionNotificationNetSend {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ActionNotificationNetSend() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend", typeof(ActionNotificationNetSend).Assembly);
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
        
        internal static string Check_log_for_more_information {
            get {
                return ResourceManager.GetString("Check_log_for_more_information", resourceCulture);
            }
        }
        
        internal static string Count1 {
            get {
                return ResourceManager.GetString("Count1", resourceCulture);
            }
        }
        
        internal static string Count10 {
            get {
                return ResourceManager.GetString("Count10", resourceCulture);
            }
        }
        
        internal static string Count15 {
            get {
                return ResourceManager.GetString("Count15", resourceCulture);
            }
        }
        
        internal static string Count20 {
            get {
                return ResourceManager.GetString("Count20", resourceCulture);
            }
        }
        
        internal static string Count25 {
            get {
                return ResourceManager.GetString("Count25", resourceCulture);
            }
        }
        
        internal static string Count30 {
            get {
                return ResourceManager.GetString("Count30", resourceCulture);
            }
        }
        
        internal static string Count40 {
            get {
                return ResourceManager.GetString("Count40", resourceCulture);
            }
        }
        
        internal static string Count5 {
            get {
                return ResourceManager.GetString("Count5", resourceCulture);
            }
        }
        
        internal static string Count50 {
            get {
                return ResourceManager.GetString("Count50", resourceCulture);
            }
        }
        
        internal static string Count60 {
            get {
                return ResourceManager.GetString("Count60", resourceCulture);
            }
        }
        
        internal static string Count70 {
            get {
                return ResourceManager.GetString("Count70", resourceCulture);
            }
        }
        
        internal static string Count80 {
            get {
                return ResourceManager.GetString("Count80", resourceCulture);
            }
        }
        
        internal static string Count90 {
            get {
                return ResourceManager.GetString("Count90", resourceCulture);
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
        
        internal static string Exec_HumanReadable_PropertyOperatorTemplate {
            get {
                return ResourceManager.GetString("Exec_HumanReadable_PropertyOperatorTemplate", resourceCulture);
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
        
        internal static string MessageBoxHeader {
            get {
                return ResourceManager.GetString("MessageBoxHeader", resourceCulture);
            }
        }
        
        internal static string MessageBoxTitle {
            get {
                return ResourceManager.GetString("MessageBoxTitle", resourceCulture);
            }
        }
        
        internal static string MsgSend {
            get {
                return ResourceManager.GetString("MsgSend", resourceCulture);
            }
        }
        
        internal static string TimeHalfHour {
            get {
                return ResourceManager.GetString("TimeHalfHour", resourceCulture);
            }
        }
        
        internal static string TimeHour {
            get {
                return ResourceManager.GetString("TimeHour", resourceCulture);
            }
        }
        
        internal static string TimeMin {
            get {
                return ResourceManager.GetString("TimeMin", resourceCulture);
            }
        }
        
        internal static string TimeSec {
            get {
                return ResourceManager.GetString("TimeSec", resourceCulture);
            }
        }
        
        internal static string NotificationSentWithProblems {
            get {
                return ResourceManager.GetString("NotificationSentWithProblems", resourceCulture);
            }
        }
        
        internal static string Template_Minutes {
            get {
                return ResourceManager.GetString("Template_Minutes", resourceCulture);
            }
        }
        
        internal static string Template_Seconds {
            get {
                return ResourceManager.GetString("Template_Seconds", resourceCulture);
            }
        }
        
        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴈ(int pKey, int pOffset, int pLength) {
            return string.Empty;
        }
    }
}
