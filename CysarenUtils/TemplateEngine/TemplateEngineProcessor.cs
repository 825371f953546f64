using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Cysaren.TemplateEngine
{
    /// <summary>
    /// A template variable: a property marked with <see cref="TemplateEngineSourceAttribute"/>.
    /// </summary>
    public class TemplateVariable
    {
        public TemplateVariable(string pName, string pText, PropertyInfo pProperty, TemplateEngineSourceAttribute pSource)
        {
            Name = pName;
            Text = pText;
            Property = pProperty;
            Source = pSource;
        }

        /// <summary>Name of the variable (<c>Category.Key</c>).</summary>
        public string Name { get; private set; }

        /// <summary>The variable as written in a template, markers included.</summary>
        public string Text { get; private set; }

        public PropertyInfo Property { get; private set; }

        public TemplateEngineSourceAttribute Source { get; private set; }

        public string Category
        {
            get { return Source.SourceCategory ?? string.Empty; }
        }

        public string DisplayName
        {
            get { return Source.GetDisplayName(Property); }
        }

        /// <summary>Icon name from <see cref="TemplateEngineToolStripIconAttribute"/>, or the category's icon.</summary>
        public string IconName
        {
            get
            {
                var vIcon = (TemplateEngineToolStripIconAttribute)Attribute.GetCustomAttribute(Property, typeof(TemplateEngineToolStripIconAttribute), true);
                return vIcon != null && vIcon.IconName != null ? vIcon.IconName : Source.Icon;
            }
        }

        /// <summary>False when the property hides itself from the variable picker.</summary>
        public bool Visible
        {
            get
            {
                var vIcon = (TemplateEngineToolStripIconAttribute)Attribute.GetCustomAttribute(Property, typeof(TemplateEngineToolStripIconAttribute), true);
                return vIcon == null || vIcon.Visible;
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// Substitutes template variables. A variable is written <c>[$Category.Key$]</c> (markers <see cref="VariableMarkerBegin"/>
    /// and <see cref="VariableMarkerEnd"/>); it names a property marked with <see cref="TemplateEngineSourceAttribute"/>
    /// of one of the objects given to <see cref="Apply(string, object[])"/>, or a static one of a registered type.
    /// Unknown variables stay in the text as they are.
    /// </summary>
    public class TemplateEngineProcessor
    {
        private static readonly TemplateEngineProcessor cDefault = new TemplateEngineProcessor();

        private readonly Dictionary<Type, TemplateEnumerationOptions> m_Types = new Dictionary<Type, TemplateEnumerationOptions>();

        private readonly object m_Lock = new object();

        public TemplateEngineProcessor()
        {
            VariableMarkerBegin = "[$";
            VariableMarkerEnd = "$]";
        }

        /// <summary>
        /// The shared processor.
        /// </summary>
        public static TemplateEngineProcessor Default
        {
            get { return cDefault; }
        }

        public string VariableMarkerBegin { get; set; }

        public string VariableMarkerEnd { get; set; }

        /// <summary>
        /// Registers a type; its options are added to those it has already.
        /// </summary>
        public void AddType(Type pType, TemplateEnumerationOptions pOptions)
        {
            if (pType == null)
                return;
            lock (m_Lock)
            {
                TemplateEnumerationOptions vOld;
                m_Types.TryGetValue(pType, out vOld);
                m_Types[pType] = vOld | pOptions;
            }
        }

        /// <summary>
        /// The registered types and their options.
        /// </summary>
        public IDictionary<Type, TemplateEnumerationOptions> Types
        {
            get
            {
                lock (m_Lock)
                    return new Dictionary<Type, TemplateEnumerationOptions>(m_Types);
            }
        }

        /// <summary>
        /// The variables of the types registered with <see cref="TemplateEnumerationOptions.AvailableAsVariable"/>, by category and name.
        /// </summary>
        public IList<TemplateVariable> GetVariables()
        {
            return Types.Where(t => (t.Value & TemplateEnumerationOptions.AvailableAsVariable) != 0)
                .SelectMany(t => GetVariables(t.Key))
                .GroupBy(v => v.Name, StringComparer.OrdinalIgnoreCase).Select(g => g.First())
                .OrderBy(v => v.Category, StringComparer.Ordinal).ThenBy(v => v.Name, StringComparer.Ordinal)
                .ToList();
        }

        /// <summary>
        /// The variables of one type (instance and static properties).
        /// </summary>
        public IEnumerable<TemplateVariable> GetVariables(Type pType)
        {
            foreach (var vProperty in pType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                if (vProperty.GetIndexParameters().Length > 0 || !vProperty.CanRead)
                    continue;
                var vSource = TemplateEngineSourceAttribute.FindTemplateEngineSourceAttribute(vProperty);
                if (vSource == null)
                    continue;
                string vName = GetVariableName(vProperty, vSource);
                yield return new TemplateVariable(vName, VariableMarkerBegin + vName + VariableMarkerEnd, vProperty, vSource);
            }
        }

        private static string GetVariableName(PropertyInfo pProperty, TemplateEngineSourceAttribute pSource)
        {
            string vKey = string.IsNullOrEmpty(pSource.Key) ? pProperty.Name : pSource.Key;
            return string.IsNullOrEmpty(pSource.SourceCategory) ? vKey : pSource.SourceCategory + "." + vKey;
        }

        /// <summary>
        /// The variable (with markers) that stands for the property, or null when the property is no template source.
        /// </summary>
        /// <param name="pProperty">The property.</param>
        /// <param name="pTemplate">The template the variable is looked for in; a variable written in another case there is returned as written.</param>
        public string GetVariableForProperty(PropertyInfo pProperty, string pTemplate)
        {
            if (pProperty == null)
                return null;
            var vSource = TemplateEngineSourceAttribute.FindTemplateEngineSourceAttribute(pProperty);
            if (vSource == null)
                return null;
            string vVariable = VariableMarkerBegin + GetVariableName(pProperty, vSource) + VariableMarkerEnd;
            if (!string.IsNullOrEmpty(pTemplate))
            {
                int vIndex = pTemplate.IndexOf(vVariable, StringComparison.OrdinalIgnoreCase);
                if (vIndex >= 0)
                    return pTemplate.Substring(vIndex, vVariable.Length);
            }
            return vVariable;
        }

        /// <summary>
        /// Substitutes the variables of the objects (formatted values).
        /// </summary>
        public string Apply(string pTemplate, params object[] pSources)
        {
            return Apply(pTemplate, false, pSources);
        }

        /// <summary>
        /// Substitutes the variables of the objects; <paramref name="pPlainValues"/> writes the values unformatted
        /// (invariant culture, no type converter).
        /// </summary>
        public string Apply(string pTemplate, bool pPlainValues, params object[] pSources)
        {
            if (string.IsNullOrEmpty(pTemplate) || string.IsNullOrEmpty(VariableMarkerBegin) || string.IsNullOrEmpty(VariableMarkerEnd))
                return pTemplate;

            var vValues = new Dictionary<string, Func<string>>(StringComparer.OrdinalIgnoreCase);
            foreach (object vSource in (pSources ?? new object[0]).Where(s => s != null))
                foreach (var vVariable in GetVariables(vSource.GetType()))
                {
                    object vTarget = vSource;
                    var vProperty = vVariable.Property;
                    if (!vValues.ContainsKey(vVariable.Name))
                        vValues[vVariable.Name] = () => Format(vProperty, vTarget, pPlainValues);
                }
            foreach (var vType in Types.Where(t => (t.Value & TemplateEnumerationOptions.Plain) != 0).Select(t => t.Key))
                foreach (var vVariable in GetVariables(vType).Where(v => v.Property.GetGetMethod(true).IsStatic))
                {
                    var vProperty = vVariable.Property;
                    if (!vValues.ContainsKey(vVariable.Name))
                        vValues[vVariable.Name] = () => Format(vProperty, null, pPlainValues);
                }

            var vResult = new StringBuilder(pTemplate.Length);
            int vPosition = 0;
            while (vPosition < pTemplate.Length)
            {
                int vBegin = pTemplate.IndexOf(VariableMarkerBegin, vPosition, StringComparison.Ordinal);
                if (vBegin < 0)
                    break;
                int vNameStart = vBegin + VariableMarkerBegin.Length;
                int vEnd = pTemplate.IndexOf(VariableMarkerEnd, vNameStart, StringComparison.Ordinal);
                if (vEnd < 0)
                    break;
                int vNested = pTemplate.IndexOf(VariableMarkerBegin, vNameStart, vEnd - vNameStart, StringComparison.Ordinal);
                if (vNested >= 0)
                {
                    // an opening marker without its end: keep it as text
                    vResult.Append(pTemplate, vPosition, vNested - vPosition);
                    vPosition = vNested;
                    continue;
                }
                string vName = pTemplate.Substring(vNameStart, vEnd - vNameStart).Trim();
                vResult.Append(pTemplate, vPosition, vBegin - vPosition);
                Func<string> vValue;
                if (vValues.TryGetValue(vName, out vValue))
                    vResult.Append(vValue());
                else
                    vResult.Append(pTemplate, vBegin, vEnd + VariableMarkerEnd.Length - vBegin);
                vPosition = vEnd + VariableMarkerEnd.Length;
            }
            if (vPosition < pTemplate.Length)
                vResult.Append(pTemplate, vPosition, pTemplate.Length - vPosition);
            return vResult.ToString();
        }

        /// <summary>
        /// The value of the property as text: through its type converter unless plain, lists joined by ", ".
        /// </summary>
        private static string Format(PropertyInfo pProperty, object pTarget, bool pPlain)
        {
            object vValue;
            try
            {
                vValue = pProperty.GetValue(pTarget, null);
            }
            catch (TargetInvocationException)
            {
                return string.Empty;
            }
            if (vValue == null)
                return string.Empty;
            if (vValue is string vText)
                return vText;
            CultureInfo vCulture = pPlain ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture;
            if (!pPlain)
            {
                var vConverterAttribute = (TypeConverterAttribute)Attribute.GetCustomAttribute(pProperty, typeof(TypeConverterAttribute), true);
                if (vConverterAttribute != null && !string.IsNullOrEmpty(vConverterAttribute.ConverterTypeName))
                {
                    Type vConverterType = Type.GetType(vConverterAttribute.ConverterTypeName);
                    TypeConverter vConverter = vConverterType == null ? null : Activator.CreateInstance(vConverterType) as TypeConverter;
                    if (vConverter != null && vConverter.CanConvertTo(typeof(string)))
                    {
                        try
                        {
                            return vConverter.ConvertToString(null, vCulture, vValue) ?? string.Empty;
                        }
                        catch (NotSupportedException) { }
                    }
                }
            }
            if (vValue is IEnumerable vList)
                return string.Join(", ", vList.Cast<object>().Select(x => Convert.ToString(x, vCulture)));
            return Convert.ToString(vValue, vCulture);
        }
    }

    /// <summary>
    /// The template engine of a template editor: the types whose variables it offers.
    /// </summary>
    public class TemplateVariableContext
    {
        public TemplateVariableContext()
        {
        }

        /// <summary>
        /// The processor whose registered types give the variables; the shared one when none is set.
        /// </summary>
        public TemplateEngineProcessor TemplateEngine { get; set; }

        /// <summary>
        /// The variables offered in this context, with the shared ones that need no object (e.g. the time).
        /// </summary>
        public IList<TemplateVariable> Variables
        {
            get
            {
                var vEngine = TemplateEngine ?? TemplateEngineProcessor.Default;
                var vVariables = vEngine.GetVariables();
                if (vEngine == TemplateEngineProcessor.Default)
                    return vVariables;
                return vVariables.Concat(TemplateEngineProcessor.Default.GetVariables().Where(v => v.Property.GetGetMethod(true).IsStatic))
                    .GroupBy(v => v.Name, StringComparer.OrdinalIgnoreCase).Select(g => g.First())
                    .ToList();
            }
        }
    }

    /// <summary>
    /// Date and time variables (<c>[$Time.Date$]</c>, <c>[$Time.Time$]</c>, <c>[$Time.Now$]</c>) of the moment a template is applied.
    /// </summary>
    public class TimeTemplateObject
    {
        [TemplateEngineSource("Now", SourceEnum.Time)]
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }

        [TemplateEngineSource("Date", SourceEnum.Time)]
        public static string Date
        {
            get { return DateTime.Now.ToShortDateString(); }
        }

        [TemplateEngineSource("Time", SourceEnum.Time)]
        public static string Time
        {
            get { return DateTime.Now.ToLongTimeString(); }
        }
    }
}
