/*
 * Defines the persisted result records of sensors that measure sizes. An abstract base carries a
 * byte size, three nullable file timestamps and a full path; the directory result adds file and
 * directory counts and an allocated size, while the disk result derives straight from SensorData
 * with total, used, free and available bytes and two percentages computed from them. The
 * attributes on each property drive the NHibernate mapping, validation, byte-unit display,
 * list-view columns and exposure to the template engine. Apart from the percentage getters the
 * types hold values and contain no logic.
 */
namespace Cysaren.ServerSentinel.Core.Sensors
{
  using System;
  using System.ComponentModel;
  using System.Windows.Threading;
  using NHibernate.Mapping.Attributes;
  using Cysaren.DataModel.Attributes;
  using Cysaren.DataModel.CodeGeneration;
  using Cysaren.DataModel.ListView;
  using Cysaren.DataModel.Management;
  using Cysaren.DataModel.Utils;
  using Cysaren.ExtensionMethods;
  using Cysaren.ServerSentinel.Core.Converter;
  using Cysaren.ServerSentinel.Core.Properties;
  using Cysaren.TemplateEngine;
  using Cysaren.Utils;

  /// <summary>
  /// Mapped as an abstract NHibernate union-subclass of SensorData with SensorData_Id as the key
  /// column, so its properties are persisted through its concrete subclasses.
  /// </summary>
  [UnionSubclass( Abstract = true )]
  [Key( Column = "SensorData_Id" )]
  public abstract class SizeSensorData : SensorData //                                                                       C#
  {
  /// <summary>
  /// Backing fields for the properties below; the timestamps are nullable, so a missing time stays
  /// null instead of becoming a default date.
  /// </summary>
  private long m_Size;
  private DateTime? m_LastAccess;
  private DateTime? m_LastWrite;
  private DateTime? m_CreationTime;
  private string m_FullPath;

  #region attribute constants //                                                                                            C#
  /// <summary>
  /// Names handed to the localization and template-engine attributes below, so changing a string
  /// changes the key they look up; the public ones can also be referenced by other classes.
  /// </summary>
  public    const string cPropertySize             = "Size"; //                                                              ###
  private   const string cPropertyKilobytes        = "SizeKilobytes"; //                                                     ###
  public    const string cPropertyMegabytes        = "SizeMegabytes"; //                                                     ###
  public    const string cPropertyGigabytes        = "SizeGigabytes"; //                                                     ###
  private   const string cPropertyLastAccess       = "LastAccess"; //                                                        ###
  private   const string cPropertyLastWriteTime    = "LastWrite"; //                                                         ###
  private   const string cPropertyCreationTime     = "CreationTime"; //                                                      ###
  private   const string cPropertyFullPath         = "FullPath"; //                                                          ###
  #endregion  attribute constants /////////////////////////////////////////////////////////////////////////////////////////
  
  #region properties  //                                                                                                    C#
    #region non code-generated properties //                                                                                C#
    /// <summary>
    /// Size in bytes: PropertyAttribute maps it to a column, Validation rejects values below zero,
    /// ByteUnitConverter renders it in byte units, and SizeColumnDefinition shapes its list-view
    /// column.
    /// </summary>
    [PropertyAttribute]
    [Validation( Minimum = "0" )]
    [ImportantProperty]
    [ReadOnly( true )]
    [TypeConverter( typeof( ByteUnitConverter ) )]
    [LocalizedDescriptionAttribute( typeof( SizeSensorData ), "Size_Description" )]
    [LocalizedDisplayNameAttribute( typeof( SizeSensorData ), cPropertySize )]
    [ListViewDisplay( typeof( SizeColumnDefinition ) )]
    [TemplateEngineSourceAttribute( typeof( SizeSensorData ), cPropertySize, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual long Size
    {
      get
      {
      return m_Size;
      } // get
      set
      {
      m_Size = value;
      } // set
    } // Size

    /// <summary>
    /// Type = "datetime" gives the nullable DateTime an explicit NHibernate type; ReadOnly keeps it
    /// from being edited in property grids, and its list-view column uses
    /// DefaultNoneGroupingDefinition.
    /// </summary>
    [PropertyAttribute( Type = "datetime" )]
    [ReadOnly( true )]
    [LocalizedDescriptionAttribute( typeof( SizeSensorData ), "LastAccess_Description" )]
    [LocalizedDisplayNameAttribute( typeof( SizeSensorData ), cPropertyLastAccess )]
    [ListViewDisplay( typeof( DefaultNoneGroupingDefinition ) )]
    [TemplateEngineSourceAttribute( typeof( SizeSensorData ), cPropertyLastAccess, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual DateTime? LastAccess
    {
      get
      {
      return m_LastAccess;
      } // get
      set
      {
      m_LastAccess = value;
      } // set
    } // LastAccess

    /// <summary>
    /// Same mapping and display settings as LastAccess, applied to the last write time.
    /// </summary>
    [PropertyAttribute( Type = "datetime" )]
    [ReadOnly( true )]
    [LocalizedDescriptionAttribute( typeof( SizeSensorData ), "LastWrite_Description" )]
    [LocalizedDisplayNameAttribute( typeof( SizeSensorData ), cPropertyLastWriteTime )]
    [ListViewDisplay( typeof( DefaultNoneGroupingDefinition ) )]
    [TemplateEngineSourceAttribute( typeof( SizeSensorData ), cPropertyLastWriteTime, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual DateTime? LastWrite
    {
      get
      {
      return m_LastWrite;
      } // get
      set
      {
      m_LastWrite = value;
      } // set
    } // LastWrite

    /// <summary>
    /// Same mapping and display settings as LastAccess, applied to the creation time.
    /// </summary>
    [PropertyAttribute( Type = "datetime" )]
    [ReadOnly( true )]
    [LocalizedDescriptionAttribute( typeof( SizeSensorData ), "CreationTime_Description" )]
    [LocalizedDisplayNameAttribute( typeof( SizeSensorData ), cPropertyCreationTime )]
    [ListViewDisplay( typeof( DefaultNoneGroupingDefinition ) )]
    [TemplateEngineSourceAttribute( typeof( SizeSensorData ), cPropertyCreationTime, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual DateTime? CreationTime
    {
      get
      {
      return m_CreationTime;
      } // get
      set
      {
      m_CreationTime = value;
      } // set
    } // CreationTime

    /// <summary>
    /// Mapped as a column without an explicit type and shown with the default list-view definition.
    /// </summary>
    [PropertyAttribute]
    [ReadOnly( true )]
    [LocalizedDescriptionAttribute( typeof( SizeSensorData ), "FullPath_Description" )]
    [LocalizedDisplayNameAttribute( typeof( SizeSensorData ), cPropertyFullPath )]
    [ListViewDisplay( typeof( DefaultDefinition ) )]
    [TemplateEngineSourceAttribute( typeof( SizeSensorData ), cPropertyFullPath, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual string FullPath
    {
      get
      {
      return m_FullPath;
      } // get
      set
      {
      m_FullPath = value;
      } // set
    } // FullPath
    #endregion non code-generated properties
  #endregion properties ///////////////////////////////////////////////////////////////////////////////////////////////
  } // SizeSensorData

  /// <summary>
  /// The data of a sensor observing a directory
  /// </summary>
  [UnionSubclass]
  [Key( Column = "SizeSensorData_Id" )]
  public class DirectorySensorData : SizeSensorData //                                                                       C#
  {
  /// <summary>
  /// Private names used only by the attributes of this class.
  /// </summary>
  private const string cPropertyFileCount        = "FileCount"; //                                                           ###
  private const string cPropertyDirectoryCount   = "DirectoryCount"; //                                                      ###
  private const string cPropertyAllocatedSize    = "AllocatedSize"; //                                                       ###

  /// <summary>
  /// Backing fields for the counts; they are int, while the sizes are long.
  /// </summary>
  private int m_FileCount;
  private int m_DirectoryCount;

  #region properties //////////////////////////////////////////////////////////////////////////////////////////////////
    #region non code-generated properties //                                                                                    C#
      #region size

      /// <summary>
      /// Auto-property in bytes; its localized texts and template source are resolved against
      /// SizeSensorData rather than this class, although the constant naming it is declared here.
      /// </summary>
      [PropertyAttribute]
      [ReadOnly( true )]
      [Validation( Minimum = "0" )]
      [TypeConverter( typeof( ByteUnitConverter ) )]
      [LocalizedDescriptionAttribute( typeof( SizeSensorData ), "AllocatedSize_Description" )]
      [LocalizedDisplayNameAttribute( typeof( SizeSensorData ), cPropertyAllocatedSize )]
      [TemplateEngineSourceAttribute( typeof( SizeSensorData ), cPropertyAllocatedSize, "SensorData" )]
      [TemplateEngineToolStripIcon( "book16" )]
      [ListViewDisplay( typeof( AllocatedSizeColumnDefinition ) )]
      public virtual long AllocatedSize
      {
        get;
        set;
      } // AllocatedSize
      #endregion size

    /// <summary>
    /// Unlike the size properties, the template-engine source here is given only a name and a
    /// category, without a type argument; Validation rejects negative counts.
    /// </summary>
    [PropertyAttribute]
    [ImportantProperty]
    [Validation( Minimum = "0" )]
    [ReadOnly( true )]
    [LocalizedDescriptionAttribute( typeof( DirectorySensorData ), "FileCount_Description" )]
    [LocalizedDisplayNameAttribute( typeof( DirectorySensorData ), cPropertyFileCount )]
    [ListViewDisplay( typeof( DefaultDefinition ) )]
    [TemplateEngineSourceAttribute( cPropertyFileCount, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual int FileCount
    {
      get
      {
      return m_FileCount;
      } // get
      set
      {
      m_FileCount = value;
      } // set
    } // FileCount

    /// <summary>
    /// Configured like FileCount, for the number of directories.
    /// </summary>
    [PropertyAttribute]
    [ImportantProperty]
    [Validation( Minimum = "0" )]
    [ReadOnly( true )]
    [LocalizedDescriptionAttribute( typeof( DirectorySensorData ), "DirectoryCount_Description" )]
    [LocalizedDisplayNameAttribute( typeof( DirectorySensorData ), cPropertyDirectoryCount )]
    [ListViewDisplay( typeof( DefaultDefinition ) )]
    [TemplateEngineSourceAttribute( cPropertyDirectoryCount, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual int DirectoryCount
    {
      get
      {
      return m_DirectoryCount;
      } // get
      set
      {
      m_DirectoryCount = value;
      } // set
    } // DirectoryCount

    #endregion non code-generated properties
  #endregion properties ///////////////////////////////////////////////////////////////////////////////////////////////
  } // DirectorySensorData

  /// <summary>
  /// Describes the result of a sensor observing a disk.
  /// </summary>
  [UnionSubclass]
  [Key( Column = "SensorData_Id" )]
  public class DiskSensorData : SensorData //                                                                                C#
  {
  #region attribute constants //                                                                                         C#
    /// <summary>
    /// OnePercentAvailableKey holds the same string as cPropertyFreePercentage, so both name the
    /// FreePercentage property.
    /// </summary>
    private const string cPropertyTotalBytes      = "TotalBytes"; //                                                      ####
    private const string cPropertyAvailableBytes  = "AvailableBytes"; //                                                  ####
    private const string cPropertyUsedBytes       = "UsedBytes"; //                                                       ####
    private const string cPropertyFreeBytes       = "FreeBytes"; //                                                       ####
    private const string cPropertyUsedPercentage  = "PercentageUsed"; //                                                  ####
    public const string cPropertyFreePercentage   = "FreePercentage"; //                                                  ####
    public const string OnePercentAvailableKey    = cPropertyFreePercentage;
  #endregion  //                                                                                                         #C#

  #region properties  //                                                                                                    C#
    #region non code-generated properties //                                                                                C#
    /// <summary>
    /// Total capacity in bytes; it is the denominator of both percentages below.
    /// </summary>
    [PropertyAttribute]
    [ReadOnly( true )]
    [Validation( Minimum = "0" )]
    [TypeConverter( typeof( ByteUnitConverter ) )]
    [LocalizedDescriptionAttribute( typeof( DiskSensorData ), "TotalBytes_Description" )]
    [LocalizedDisplayNameAttribute( typeof( DiskSensorData ), cPropertyTotalBytes )]
    [ListViewDisplay( typeof( TotalBytesDefinition ) )]
    [TemplateEngineSourceAttribute( typeof( DiskSensorData ), cPropertyTotalBytes, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual long TotalBytes
    {
      get;
      set;
    } // TotalBytes

    /// <summary>
    /// Used bytes; the numerator of PercentageUsed.
    /// </summary>
    [PropertyAttribute]
    [ReadOnly( true )]
    [ImportantProperty]
    [Validation( Minimum = "0" )]
    [TypeConverter( typeof( ByteUnitConverter ) )]
    [LocalizedDescriptionAttribute( typeof( DiskSensorData ), "UsedBytes_Description" )]
    [LocalizedDisplayNameAttribute( typeof( DiskSensorData ), cPropertyUsedBytes )]
    [TemplateEngineSourceAttribute( typeof( DiskSensorData ), cPropertyUsedBytes, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    [ListViewDisplay( typeof( UsedBytesDefinition ) )]
    public virtual long UsedBytes
    {
      get;
      set;
    } // UsedBytes

    /// <summary>
    /// Free bytes; the numerator of FreePercentage.
    /// </summary>
    [PropertyAttribute]
    [ReadOnly( true )]
    [Validation( Minimum = "0" )]
    [TypeConverter( typeof( ByteUnitConverter ) )]
    [LocalizedDescriptionAttribute( typeof( DiskSensorData ), "FreeBytes_Description" )]
    [LocalizedDisplayNameAttribute( typeof( DiskSensorData ), cPropertyFreeBytes )]
    [TemplateEngineSourceAttribute( typeof( DiskSensorData ), cPropertyFreeBytes, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    [ListViewDisplay( typeof( FreeBytesDefinition ) )]
    public virtual long FreeBytes
    {
      get;
      set;
    } // FreeBytes

    /// <summary>
    /// Still mapped and shown through AvailableBytesDefinition in lists, but Browsable(false) and
    /// Visibility.Expert keep it out of the normal property views.
    /// </summary>
    [PropertyAttribute]
    [Visibility( Visibility.Expert )]
    [Browsable( false )]
    [ReadOnly( true )]
    [Validation( Minimum = "0" )]
    [ImportantProperty]
    [TypeConverter( typeof( ByteUnitConverter ) )]
    [LocalizedDescriptionAttribute( typeof( DiskSensorData ), "AvailableBytes_Description" )]
    [LocalizedDisplayNameAttribute( typeof( DiskSensorData ), cPropertyAvailableBytes )]
    [ListViewDisplay( typeof( AvailableBytesDefinition ) )]
    [TemplateEngineSourceAttribute( typeof( DiskSensorData ), cPropertyAvailableBytes, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual long AvailableBytes
    {
      get;
      set;
    } // AvailableBytes

    /// <summary>
    /// Has no PropertyAttribute and no setter, so it is not mapped like the byte counts and is
    /// recomputed on every read.
    /// </summary>
    [Validation( Minimum = "0", Maximum = "100" )]
    [TypeConverter( typeof( TypeConverterPercentage ) )]
    [ReadOnly( true )]
    [LocalizedDescriptionAttribute( typeof( DiskSensorData ), "PercentageUsed_Description" )]
    [LocalizedDisplayNameAttribute( typeof( DiskSensorData ), cPropertyUsedPercentage )]
    [ListViewDisplay( typeof( UsedPercentageDefinition ) )]
    [TemplateEngineSourceAttribute( typeof( DiskSensorData ), cPropertyUsedPercentage, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual double PercentageUsed
    {
      get
      {
      // A zero TotalBytes yields 0.0 instead of dividing by zero; the casts to double avoid
      // integer division, so 250 used of 1000 gives 25.0 where long division would give 0.
      return TotalBytes == 0 ? 0.0 : 100.0 * ( (double)UsedBytes / (double)TotalBytes );
      } // get
    } // PercentageUsed

    /// <summary>
    /// Computed like PercentageUsed but from FreeBytes; the getter does not clamp to the declared
    /// 0..100 range.
    /// </summary>
    [Validation( Minimum = "0", Maximum = "100" )]
    [TypeConverter( typeof( TypeConverterPercentage ) )]
    [LocalizedDescriptionAttribute( typeof( DiskSensorData ), "FreePercentage_Description" )]
    [LocalizedDisplayNameAttribute( typeof( DiskSensorData ), cPropertyFreePercentage )]
    [ListViewDisplay( typeof( FreePercentageDefinition ) )]
    [TemplateEngineSourceAttribute( typeof( DiskSensorData ), cPropertyFreePercentage, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual double FreePercentage
    {
      get
      {
      // 750 free of 1000 total gives 75.0; a zero total gives 0.0.
      return TotalBytes == 0 ? 0.0 : 100.0 * ( (double) FreeBytes / (double) TotalBytes );
      } // get
    } // FreePercentage
    #endregion non code-generated properties
  #endregion properties ///////////////////////////////////////////////////////////////////////////////////////////////
  } // DiskSensorData
} // Jam.ServerSentinel.Core.Sensors
