/*
 * Turns one xAP message into property definitions for a generated sensor-data class, one per block
 * key, each named from the block, its optional instance and the key, and typed from its value
 * text. The definitions are built on first read of PropertyDefinitionData and then cached. Display
 * names and descriptions split those generated names back into block and key parts for resource
 * lookup, so the naming scheme and the lookup must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cysaren.DataModel.CodeGeneration;
using KCS.xAP.Framework.Message;
using System.Text.RegularExpressions;
using Cysaren.ServerSentinel.MiscLibrary.Resources;

namespace Cysaren.ServerSentinel.MiscLibrary.Sensors
{
    public class ClassSpecifierXap : ClassSpecifierBase
    {
        public override IEnumerable<PropDef> PropertyDefinitionData
        {
            get
            {
                // The definitions are built from the constructor's message on first access and
                // reused afterwards, so the message is read only once.
                if (m_PropertyDefinitions == null)
                    m_PropertyDefinitions = GetPropertyDefinitionData(m_Message);

                return m_PropertyDefinitions;
            }
        }
        private readonly xAPMessage m_Message;
        private List<PropDef> m_PropertyDefinitions;

        public ClassSpecifierXap(string pTypename,
            xAPMessage pXapMessage)
            : base(pTypename)
        {
            m_Message = pXapMessage;
            BaseType = typeof(XapSensorData);
        }

        /// <summary>
        /// These split a name prefix such as "Temp2" into its letters ("Temp") and its digits
        /// ("2"), both when renumbering duplicates and when localizing.
        /// </summary>
        private static readonly Regex notLetters = new Regex(@"[^a-zA-Z]", RegexOptions.Compiled);
        private static readonly Regex notNumbers = new Regex(@"[^0-9]", RegexOptions.Compiled);

        private static List<PropDef> GetPropertyDefinitionData(xAPMessage pMessage)
        {
            var properties = new Dictionary<string, PropDef>();
            foreach (var element in pMessage.Body)
            {
                var block = element as xAPMessageBlock;
                if (block == null) continue;

                var name = CleanupTypeString(block.Name.MainName);
                // An instance specifier's cleaned value is appended, so blocks of the same kind
                // with different instances get different prefixes.
                object namedInstance = block[Resources.XapSensor.InstanceSpecifierName];
                if (namedInstance != null)
                    name += CleanupTypeString(namedInstance.ToString());

                foreach (object key in block.Keys)
                {
                    string keystring = key.ToString();
                    // The instance specifier is already part of the prefix, so it is not turned
                    // into a property of its own.
                    if (key.Equals(Resources.XapSensor.InstanceSpecifierName)) continue;

                    string valuestring = block[key].ToString();
                    var definition = new PropDef();
                    switch (keystring)
                    {
                        // Source and target fields are skipped; this continue moves on to the next
                        // key, not just out of the switch.
                        case Resources.XapSensor.XapSourcePropertyName:
                        case Resources.XapSensor.XapTargetPropertyName:
                            continue;
                        default:
                            definition.Name = name + "_" + CleanupTypeString(keystring);
                            break;
                    }

                    definition.Value = valuestring;

                    int convertedIntValue;
                    // The type is inferred narrowest first under the current culture: "42" gives
                    // int, "4.2" gives double, and anything else gives string.
                    if (int.TryParse(valuestring, out convertedIntValue))
                    {
                        definition.Datatype = typeof(int);
                    }
                    else
                    {
                        double convertedDoubleValue;
                        if (double.TryParse(valuestring, out convertedDoubleValue))
                        {
                            definition.Datatype = typeof(double);
                        }
                        else
                        {
                            definition.Datatype = typeof(string);
                        }
                    }

                    int duplicateCount = 0;
                    // Renumbers the first name part until the name is free. If "Temp_Value" is
                    // taken, it has no digits, so duplicateCount 1 gives "Temp1_Value"; if that is
                    // taken too, its digit 1 becomes 2, giving "Temp2_Value".
                    while (properties.ContainsKey(definition.Name))
                    {
                        duplicateCount++;
                        string[] nameParts = definition.Name.Split('_');
                        string rawPrefix = nameParts[0];
                        string namePrefix = notLetters.Replace(rawPrefix, string.Empty);
                        string numberSuffix = notNumbers.Replace(rawPrefix, string.Empty);

                        int newValuePost = (numberSuffix.Length > 0
                            ? int.Parse(numberSuffix, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + 1
                            : duplicateCount);
                        string rebuiltName = namePrefix + newValuePost.ToString(System.Globalization.CultureInfo.CurrentCulture);
                        for (int index = 1; index < nameParts.Length; ++index)
                        {
                            rebuiltName += '_' + nameParts[index];
                        }
                        definition.Name = rebuiltName;
                    }

                    properties.Add(definition.Name, definition);
                }
                
            }

            return new List<PropDef>(properties.Values);
        }

        /// <summary>
        /// Only names with exactly one underscore are localized, and other names are returned
        /// unchanged. The letters of the block part pick a format resource that receives its digits
        /// as {0}, and the key part picks the text placed after the delimiter.
        /// </summary>
        private static string LocalizedFromResources(string pPrefix, PropDef pPropertyDefinition)
        {
            var instanceProperty = pPropertyDefinition.Name.Split('_');
            if (instanceProperty.Length != 2)
                return pPropertyDefinition.Name;


            var baseName = notLetters.Replace(instanceProperty[0], string.Empty);
            var baseNamePostfix = notNumbers.Replace(instanceProperty[0], string.Empty);

            var name = Properties.Resources.ResourceManager.GetString(pPrefix + baseName);
            var value = Properties.Resources.ResourceManager.GetString(pPrefix + instanceProperty[1]);

            if (string.IsNullOrEmpty(name))
                name = baseName;

            if (value == null)
                value = string.Empty;

            // For "Temp2_Value" with the resource "Temperature {0}", the result is "Temperature
            // 2", the delimiter, then the key's text. Without that resource the bare "Temp" is
            // used and the number is dropped.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, name, baseNamePostfix ?? string.Empty)
                + Resources.XapSensor.DelimitingColon + value;
        }
        
        /// <summary>
        /// Display name and description use the same splitting and differ only in the resource
        /// prefix.
        /// </summary>
        public override string DisplayNameOf(PropDef pPropertyDefinition)
        {
            return LocalizedFromResources(Resources.XapSensor.PropertyNamePrefix, pPropertyDefinition);
        }

        public override string DescriptionOf(PropDef pPropertyDefinition)
        {
            return LocalizedFromResources(Resources.XapSensor.PropertyDescriptionPrefix, pPropertyDefinition);
        }
    }
}
