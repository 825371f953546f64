// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: LumiSoft.Net.Mail.Mail_Message, an
// RFC 5322 message. MimeKit holds, parses and writes it. SetText and AddAttachment make the body (text and/or HTML, attachments).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LumiSoft.Net.MIME;
using MimeKit;

namespace LumiSoft.Net.Mail
{
  public class Mail_Message : IDisposable
  {
    private readonly MimeMessage m_pMessage;
    private readonly MIME_h_Collection m_pHeader;
    private string m_Text;
    private string m_Html;
    private readonly List<string> m_pAttachments = new List<string>();

    public Mail_Message()
      : this(new MimeMessage())
    {
    }

    private Mail_Message(MimeMessage message)
    {
      m_pMessage = message;
      m_pHeader = new MIME_h_Collection(message.Headers);
    }

    /// <summary>Parses a message.</summary>
    public static Mail_Message ParseFromByte(byte[] data)
    {
      if (data == null)
        throw new ArgumentNullException("data");
      using (var stream = new MemoryStream(data))
        return new Mail_Message(MimeMessage.Load(stream));
    }

    /// <summary>The header fields of the message.</summary>
    public MIME_h_Collection Header
    {
      get { return m_pHeader; }
    }

    /// <summary>The Date field in local time; DateTime.MinValue when there is none.</summary>
    public DateTime Date
    {
      get { return m_pMessage.Headers.Contains(HeaderId.Date) ? m_pMessage.Date.LocalDateTime : DateTime.MinValue; }
      set { m_pMessage.Date = value; }
    }

    /// <summary>The Subject field; null when there is none.</summary>
    public string Subject
    {
      get { return m_pMessage.Subject; }
      set { m_pMessage.Subject = value; }
    }

    /// <summary>The Message-ID field (without angle brackets).</summary>
    public string MessageID
    {
      get { return m_pMessage.MessageId; }
      set { m_pMessage.MessageId = value; }
    }

    /// <summary>The Importance field (low, normal, high).</summary>
    public string Importance
    {
      get { return m_pMessage.Headers[HeaderId.Importance]; }
      set { SetField(HeaderId.Importance, value); }
    }

    public Mail_t_MailboxList From
    {
      get { return new Mail_t_MailboxList(m_pMessage.From.Mailboxes.Select(Mail_t_Mailbox.FromMimeKit)); }
      set { SetAddresses(m_pMessage.From, value == null ? null : value.ToArray()); }
    }

    public Mail_t_AddressList To
    {
      get { return new Mail_t_AddressList(m_pMessage.To.Mailboxes.Select(Mail_t_Mailbox.FromMimeKit)); }
      set { SetAddresses(m_pMessage.To, value == null ? null : value.Mailboxes); }
    }

    public Mail_t_AddressList Cc
    {
      get { return new Mail_t_AddressList(m_pMessage.Cc.Mailboxes.Select(Mail_t_Mailbox.FromMimeKit)); }
      set { SetAddresses(m_pMessage.Cc, value == null ? null : value.Mailboxes); }
    }

    /// <summary>The Bcc recipients; the field is left out when the message is sent.</summary>
    public Mail_t_AddressList Bcc
    {
      get { return new Mail_t_AddressList(m_pMessage.Bcc.Mailboxes.Select(Mail_t_Mailbox.FromMimeKit)); }
      set { SetAddresses(m_pMessage.Bcc, value == null ? null : value.Mailboxes); }
    }

    /// <summary>Sets the text of the message: plain text and/or HTML (both: multipart/alternative); null or empty leaves a part out.</summary>
    public void SetText(string text, string html)
    {
      m_Text = text;
      m_Html = html;
      BuildBody();
    }

    /// <summary>Attaches the file <paramref name="fileName"/> (the body becomes multipart/mixed).</summary>
    public void AddAttachment(string fileName)
    {
      if (!File.Exists(fileName))
        throw new FileNotFoundException("The attachment does not exist.", fileName);
      m_pAttachments.Add(fileName);
      BuildBody();
    }

    /// <summary>Writes the message (RFC 5322) to <paramref name="stream"/>.</summary>
    public void ToStream(Stream stream)
    {
      if (stream == null)
        throw new ArgumentNullException("stream");
      m_pMessage.WriteTo(stream);
    }

    /// <summary>The message as bytes (RFC 5322).</summary>
    public byte[] ToByte()
    {
      using (var stream = new MemoryStream())
      {
        ToStream(stream);
        return stream.ToArray();
      }
    }

    public void Dispose()
    {
      m_pMessage.Dispose();
    }

    private void BuildBody()
    {
      var builder = new BodyBuilder();
      builder.HtmlBody = string.IsNullOrEmpty(m_Html) ? null : m_Html;
      // without any text the message gets an empty text part
      builder.TextBody = !string.IsNullOrEmpty(m_Text) ? m_Text : (builder.HtmlBody == null ? string.Empty : null);
      foreach (string fileName in m_pAttachments)
        builder.Attachments.Add(fileName);
      m_pMessage.Body = builder.ToMessageBody();
    }

    private void SetField(HeaderId field, string value)
    {
      if (value == null)
        m_pMessage.Headers.Remove(field);
      else
        m_pMessage.Headers[field] = value;
    }

    private static void SetAddresses(InternetAddressList list, IEnumerable<Mail_t_Mailbox> mailboxes)
    {
      list.Clear();
      if (mailboxes != null)
        list.AddRange(mailboxes.Select(m => (InternetAddress)m.ToMimeKit()));
    }
  }
}
