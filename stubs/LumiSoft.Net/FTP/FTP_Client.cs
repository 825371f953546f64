// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: LumiSoft.Net.FTP.FTP_TransferMode and
// LumiSoft.Net.FTP.Client's FTP_Client, FTP_ListItem and FTP_ClientException. FluentFTP speaks the protocol: Connect connects and
// reads the greeting (implicit TLS when ssl), Authenticate logs in (USER/PASS); without Authenticate the first command logs in as
// anonymous. The listing of a file path is that file alone.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using FluentFTP;
using FluentFTP.Exceptions;

namespace LumiSoft.Net.FTP
{
  /// <summary>How data connections are made: the server connects to the client (PORT) or the client to the server (PASV).</summary>
  public enum FTP_TransferMode
  {
    Active,
    Passive
  }
}

namespace LumiSoft.Net.FTP.Client
{
  public class FTP_Client : IDisposable
  {
    private readonly Connection m_pClient = new Connection();
    private bool m_IsAuthenticated;

    /// <summary>How data connections are made.</summary>
    public FTP_TransferMode TransferMode
    {
      set { m_pClient.Config.DataConnectionType = value == FTP_TransferMode.Active ? FtpDataConnectionType.PORT : FtpDataConnectionType.PASV; }
    }

    /// <summary>Connects to the server and reads its greeting; with implicit TLS when <paramref name="ssl"/>.</summary>
    public void Connect(string host, int port, bool ssl)
    {
      if (m_pClient.IsConnected)
        throw new InvalidOperationException("The client is already connected.");
      m_pClient.Host = host;
      m_pClient.Port = port;
      m_pClient.Config.EncryptionMode = ssl ? FtpEncryptionMode.Implicit : FtpEncryptionMode.None;
      try
      {
        Run(() => m_pClient.ConnectOnly(), false);
      }
      catch (TimeoutException)
      {
        // FluentFTP reports any failed connect as a timeout (under Mono a refused one too): a plain connect tells the socket error
        new System.Net.Sockets.TcpClient(host, port).Close();
        throw;
      }
    }

    /// <summary>Logs in (USER/PASS).</summary>
    public void Authenticate(string userName, string password)
    {
      m_IsAuthenticated = true;
      Run(() => m_pClient.Login(userName, password));
    }

    /// <summary>Lists the current directory.</summary>
    public FTP_ListItem[] GetList()
    {
      return GetList(null);
    }

    /// <summary>Lists <paramref name="path"/>: the entries of a directory, or the file itself.</summary>
    public FTP_ListItem[] GetList(string path)
    {
      FtpListItem[] items = null;
      Run(() =>
      {
        try
        {
          items = string.IsNullOrEmpty(path) ? m_pClient.GetListing() : m_pClient.GetListing(path);
        }
        catch (FtpCommandException e)
        {
          // MLSD lists directories only: a file (or nothing) is asked for with MLST
          if (!e.CompletionCode.StartsWith("5", StringComparison.Ordinal) || string.IsNullOrEmpty(path))
            throw;
          FtpListItem item = m_pClient.GetObjectInfo(path);
          items = item == null ? new FtpListItem[0] : new[] { item };
        }
      });
      return items.Where(i => i.Name != "." && i.Name != "..")
                  .Select(i => new FTP_ListItem(i.Name, i.Type == FtpObjectType.Directory, i.Size < 0 ? 0 : i.Size,
                                                i.Modified.Kind == DateTimeKind.Utc ? i.Modified.ToLocalTime() : i.Modified))
                  .ToArray();
    }

    /// <summary>Downloads the file <paramref name="path"/> into <paramref name="stream"/> (RETR).</summary>
    public void GetFile(string path, Stream stream)
    {
      if (stream == null)
        throw new ArgumentNullException("stream");
      bool done = false;
      Run(() => done = m_pClient.DownloadStream(stream, path));
      if (!done)
        throw new FTP_ClientException(550, "Downloading '" + path + "' failed.");
    }

    /// <summary>Changes the working directory (CWD).</summary>
    public void SetCurrentDir(string path)
    {
      Run(() => m_pClient.SetWorkingDirectory(path));
    }

    /// <summary>The working directory (PWD).</summary>
    public string GetCurrentDir()
    {
      string result = null;
      Run(() => result = m_pClient.GetWorkingDirectory());
      return result;
    }

    /// <summary>Sends QUIT and closes the connection.</summary>
    public void Disconnect()
    {
      if (m_pClient.IsConnected)
        Run(() => m_pClient.Disconnect(), false);
    }

    public void Dispose()
    {
      try
      {
        Disconnect();
      }
      catch (Exception)
      {
        // the connection is given up anyway
      }
      m_pClient.Dispose();
    }

    private void Run(Action action, bool loggedIn = true)
    {
      if (loggedIn && !m_IsAuthenticated && m_pClient.IsConnected && m_pClient.NeedsLogin)
      {
        m_IsAuthenticated = true;
        Run(() => m_pClient.Login("anonymous", "anonymous"));
      }
      try
      {
        action();
      }
      catch (FtpCommandException e)
      {
        int code;
        int.TryParse(e.CompletionCode, NumberStyles.Integer, CultureInfo.InvariantCulture, out code);
        throw new FTP_ClientException(code, e.Message, e);
      }
      catch (FtpException e)
      {
        Exception inner = e.InnerException;
        while (inner != null && !(inner is System.Net.Sockets.SocketException) && !(inner is FtpCommandException))
          inner = inner.InnerException;
        if (inner is System.Net.Sockets.SocketException)
          throw inner;
        if (inner is FtpCommandException)
        {
          int code;
          int.TryParse(((FtpCommandException)inner).CompletionCode, NumberStyles.Integer, CultureInfo.InvariantCulture, out code);
          throw new FTP_ClientException(code, inner.Message, e);
        }
        throw new IOException(e.Message, e);
      }
    }

    /// <summary>FluentFTP's client with connect and login as separate steps.</summary>
    private sealed class Connection : FtpClient
    {
      private bool m_NeedsLogin;

      public bool NeedsLogin
      {
        get { return m_NeedsLogin; }
      }

      /// <summary>Connects and reads the greeting, without logging in. FluentFTP ends its connect with PWD, which a server refuses
      /// before login (530): the connection stands all the same.</summary>
      public void ConnectOnly()
      {
        Credentials = null;
        try
        {
          Connect();
        }
        catch (FtpCommandException e)
        {
          if (e.CompletionCode != "530" || !IsConnected)
            throw;
        }
        m_NeedsLogin = true;
      }

      public void Login(string userName, string password)
      {
        m_NeedsLogin = false;
        Credentials = new System.Net.NetworkCredential(userName, password);
        Authenticate(userName, password, null);
      }
    }
  }

  /// <summary>One entry of a directory listing.</summary>
  public class FTP_ListItem
  {
    public FTP_ListItem(string name, bool isDir, long size, DateTime modified)
    {
      Name = name;
      IsDir = isDir;
      Size = size;
      Modified = modified;
    }

    public string Name { get; private set; }

    public bool IsDir { get; private set; }

    public bool IsFile
    {
      get { return !IsDir; }
    }

    /// <summary>Size in bytes (files).</summary>
    public long Size { get; private set; }

    public DateTime Modified { get; private set; }
  }

  /// <summary>An error reply of an FTP server.</summary>
  public class FTP_ClientException : Exception
  {
    public FTP_ClientException(int statusCode, string message, Exception innerException = null)
      : base(message, innerException)
    {
      StatusCode = statusCode;
    }

    /// <summary>The reply code of the server (e.g. 550: no such file or directory).</summary>
    public int StatusCode { get; private set; }
  }
}
