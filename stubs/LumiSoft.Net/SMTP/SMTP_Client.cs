// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: LumiSoft.Net.SMTP.Client.SMTP_Client.
// MailKit's SmtpClient speaks the protocol on the socket that Connect opened. MailKit reads the greeting and sends EHLO (and STARTTLS)
// in one step, so the session starts at the first call that needs the server after EhloHelo/StartTLS; greeting and EHLO lines are read
// from what the server sent. MailFrom/RcptTo collect the envelope and SendMessage sends MAIL FROM, RCPT TO and DATA.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LumiSoft.Net.AUTH;
using LumiSoft.Net.TCP;
using MailKit;
using MailKit.Net.Smtp;
using MimeKit;

namespace LumiSoft.Net.SMTP.Client
{
  public class SMTP_Client : TCP_Client
  {
    private readonly ProtocolTranscript m_pTranscript = new ProtocolTranscript();
    private readonly SmtpClient m_pSmtp;
    private string m_LocalHostName;
    private string m_MailFrom;
    private readonly List<string> m_Recipients = new List<string>();

    public SMTP_Client()
    {
      m_pSmtp = new SmtpClient(m_pTranscript);
    }

    public override bool IsConnected
    {
      get { return base.IsConnected || m_pSmtp.IsConnected; }
    }

    /// <summary>Sets the host name this client greets the server with (EHLO, or HELO where the server has no ESMTP).</summary>
    public void EhloHelo(string hostName)
    {
      if (string.IsNullOrEmpty(hostName))
        throw new ArgumentException("The host name is empty.", "hostName");
      m_LocalHostName = hostName;
      m_pSmtp.LocalDomain = hostName;
    }

    /// <summary>Switches the connection to TLS (STARTTLS) and greets the server again.</summary>
    public void StartTLS()
    {
      if (m_pSmtp.IsConnected)
        throw new InvalidOperationException("STARTTLS is only possible right after the greeting.");
      Open(true);
    }

    /// <summary>The greeting line of the server (without its reply code).</summary>
    public string GreetingText
    {
      get
      {
        Open(false);
        string[] lines = m_pTranscript.FirstServerLine == null ? new string[0] : new[] { m_pTranscript.FirstServerLine };
        return lines.Length == 0 ? null : ReplyText(lines[0]);
      }
    }

    /// <summary>Whether the server accepted EHLO.</summary>
    public bool IsEsmtpSupported
    {
      get
      {
        string[] reply = EhloReply();
        return reply != null && reply.Length > 0 && reply[0].StartsWith("250", StringComparison.Ordinal);
      }
    }

    /// <summary>The ESMTP extensions the server listed in its EHLO reply.</summary>
    public string[] EsmtpFeatures
    {
      get
      {
        string[] reply = EhloReply();
        if (reply == null || reply.Length == 0 || !reply[0].StartsWith("250", StringComparison.Ordinal))
          return new string[0];
        return reply.Skip(1).Select(ReplyText).ToArray();
      }
    }

    /// <summary>The largest message the server accepts (EHLO SIZE), 0 when it names none.</summary>
    public long MaxAllowedMessageSize
    {
      get
      {
        Open(false);
        return m_pSmtp.MaxSize;
      }
    }

    /// <summary>The SASL mechanisms the server offers (EHLO AUTH).</summary>
    public string[] SaslAuthMethods
    {
      get
      {
        Open(false);
        return m_pSmtp.AuthenticationMechanisms.ToArray();
      }
    }

    /// <summary>The strongest SASL login for the credentials among those the server offers.</summary>
    public AUTH_SASL_Client AuthGetStrongestMethod(string userName, string password)
    {
      if (SaslAuthMethods.Length == 0)
        throw new NotSupportedException("The SMTP server does not offer authentication.");
      return new AUTH_SASL_Client(userName, password);
    }

    /// <summary>Logs in with <paramref name="sasl"/>.</summary>
    public void Auth(AUTH_SASL_Client sasl)
    {
      if (sasl == null)
        throw new ArgumentNullException("sasl");
      Open(false);
      Run(() => m_pSmtp.Authenticate(sasl.Credentials));
    }

    /// <summary>Starts a message from <paramref name="from"/> (MAIL FROM); <paramref name="messageSize"/> -1 when not known.</summary>
    public void MailFrom(string from, long messageSize)
    {
      Open(false);
      m_MailFrom = from ?? string.Empty;
      m_Recipients.Clear();
    }

    /// <summary>Adds a recipient of the message (RCPT TO).</summary>
    public void RcptTo(string to)
    {
      if (m_MailFrom == null)
        throw new InvalidOperationException("MailFrom must come before RcptTo.");
      if (string.IsNullOrEmpty(to))
        throw new ArgumentException("The recipient is empty.", "to");
      m_Recipients.Add(to);
    }

    /// <summary>Sends the message in <paramref name="message"/> (RFC 822) to the recipients (DATA).</summary>
    public void SendMessage(Stream message)
    {
      if (message == null)
        throw new ArgumentNullException("message");
      if (m_MailFrom == null || m_Recipients.Count == 0)
        throw new InvalidOperationException("MailFrom and RcptTo must come before SendMessage.");
      using (MimeMessage mimeMessage = MimeMessage.Load(message))
      {
        MailboxAddress sender = new MailboxAddress(string.Empty, m_MailFrom);
        List<MailboxAddress> recipients = m_Recipients.Select(r => new MailboxAddress(string.Empty, r)).ToList();
        Run(() => m_pSmtp.Send(mimeMessage, sender, recipients));
      }
      m_MailFrom = null;
      m_Recipients.Clear();
    }

    /// <summary>Sends QUIT and closes the connection.</summary>
    public override void Disconnect()
    {
      CloseSocket();
      if (m_pSmtp.IsConnected)
        Run(() => m_pSmtp.Disconnect(true));
    }

    private string[] EhloReply()
    {
      Open(false);
      return m_pTranscript.ServerLinesAfter("EHLO");
    }

    /// <summary>Starts the session on the connected socket if it is not started yet.</summary>
    private void Open(bool startTls)
    {
      if (m_pSmtp.IsConnected)
        return;
      if (m_LocalHostName == null)
        m_pSmtp.LocalDomain = System.Net.Dns.GetHostName();
      m_pTranscript.Clear();
      Run(() => HandOver(m_pSmtp, startTls));
    }

    private static string ReplyText(string line)
    {
      return line.Length > 4 ? line.Substring(4) : string.Empty;
    }

    private void Run(Action action)
    {
      try
      {
        action();
      }
      catch (SmtpCommandException e)
      {
        throw new SMTP_ClientException(new[] { (int)e.StatusCode + " " + e.Message }, e);
      }
      catch (MailKit.Security.AuthenticationException e)
      {
        throw new SMTP_ClientException(ReplyOr(535, e.Message), e);
      }
      catch (ProtocolException e)
      {
        throw new IOException(e.Message, e);
      }
    }

    /// <summary>The last reply of the server, or one made of <paramref name="code"/> and <paramref name="text"/>.</summary>
    private string[] ReplyOr(int code, string text)
    {
      string[] reply = m_pTranscript.LastServerReply();
      if (reply.Length > 0 && reply[0].Length >= 3 && char.IsDigit(reply[0][0]))
        return reply;
      return new[] { code + " " + text };
    }
  }
}
