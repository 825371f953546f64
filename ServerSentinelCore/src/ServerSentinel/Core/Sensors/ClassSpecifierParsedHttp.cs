/*
 * Supplies the property definitions for a generated class based on HttpSensorData, built from a
 * stored result string. The string is wrapped in a GeneratedValueList on first read of
 * PropertyDefinitionData. Each entry is then copied into a PropDef. Display names come from the
 * PropDef name, and descriptions from its Tag.
 */
using System.Collections.Generic;
using Cysaren.DataModel.CodeGeneration;


namespace Cysaren.ServerSentinel.Core.Sensors
{
    public class ClassSpecifierParsedHttp: ClassSpecifierBase
    {
        private readonly string m_Result;
        private List<PropDef> m_PropertyDefinitions;

        public override IEnumerable<PropDef> PropertyDefinitionData
        {
            get
            {
                // The list is built only on the first read and then cached. This holds because
                // m_Result is readonly, so the source never changes after construction.
                if (m_PropertyDefinitions == null)
                {
                    m_PropertyDefinitions = GetPropertyDefinitionData(new GeneratedValueList(m_Result));
                }
                return m_PropertyDefinitions;
            }
        }

        public ClassSpecifierParsedHttp(string pTypeName, string pResult)
            : base(pTypeName)
        {
            m_Result = pResult;
            BaseType = typeof(HttpSensorData);
        }

        public static List<PropDef> GetPropertyDefinitionData(GeneratedValueList pValue)
        {
            var list = new List<PropDef>();
            // Entries are copied one to one, in enumeration order, taking key, value and type. An
            // empty value list gives an empty result list.
            foreach (GeneratedValue data in pValue)
            {
                var property = new PropDef();
                property.Name = data.Key;
                property.Value = data.Value;
                property.Type = data.Type;
                list.Add(property);
            }
            return list;
        }

        public override string DescriptionOf(PropDef pPropertyDefinition)
        {
            // Any Tag that is null or not a string yields an empty string rather than null.
            var description = pPropertyDefinition.Tag as string;
            return description ?? string.Empty;
        }

        public override string DisplayNameOf(PropDef pPropertyDefinition)
        {
            return pPropertyDefinition.Name;
        }
    }
}
