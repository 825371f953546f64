/*
 * Texts of the library's log messages, looked up by their message id in Properties.Resources
 * (the id itself where the resources hold no text).
 */
namespace Cysaren.ServerSentinel.MiscLibrary.Sensors
{
  internal enum Message
  {
    Unexpected_Intermediate_Value
  }

  internal static class ServerSentinelZero
  {
    public static string Translate(Message pMessage)
    {
      return Properties.Resources.ResourceManager.GetString(pMessage.ToString()) ?? pMessage.ToString();
    }
  }
}
