// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: LumiSoft.Net.TCP.TCP_Client, the base of the
// SMTP, POP3 and IMAP clients. Connect opens the TCP connection itself (so an unreachable server fails there with a SocketException);
// the protocol is then spoken by a MailKit client that takes over the connected socket.
using System;
using System.Net.Security;
using System.Net.Sockets;
using MailKit;
using MailKit.Security;

namespace LumiSoft.Net.TCP
{
  public abstract class TCP_Client : IDisposable
  {
    private Socket m_pSocket;
    private string m_Host;
    private int m_Port;
    private bool m_IsSsl;
    private string m_ID;

    /// <summary>Called to validate the server's certificate; when null, the certificate is validated the default way.</summary>
    public RemoteCertificateValidationCallback ValidateCertificateCallback { get; set; }

    /// <summary>The ID of this client session, made at connect.</summary>
    public string ID
    {
      get { return m_ID; }
    }

    /// <summary>Whether the client is connected.</summary>
    public virtual bool IsConnected
    {
      get { return m_pSocket != null; }
    }

    /// <summary>Connects to <paramref name="host"/>:<paramref name="port"/>, with SSL from the start when <paramref name="ssl"/>.</summary>
    public virtual void Connect(string host, int port, bool ssl)
    {
      if (IsConnected)
        throw new InvalidOperationException("The client is already connected.");
      if (string.IsNullOrEmpty(host))
        throw new ArgumentException("The host name is empty.", "host");
      var tcpClient = new TcpClient(host, port);
      m_pSocket = tcpClient.Client;
      m_Host = host;
      m_Port = port;
      m_IsSsl = ssl;
      m_ID = Guid.NewGuid().ToString();
    }

    /// <summary>Whether the connection was opened with SSL from the start.</summary>
    protected bool IsSsl
    {
      get { return m_IsSsl; }
    }

    /// <summary>Whether <see cref="Connect"/> was called and the connected socket was not yet handed to the protocol client.</summary>
    protected bool HasSocket
    {
      get { return m_pSocket != null; }
    }

    /// <summary>Hands the connected socket to <paramref name="service"/>, which reads the greeting and starts the protocol.</summary>
    protected void HandOver(MailService service, bool startTls)
    {
      if (m_pSocket == null)
        throw new InvalidOperationException("The client is not connected.");
      if (ValidateCertificateCallback != null)
        service.ServerCertificateValidationCallback = ValidateCertificateCallback;
      SecureSocketOptions options = m_IsSsl ? SecureSocketOptions.SslOnConnect
                                    : (startTls ? SecureSocketOptions.StartTls : SecureSocketOptions.None);
      Socket socket = m_pSocket;
      m_pSocket = null;
      try
      {
        service.Connect(socket, m_Host, m_Port, options);
      }
      catch
      {
        socket.Close();
        throw;
      }
    }

    /// <summary>Opens a new TCP connection to the same server (after <see cref="HandOver"/> or <see cref="CloseSocket"/>).</summary>
    protected void Reconnect()
    {
      CloseSocket();
      m_pSocket = new TcpClient(m_Host, m_Port).Client;
    }

    /// <summary>Closes the socket if it was not handed over.</summary>
    protected void CloseSocket()
    {
      if (m_pSocket != null)
      {
        m_pSocket.Close();
        m_pSocket = null;
      }
    }

    /// <summary>Ends the session and closes the connection.</summary>
    public abstract void Disconnect();

    public void Dispose()
    {
      try
      {
        if (IsConnected)
          Disconnect();
      }
      catch (Exception)
      {
        // the connection is given up anyway
      }
      CloseSocket();
    }
  }
}
