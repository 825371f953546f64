using System;
using System.Linq;
using System.Reflection;
using Cysaren.Utils;

namespace Cysaren.TemplateEngine
{
    /// <summary>
    /// Source categories of template variables.
    /// </summary>
    public enum SourceEnum
    {
        Sensor,
        SensorData,
        Condition,
        Action,
        Time,
    }

    /// <summary>
    /// Domains of template variables (same categories as <see cref="SourceEnum"/>).
    /// </summary>
    public enum EnumTemplateEngineDomain
    {
        Sensor,
        SensorData,
        Condition,
        Action,
        Time,
    }

    /// <summary>
    /// How a type registered with <see cref="TemplateEngineProcessor.AddType"/> takes part.
    /// </summary>
    [Flags]
    public enum TemplateEnumerationOptions
    {
        None = 0,
        /// <summary>Its variables are substituted by <see cref="TemplateEngineProcessor.Apply(string, object[])"/>.</summary>
        Plain = 1,
        /// <summary>Its variables are offered to the user (variable picker of the template editor).</summary>
        AvailableAsVariable = 2,
        All = Plain | AvailableAsVariable,
    }

    /// <summary>
    /// Marks a property as the source of a template variable <c>[$Category.Key$]</c>. The key names the variable and,
    /// with <see cref="ResourceType"/>, its localized display name in that type's assembly resources.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class TemplateEngineSourceAttribute : Attribute
    {
        public TemplateEngineSourceAttribute()
        {
        }

        public TemplateEngineSourceAttribute(string pKey)
        {
            Key = pKey;
        }

        public TemplateEngineSourceAttribute(string pKey, string pSourceCategory)
        {
            Key = pKey;
            SourceCategory = pSourceCategory;
        }

        public TemplateEngineSourceAttribute(string pKey, string pSourceCategory, string pIcon)
        {
            Key = pKey;
            SourceCategory = pSourceCategory;
            Icon = pIcon;
        }

        public TemplateEngineSourceAttribute(string pKey, SourceEnum pSource) : this(pKey, pSource.ToString())
        {
        }

        public TemplateEngineSourceAttribute(string pKey, EnumTemplateEngineDomain pDomain) : this(pKey, pDomain.ToString())
        {
        }

        public TemplateEngineSourceAttribute(Type pResourceType, string pKey)
        {
            ResourceType = pResourceType;
            Key = pKey;
        }

        public TemplateEngineSourceAttribute(Type pResourceType, string pKey, string pSourceCategory)
        {
            ResourceType = pResourceType;
            Key = pKey;
            SourceCategory = pSourceCategory;
        }

        public TemplateEngineSourceAttribute(Type pResourceType, string pKey, SourceEnum pSource) : this(pResourceType, pKey, pSource.ToString())
        {
        }

        public TemplateEngineSourceAttribute(Type pResourceType, string pKey, EnumTemplateEngineDomain pDomain) : this(pResourceType, pKey, pDomain.ToString())
        {
        }

        /// <summary>
        /// Type whose assembly holds the display name of the variable.
        /// </summary>
        public Type ResourceType { get; set; }

        /// <summary>
        /// Name of the variable within its category (and resource key of its display name).
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Category of the variable, e.g. Sensor, SensorData, Condition, Action.
        /// </summary>
        public string SourceCategory { get; set; }

        /// <summary>
        /// Name of the icon of the category.
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Localized name of the variable, or its key.
        /// </summary>
        public string GetDisplayName(PropertyInfo pProperty)
        {
            Type vResourceType = ResourceType ?? pProperty?.DeclaringType;
            return ResourceLookup.GetString(vResourceType?.Assembly, vResourceType?.FullName, Key)
                ?? LocalizedDisplayNameAttribute.GetDisplayName(pProperty)
                ?? Key;
        }

        /// <summary>
        /// The attribute of the property, also when it is declared on the overridden property of a base class or on an interface property.
        /// </summary>
        public static TemplateEngineSourceAttribute FindTemplateEngineSourceAttribute(PropertyInfo pProperty)
        {
            if (pProperty == null)
                return null;
            var vAttribute = (TemplateEngineSourceAttribute)Attribute.GetCustomAttribute(pProperty, typeof(TemplateEngineSourceAttribute), true);
            if (vAttribute != null)
                return vAttribute;
            Type vType = pProperty.DeclaringType;
            if (vType == null)
                return null;
            for (Type vBase = vType.BaseType; vBase != null; vBase = vBase.BaseType)
            {
                var vProperty = vBase.GetProperty(pProperty.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (vProperty != null && (vAttribute = (TemplateEngineSourceAttribute)Attribute.GetCustomAttribute(vProperty, typeof(TemplateEngineSourceAttribute), false)) != null)
                    return vAttribute;
            }
            return vType.GetInterfaces()
                .Select(i => i.GetProperty(pProperty.Name))
                .Where(p => p != null)
                .Select(p => (TemplateEngineSourceAttribute)Attribute.GetCustomAttribute(p, typeof(TemplateEngineSourceAttribute), false))
                .FirstOrDefault(a => a != null);
        }
    }

    /// <summary>
    /// Icon of a template variable in the variable picker (a resource image name), or whether it is shown there at all.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class TemplateEngineToolStripIconAttribute : Attribute
    {
        public TemplateEngineToolStripIconAttribute(string pIconName)
        {
            IconName = pIconName;
            Visible = true;
        }

        public TemplateEngineToolStripIconAttribute(bool pVisible)
        {
            Visible = pVisible;
        }

        public string IconName { get; private set; }

        public bool Visible { get; private set; }
    }
}
