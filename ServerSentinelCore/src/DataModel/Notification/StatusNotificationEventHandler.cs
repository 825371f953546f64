/*
 * Callback signature that receives a StatusNotificationEventArgs for each status notification.
 */
namespace Cysaren.DataModel.Notification
{
  public delegate void StatusNotificationEventHandler(StatusNotificationEventArgs e);
}
