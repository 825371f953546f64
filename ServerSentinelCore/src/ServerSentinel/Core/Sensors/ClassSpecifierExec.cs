/*
 * Describes a generated class whose base type is ExecSensorData and whose properties come from the
 * result string given to the constructor. The property list is built on the first read of
 * PropertyDefinitionData by turning each GeneratedValue of a GeneratedValueList made from that
 * string into a PropDef, and is then cached. Descriptions come from each PropDef's Tag and display
 * names from its Name.
 */
using System.Collections.Generic;
using Cysaren.DataModel;
using Cysaren.DataModel.CodeGeneration;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  //=========================================================================
  //
  // ClassSpecifier EXEC
  //
  //=========================================================================
  public class ClassSpecifierExec : ClassSpecifierBase
  {
    /// <summary>
    /// Source text for the property list; it is only read when PropertyDefinitionData is first
    /// built.
    /// </summary>
    private readonly string m_Result;
    /// <summary>
    /// Null until first requested, then holds the cached list so later reads return the same
    /// instance.
    /// </summary>
    private List<PropDef> m_PropertyDefinitions;

    //-----------------------------------------------------------------------
    // PropertyDefinitionData
    //-----------------------------------------------------------------------
    public override IEnumerable<PropDef> PropertyDefinitionData
    {
      get
      {
        if (m_PropertyDefinitions == null)
        {
          // Built once; later reads reuse this list instead of building it from m_Result again.
          m_PropertyDefinitions = GetPropertyDefinitionData(new GeneratedValueList(m_Result));
        }
        return m_PropertyDefinitions;
      }
    }

    //-----------------------------------------------------------------------
    // ClassSpecifierExec
    // Creates a specification which can be used to generate a class.
    //-----------------------------------------------------------------------
    public ClassSpecifierExec(string pTypeName, string pResult)
      : base(pTypeName)
    {
      m_Result = pResult;
      // Classes generated from this specification derive from ExecSensorData.
      BaseType = typeof(ExecSensorData);
    }

    //-----------------------------------------------------------------------
    // GetPropertyDefinitionData
    //-----------------------------------------------------------------------
    public static List<PropDef> GetPropertyDefinitionData(GeneratedValueList pValue)
    {
      List<PropDef> propertyDefinitions = new List<PropDef>();
      // Produces one PropDef per generated value, in enumeration order. An empty value list gives
      // an empty list, never null.
      foreach (GeneratedValue generatedValue in pValue)
      {
        PropDef propertyDefinition = new PropDef();
        // The key is used as the property name, so DisplayNameOf later shows this same key.
        propertyDefinition.Name = generatedValue.Key;
        propertyDefinition.Value = generatedValue.Value;
        propertyDefinition.Type = generatedValue.Type;
        propertyDefinitions.Add(propertyDefinition);
      }
      return propertyDefinitions;
    }

    //-----------------------------------------------------------------------
    // DescriptionOf
    //-----------------------------------------------------------------------
    public override string DescriptionOf(Cysaren.DataModel.CodeGeneration.PropDef pPropertyDefinition)
    {
      // A Tag that is missing or is not a string gives an empty description rather than null.
      string description = pPropertyDefinition.Tag as string;
      if (description == null)
      {
        description = string.Empty;
      }
      return description;
    }

    //-----------------------------------------------------------------------
    // DisplayNameOf
    //-----------------------------------------------------------------------
    public override string DisplayNameOf(Cysaren.DataModel.CodeGeneration.PropDef pPropertyDefinition)
    {
      return pPropertyDefinition.Name;
    }
  }
}
