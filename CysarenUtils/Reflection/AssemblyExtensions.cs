using System;
using System.IO;
using System.Reflection;

namespace Cysaren.Reflection
{
    /// <summary>
    /// Assembly file extensions.
    /// </summary>
    public static class AssemblyExtensions
    {
        /// <summary>
        /// True when the file is a .NET assembly (has CLI metadata).
        /// </summary>
        public static bool IsAssembly(this string pPath)
        {
            if (string.IsNullOrEmpty(pPath) || !File.Exists(pPath))
                return false;
            try
            {
                AssemblyName.GetAssemblyName(pPath);
                return true;
            }
            catch (BadImageFormatException) { return false; }
            catch (FileLoadException) { return true; }
            catch (IOException) { return false; }
        }
    }
}
