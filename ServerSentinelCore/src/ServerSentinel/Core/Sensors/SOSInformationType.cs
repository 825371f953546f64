using System;
using System.Linq;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  /// <summary>
  ///   Available sensor types.
  /// </summary>
  public enum SOSInformationType : sbyte
  {
    /// <summary>
    /// Name of the file or folder 
    /// </summary>
    Name = 0,

    /// <summary>
    /// Full path to the file or folder
    /// </summary>
    FullPath = 1,

    /// <summary>
    /// Size of the file or folder
    /// </summary>
    Size = 2,

    /// <summary>
    /// Allocated to store the file or folder on disk
    /// </summary>
    Allocated = 3,

    /// <summary>
    ///   Percentage of the parent folder taken by the file or folder.
    /// </summary>
    PercentOfParent = 4,

    /// <summary>
    /// Wasted due to the cluster/block-size of the partition were the file/folder is stored on
    /// </summary>
    Wasted = 5,

    /// <summary>
    /// Size of the file on CD/DVD depending on the number of blocks required to store the file
    /// </summary>
    CDDVDSize = 6,

    /// <summary>
    /// Number of files 
    /// </summary>
    Files = 7,

    /// <summary>
    /// Number of folders
    /// </summary>
    Folders = 8,

    /// <summary>
    /// Date of last modification of the file or the folder
    /// </summary>
    LastChange = 9,

    /// <summary>
    /// Last access to a file or folder
    /// </summary>
    LastAccess = 10,

    /// <summary>
    /// One of these attributes (Compressed, Encrypted, Windows NTFS Filesystem, Copressed Windows NTFS Filesystem), Speified by Windows
    /// </summary>
    Compression = 11,

    /// <summary>
    /// Owner of a file or folder
    /// </summary>
    Owner = 12,

    /// <summary>
    /// Current date and time
    /// </summary>
    CurrentDate = 13,

    /// <summary>
    /// Evaluated value of file attributes
    /// </summary>
    Attributes = 14,

    /// <summary>
    /// File type as string
    /// </summary>
    FileType = 15,

    /// <summary>
    /// Level of sub folders
    /// </summary>
    DirLevel = 16,

    /// <summary>
    /// Date a file or folder was created
    /// </summary>
    DateCreated = 17,

    /// <summary>
    /// Path to a file or folder, includes only the drive letter plus the sub foler structurwe
    /// </summary>
    Path = 18,

    /// <summary>
    /// Size of file without owners space
    /// </summary>
    AvgerageFileSize = 19,

    /// <summary>
    /// Permissions of file or folder, with Active Directory (Server only Plugin) this sensor will be able to identify user and user groups
    /// </summary>
    Permissions = 20,

    /// <summary>
    /// Version of a file extracted from the file itself
    /// </summary>
    FileVersion = 21,

    /// <summary>
    /// Size of file growth between to scans, if a file become smaller, the return value will be 0
    /// </summary>
    SizeGrowth = 22,

    /// <summary>
    /// Stores an annotation related to a file or folder, if no annotation is provided an empty string will be returned
    /// </summary>
    Annotation = 23,

    /// <summary>
    /// Name of author if file is a  MS Office file
    /// </summary>
    MSOfficeAuthor = 24,

    /// <summary>
    /// Last day of MS Office file save operation
    /// </summary>
    MSOfficeLastSaveDate = 25,

    /// <summary>
    /// Calculte the size of alternate data streams
    /// </summary>
    AlternateDataStreams = 26,

    /// <summary>
    /// Number of hardlinks to a file, capture the number of unique files only, if a file is addesed by multiple hardlinks, only on file will be counted
    /// </summary>
    Hardlinks = 27,

    /// <summary>
    /// Indicates if an error occurred while happened e.g. access denied
    /// </summary>
    Error = 28,

    /// <summary>
    /// Shows the size growth in percent if this file between to scans
    /// </summary>
    PercentSizeGrowth = 29,

    /// <summary>
    /// Size growth last week
    /// </summary>
    SizeGrowthLastWeek = 30,

    /// <summary>
    /// Size growth last month
    /// </summary>
    SizeGrowthLastMonth = 31,

    /// <summary>
    /// Shows the title of a scan task
    /// </summary>
    TitleOfScan = 32,

    /// <summary>
    /// Shows the name of the user who run the scan task
    /// </summary>
    FullUserName = 33,

    /// <summary>
    ///  Shows the comment provided by the user who run the scan task
    /// </summary>
    UserComment = 34,
  }
}
