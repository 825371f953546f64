namespace Cysaren.ServerSentinel.UsbLibrary.Resources.Sensors {
    /// <summary>
    /// Texts of the ContactSensor used by the assistants and actions (Resources/Sensors/ContactSensor.resx).
    /// </summary>
    internal sealed class ContactSensor {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.UsbLibrary.Resources.Sensors.ContactSensor", typeof(ContactSensor).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string ClosedText {
            get {
                return ResourceManager.GetString("ClosedText", resourceCulture);
            }
        }

        internal static string OpenedText {
            get {
                return ResourceManager.GetString("OpenedText", resourceCulture);
            }
        }

        internal static string InterruptPowerText {
            get {
                return ResourceManager.GetString("InterruptPowerText", resourceCulture);
            }
        }
    }
}
