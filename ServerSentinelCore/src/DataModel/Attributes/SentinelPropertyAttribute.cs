/*
 * Marks a property with a type whose assembly holds that property's translations, and finds that
 * assembly again by reflection. GetTranslationContainer reads the SentinelPropertyAttribute
 * instances on a member and returns the assembly of the first one that names a container type, or
 * null when none does.
 */
using System;
using System.Reflection;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    /// Defines all other attributes of this type
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class SentinelPropertyAttribute : Attribute
    {
        private System.Type m_TypeContainedInTranslationAssembly;

        /// <summary>
        /// Defines a type that is contained within the translation assembly
        /// that should be used as key for the resource klookup
        /// </summary>
        public Type TranslationContainer
        {
            set { this.m_TypeContainedInTranslationAssembly = value; }
            get { return this.m_TypeContainedInTranslationAssembly; }
        }

        /// <summary>
        /// Searches inherited attributes as well, by passing true for pInherit.
        /// </summary>
        public static System.Reflection.Assembly GetTranslationContainer(System.Reflection.ICustomAttributeProvider pCustomAttributeProvider)
        {
            return GetTranslationContainer(pCustomAttributeProvider, true);
        }

        public static System.Reflection.Assembly GetTranslationContainer(System.Reflection.ICustomAttributeProvider pCustomAttributeProvider, bool pInherit)
        {
            SentinelPropertyAttribute attrib;

            // Attributes without a TranslationContainer are skipped; for example
            // TranslationContainer = typeof(SomeType) makes the result SomeType.Assembly.
            object[] attributes = pCustomAttributeProvider.GetCustomAttributes(typeof(SentinelPropertyAttribute), pInherit);
            for (int i = 0; i < attributes.Length; i++)
            {
                attrib = attributes[i] as SentinelPropertyAttribute;
                if (attrib != null && attrib.m_TypeContainedInTranslationAssembly != null)
                    return attrib.m_TypeContainedInTranslationAssembly.Assembly;
            }

            return null;
        }
    }
}
