namespace Cysaren.ServerSentinel.HarddiskLibrary.Resources
{
    /// <summary>
    ///   A strongly-typed resource class of the SMART sensor's texts (Resources/SmartSensor.resx).
    /// </summary>
    internal sealed class SmartSensor
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new System.Resources.ResourceManager("Cysaren.ServerSentinel.HarddiskLibrary.Resources.SmartSensor", typeof(SmartSensor).Assembly);
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        ///   Looks up a localized string similar to An error occurred while reading the hard disks of {0}: {1}.
        /// </summary>
        internal static string EditSensorWmiHardDisk_ErrorOccuredMessage
        {
            get { return ResourceManager.GetString("EditSensorWmiHardDisk_ErrorOccuredMessage", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The disk {0} on {1} gives no SMART data..
        /// </summary>
        internal static string NoSmartData
        {
            get { return ResourceManager.GetString("NoSmartData", Culture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The disk {0} on {1} is failing: {2}.
        /// </summary>
        internal static string AttributesFailing
        {
            get { return ResourceManager.GetString("AttributesFailing", Culture); }
        }

        internal static string Ⴅ(System.Type p0, int p1, int p2, int p3) { return string.Empty; }
    }
}

internal class Ⴓ
{
}
