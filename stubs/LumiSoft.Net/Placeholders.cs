// Replacement of LumiSoft.Net (not served by NuGet): namespaces that the project only names in a using. A namespace of a compiled
// library exists only with a type in it, so each holds one empty marker type and nothing else.
namespace LumiSoft.Net.FTP.Server
{
  public static class FTP_Server_Namespace { }
}

namespace LumiSoft.Net.SMTP.Sender
{
  public static class SMTP_Sender_Namespace { }
}

namespace LumiSoft.Net.MAIL
{
  public static class MAIL_Namespace { }
}

namespace LumiSoft.Net.Mime
{
  public static class Mime_Namespace { }
}

namespace LumiSoft.Net.Dns.Client
{
  public static class Dns_Client_Namespace { }
}
