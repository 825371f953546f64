/*
 * Kinds of operating system installation, numbered from 1 to 3.
 */
namespace Cysaren.DataModel.Settings
{
  public enum OSType
  {
    WorkStation = 1,
    DomainController,
    Server,
  }
}
