// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: LumiSoft.Net.StringReader, a reader over a
// string that reads quote-aware tokens (the HTTP sensor splits a WWW-Authenticate header with it).
using System;
using System.Text;

namespace LumiSoft.Net
{
  public class StringReader
  {
    private readonly string m_Source;
    private int m_Position;

    public StringReader(string source)
    {
      if (source == null)
        throw new ArgumentNullException("source");
      m_Source = source;
    }

    /// <summary>Number of characters not read yet.</summary>
    public long Available
    {
      get { return m_Source.Length - m_Position; }
    }

    /// <summary>Reads up to the first of <paramref name="delimiters"/> that is not inside a quoted string ("…", with \ escapes).
    /// The delimiter is not returned; it is consumed when <paramref name="removeDelimiter"/> is true.</summary>
    public string QuotedReadToDelimiter(char[] delimiters, bool removeDelimiter)
    {
      if (delimiters == null)
        throw new ArgumentNullException("delimiters");
      var result = new StringBuilder();
      bool inQuotes = false;
      bool escaped = false;
      while (m_Position < m_Source.Length)
      {
        char c = m_Source[m_Position];
        if (!inQuotes && !escaped && Array.IndexOf(delimiters, c) >= 0)
        {
          if (removeDelimiter)
            m_Position++;
          return result.ToString();
        }
        if (escaped)
          escaped = false;
        else if (c == '\\' && inQuotes)
          escaped = true;
        else if (c == '"')
          inQuotes = !inQuotes;
        result.Append(c);
        m_Position++;
      }
      return result.ToString();
    }
  }
}
