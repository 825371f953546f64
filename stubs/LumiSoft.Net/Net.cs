// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: the core types of the LumiSoft.Net namespace.
using System;

namespace LumiSoft.Net
{
  /// <summary>How a client secures its connection: not at all, SSL from the start, or TLS after a STARTTLS/STLS command.</summary>
  public enum SslMode
  {
    None,
    SSL,
    TLS
  }

  /// <summary>The well-known ports of the mail protocols.</summary>
  public static class WellKnownPorts
  {
    public const int SMTP = 25;
    public const int SMTP_SSL = 465;
    public const int POP3 = 110;
    public const int POP3_SSL = 995;
    public const int IMAP4 = 143;
    public const int IMAP4_SSL = 993;
  }

  /// <summary>Event data that carries one value.</summary>
  public class EventArgs<T> : EventArgs
  {
    public EventArgs(T value)
    {
      Value = value;
    }

    public T Value { get; private set; }
  }
}
