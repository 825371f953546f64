using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.ExtensionMethods;
using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  /// <summary>
  /// Transfers the data collected from the attached sensor.
  /// In this case the data of a performance counter
  /// </summary>
  [UnionSubclass(0, ExtendsType = typeof(SensorData))]
  [Key(1, Column = "SensorData_Id")]
  public class PerformanceCounterSensorData : SensorData
  {
    /// <summary>
    /// Identifier for result data.
    /// </summary>
    private const string cPropertyResult = "Result";

    /// <summary>
    /// Value of the performance counter.
    /// </summary>
    private double m_Result;

    /// <summary>
    /// Gets or sets the result number.
    /// </summary>
    [Property]
    [ImportantProperty]
    [LocalizedDisplayName(typeof(PerformanceCounterSensorData), cPropertyResult)]
    [LocalizedDescription(typeof(PerformanceCounterSensorData), "Result_Description")]
    [ListViewDisplay(typeof(PerformanceCounterColumn))]
    [TypeConverter(typeof(FormattedNumberTypeConverter))]
    [TemplateEngineSource(typeof(PerformanceCounterSensorData), cPropertyResult, SensorData.cSensorDataName)]
    [TemplateEngineToolStripIcon("book16")]
    [ReadOnly(true)]
    public virtual double Result
    {
      get { return this.m_Result; }
      set { this.m_Result = value; }
    }
  }
}
