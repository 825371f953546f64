/*
 * Holds one persisted file-sensor reading that adds the file's extension, its content as a lazy
 * binary blob, a numeric form of that content, and an MD5 checksum string to SizeSensorData.
 * NHibernate maps it as a union subclass keyed by SizeSensorData_Id. Content turns the blob into
 * UTF-8 text. If the blob cannot be loaded lazily, Content calls FetchAll, which opens a session,
 * reloads the row by Id and reads the blob inside a transaction so the returned copy has it
 * loaded.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

using NHibernate;
using NHibernate.Linq;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  /// <summary>
  /// Sensor data for a file sensor.
  /// </summary>
  [UnionSubclass(0, ExtendsType = typeof(SizeSensorData)), Key(1, Column = "SizeSensorData_Id")]
  public class FileSensorData : SizeSensorData, IUseLaziness
  {
    #region Constants

    /// <summary>
    /// Property names used as resource keys for localized labels and template sources; description
    /// keys are the name with cDescription appended.
    /// </summary>
    private const string cPropertyExtension = "Extension";
    private const string cPropertyContent = "Content";
    private const string cPropertyContentNumeric = "ContentNumeric";
    private const string cPropertyMD5Checksum = "MD5Checksum";
    protected const int cFetchTries = 10;

    #endregion

    #region Variables

    private string m_Extension;
    private double? m_ContentNumeric = null;
    private string m_MD5Checksum;

    #endregion

    #region Properties

    [LocalizedDisplayName(typeof(FileSensorData), cPropertyExtension)]
    [LocalizedDescription(typeof(FileSensorData), cPropertyExtension + cDescription)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [Property(Length = 1024)]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(FileSensorData), cPropertyExtension, "SensorData")]
    [TemplateEngineToolStripIcon(cResxIcon_Book)]
    public virtual string Extension
    {
      get
      {
        return m_Extension;
      }
      set
      {
        // Cut to 1024 characters to fit the column length declared in Property(Length = 1024).
        m_Extension = value.Truncate(1024);
      }
    }

    /// <summary>
    /// Content of found file.
    /// </summary>
    [LocalizedDisplayName(typeof(FileSensorData), cPropertyContent)]
    [LocalizedDescription(typeof(FileSensorData), cPropertyContent + cDescription)]
    [Property(Type = "BinaryBlob", Lazy = true)]
    [DualProperty(NumericProperty = cPropertyContentNumeric, StringProperty = cPropertyContent, StringVisible = false)]
    [Visibility(Visibility.Always), Browsable(false)]
    [TemplateEngineSource(typeof(FileSensorData), cPropertyContent, "SensorData")]
    [TemplateEngineToolStripIcon(cResxIcon_Book)]
    public virtual byte[] ContentBytes { get; set; }

    /// <summary>
    /// Not mapped itself; it reads and writes the ContentBytes blob as UTF-8 text.
    /// </summary>
    [LocalizedDisplayName(typeof(FileSensorData), cPropertyContent)]
    [LocalizedDescription(typeof(FileSensorData), cPropertyContent + cDescription)]
    [ReadOnly(true)]
    [Visibility(Visibility.None)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [TemplateEngineSource(typeof(FileSensorData), cPropertyContent, "SensorData")]
    [TemplateEngineToolStripIcon(cResxIcon_Book)]
    public virtual string Content
    {
      get
      {
        // ContentBytes is mapped with Lazy = true, so reading it outside its session throws
        // LazyInitializationException and sends control to the reload below.
        try
        {
          if (ContentBytes == null)
            return null;
          return new UTF8Encoding().GetString(ContentBytes);
        }
        catch (LazyInitializationException)
        {
          // Copies the reloaded blob onto this instance so later reads skip the reload.
          FileSensorData _FileSensorData = FetchAll() as FileSensorData;
          ContentBytes = _FileSensorData.ContentBytes;
          if (ContentBytes == null)
            return null;
          return new UTF8Encoding().GetString(ContentBytes);
        }
      }
      set
      {
        // Null clears the blob; an empty string stores a zero-length array.
        if (value != null)
          ContentBytes = new UTF8Encoding().GetBytes(value);
        else
          ContentBytes = null;
      }
    }

    /// <summary>
    /// Numeric counterpart of Content, linked through the DualProperty attribute on ContentBytes;
    /// persisted but not shown in the property grid.
    /// </summary>
    [ReadOnly(true), Browsable(false), Visibility(Visibility.None)]
    [LocalizedDisplayName(typeof(FileSensorData), cPropertyContentNumeric)]
    [LocalizedDescription(typeof(FileSensorData), cPropertyContentNumeric + cDescription)]
    [Property]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [TypeConverter(typeof(NullableNumberTypeConverter))]
    [TemplateEngineSource(typeof(FileSensorData), cPropertyContentNumeric, "SensorData")]
    [TemplateEngineToolStripIcon(cResxIcon_Book)]
    public virtual double? ContentNumeric
    {
      get
      {
        return m_ContentNumeric;
      }
      set
      {
        m_ContentNumeric = value;
      }
    }

    /// <summary>
    /// Stored as a plain string column with no length limit declared in its Property attribute.
    /// </summary>
    [LocalizedDisplayName(typeof(FileSensorData), cPropertyMD5Checksum)]
    [LocalizedDescription(typeof(FileSensorData), cPropertyMD5Checksum + cDescription)]
    [Property]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(FileSensorData), cPropertyMD5Checksum, "SensorData")]
    [TemplateEngineToolStripIcon(cResxIcon_Book)]
    public virtual string MD5Checksum
    {
      get
      {
        return m_MD5Checksum;
      }
      set
      {
        m_MD5Checksum = value;
      }
    }

    #endregion

    #region Constructors

    public FileSensorData()
    {
    }

    #endregion

    #region Methods

    /// <summary>
    /// Stellt von allen eigenen Properties sicher, dass sie vorhanden sind.
    /// </summary>
    public virtual SensorData FetchAll(ISession pSession)
    {
      // Uses the caller's session and matches this instance's Id; First throws if no row matches.
      IQueryable<FileSensorData> _FileSensorDataQuery;
      FileSensorData _FileSensorData;
      using (var _Transaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
      {
        _FileSensorDataQuery = from _FileSensorDataIterator
                               in pSession.Query<FileSensorData>()
                               where _FileSensorDataIterator.Id == this.Id
                               select _FileSensorDataIterator;
        _FileSensorData = _FileSensorDataQuery.First();
        // This read loads the lazy blob while the transaction and session are open; without it the
        // returned object would carry no loaded content.
        byte[] _Content = _FileSensorData.ContentBytes;
      }
      return _FileSensorData;
    }

    /// <summary>
    /// Stellt von allen eigenen Properties sicher, dass sie vorhanden sind.
    /// </summary>
    public virtual SensorData FetchAll()
    {
      // Opens a session from the shared WatchConfig factory and disposes it after the fetch, so
      // the result is detached but its blob is loaded.
      using (var _Session = WatchConfig.Instance.SessionFactory.OpenSession())
      {
        return FetchAll(_Session);
      }
    }

    /// <summary>
    /// Returns this instance typed as SensorData, kept out of XML serialization and the property
    /// grid.
    /// </summary>
    [Browsable(false), Visibility(Visibility.None)]
    [XmlIgnore]
    public virtual SensorData Downcast
    {
      get
      {
        return this;
      }
    }

    #endregion
  }
}
