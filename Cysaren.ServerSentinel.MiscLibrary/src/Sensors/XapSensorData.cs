/*
 * Holds one xAP message as sensor data, with the raw text stored as UTF-16 bytes in a binary blob.
 * It can also turn a plain instance into a generated subclass whose properties carry the message's
 * values. XapSensor uses this when it reads its current data and when it loads persisted results.
 * Each conversion parses the text again, builds a class specifier from the header, copies the base
 * fields over and applies the message values.
 */
using System;
using System.ComponentModel;
using System.Text;


using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.MiscLibrary.Resources;
using Cysaren.ServerSentinel.MiscLibrary.SensorControls;
using Cysaren.ServerSentinel.MiscLibrary.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;


using KCS.xAP.Framework.Configurator;
using KCS.xAP.Framework.Message;

using log4net;

using NHibernate.Mapping.Attributes;

using Attributes = Cysaren.DataModel.Attributes;

namespace Cysaren.ServerSentinel.MiscLibrary.Sensors
{
  [UnionSubclass(0, ExtendsType = typeof(SensorData))]
  [Key(1, Column = "SensorData_Id")]
public class XapSensorData : SensorData, IGenerateSubClassInterface
  {
    private static readonly ILog logger = LogManager.GetLogger(typeof (XapSensorData));

    private const string cPropertyResult = "Result";

    /// <summary>
    /// Still mapped to the old "Result" column of 1024 characters; the current Result text lives in
    /// Data.
    /// </summary>
    [Property(Length=1024, Column=cPropertyResult)]
    [Visibility(Attributes.Visibility.Hide)]
    [Browsable(false)]
    public virtual String ResultDeprecated { get; set; }

    [ImportantProperty]
    [Browsable(false)]
    [Visibility(Attributes.Visibility.Hide)]
    [TemplateEngineToolStripIcon("book16")]
    [LocalizedDisplayName(typeof (XapSensorData), cPropertyResult)]
    [LocalizedDescription(typeof (XapSensorData), cPropertyResult + "_Description")]
    [TemplateEngineSource(typeof (XapSensorData), cPropertyResult, "SensorData")]
    [ReadOnly(true)]
    public virtual string Result
    {
      // Decodes Data as UTF-16 and returns null when no bytes are stored. "OK" is stored as the 4
      // bytes 4F 00 4B 00.
      get
      {
        byte[] lData = this.Data;
        return lData == null ? null : Encoding.Unicode.GetString(lData);
      }
      set
      {
        // Encoding.Unicode.GetBytes throws ArgumentNullException for a null value.
        this.Data = Encoding.Unicode.GetBytes(value);
      }
    }

    [Property(Type = "BinaryBlob")]
    [Browsable(false)]
    [Visibility(Attributes.Visibility.Hide)]
    public virtual byte[] Data { get; set; }

    private string m_CodeGeneratorSpecification = null;

    [Browsable(false)]
    [Visibility(Attributes.Visibility.Hide)]
    [Property(Length = 1024)]
    public virtual string CodeGeneratorSpecification
    {
      get
      {
        return m_CodeGeneratorSpecification;
      }
      set
      {
        // Cut to 1024 characters to match the mapped column length.
        m_CodeGeneratorSpecification = value.Truncate(1024);
      }
    }

    #region IGenerateSubClassInterface
    /// <summary>
    /// Generate XAP subclass representation
    /// </summary>
    public virtual SensorData GenerateInterface()
    {
      return GenerateInterface(Result);
    }
    #endregion

    /// <summary>
    /// Returns this instance unchanged for empty text. Text that is not an xAP message is logged as
    /// a warning and returns null.
    /// </summary>
    public virtual SensorData GenerateInterface(string pResult)
    {
      if (string.IsNullOrEmpty(pResult))
      {
        return this;
      }

      var lRaw = new xAPRawMessage(pResult);
      var lReader = new xAPMessageReader(lRaw);
      xAPMessage lMessage = lReader.IsxAPMessage() ? lReader.ReadMessage() : null;
      if (lMessage == null)
      {
        logger.Warn(ServerSentinelZero.Translate(Message.Unexpected_Intermediate_Value));
        return null;
      }

      var lSpecifier = XapSensor.CreateClassSpecifier(lMessage);

      // The generated instance gets the same DataOrigin, and the base SensorData fields are copied
      // onto it before the message values are applied.
      var lData = CodeGenerator.Instance.CreateSensorDataInstance(lSpecifier, this.DataOrigin) as XapSensorData;
      DataOperation.ShallowCopyObject<SensorData>(this, lData);

      lSpecifier.ApplyData(lData, lSpecifier.PropertyDefinitionData);

      return lData;
    }
  }
  // ReSharper restore InconsistentNaming
}
