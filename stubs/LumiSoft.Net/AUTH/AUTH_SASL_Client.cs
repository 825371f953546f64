// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: LumiSoft.Net.AUTH.AUTH_SASL_Client, the
// SASL login that SMTP_Client.AuthGetStrongestMethod chooses. It holds the credentials; MailKit runs the strongest mechanism that
// both sides support.
using System.Net;

namespace LumiSoft.Net.AUTH
{
  public class AUTH_SASL_Client
  {
    internal AUTH_SASL_Client(string userName, string password)
    {
      Credentials = new NetworkCredential(userName, password);
    }

    internal NetworkCredential Credentials { get; private set; }
  }
}
