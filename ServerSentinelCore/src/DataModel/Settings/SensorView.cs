/*
 * Two ways to show sensors: grouped or as a flat list.
 */
namespace Cysaren.DataModel.Settings
{
  public enum SensorView
  {
    GroupView,
    ListView,
  }
}
