namespace Cysaren.ServerSentinel.UsbLibrary.Resources.Sensors {
    /// <summary>
    /// Texts of the TemperatureSensor used by the assistants and actions (Resources/Sensors/TemperatureSensor.resx).
    /// </summary>
    internal sealed class TemperatureSensor {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.UsbLibrary.Resources.Sensors.TemperatureSensor", typeof(TemperatureSensor).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string TooHighText {
            get {
                return ResourceManager.GetString("TooHighText", resourceCulture);
            }
        }

        internal static string TooLowText {
            get {
                return ResourceManager.GetString("TooLowText", resourceCulture);
            }
        }
    }
}
