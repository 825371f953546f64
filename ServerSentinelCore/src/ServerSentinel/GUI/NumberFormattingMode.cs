using System.Linq;

namespace Cysaren.ServerSentinel.GUI
{
  /// <summary>
  /// Specifies how the output of numbers should be formatted
  /// </summary>
  public enum NumberFormattingMode
  {
    /// <summary>
    /// There is no "special formatting", the value is formatted as read from the database. No unit is used.
    /// </summary>
    None,
    /// <summary>
    /// The unit is set automatically e.g. KB, MB, GB... 
    /// </summary>
    Automatic,
    /// <summary>
    /// The user can define the general unit. This unit is used for all file sizes and free space. If value is smaller as the 
    /// user unit, the number is formatted automatically. 
    /// <para>E.g. Unit = MB, FreeSpace = 10,000.00GB, Size of file = 10 K, output = 10,000.00GB, 10K --> Good readable </para>
    /// <para>Unit = MB, FreeSpace = 102,000.00GB, Size of file = 10GB, output = 102,000.00GB, 10.240,00MB --> Not so readable</para>
    /// <para>Unit = KB, FreeSpace = 102,000.00GB, Size of file = 10GB, output = 102,000.00GB, 10,485,760.00GB --> Not readable at all</para>
    /// </summary>
    TargetUnit,
    /// <summary>
    /// This mode is comparable with 'TargetUnit' but the target unit is defined by a threshold. The output will automatically
    /// use GB if value is 1024MB or greater e.g. 
    /// </summary>
    AutomaticWithUserThreshold,
  }
}
