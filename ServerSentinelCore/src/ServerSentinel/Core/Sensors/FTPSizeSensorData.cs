/*
 * Holds one persisted FTP size reading: total bytes, file and subdirectory counts, the newest
 * modification time, and a file's content stored as a lazily loaded binary blob. NHibernate maps
 * it as a union subclass of SensorData keyed by SensorData_Id. Copy and the FTPDirectorySensorData
 * constructor add directory readings into these totals. Content turns the blob into UTF-8 text. If
 * the blob cannot be loaded lazily, Content calls FetchAll, which reloads the row by Id in a fresh
 * session and reads the blob before that session closes.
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
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

using NHibernate;
using NHibernate.Linq;
using NHibernate.Mapping.Attributes;

using Cysaren.DataModel.Sensors;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  /// <summary>
  /// Sensor data for an FTP size sensor.
  /// </summary>
  [UnionSubclass(0, ExtendsType = typeof(SensorData)), Key(1, Column = "SensorData_Id")]
  public class FTPSizeSensorData : SensorData, IUseLaziness
  {
    #region Constants

    /// <summary>
    /// Property names used as resource keys for localized labels and template sources; description
    /// keys are the name with cDescription appended.
    /// </summary>
    private const string cPropertyFileCount = "FileCount";
    private const string cPropertyDirectoryCount = "DirectoryCount";
    private const string cPropertyLastModification = "LastModification";
    private const string cPropertySize = "Size";
    private const string cPropertyExtension = "Extension";
    private const string cPropertyContent = "Content";
    private const string cPropertyContentNumeric = "ContentNumeric";
    protected const int cFetchTries = 10;

    #endregion

    #region Variables

    /// <summary>
    /// Size and both counts start at zero, so the += in Copy and the copying constructor build
    /// totals from an empty state.
    /// </summary>
    private long m_Size = 0;
    /// <summary>
    /// Stays null until a directory reading with a later time is merged in.
    /// </summary>
    private DateTime? m_LastModification = null;
    private string m_Extension;
    private double? m_ContentNumeric = null;
    private int m_FileCount = 0;
    private int m_DirectoryCount = 0;

    #endregion

    #region Properties

    /// <summary>
    /// Größe des Verzeichnisses in Byte.
    /// </summary>
    [ReadOnly(true)]
    [LocalizedDisplayName(typeof(SizeSensorData), cPropertySize)]
    [LocalizedDescription(typeof(SizeSensorData), cPropertySize + cDescription)]
    [TemplateEngineSource(typeof(SizeSensorData), cPropertySize, "SensorData")]
    [TemplateEngineToolStripIcon(cResxIcon_Book)]
    [ImportantProperty]
    [Property]
    [ListViewDisplay(typeof(SizeColumnDefinition))]
    [Validation(Minimum = "0")]
    [TypeConverter(typeof(ByteUnitConverter))]
    public virtual long Size
    {
      get
      {
        return m_Size;
      }
      set
      {
        m_Size = value;
      }
    }
    
    /// <summary>
    /// Labels and template metadata for LastModification and Size come from SizeSensorData, and
    /// Extension and Content use FTPFileSensorData, so these columns share those types' resources.
    /// </summary>
    [LocalizedDisplayName(typeof(SizeSensorData), cPropertyLastModification)]
    [LocalizedDescription(typeof(SizeSensorData), cPropertyLastModification + cDescription)]
    [Property(Type = "datetime")]
    [ReadOnly(true)]
    [ListViewDisplay(typeof(DefaultNoneGroupingDefinition))]
    [TemplateEngineSource(typeof(SizeSensorData), cPropertyLastModification, "SensorData")]
    [TemplateEngineToolStripIcon(cResxIcon_Book)]
    public virtual DateTime? LastModification
    {
      get
      {
        return m_LastModification;
      }
      set
      {
        m_LastModification = value;
      }
    }

    [LocalizedDisplayName(typeof(FTPFileSensorData), cPropertyExtension)]
    [LocalizedDescription(typeof(FTPFileSensorData), cPropertyExtension + cDescription)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [Property(Length = 1024)]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(FTPFileSensorData), cPropertyExtension, "SensorData")]
    [TemplateEngineToolStripIcon(cResxIcon_Book)]
    public virtual string Extension
    {
      get
      {
        return m_Extension;
      }
      set
      {
        // Cut to 1024 characters to fit the mapped column length declared in Property(Length =
        // 1024).
        m_Extension = value.Truncate(1024);
      }
    }

    /// <summary>
    /// Content of found file.
    /// </summary>
    [LocalizedDisplayName(typeof(FTPFileSensorData), cPropertyContent)]
    [LocalizedDescription(typeof(FTPFileSensorData), cPropertyContent + cDescription)]
    [Property(Type = "BinaryBlob", Lazy = true)]
    [DualProperty(NumericProperty = cPropertyContentNumeric, StringProperty = cPropertyContent, StringVisible = false)]
    [Visibility(Visibility.Always), Browsable(false)]
    [TemplateEngineSource(typeof(FTPFileSensorData), cPropertyContent, "SensorData")]
    [TemplateEngineToolStripIcon(cResxIcon_Book)]
    public virtual byte[] ContentBytes { get; set; }

    /// <summary>
    /// Content has no mapping attribute of its own; it is a text view over the mapped ContentBytes
    /// blob.
    /// </summary>
    [LocalizedDisplayName(typeof(FTPFileSensorData), cPropertyContent)]
    [LocalizedDescription(typeof(FTPFileSensorData), cPropertyContent + cDescription)]
    [ReadOnly(true)]
    [Visibility(Visibility.None)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [ImportantProperty]
    [TemplateEngineSource(typeof(FTPFileSensorData), cPropertyContent, "SensorData")]
    [TemplateEngineToolStripIcon(cResxIcon_Book)]
    public virtual string Content
    {
      get
      {
        // Reading ContentBytes may start NHibernate's lazy blob load, which throws
        // LazyInitializationException when this object is no longer attached to an open session.
        try
        {
          if (ContentBytes == null)
            return null;
          // Decodes the bytes as UTF-8; for example, bytes 0x48 0x69 give "Hi".
          return new UTF8Encoding().GetString(ContentBytes);
        }
        catch (LazyInitializationException)
        {
          // Reloads this row in a new session and stores its blob on this instance, so later reads
          // use the loaded bytes and skip the reload.
          FTPSizeSensorData _FileSensorData = FetchAll() as FTPSizeSensorData;
          ContentBytes = _FileSensorData.ContentBytes;
          if (ContentBytes == null)
            return null;
          return new UTF8Encoding().GetString(ContentBytes);
        }
      }
      set
      {
        // Null clears the blob; an empty string stores a zero-length array, not null.
        if (value != null)
          ContentBytes = new UTF8Encoding().GetBytes(value);
        else
          ContentBytes = null;
      }
    }

    /// <summary>
    /// Numeric counterpart of Content, tied to it by the DualProperty attribute on ContentBytes;
    /// persisted but hidden from property grids.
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
    /// Anzahl der im Verzeichnis vorhandenen Dateien.
    /// </summary>
    [LocalizedDisplayName(typeof(DirectorySensorData), cPropertyFileCount)]
    [LocalizedDescription(typeof(DirectorySensorData), cPropertyFileCount + cDescription)]
    [Property]
    [TemplateEngineSource(cPropertyFileCount, "SensorData")]
    [Validation(Minimum = "0")]
    [TemplateEngineToolStripIcon(cResxIcon_Book)]
    [ImportantProperty]
    [ReadOnly(true)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    public virtual Int32 FileCount
    {
      get
      {
        return m_FileCount;
      }
      set
      {
        m_FileCount = value;
      }
    }

    /// <summary>
    /// Anzahl der Unterverzeichnisse im Verzeichnis.
    /// </summary>
    [LocalizedDisplayName(typeof(DirectorySensorData), cPropertyDirectoryCount)]
    [LocalizedDescription(typeof(DirectorySensorData), cPropertyDirectoryCount + cDescription)]
    [Property]
    [TemplateEngineSource(cPropertyDirectoryCount, "SensorData")]
    [Validation(Minimum = "0")]
    [TemplateEngineToolStripIcon(cResxIcon_Book)]
    [ImportantProperty]
    [ReadOnly(true)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    public virtual Int32 DirectoryCount
    {
      get
      {
        return m_DirectoryCount;
      }
      set
      {
        m_DirectoryCount = value;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Adds another directory reading into this total and keeps the later modification time. For
    /// example, 100 bytes, 2 files and 1 directory merged with 50 bytes, 1 file and 0 directories
    /// gives 150 bytes, 3 files and 1 directory.
    /// </summary>
    public virtual void Copy(FTPDirectorySensorData pFTPSensorData)
    {
      Size += pFTPSensorData.Size;
      DirectoryCount += pFTPSensorData.DirectoryCount;
      FileCount += pFTPSensorData.FileCount;
      // DateTime.CompareTo(object) returns a positive value when the argument is null, so the
      // first merged reading always sets LastModification.
      if (pFTPSensorData.LastModification.Value.CompareTo(LastModification) > 0)
        LastModification = pFTPSensorData.LastModification;
    }

    #endregion

    #region Constructors

    public FTPSizeSensorData()
    {
    }

    /// <summary>
    /// Runs the same steps as Copy on a freshly zeroed instance, so the new object equals the given
    /// reading's size, counts and time.
    /// </summary>
    public FTPSizeSensorData(FTPDirectorySensorData pFTPSensorData)
    {
      Size += pFTPSensorData.Size;
      DirectoryCount += pFTPSensorData.DirectoryCount;
      FileCount += pFTPSensorData.FileCount;
      if (pFTPSensorData.LastModification.Value.CompareTo(LastModification) > 0)
        LastModification = pFTPSensorData.LastModification;
    }

    /// <summary>
    /// Stellt von allen eigenen Properties sicher, dass sie vorhanden sind.
    /// </summary>
    public virtual SensorData FetchAll()
    {
      // Opens a short-lived session from the shared WatchConfig factory and disposes it after the
      // fetch. The returned object is detached but already holds its blob.
      using (var _Session = WatchConfig.Instance.SessionFactory.OpenSession())
      {
        return FetchAll(_Session);
      }
    }

    /// <summary>
    /// Stellt von allen eigenen Properties sicher, dass sie vorhanden sind.
    /// </summary>
    public virtual SensorData FetchAll(ISession pSession)
    {
      // Works in the caller's session. The query matches this instance's Id, and First throws if
      // no row matches.
      IQueryable<FTPSizeSensorData> _FTPSizeSensorDataQuery;
      FTPSizeSensorData _FTPSizeSensorData;
      using (var _Transaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
      {
        _FTPSizeSensorDataQuery = from _FTPSizeSensorDataIterator
                               in pSession.Query<FTPSizeSensorData>()
                               where _FTPSizeSensorDataIterator.Id == this.Id
                               select _FTPSizeSensorDataIterator;
        _FTPSizeSensorData = _FTPSizeSensorDataQuery.First();
        // Reading the property here loads the lazy blob while the session is still open; without
        // this read the returned object would carry no loaded content.
        byte[] _Content = _FTPSizeSensorData.ContentBytes;
      }
      return _FTPSizeSensorData;
    }

    /// <summary>
    /// Returns this same instance typed as SensorData, and is kept out of XML serialization and the
    /// property grid.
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
