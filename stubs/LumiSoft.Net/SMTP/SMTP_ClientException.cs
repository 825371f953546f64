// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: the error reply of an SMTP server
// (LumiSoft.Net.SMTP.Client.SMTP_ClientException) and one reply line (LumiSoft.Net.SMTP.SMTP_t_ReplyLine).
using System;
using System.Linq;
using LumiSoft.Net.SMTP;

namespace LumiSoft.Net.SMTP.Client
{
  public class SMTP_ClientException : Exception
  {
    public SMTP_ClientException(string[] replyLines, Exception innerException)
      : base(string.Join(Environment.NewLine, replyLines), innerException)
    {
      ReplyLines = replyLines.Select(SMTP_t_ReplyLine.Parse).ToArray();
    }

    /// <summary>The lines of the server's error reply.</summary>
    public SMTP_t_ReplyLine[] ReplyLines { get; private set; }
  }
}

namespace LumiSoft.Net.SMTP
{
  public class SMTP_t_ReplyLine
  {
    public SMTP_t_ReplyLine(int replyCode, string text, bool isLastLine)
    {
      ReplyCode = replyCode;
      Text = text;
      IsLastLine = isLastLine;
    }

    public int ReplyCode { get; private set; }

    public string Text { get; private set; }

    public bool IsLastLine { get; private set; }

    /// <summary>Parses a line like "535 5.7.8 Authentication failed" or "250-SIZE 1000".</summary>
    public static SMTP_t_ReplyLine Parse(string line)
    {
      if (line == null)
        throw new ArgumentNullException("line");
      int code;
      if (line.Length < 3 || !int.TryParse(line.Substring(0, 3), out code))
        throw new FormatException("Invalid SMTP reply line: " + line);
      return new SMTP_t_ReplyLine(code, line.Length > 4 ? line.Substring(4) : string.Empty, line.Length < 4 || line[3] != '-');
    }

    public override string ToString()
    {
      return ReplyCode + (IsLastLine ? " " : "-") + Text;
    }
  }
}
