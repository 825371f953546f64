using System;
using System.IO;
using System.Reflection;
using Cysaren.Utils;

namespace Cysaren
{
    /// <summary>
    /// Information about the running application.
    /// </summary>
    public static class ApplicationInfo
    {
        /// <summary>
        /// Folders of the installation.
        /// </summary>
        public class ApplicationRegistrySettings
        {
            /// <summary>
            /// Folder of the documentation ("Documentation" beside the application).
            /// </summary>
            public DirectoryInfo DocumentationFolder
            {
                get { return new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documentation")); }
            }
        }

        private static readonly ApplicationRegistrySettings cRegistrySettings = new ApplicationRegistrySettings();

        public static ApplicationRegistrySettings RegistrySettings
        {
            get { return cRegistrySettings; }
        }

        /// <summary>
        /// The product name registered with <see cref="JamUtilsCore"/>, else that of the entry assembly.
        /// </summary>
        public static string ProductName
        {
            get
            {
                if (!string.IsNullOrEmpty(JamUtilsCore.CoreObject.ProductVarName))
                    return JamUtilsCore.CoreObject.ProductVarName;
                var vAssembly = Assembly.GetEntryAssembly();
                var vProduct = vAssembly == null ? null : (AssemblyProductAttribute)Attribute.GetCustomAttribute(vAssembly, typeof(AssemblyProductAttribute));
                return vProduct != null ? vProduct.Product : AppDomain.CurrentDomain.FriendlyName;
            }
        }
    }

    /// <summary>
    /// Constants shared by the applications.
    /// </summary>
    public static class GlobalDefinitions
    {
        /// <summary>
        /// File name of the help file in the documentation folder.
        /// </summary>
        public const string OnlineHelpFile = "Help.chm";

        /// <summary>
        /// Command line parameter that suppresses the splash screen.
        /// </summary>
        public const string START_PARM_NO_SPLASH = "/nosplash";
    }
}
