/*
 * Known operating system versions. Members assigned to an earlier member are aliases with the same
 * value.
 */
namespace Cysaren.DataModel.Settings
{
  public enum OSVersionEnum
  {
    Unknown,
    XP,
    Server2003,
    Vista,
    Server2008,
    Server2008R2,
    Win7,
    WindowsXP = XP,
    /// <summary>
    /// A member with no assigned value counts up from the one before it, so Windows8 is 7 because
    /// Windows7 equals Win7, which is 6.
    /// </summary>
    WindowsXPx64,
    WindowsServer2003 = Server2003,
    WindowsVista = Vista,
    WindowsServer2008 = Server2008,
    WindowsServer2008R2 = Server2008R2,
    Windows7 = Win7,
    Windows8,
    Windows81,
    Windows10,
    WindowsServer2012,
    WindowsServer2012R2,
    WinXP = WindowsXP,
    Win2003 = WindowsServer2003,
  }
}
