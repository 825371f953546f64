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
  }
}
