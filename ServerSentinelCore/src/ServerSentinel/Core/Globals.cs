using System.IO;
using Cysaren.ServerSentinel.Core.Configuration;

namespace Cysaren.ServerSentinel.Core
{
    /// <summary>
    /// The folders the runtime loads its plug-in libraries from.
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// Gets the folder of the plug-in libraries (sensors and actions), beside the program.
        /// </summary>
        public static string LibrariesDirectory
        {
            get { return EnsureDirectory(Path.Combine(ApplicationSettings.ApplicationBasePath, "Plugins")); }
        }

        /// <summary>
        /// Gets the folder of the plug-in libraries used in the test environment.
        /// </summary>
        public static string TestDirectory
        {
            get { return EnsureDirectory(Path.Combine(ApplicationSettings.ApplicationBasePath, "TestPlugins")); }
        }

        private static string EnsureDirectory(string pPath)
        {
            if (!Directory.Exists(pPath))
            {
                Directory.CreateDirectory(pPath);
            }

            return pPath;
        }
    }
}
