// The hidden-string table the resource classes use, and the return code texts of the Win32_Service methods (its .resx beside it).
namespace Cysaren.ServerSentinel.Core.Resources
{
    /// <summary>
    /// Holds a hidden-string table that the resource classes use, and the return code texts of Win32_Service.
    /// </summary>
    internal static class Win32_Service
    {
        /// <summary>Hidden-string table: zeroes (see README).</summary>
        internal static byte[] ႤႨ = new byte[322];

        /// <summary>
        /// Holds the cached manager for this class's resource set; it stays null until the
        /// ResourceManager getter first runs.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// On first use, the manager is created for the embedded resource named after this class in
        /// this class's assembly, and every description property below looks up through it.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // No lock guards this check, so concurrent first calls may each construct a
                // manager, and the last assignment is the one kept.
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Core.Resources.Win32_Service", typeof(Win32_Service).Assembly);
                // Every call after the first returns the cached instance.
                return resourceMan;
            }
        }

        /// <summary>
        /// Each ReturnCodeDescription property looks up the resource key with exactly its own name.
        /// The culture argument is null, so ResourceManager uses the current UI culture and falls
        /// back through parent cultures to the neutral resources. GetString returns null when the
        /// key is missing everywhere.
        /// </summary>
        internal static string Win32_Service_ReturnCodeDescription_1 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_1", null); }
        }

        /// <summary>
        /// Unlike the Designer resource classes, this class has no Culture property, so these
        /// lookups cannot be pinned to a fixed culture and always follow the thread's UI culture.
        /// </summary>
        internal static string Win32_Service_ReturnCodeDescription_2 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_2", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_3 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_3", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_4 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_4", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_5 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_5", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_6 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_6", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_7 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_7", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_8 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_8", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_9 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_9", null); }
        }

        /// <summary>
        /// The numeric suffix is part of the key string, so _10 is a separate key and not _1 with a
        /// trailing zero.
        /// </summary>
        internal static string Win32_Service_ReturnCodeDescription_10 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_10", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_11 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_11", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_12 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_12", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_13 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_13", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_14 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_14", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_15 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_15", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_16 {
            // Renaming a property does not rename its resource key, because the key is a literal
            // string; the two must be kept equal by hand.
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_16", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_17 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_17", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_18 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_18", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_19 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_19", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_20 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_20", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_21 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_21", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_22 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_22", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_23 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_23", null); }
        }

        internal static string Win32_Service_ReturnCodeDescription_24 {
            get { return ResourceManager.GetString("Win32_Service_ReturnCodeDescription_24", null); }
        }
    }
}
