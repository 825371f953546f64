/*
 * Strings of the library's resources that the code reads and the generated class does not list; the texts are in Resources.resx.
 */
namespace Cysaren.ServerSentinel.NetworkLibrary.Properties {
    internal partial class Resources {
        
        /// <summary>Pieces of the dotted address forms (their names differ only in case, so they are no resource entries).</summary>
        internal const string StrpointZero = ".0.0.0";
        internal const string StrPoint = ".";
        internal const string strPoint = ".0.0";
        internal const string StrBackPoint = ".";
        internal const string strBackPoint = ".";
        internal const string StrBackZero = ".0";
        internal const string StrPointZero = ".0";
        
        /// <summary>
        /// Each property below looks up the entry of the same key through ResourceManager with
        /// resourceCulture, so the text follows that culture. When no entry with that key exists,
        /// GetString returns null.
        /// </summary>
        internal static string ConfigNodePrefix {
            get {
                // The lookup runs on every read of the property. Nothing is cached here, so a
                // change of resourceCulture affects the next read.
                return ResourceManager.GetString("ConfigNodePrefix", resourceCulture);
            }
        }
        
        internal static string OIDNodePrefix {
            get {
                return ResourceManager.GetString("OIDNodePrefix", resourceCulture);
            }
        }
        
        internal static string ReportBuildList {
            get {
                return ResourceManager.GetString("ReportBuildList", resourceCulture);
            }
        }
        
        internal static string ReportDone {
            get {
                return ResourceManager.GetString("ReportDone", resourceCulture);
            }
        }
        
        internal static string Type_OID {
            get {
                return ResourceManager.GetString("Type_OID", resourceCulture);
            }
        }
        
        internal static string CouldntCreateTree {
            get {
                return ResourceManager.GetString("CouldntCreateTree", resourceCulture);
            }
        }
        
        /// <summary>
        /// The pattern text is returned exactly as stored. Any Regex options are up to the caller.
        /// </summary>
        internal static string RegExCleanupTypeString {
            get {
                return ResourceManager.GetString("RegExCleanupTypeString", resourceCulture);
            }
        }
        
        internal static string Underline {
            get {
                return ResourceManager.GetString("Underline", resourceCulture);
            }
        }
        
        internal static string TestPath {
            get {
                return ResourceManager.GetString("TestPath", resourceCulture);
            }
        }
        
        internal static string ErrorSnmpTypeNotSupported {
            get {
                return ResourceManager.GetString("ErrorSnmpTypeNotSupported", resourceCulture);
            }
        }
        
        internal static string ErrorSnmpGeneral {
            get {
                return ResourceManager.GetString("ErrorSnmpGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only the key name is fixed here. The text itself comes from the resource entry.
        /// </summary>
        internal static string StrBackslash_bak {
            get {
                return ResourceManager.GetString("StrBackslash_bak", resourceCulture);
            }
        }
        
        internal static string ErrorCantReadFile {
            get {
                return ResourceManager.GetString("ErrorCantReadFile", resourceCulture);
            }
        }
        
        internal static string ErrorUnknown {
            get {
                return ResourceManager.GetString("ErrorUnknown", resourceCulture);
            }
        }
        
        internal static string ActionSnmpNoOidListSet {
            get {
                return ResourceManager.GetString("ActionSnmpNoOidListSet", resourceCulture);
            }
        }
        
        internal static string ErrorSetupOID {
            get {
                return ResourceManager.GetString("ErrorSetupOID", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same lookup as the others. A missing entry yields null, which Regex construction would
        /// reject.
        /// </summary>
        internal static string RegexIPv4 {
            get {
                return ResourceManager.GetString("RegexIPv4", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property and the next form the title and subtitle pair of one assistance step, read
        /// under the same culture.
        /// </summary>
        internal static string AssistanceStepActionWoL_Title {
            get {
                return ResourceManager.GetString("AssistanceStepActionWoL_Title", resourceCulture);
            }
        }
        
        internal static string AssistanceStepActionWoL_SubTitle {
            get {
                return ResourceManager.GetString("AssistanceStepActionWoL_SubTitle", resourceCulture);
            }
        }
    }
}
