/*
 * Contract for anything that can register itself for status notifications.
 */
namespace Cysaren.DataModel.Notification
{
  public interface INotfiyStatus
  {
    void Register();
  }
}
