using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace Cysaren.Utils
{
    /// <summary>
    /// Looks up resource texts, enum and type translations and images in the assemblies that hold them:
    /// the assemblies added with <see cref="AddResourceSource"/>, the one named by the <see cref="RemoteAssembly"/>
    /// event and the entry assembly. <see cref="StringResourceBasename"/> names the string table asked first.
    /// </summary>
    [DesignerCategory("Code")]
    public class RemoteResource : Component
    {
        /// <summary>
        /// Arguments of <see cref="RemoteAssembly"/>: the handler names the assembly that holds the resources.
        /// </summary>
        public class RemoteAssemblyEventArgs : EventArgs
        {
            public Assembly RemoteAssembly { get; set; }
        }

        private readonly List<Assembly> m_Sources = new List<Assembly>();

        private readonly object m_Lock = new object();

        public RemoteResource()
        {
        }

        public RemoteResource(IContainer pContainer) : this()
        {
            if (pContainer != null)
                pContainer.Add(this);
        }

        /// <summary>
        /// Raised when a lookup needs the assembly that holds the resources.
        /// </summary>
        public event EventHandler<RemoteAssemblyEventArgs> RemoteAssembly;

        /// <summary>
        /// Base name of the string table that is asked first (e.g. <c>Namespace.Resources.Strings</c>).
        /// </summary>
        [DefaultValue(null)]
        public string StringResourceBasename { get; set; }

        /// <summary>
        /// Adds an assembly whose resources are searched.
        /// </summary>
        public void AddResourceSource(Assembly pAssembly)
        {
            if (pAssembly == null)
                return;
            lock (m_Lock)
            {
                if (!m_Sources.Contains(pAssembly))
                    m_Sources.Add(pAssembly);
            }
        }

        private IEnumerable<Assembly> Sources()
        {
            var vResult = new List<Assembly>();
            var vHandler = RemoteAssembly;
            if (vHandler != null)
            {
                var vArgs = new RemoteAssemblyEventArgs();
                vHandler(this, vArgs);
                if (vArgs.RemoteAssembly != null)
                    vResult.Add(vArgs.RemoteAssembly);
            }
            lock (m_Lock)
                vResult.AddRange(m_Sources);
            var vEntry = Assembly.GetEntryAssembly();
            if (vEntry != null)
                vResult.Add(vEntry);
            return vResult.Distinct();
        }

        /// <summary>
        /// The text of the key, or null when no source holds it.
        /// </summary>
        public string GetString(string pKey)
        {
            foreach (var vAssembly in Sources())
            {
                string vValue = GetString(vAssembly, pKey);
                if (vValue != null)
                    return vValue;
            }
            return null;
        }

        /// <summary>
        /// The text of the key in the given assembly, or null when it holds none.
        /// </summary>
        public string GetString(Assembly pAssembly, string pKey)
        {
            var vNamed = ResourceLookup.Named(pAssembly, StringResourceBasename);
            if (vNamed != null)
            {
                string vValue = ResourceLookup.SafeGetString(vNamed, pKey);
                if (vValue != null)
                    return vValue;
            }
            return ResourceLookup.GetString(pAssembly, StringResourceBasename, pKey);
        }

        /// <summary>
        /// Translation of an enum value (keys <c>Enum_Value</c>, <c>Enum.Value</c>), or null when none is held.
        /// </summary>
        public string GetEnumTranslation(Type pEnumType, string pValue)
        {
            if (pEnumType == null || pValue == null)
                return null;
            foreach (var vAssembly in new[] { pEnumType.Assembly }.Concat(Sources()).Distinct())
            {
                string vValue = FindEnumTranslation(vAssembly, pEnumType.Name, pValue);
                if (vValue != null)
                    return vValue;
            }
            return null;
        }

        /// <summary>
        /// Translation of an enum value held in the given assembly; the value itself when none is held.
        /// </summary>
        public string GetEnumTranslation(Assembly pAssembly, string pEnumName, string pValue)
        {
            return FindEnumTranslation(pAssembly, pEnumName, pValue) ?? pValue;
        }

        private string FindEnumTranslation(Assembly pAssembly, string pEnumName, string pValue)
        {
            return GetString(pAssembly, pEnumName + "_" + pValue) ?? GetString(pAssembly, pEnumName + "." + pValue);
        }

        /// <summary>
        /// Translation of a type's full name (dots as underscores in the key); the name itself when none is held.
        /// </summary>
        public string GetTypeFullnameTranslation(Assembly pAssembly, string pTypeFullname)
        {
            if (string.IsNullOrEmpty(pTypeFullname))
                return pTypeFullname;
            return GetString(pAssembly, pTypeFullname) ?? GetString(pAssembly, pTypeFullname.Replace('.', '_')) ?? pTypeFullname;
        }

        /// <summary>
        /// The image held under the key's name in the assembly, or null.
        /// </summary>
        public Image GetImage(Assembly pAssembly, object pKey)
        {
            if (pKey == null)
                return null;
            return ResourceLookup.GetObject(pAssembly, StringResourceBasename, pKey.ToString()) as Image;
        }
    }
}
