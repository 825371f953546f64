/*
 * Builds the property definitions for a generated SNMP sensor data class from a serialized result
 * list whose generated type derives from SnmpSensorData. Each entry's key is resolved as an OID
 * through the MIB to get a name and description, its value is copied, and its SNMP type is mapped
 * to a CLR type. The list is built lazily on first read and cached per instance. DescriptionOf and
 * DisplayNameOf read back the Tag and Name set here for display.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cysaren.DataModel.Actions.Snmp;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;
using Cysaren.DataModel.Snmp;

namespace Cysaren.DataModel.Sensors.Snmp
{
    public class ClassSpecifierSnmp : ClassSpecifierBase
    {
        private readonly string m_Result;
        /// <summary>
        /// Stays null until PropertyDefinitionData is first read, then holds the list for the life
        /// of the instance.
        /// </summary>
        private List<PropDef> m_PropertyDefinitions = null;

        public ClassSpecifierSnmp(string pTypeName, string pResult)
            : base(pTypeName)
        {
            m_Result = pResult;
            this.BaseType = typeof(Cysaren.ServerSentinel.NetworkLibrary.Sensors.SnmpSensorData);
        }

        public override IEnumerable<PropDef> PropertyDefinitionData
        {
            get
            {
                // m_Result is readonly, so parsing it once and caching the result cannot go stale.
                if (m_PropertyDefinitions == null)
                {
                    m_PropertyDefinitions = GetPropertyDefinitionData(new GeneratedValueList(m_Result));
                }
                return m_PropertyDefinitions;
            }
        }

        /// <summary>
        /// Static so callers holding only a GeneratedValueList can build definitions without
        /// creating a specifier.
        /// </summary>
        public static List<PropDef> GetPropertyDefinitionData(GeneratedValueList pValue)
        {
            List<PropDef> ret = new List<PropDef>();
            foreach (GeneratedValue value in pValue)
            {
                PropDef item = new PropDef();
                string oidkey = value.Key;
                string shortdescription;
                string description;
                MIBAccess.GetNameAndDescriptionByOid(oidkey.Replace('_', '.'), out shortdescription, out description);
                if (description == null)
                {
                    description = "";
                }
                if (shortdescription == null)
                {
                    shortdescription = "";
                }
                item.Tag = description;
                // Without a MIB name the property is named from the Type_OID resource plus the raw
                // underscore key, which DisplayNameOf later turns back into dotted form.
                if (string.IsNullOrEmpty(shortdescription))
                {
                    item.Name = Resources.Type_OID + value.Key;
                }
                else
                {
                    item.Name = shortdescription;
                }
                item.Value = value.Value;
                string typ = value.Type;
                int typeNumber;
                // A numeric type code is first turned into a type name, so both numeric and named
                // types reach the comparisons below.
                if (int.TryParse(typ, out typeNumber))
                {
                    typ = SnmpUtils.MapSnmpDataTyp(typeNumber);
                }
                // Integer maps to int; counter, gauge, uint, timetick and counter64 map to long;
                // any other type falls through to string. The first five checks compare the
                // uppercased forms, while counter64 is matched with plain Equals.
                if (typ.ToUpper(CultureInfo.CurrentCulture).Equals(Resources.SNMPInteger.ToUpper(CultureInfo.CurrentCulture)))
                {
                    item.Datatype = typeof(int);
                }
                else if (typ.ToUpper(CultureInfo.CurrentCulture).Equals(Resources.SNMPCounter.ToUpper(CultureInfo.CurrentCulture)))
                {
                    item.Datatype = typeof(long);
                }
                else if (typ.ToUpper(CultureInfo.CurrentCulture).Equals(Resources.SNMPGauge.ToUpper(CultureInfo.CurrentCulture)))
                {
                    item.Datatype = typeof(long);
                }
                else if (typ.ToUpper(CultureInfo.CurrentCulture).Equals(Resources.SNMPUInt.ToUpper(CultureInfo.CurrentCulture)))
                {
                    item.Datatype = typeof(long);
                }
                else if (typ.ToUpper(CultureInfo.CurrentCulture).Equals(Resources.SNMPTimeTick.ToUpper(CultureInfo.CurrentCulture)))
                {
                    item.Datatype = typeof(long);
                }
                else if (typ.Equals(Resources.SNMPCounter64))
                {
                    item.Datatype = typeof(long);
                }
                else
                {
                    item.Datatype = typeof(String);
                }
                ret.Add(item);
            }
            return ret;
        }
        public override string DescriptionOf(PropDef pPropertyDefinition)
        {
            // Tag carries the MIB description; a null or non-string Tag gives an empty
            // description.
            String desc = pPropertyDefinition.Tag as String;
            if (desc == null)
                return String.Empty;
            return desc;
        }

        public override string DisplayNameOf(PropDef pPropertyDefinition)
        {
            // Names without the prefix are returned unchanged; otherwise the first three
            // characters are dropped and underscores become dots, so a remainder of "1_3_6"
            // displays as "1.3.6".
            if (!pPropertyDefinition.Name.StartsWith(GlobalRes.OID, StringComparison.CurrentCulture))
                return pPropertyDefinition.Name;

            String ret = pPropertyDefinition.Name.Substring(3, pPropertyDefinition.Name.Length - 3);
            ret = ret.Replace('_', '.');
            return ret;
        }
    }
}
