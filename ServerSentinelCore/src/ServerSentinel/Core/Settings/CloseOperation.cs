namespace Cysaren.ServerSentinel.Core.Settings
{
  ///<summary>
  /// Speciefies the default operation of a 'close'
  ///</summary>
  public enum CloseOperation
  {
    /// <summary>
    ///  Operation is not specified
    /// </summary>
    Undefined = -1,

    /// <summary>
    ///  Shows a message box to ask how to proceed
    ///</summary>
    Ask,

    /// <summary>
    ///  The application stays in the system tray
    ///</summary>
    TrayIcon,

    /// <summary>
    ///  The application is closed
    ///</summary>
    Exit,
  }
}
