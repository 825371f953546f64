/*
 * Outcome of sending a mail, including a state for a send still in progress.
 */
namespace Cysaren.DataModel.actioncontrols
{
  public enum MailSendResult
  {
    None,
    Success,
    Failed,
    InProgress,
  }
}
