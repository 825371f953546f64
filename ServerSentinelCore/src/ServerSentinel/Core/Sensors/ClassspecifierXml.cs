/*
 * Describes a generated sensor-data class for XML sensor results. The constructor stores the type
 * name and the serialized result string and sets XmlSensorData as the base type. Property
 * definitions are parsed from that string on first request and then cached.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using JamUtils = Cysaren.DataModel.Utils;

#endregion

namespace Cysaren.ServerSentinel.Core.Sensors
{
  public class ClassSpecifierXml : ClassSpecifierBase
  {
    #region Private Members

    private readonly string m_Result;
    private List<PropDef> m_PropertyDefinitions;

    #endregion

    #region Public Properties

    public override IEnumerable<PropDef> PropertyDefinitionData
    {
      get
      {
        // The result string is parsed into a GeneratedValueList only on the first access; later
        // calls return the same cached list.
        if (m_PropertyDefinitions == null)
          m_PropertyDefinitions = GetPropertyDefinitionData(new GeneratedValueList(m_Result));
        return m_PropertyDefinitions;
      }
    }

    #endregion

    #region Constructor

    /// <summary>
    ///   initializes <see cref="ClassSpecifierXml" />.
    /// </summary>
    /// <param name = "pTypeName">Type-name.</param>
    /// <param name = "pResult">Sensor-Result.</param>
    public ClassSpecifierXml(string pTypeName, string pResult)
      : base(pTypeName)
    {
      m_Result = pResult;
      // Generated classes for this specifier derive from XmlSensorData, so the sensor can cast the
      // created instance back to that type.
      BaseType = typeof(XmlSensorData);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Copies each generated value's key, value and type into a PropDef, in list order; an empty
    /// list yields an empty result.
    /// </summary>
    public static  List<PropDef> GetPropertyDefinitionData(GeneratedValueList pValueList)
    {
      var result = new List<PropDef>();
      foreach (var val in pValueList)
        {
          var propertyDefinition = new PropDef
            {
              Name = val.Key, Value = val.Value, Type = val.Type
            };
          result.Add(propertyDefinition);
        }

      return result;
    }

    public override string DescriptionOf(PropDef pPropertyDefinition)
    {
      // Tag holds the description only when it is a string; otherwise the description is empty
      // rather than null.
      var result = pPropertyDefinition.Tag as string;
      return result != null ? result : string.Empty;
    }

    public override string DisplayNameOf(PropDef pPropertyDefinition)
    {
      return pPropertyDefinition.Name;
    }

    #endregion
  }
}
