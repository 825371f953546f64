/*
 * Strings of the library's resources that the code reads and the generated class does not list; the texts are in Resources.resx.
 */
namespace Cysaren.ServerSentinel.MailLibrary.Properties {
    internal partial class Resources {
        
        /// <summary>
        /// The key passed to GetString must match the resource name exactly. Renaming the property
        /// changes nothing, but changing the key without changing the .resx entry makes the lookup
        /// return null.
        /// </summary>
        internal static string ImapClientExtensions_GetMessages {
            get {
                // With a null resourceCulture, ResourceManager uses the current UI culture and
                // falls back to the neutral resources when a culture lacks the key.
                return ResourceManager.GetString("ImapClientExtensions_GetMessages", resourceCulture);
            }
        }
        
        internal static string ImapClientExtensions_GetMessages_idle_result__0_ {
            get {
                // The key is copied literally, underscores included; by default the lookup is
                // case-sensitive.
                return ResourceManager.GetString("ImapClientExtensions_GetMessages_idle_result__0_", resourceCulture);
            }
        }
        
        internal static string ImapSensor_QuotaIsNotSupported {
            get {
                return ResourceManager.GetString("ImapSensor_QuotaIsNotSupported", resourceCulture);
            }
        }
        
        internal static string MailFlowSensor_CheckPOP3_CapaFailedPrefix {
            get {
                return ResourceManager.GetString("MailFlowSensor_CheckPOP3_CapaFailedPrefix", resourceCulture);
            }
        }
        
        internal static string Pop3Sensor_Imap {
            get {
                // The value comes from the resource file, so a satellite resource for another
                // culture can replace it.
                return ResourceManager.GetString("Pop3Sensor_Imap", resourceCulture);
            }
        }
        
        internal static string Pop3Sensor_INBOX {
            get {
                return ResourceManager.GetString("Pop3Sensor_INBOX", resourceCulture);
            }
        }
        
        internal static string Pop3Sensor_localhost {
            get {
                // No value is cached here; each read performs a fresh resource lookup.
                return ResourceManager.GetString("Pop3Sensor_localhost", resourceCulture);
            }
        }
        
        internal static string Pop3Sensor_MessageCount {
            get {
                return ResourceManager.GetString("Pop3Sensor_MessageCount", resourceCulture);
            }
        }
        
        internal static string Pop3Sensor_RefAttempt {
            get {
                return ResourceManager.GetString("Pop3Sensor_RefAttempt", resourceCulture);
            }
        }
        
        internal static string Pop3Sensor_RefCheck {
            get {
                return ResourceManager.GetString("Pop3Sensor_RefCheck", resourceCulture);
            }
        }
        
        internal static string Pop3Sensor_RefServer {
            get {
                return ResourceManager.GetString("Pop3Sensor_RefServer", resourceCulture);
            }
        }
        
        internal static string Pop3Sensor_RemoteHost {
            get {
                return ResourceManager.GetString("Pop3Sensor_RemoteHost", resourceCulture);
            }
        }
        
        internal static string ServerName {
            get {
                // Like the other members, this property returns null if the .resx holds no entry
                // under this key, so callers see no exception for a missing entry.
                return ResourceManager.GetString("ServerName", resourceCulture);
            }
        }
        
        internal static string SmtpServerName {
            get {
                return ResourceManager.GetString("SmtpServerName", resourceCulture);
            }
        }
    }
}
