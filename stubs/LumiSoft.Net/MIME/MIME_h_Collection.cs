// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: LumiSoft.Net.MIME.MIME_h_Collection, the
// header fields of a message, kept in MimeKit's header list.
using System;
using MimeKit;

namespace LumiSoft.Net.MIME
{
  public class MIME_h_Collection
  {
    private readonly HeaderList m_pHeaders;

    internal MIME_h_Collection(HeaderList headers)
    {
      m_pHeaders = headers;
    }

    /// <summary>Adds a header field given as "Name: value".</summary>
    public void Add(string field)
    {
      int colon = field == null ? -1 : field.IndexOf(':');
      if (colon <= 0)
        throw new ArgumentException("Invalid header field: '" + field + "'.", "field");
      m_pHeaders.Add(field.Substring(0, colon).Trim(), field.Substring(colon + 1).Trim());
    }
  }
}
