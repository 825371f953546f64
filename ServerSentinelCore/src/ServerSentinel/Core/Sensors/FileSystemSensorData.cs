/*
 * Defines the stored record for a file-system sensor: an NHibernate union-subclass of SensorData
 * that adds two string columns, Path and Event. Both columns are exposed to the template engine
 * and labelled through localized resource keys built from the cPropertyPath and cPropertyEvent
 * constants.
 */
using System;
using System.Linq;
using Cysaren.Utils;
using Cysaren.TemplateEngine;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using NHibernate.Cfg;
using NHibernate;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  /// <summary>
  /// Union-subclass mapping gives this type its own table, holding the inherited columns plus Path
  /// and Event, keyed by the column named in the Key attribute.
  /// </summary>
  [UnionSubclass(0, ExtendsType = typeof(SensorData))]
  [Key(1, Column = "FileSystemllSensorData_Id")]
  [SentinelObject]
  public class FileSystemSensorData : SensorData
  {
    #region Specific Properties
    #region Path

    /// <summary>
    /// Resource name of the Path property.
    /// </summary>
    private const String cPropertyPath = @"FileSystemSensor_Path";

    /// <summary>
    ///  loaded from locale resources 
    /// </summary>
    [TemplateEngineSource(typeof(SizeSensorData), cPropertyPath, cSourceName), TemplateEngineToolStripIcon(@"book16"), LocalizedDescription(typeof(SizeSensorData), cPropertyPath + "_Description"), LocalizedDisplayName(typeof(SizeSensorData), cPropertyPath)]
    [ImportantProperty]
    [Property(Length = 255)]
    public virtual String Path
    {
      // The auto-property is virtual so NHibernate proxies can override it, and its mapped column
      // holds at most 255 characters.
      get;
      set;
    }

    #endregion
    #region Event

    /// <summary>
    /// Resource name of the Event property.
    /// </summary>
    private const String cPropertyEvent = @"FileSystemSensor_Event";

    /// <summary>
    ///  loaded from locale resources 
    /// </summary>
    [TemplateEngineSource(typeof(SizeSensorData), cPropertyEvent, cSourceName), TemplateEngineToolStripIcon(@"book16"), LocalizedDescription(typeof(SizeSensorData), cPropertyEvent + "_Description"), LocalizedDisplayName(typeof(SizeSensorData), cPropertyEvent)]
    [ImportantProperty]
    [Property(Length = 255)]
    public virtual String Event
    {
      get;
      set;
    }
    #endregion
    #endregion
  }
}
