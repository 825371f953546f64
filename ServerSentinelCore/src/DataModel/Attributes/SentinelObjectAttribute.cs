using System;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using Cysaren.ServerSentinel.Core.Group;
using log4net;
using Cysaren.FeatureToggling;
using Cysaren.ExtensionMethods;
using Cysaren.Utils;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    /// Attribute is used by components implementing in the interface <see cref="ISentinelObject"/>.
    /// It specifies whether the component is visible or hidden in the MainForm. By default, the 
    /// component will be visible.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class SentinelObjectAttribute : Attribute
    {
        private bool m_Hide;
        private bool m_TestButtonEnabled = true;
        private SensorGroupEnum m_Group;
        private string m_AvailableSinceWindowsVersion;
        private string m_AvailableUntilWindowsVersion;
        private string m_HelpUrl;
        private string m_IconLarge;
        private string m_IconSmall;
        private SentinelFeature m_HideFeatureToggle;

        /// <summary>
        /// Specifies the first version of Windows since this object is available.
        /// </summary>
        public string AvailableSinceWindowsVersion
        {
            set { this.m_AvailableSinceWindowsVersion =  value; }
            get { return this.m_AvailableSinceWindowsVersion; }
        }

        /// <summary>
        /// Specifies the last version of Windows since this object is available.
        /// </summary>
        public string AvailableUntilWindowsVersion
        {
            set { this.m_AvailableUntilWindowsVersion =  value; }
            get { return this.m_AvailableUntilWindowsVersion; }
        }

        /// <summary>
        /// Defines the group that this element belongs to.
        /// </summary>
        public SensorGroupEnum Group
        {
            set { this.m_Group =  value; }
            get { return this.m_Group; }
        }

        /// <summary>
        /// Web address to the online help for this type
        /// </summary>
        public string HelpUrl
        {
            get { return this.m_HelpUrl; }
            set { this.m_HelpUrl = value; }
        }

        /// <summary>
        /// Defines whether the element is hidden, i.e. not selectable for the user or not
        /// </summary>
        public bool Hide
        {
            set { this.m_Hide = value; }
            get { return this.m_Hide; }
        }

        /// <summary>
        /// Defines an identificator for this data type, which is managed byfeature toggling compoinents
        /// </summary>
        public SentinelFeature HideFeatureToggle
        {
            get { return this.m_HideFeatureToggle; }
            set { this.m_HideFeatureToggle = value; }
        }

        /// <summary>
        /// Defines the icon representing this type in lists
        /// </summary>
        public string IconLarge
        {
            get { return this.m_IconLarge; }
            set { this.m_IconLarge = value; }
        }

        /// <summary>
        /// Defines the icon representing this type in treeview items
        /// </summary>
        public string IconSmall
        {
            get { return this.m_IconSmall; }
            set { this.m_IconSmall = value; }
        }

        /// <summary>
        /// Defines whether the test button within the editor of type shuld be enabled
        /// </summary>
        public bool TestButtonEnabled
        {
            set { this.m_TestButtonEnabled =  value; }
            get { return this.m_TestButtonEnabled; }
        }

        /// <summary>
        /// Helper method, that finds the help url within a custom attribute
        /// </summary>
        /// <param name="pCustomAttributeProvider">The provider of custom attributes</param>
        /// <returns>Returns the help url or null</returns>
        public static string GetHelpUrl(ICustomAttributeProvider pCustomAttributeProvider)
        {
            SentinelObjectAttribute builtinAttribute = pCustomAttributeProvider.GetAttribute<SentinelObjectAttribute>();

            if (builtinAttribute != null)
                return builtinAttribute.m_HelpUrl;

            return null;
        }

        /// <summary>
        /// Helper method, that finds the group within a custom attribute
        /// </summary>
        /// <param name="pCustomAttributeProvider">The provider of custom attributes</param>
        /// <returns>Returns the group or SensorGroupEnum.None</returns>
        public static SensorGroupEnum GetGroup(ICustomAttributeProvider pCustomAttributeProvider)
        {
            SentinelObjectAttribute builtinAttribute = pCustomAttributeProvider.GetAttribute<SentinelObjectAttribute>();

            if (builtinAttribute != null)
                return builtinAttribute.Group;

            return SensorGroupEnum.None;
        }

        public static void GetSupportedWindowsVersion(ICustomAttributeProvider pCustomAttributeProvider, out string pSinceVersion, out string pUntilVersion)
        {
            SentinelObjectAttribute builtinAttribute = pCustomAttributeProvider.GetAttribute<SentinelObjectAttribute>();

            pSinceVersion = pUntilVersion = null;
            if (builtinAttribute == null)
                return;

            pSinceVersion = builtinAttribute.m_AvailableSinceWindowsVersion;
            pUntilVersion = builtinAttribute.m_AvailableUntilWindowsVersion;
        }

        /// <summary>
        /// Helper method, that returns true whether the builtin type is hidden from the user or not
        /// </summary>
        /// <param name="pCustomAttributeProvider">The provider of custom attributes</param>
        /// <returns>True whether the builtin type is hidden from the user, otherwise false</returns>
        public static bool IsHidden(ICustomAttributeProvider pCustomAttributeProvider)
        {
            SentinelObjectAttribute builtinAttribute = pCustomAttributeProvider.GetAttribute<SentinelObjectAttribute>();
            if (builtinAttribute == null)
                return false;

            if (builtinAttribute.m_Hide)
                return true;

            // return true if feature toggling detects the feature not to be present..
            if (builtinAttribute.m_HideFeatureToggle != SentinelFeature.None)
                return !FeatureToggle.IsEnabled(builtinAttribute.m_HideFeatureToggle);

            return false;
        }

        /// <summary>
        /// Helper method, that returns true whether the test button shoud be enabled for an editable
        /// </summary>
        /// <param name="pCustomAttributeProvider">The provider of custom attributes</param>
        /// <returns>True whether the test button for an editable should be enabled</returns>
        public static bool IsTestButtonEnabled(ICustomAttributeProvider pCustomAttributeProvider)
        {
            SentinelObjectAttribute builtinAttribute = pCustomAttributeProvider.GetAttribute<SentinelObjectAttribute>();
            if (builtinAttribute != null)
                return builtinAttribute.m_TestButtonEnabled;

            return true;
        }

    }
}
