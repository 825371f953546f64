/*
 * Resource class of the POP3 sensor (its texts are in Pop3Sensor.resx), with the decoder of the
 * hidden resource names of the mail-flow editor; those names stay hidden, so each is empty.
 */
namespace Cysaren.ServerSentinel.MailLibrary.Resources {
    using System;
    
    internal class Pop3Sensor {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Pop3Sensor() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.MailLibrary.Resources.Pop3Sensor", typeof(Pop3Sensor).Assembly);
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
        
        internal static string Warning_CapaFailed {
            get {
                return ResourceManager.GetString("Warning_CapaFailed", resourceCulture);
            }
        }
        
        internal static string Ⴀ(object p1, int p2, int p3) {
            return string.Empty;
        }
    }
}
