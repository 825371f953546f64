// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: LumiSoft.Net.POP3.Client.POP3_Client, its
// message list and messages. MailKit's Pop3Client speaks the protocol on the socket that Connect opened; the greeting and the CAPA
// lines are read from what the server sent. MailKit does STLS only right after the greeting, so Stls after the session has started
// (e.g. after reading GreetingText or Capa) opens a new connection to the same server and starts it with STLS.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using LumiSoft.Net.TCP;
using MailKit;
using MailKit.Net.Pop3;

namespace LumiSoft.Net.POP3.Client
{
  public class POP3_Client : TCP_Client
  {
    private readonly ProtocolTranscript m_pTranscript = new ProtocolTranscript();
    private readonly Pop3Client m_pPop3;
    private string m_GreetingText;
    private bool m_IsTls;
    private POP3_ClientMessageCollection m_pMessages;

    public POP3_Client()
    {
      m_pPop3 = new Pop3Client(m_pTranscript);
    }

    public override bool IsConnected
    {
      get { return base.IsConnected || m_pPop3.IsConnected; }
    }

    /// <summary>The greeting of the server (without "+OK").</summary>
    public string GreetingText
    {
      get
      {
        Open();
        return m_GreetingText;
      }
    }

    /// <summary>The capabilities the server listed for CAPA (read by <see cref="Capa"/>).</summary>
    public string[] ExtendedCapabilities { get; private set; }

    /// <summary>Asks the server for its capabilities (CAPA).</summary>
    public void Capa()
    {
      Open();
      string[] reply = m_pTranscript.ServerLinesAfter("CAPA");
      if (reply == null || reply.Length == 0)
        throw new POP3_ClientException("-ERR The server was not asked for CAPA.");
      if (!reply[0].StartsWith("+OK", StringComparison.OrdinalIgnoreCase))
        throw new POP3_ClientException(reply[0]);
      ExtendedCapabilities = reply.Skip(1).TakeWhile(l => l != ".").ToArray();
    }

    /// <summary>Switches to TLS (STLS); <paramref name="certificateCallback"/> validates the server's certificate when not null.</summary>
    public void Stls(RemoteCertificateValidationCallback certificateCallback)
    {
      if (certificateCallback != null)
        ValidateCertificateCallback = certificateCallback;
      if (m_IsTls)
        throw new InvalidOperationException("The connection is already secured.");
      if (m_pPop3.IsConnected)
      {
        if ((m_pPop3.Capabilities & Pop3Capabilities.StartTLS) == 0)
          throw new POP3_ClientException("-ERR The server does not support STLS.");
        Run(() => m_pPop3.Disconnect(true));
        Reconnect();
      }
      Open(true);
    }

    /// <summary>Logs in with USER/PASS or SASL, whichever MailKit finds strongest.</summary>
    public void Login(string userName, string password)
    {
      Open();
      Run(() => m_pPop3.Authenticate(userName, password));
    }

    /// <summary>The messages in the mailbox (listed once after login).</summary>
    public POP3_ClientMessageCollection Messages
    {
      get
      {
        Open();
        if (m_pMessages == null)
        {
          IList<int> sizes = null;
          Run(() => sizes = m_pPop3.Count == 0 ? new List<int>() : m_pPop3.GetMessageSizes());
          m_pMessages = new POP3_ClientMessageCollection(sizes.Select((size, index) => new POP3_ClientMessage(this, index, size)).ToList());
        }
        return m_pMessages;
      }
    }

    /// <summary>Sends QUIT (which deletes the messages marked for deletion) and closes the connection.</summary>
    public override void Disconnect()
    {
      CloseSocket();
      if (m_pPop3.IsConnected)
        Run(() => m_pPop3.Disconnect(true));
      m_pMessages = null;
    }

    internal byte[] GetMessage(int index)
    {
      byte[] result = null;
      Run(() =>
      {
        using (Stream stream = m_pPop3.GetStream(index))
        using (var buffer = new MemoryStream())
        {
          stream.CopyTo(buffer);
          result = buffer.ToArray();
        }
      });
      return result;
    }

    internal void DeleteMessage(int index)
    {
      Run(() => m_pPop3.DeleteMessage(index));
    }

    private void Open(bool stls = false)
    {
      if (m_pPop3.IsConnected)
        return;
      m_pTranscript.Clear();
      Run(() => HandOver(m_pPop3, stls));
      m_IsTls = stls;
      if (m_GreetingText == null)
      {
        string greeting = m_pTranscript.FirstServerLine ?? string.Empty;
        m_GreetingText = greeting.StartsWith("+OK", StringComparison.OrdinalIgnoreCase) ? greeting.Substring(3).TrimStart() : greeting;
      }
    }

    private void Run(Action action)
    {
      try
      {
        action();
      }
      catch (Pop3CommandException e)
      {
        throw new POP3_ClientException(string.IsNullOrEmpty(e.StatusText) ? "-ERR " + e.Message : "-ERR " + e.StatusText, e);
      }
      catch (MailKit.Security.AuthenticationException e)
      {
        string[] reply = m_pTranscript.LastServerReply();
        throw new POP3_ClientException(reply.Length > 0 && reply[0].StartsWith("-ERR", StringComparison.Ordinal) ? reply[0] : "-ERR " + e.Message, e);
      }
      catch (NotSupportedException e)
      {
        throw new POP3_ClientException("-ERR " + e.Message, e);
      }
      catch (ProtocolException e)
      {
        throw new IOException(e.Message, e);
      }
    }
  }

  /// <summary>The messages of a POP3 mailbox.</summary>
  public class POP3_ClientMessageCollection : IEnumerable<POP3_ClientMessage>
  {
    private readonly List<POP3_ClientMessage> m_pMessages;

    internal POP3_ClientMessageCollection(List<POP3_ClientMessage> messages)
    {
      m_pMessages = messages;
    }

    public int Count
    {
      get { return m_pMessages.Count; }
    }

    /// <summary>The size of all messages in bytes.</summary>
    public long TotalSize
    {
      get { return m_pMessages.Sum(m => (long)m.Size); }
    }

    public IEnumerator<POP3_ClientMessage> GetEnumerator()
    {
      return m_pMessages.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }

  /// <summary>One message of a POP3 mailbox.</summary>
  public class POP3_ClientMessage
  {
    private readonly POP3_Client m_pOwner;

    internal POP3_ClientMessage(POP3_Client owner, int index, int size)
    {
      m_pOwner = owner;
      SequenceNumber = index + 1;
      Size = size;
    }

    public int SequenceNumber { get; private set; }

    public int Size { get; private set; }

    /// <summary>Downloads the message (RETR).</summary>
    public byte[] MessageToByte()
    {
      return m_pOwner.GetMessage(SequenceNumber - 1);
    }

    /// <summary>Marks the message for deletion (DELE); the server deletes it at QUIT.</summary>
    public void MarkForDeletion()
    {
      m_pOwner.DeleteMessage(SequenceNumber - 1);
    }
  }

  /// <summary>An error reply of a POP3 server.</summary>
  public class POP3_ClientException : Exception
  {
    public POP3_ClientException(string responseLine, Exception innerException = null)
      : base(responseLine, innerException)
    {
      ResponseText = responseLine.StartsWith("-ERR", StringComparison.OrdinalIgnoreCase) ? responseLine.Substring(4).TrimStart() : responseLine;
    }

    /// <summary>The text of the server's error reply.</summary>
    public string ResponseText { get; private set; }
  }
}
