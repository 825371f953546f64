using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Cysaren.Utils
{
    /// <summary>
    /// Finds strings and objects in the embedded .resources of an assembly. An assembly without the
    /// resource yields null, so that the callers can fall back to their own text.
    /// </summary>
    internal static class ResourceLookup
    {
        private static readonly ConcurrentDictionary<Assembly, ResourceManager[]> cManagers = new ConcurrentDictionary<Assembly, ResourceManager[]>();

        private static readonly ConcurrentDictionary<string, ResourceManager> cNamed = new ConcurrentDictionary<string, ResourceManager>();

        /// <summary>
        /// Resource managers of every .resources embedded in the assembly; the one named after
        /// <paramref name="pPreferred"/> (a type's full name or a base name) comes first.
        /// </summary>
        public static IEnumerable<ResourceManager> Managers(Assembly pAssembly, string pPreferred)
        {
            if (pAssembly == null)
                return Enumerable.Empty<ResourceManager>();
            var vAll = cManagers.GetOrAdd(pAssembly, asm =>
            {
                string[] vNames;
                try { vNames = asm.IsDynamic ? new string[0] : asm.GetManifestResourceNames(); }
                catch (NotSupportedException) { vNames = new string[0]; }
                return vNames.Where(n => n.EndsWith(".resources", StringComparison.Ordinal))
                             .Select(n => new ResourceManager(n.Substring(0, n.Length - ".resources".Length), asm))
                             .ToArray();
            });
            // the preferred table first, then string tables (…Resources, …Strings), form resources last
            return vAll.OrderBy(m => string.Equals(m.BaseName, pPreferred, StringComparison.Ordinal) ? 0
                : m.BaseName.EndsWith(".Resources", StringComparison.OrdinalIgnoreCase) || m.BaseName.EndsWith(".Strings", StringComparison.OrdinalIgnoreCase) ? 1 : 2);
        }

        /// <summary>
        /// The resource manager of the given base name in the assembly, or null when the assembly holds no such resource.
        /// </summary>
        public static ResourceManager Named(Assembly pAssembly, string pBaseName)
        {
            if (pAssembly == null || string.IsNullOrEmpty(pBaseName))
                return null;
            return Managers(pAssembly, null).FirstOrDefault(m => string.Equals(m.BaseName, pBaseName, StringComparison.Ordinal));
        }

        public static string GetString(Assembly pAssembly, string pPreferred, string pKey)
        {
            if (string.IsNullOrEmpty(pKey))
                return null;
            foreach (var vManager in Managers(pAssembly, pPreferred))
            {
                string vValue = SafeGetString(vManager, pKey);
                if (vValue != null)
                    return vValue;
            }
            return null;
        }

        public static object GetObject(Assembly pAssembly, string pPreferred, string pKey)
        {
            if (string.IsNullOrEmpty(pKey))
                return null;
            foreach (var vManager in Managers(pAssembly, pPreferred))
            {
                try
                {
                    object vValue = vManager.GetObject(pKey);
                    if (vValue != null)
                        return vValue;
                }
                catch (Exception e) when (IsLookupFailure(e)) { }
            }
            return null;
        }

        public static string SafeGetString(ResourceManager pManager, string pKey)
        {
            try
            {
                return pManager.GetString(pKey);
            }
            catch (Exception e) when (IsLookupFailure(e)) { return null; }
        }

        /// <summary>
        /// A table that is missing, holds the key as another type, or whose reader cannot be loaded counts as not holding the key.
        /// </summary>
        private static bool IsLookupFailure(Exception pException)
        {
            return pException is MissingManifestResourceException || pException is InvalidOperationException || pException is NotSupportedException
                || pException is TypeLoadException || pException is System.IO.FileNotFoundException || pException is System.IO.FileLoadException
                || pException is BadImageFormatException || pException is System.Runtime.Serialization.SerializationException;
        }
    }
}
