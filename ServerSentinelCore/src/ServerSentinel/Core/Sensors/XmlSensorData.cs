/*
 * Turns this sensor data's Result text, or a GeneratedValueList, into an instance of a generated
 * XmlSensorData type. Each GenerateInterface overload builds a class specifier with
 * XmlSensor.CreateClassSpecifier, asks CodeGenerator.Instance for an instance with the same
 * DataOrigin, fills it and returns it. When there is no result to work from, this object is
 * returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using NHibernate.Mapping.Attributes;
using Cysaren.TemplateEngine;
using System.Reflection;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  [UnionSubclass(0, ExtendsType = typeof(SensorData))]
  [Key(1, Column = "SensorData_Id")]
  public class XmlSensorData : SensorData, IGenerateSubClassInterface
  {
    private const String cPropertyResult = @"XmlSensor_Result";
    private String m_CodeGeneratorSpecification = null;

    [Browsable(false)]
    [Visibility(Visibility.None)]
    public virtual String CodeGeneratorSpecification
    {
      get
      {
        return m_CodeGeneratorSpecification;
      }
      set
      {
        m_CodeGeneratorSpecification = value.Truncate(1024);
      }
    }
    /// <summary>
    ///  loaded from locale resources 
    /// </summary>
    [TemplateEngineSource(typeof(SizeSensorData), cPropertyResult, cSourceName)]
    [Browsable(false)]
    [LocalizedDescription(typeof(SizeSensorData), cPropertyResult + "_Description"), LocalizedDisplayName(typeof(SizeSensorData), cPropertyResult)]
    [ImportantProperty]
    [Property(Length = 255)]
    public virtual String Result
    {
      get;
      set;
    }

    #region IGenerateSubClassInterface Members
    public virtual SensorData GenerateInterface()
    {
      return GenerateInterface(this.Result);
    }
    public virtual SensorData GenerateInterface(GeneratedValueList pResult, SensorData pSensorData)
    {
      // A null list leaves nothing to build a specifier from, so the current object is returned as
      // is.
      if (pResult == null)
        return this;

      var classSpecifier = XmlSensor.CreateClassSpecifier(pResult);
      
      XmlSensorData xmlInstance = CodeGenerator.Instance.CreateSensorDataInstance(classSpecifier, this.DataOrigin) as XmlSensorData;
      classSpecifier.ApplyData(xmlInstance, ClassSpecifierXml.GetPropertyDefinitionData(pResult));

      // The copy runs after ApplyData, so a writable property of the same name on pSensorData
      // overrides what the list supplied. pSensorData must not be null, since GetType is called on
      // it.
      PropertyInfo[] propertiesSensorData = pSensorData.GetType().GetProperties();
      for (int i = 0; i < propertiesSensorData.Length; i++)
      {
        PropertyInfo currPropertySensorData = propertiesSensorData[i];
        object value = currPropertySensorData.GetValue(pSensorData, null);

        PropertyInfo currProperty = xmlInstance.GetType().GetProperty(currPropertySensorData.Name);
        // Properties that are missing from the generated type, or that lack a setter, are skipped
        // without error.
        if (currProperty != null && currProperty.CanWrite)
        {
          currProperty.SetValue(xmlInstance, value, null);
        }
      }
      return xmlInstance;
    }

    public virtual SensorData GenerateInterface(String pResult)
    {
      // A null or empty Result means there is nothing to generate, and the parameterless overload
      // reaches this whenever Result is unset.
      if (String.IsNullOrEmpty(pResult))
        return this;

      var classSpecifier = XmlSensor.CreateClassSpecifier(new GeneratedValueList(pResult));

      XmlSensorData xmlInstance = CodeGenerator.Instance.CreateSensorDataInstance(classSpecifier, this.DataOrigin) as XmlSensorData;
      // Base-type state is copied before ApplyData, so the specifier's property values are written
      // last and the copy does not overwrite them.
      DataOperation.ShallowCopyObject<SensorData>(this, this.GetType().BaseType, xmlInstance, null);
      classSpecifier.ApplyData(xmlInstance, classSpecifier.PropertyDefinitionData);

      return xmlInstance;
    }
    #endregion
  }
}
