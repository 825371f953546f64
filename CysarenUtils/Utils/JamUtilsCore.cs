using System;
using System.ComponentModel;
using System.Drawing;

namespace Cysaren.Utils
{
    /// <summary>
    /// Registration core of the support library: the product's identity and its trial component.
    /// <see cref="Initialize()"/> installs the trial component and refuses a failed one.
    /// </summary>
    public static class JamUtilsCore
    {
        /// <summary>
        /// The product data that the application registers.
        /// </summary>
        public class Core
        {
            public Bitmap Image { get; set; }
            public string Product { get; set; }
            public string ProductVarName { get; set; }
            public Version Version { get; set; }
            public string ExtendedVersionInfo { get; set; }
            public int ArticleNumber { get; set; }
            public int ArticleGroupId { get; set; }
            public Trial TrialComponent { get; set; }
        }

        private static readonly Core cCoreObject = new Core();

        public static Core CoreObject
        {
            get { return cCoreObject; }
        }

        /// <summary>
        /// True after <see cref="Initialize()"/> has run.
        /// </summary>
        public static bool Initialized { get; private set; }

        public static void Initialize()
        {
            Initialize(false);
        }

        /// <summary>
        /// Initializes the core. When a trial component is registered it is installed and checked;
        /// a failed (tampered) trial throws. The expiry itself is reported by the product through <see cref="Trial.Expired"/>.
        /// </summary>
        public static void Initialize(bool pInteractive)
        {
            var vTrial = cCoreObject.TrialComponent;
            if (vTrial != null)
            {
                vTrial.Install();
                if (vTrial.Failed)
                    throw new LicenseException(typeof(JamUtilsCore), null, "The trial information of " + cCoreObject.Product + " is corrupted.");
            }
            Initialized = true;
        }
    }
}
