using System;
using System.Configuration;
using System.Linq;
using System.Reflection;

namespace Cysaren.Utils
{
    /// <summary>
    /// Reflection helpers and the application's settings objects.
    /// </summary>
    public static class ReflectionUtils
    {
        /// <summary>
        /// User-scoped settings that are created at run time (see <see cref="CreateAndAddSetting"/>), kept by the local file settings provider.
        /// </summary>
        private sealed class DynamicUserSettings : ApplicationSettingsBase
        {
            public DynamicUserSettings() : base("Cysaren.Utils.UserSettings")
            {
            }
        }

        private static ApplicationSettingsBase m_UserSettings;

        /// <summary>
        /// The application's settings object, when the application registers one.
        /// </summary>
        public static ApplicationSettingsBase Settings { get; set; }

        /// <summary>
        /// Settings of the current user, created on first use.
        /// </summary>
        public static ApplicationSettingsBase UserSettings
        {
            get
            {
                if (m_UserSettings == null)
                    m_UserSettings = new DynamicUserSettings();
                return m_UserSettings;
            }
            set { m_UserSettings = value; }
        }

        /// <summary>
        /// Adds a user-scoped setting of the given name and type to the settings object, unless it holds one already.
        /// </summary>
        public static SettingsProperty CreateAndAddSetting(string pName, Type pType, SettingsBase pSettings)
        {
            if (pSettings.Properties[pName] != null)
                return pSettings.Properties[pName];
            SettingsProvider vProvider = pSettings.Providers.Cast<SettingsProvider>().FirstOrDefault();
            if (vProvider == null)
            {
                vProvider = new LocalFileSettingsProvider();
                vProvider.Initialize("LocalFileSettingsProvider", null);
                pSettings.Providers.Add(vProvider);
            }
            var vAttributes = new SettingsAttributeDictionary();
            vAttributes.Add(typeof(UserScopedSettingAttribute), new UserScopedSettingAttribute());
            var vProperty = new SettingsProperty(pName, pType, vProvider, false, null, SettingsSerializeAs.Xml, vAttributes, false, false);
            pSettings.Properties.Add(vProperty);
            return vProperty;
        }

        public static T GetAttribute<T>(ICustomAttributeProvider pProvider) where T : Attribute
        {
            return GetAttribute<T>(pProvider, true);
        }

        /// <summary>
        /// The first attribute of type <typeparamref name="T"/> of the property, or null.
        /// </summary>
        public static T GetAttribute<T>(this PropertyInfo pProperty, bool pInherit) where T : Attribute
        {
            return GetAttribute<T>((ICustomAttributeProvider)pProperty, pInherit);
        }

        /// <summary>
        /// The first attribute of type <typeparamref name="T"/>, or null.
        /// </summary>
        public static T GetAttribute<T>(ICustomAttributeProvider pProvider, bool pInherit) where T : Attribute
        {
            if (pProvider == null)
                return null;
            if (pProvider is MemberInfo vMember)
                return (T)Attribute.GetCustomAttribute(vMember, typeof(T), pInherit);
            return pProvider.GetCustomAttributes(typeof(T), pInherit).OfType<T>().FirstOrDefault();
        }
    }
}
