/*
 * Names of the xAP message parts the sensor reads, and the listener's own address and port.
 * The text values of the sensor's resources are looked up in XapSensor.resx.
 */
namespace Cysaren.ServerSentinel.MiscLibrary.Resources {
    internal sealed partial class XapSensor {
        
        /// <summary>Key of a block that names the instance of the block (e.g. id=CPU).</summary>
        internal const string InstanceSpecifierName = "id";
        
        /// <summary>Keys of a block that carry addresses, not values.</summary>
        internal const string XapSourcePropertyName = "source";
        
        internal const string XapTargetPropertyName = "target";
        
        internal const string DelimitingColon = ": ";
        
        /// <summary>Prefixes of the display names and descriptions in Properties.Resources.</summary>
        internal const string PropertyNamePrefix = "DisplayName_";
        
        internal const string PropertyDescriptionPrefix = "Description_";
        
        /// <summary>Own xAP address (vendor.device; the machine name is the instance) and UID.</summary>
        internal const string XapSource = "cysaren.serversentinel";
        
        internal const string XapUid = "FF5E5E00";
        
        /// <summary>UDP port the listener listens on.</summary>
        internal static string XapPort {
            get {
                return ResourceManager.GetString("XapPort", resourceCulture);
            }
        }
        
        /// <summary>Seconds between two heartbeats of the listener.</summary>
        internal static string XapHeartbeatInterval {
            get {
                return ResourceManager.GetString("XapHeartbeatInterval", resourceCulture);
            }
        }
    }
}
