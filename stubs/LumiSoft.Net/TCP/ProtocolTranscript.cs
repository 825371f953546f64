// Replacement of LumiSoft.Net (not served by NuGet): a MailKit protocol logger that keeps what the server said (and the first word of
// what the client said), so that the clients can return server lines that MailKit does not expose (greeting, EHLO and CAPA lines,
// the reply that made a command fail). It keeps the greeting and the last lines only.
using System.Collections.Generic;
using System.Text;
using MailKit;

namespace LumiSoft.Net.TCP
{
  internal sealed class ProtocolTranscript : IProtocolLogger
  {
    private const int cMaxLines = 500;
    private const int cMaxLineLength = 2000;

    private readonly List<KeyValuePair<bool, string>> m_Lines = new List<KeyValuePair<bool, string>>();
    private readonly StringBuilder m_ServerLine = new StringBuilder();
    private readonly StringBuilder m_ClientLine = new StringBuilder();
    private string m_FirstServerLine;

    public IAuthenticationSecretDetector AuthenticationSecretDetector { get; set; }

    /// <summary>The first line the server sent on the current connection.</summary>
    public string FirstServerLine
    {
      get { return m_FirstServerLine; }
    }

    /// <summary>Forgets everything (a new connection starts).</summary>
    public void Clear()
    {
      m_Lines.Clear();
      m_ServerLine.Length = 0;
      m_ClientLine.Length = 0;
      m_FirstServerLine = null;
    }

    public void LogConnect(System.Uri uri)
    {
    }

    public void LogClient(byte[] buffer, int offset, int count)
    {
      Append(false, m_ClientLine, buffer, offset, count);
    }

    public void LogServer(byte[] buffer, int offset, int count)
    {
      Append(true, m_ServerLine, buffer, offset, count);
    }

    /// <summary>The server lines that answered the last client line whose first word is <paramref name="command"/>, or null.</summary>
    public string[] ServerLinesAfter(string command)
    {
      int index = m_Lines.FindLastIndex(l => !l.Key && string.Equals(l.Value, command, System.StringComparison.OrdinalIgnoreCase));
      return index < 0 ? null : ServerLinesFrom(index + 1);
    }

    /// <summary>The server lines after the last client line.</summary>
    public string[] LastServerReply()
    {
      return ServerLinesFrom(m_Lines.FindLastIndex(l => !l.Key) + 1);
    }

    private string[] ServerLinesFrom(int index)
    {
      var result = new List<string>();
      for (int i = index; i < m_Lines.Count && m_Lines[i].Key; i++)
        result.Add(m_Lines[i].Value);
      return result.ToArray();
    }

    private void Append(bool server, StringBuilder line, byte[] buffer, int offset, int count)
    {
      for (int i = offset; i < offset + count; i++)
      {
        char c = (char)buffer[i];
        if (c == '\n')
        {
          string text = line.ToString().TrimEnd('\r');
          line.Length = 0;
          if (!server)
          {
            // only a command word is kept, never what follows it nor a line that is no command (e.g. credentials)
            int space = text.IndexOf(' ');
            text = space < 0 ? text : text.Substring(0, space);
            foreach (char letter in text)
              if (letter > 'z' || !char.IsLetter(letter))
              {
                text = string.Empty;
                break;
              }
          }
          else if (m_FirstServerLine == null)
          {
            m_FirstServerLine = text;
          }
          m_Lines.Add(new KeyValuePair<bool, string>(server, text));
          if (m_Lines.Count > cMaxLines)
            m_Lines.RemoveRange(0, m_Lines.Count - cMaxLines);
        }
        else if (line.Length < cMaxLineLength)
        {
          line.Append(c);
        }
      }
    }

    public void Dispose()
    {
    }
  }
}
