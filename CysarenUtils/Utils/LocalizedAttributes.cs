using System;
using System.ComponentModel;
using System.Reflection;

namespace Cysaren.Utils
{
    /// <summary>
    /// Display name of a property, read from the resources of the assembly of <see cref="ResourceType"/> under <see cref="Key"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Event | AttributeTargets.Field, AllowMultiple = false)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private string m_Resolved;

        public LocalizedDisplayNameAttribute(Type pResourceType, string pKey)
        {
            ResourceType = pResourceType;
            Key = pKey;
        }

        public Type ResourceType { get; private set; }

        public string Key { get; private set; }

        /// <summary>
        /// The localized text; the key itself when the assembly holds no text for it.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (m_Resolved == null)
                    m_Resolved = ResourceLookup.GetString(ResourceType?.Assembly, ResourceType?.FullName, Key) ?? Key ?? string.Empty;
                return m_Resolved;
            }
        }

        /// <summary>
        /// Display name of the property from its attribute, or null when the property has none.
        /// </summary>
        public static string GetDisplayName(PropertyInfo pPropertyInfo)
        {
            if (pPropertyInfo == null)
                return null;
            var vAttribute = (LocalizedDisplayNameAttribute)Attribute.GetCustomAttribute(pPropertyInfo, typeof(LocalizedDisplayNameAttribute), true);
            return vAttribute == null ? null : vAttribute.DisplayName;
        }
    }

    /// <summary>
    /// Description of a property, read from the resources of the assembly of <see cref="ResourceType"/> under <see cref="Key"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private string m_Resolved;

        public LocalizedDescriptionAttribute(Type pResourceType, string pKey)
        {
            ResourceType = pResourceType;
            Key = pKey;
        }

        public Type ResourceType { get; private set; }

        public string Key { get; private set; }

        /// <summary>
        /// The localized text; the key itself when the assembly holds no text for it.
        /// </summary>
        public override string Description
        {
            get
            {
                if (m_Resolved == null)
                    m_Resolved = ResourceLookup.GetString(ResourceType?.Assembly, ResourceType?.FullName, Key) ?? Key ?? string.Empty;
                return m_Resolved;
            }
        }

        /// <summary>
        /// Description of the property from its attribute, or null when the property has none.
        /// </summary>
        public static string GetDescription(PropertyInfo pPropertyInfo)
        {
            return GetDescription(pPropertyInfo, null);
        }

        /// <summary>
        /// Description of the property; the remote resource is asked first for the attribute's key.
        /// </summary>
        public static string GetDescription(PropertyInfo pPropertyInfo, RemoteResource pRemoteResource)
        {
            if (pPropertyInfo == null)
                return null;
            var vAttribute = (LocalizedDescriptionAttribute)Attribute.GetCustomAttribute(pPropertyInfo, typeof(LocalizedDescriptionAttribute), true);
            if (vAttribute == null)
                return null;
            if (pRemoteResource != null)
            {
                string vRemote = pRemoteResource.GetString(vAttribute.Key);
                if (vRemote != null)
                    return vRemote;
            }
            return vAttribute.Description;
        }
    }
}
