/*
 * Loads assembly files into a separate application domain that is created when first needed.
 * LoadFile reads the file into memory and hands the bytes to the ApplicationDomain property, which
 * creates the domain under a lock on this instance. ResetApplicationDomain unloads that domain, so
 * the next load starts a fresh one.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Cysaren.DataModel.Utils
{
  public class PluginBrowser
  {
    /// <summary>
    /// Null until first use and again after a reset. Read and written only while holding the lock
    /// on this.
    /// </summary>
    private AppDomain m_ApplicationDomain;

    public PluginBrowser()
    {
    }

    public Assembly LoadFile(string fullPath)
    {
      FileStream fileStream = new FileStream(fullPath, FileMode.Open);
      long length;
      byte[] buffer;
      int read;
      int size;
      int offset;
      try
      {
        length = fileStream.Seek(0, SeekOrigin.End);
        fileStream.Seek(0, SeekOrigin.Begin);
        buffer = new byte[length];
        read = 0;
        offset = 0;
        // size is the count of bytes still missing and offset is where the next chunk goes. For a
        // 10-byte file read as 6 and then 4: offsets 0, 6, 10 and sizes 10, 4, 0. The last Read
        // gets a count of 0, returns 0 and ends the loop.
        size = (int)length;
        do
        {
          offset += read;
          read = fileStream.Read(buffer, offset, size);
          if (read < 0)
          {
            break;
          }
          size -= read;
        }
        while (read > 0);
        fileStream.Close();
        // Loading from bytes means the plugin domain never holds the file itself open.
        return ApplicationDomain.Load(buffer);
      }
      finally
      {
        if (fileStream != null)
          fileStream.Dispose();
      }
    }

    public AppDomain ApplicationDomain
    {
      get
      {
        bool lockTaken = false;
        try
        {
          // The lock makes concurrent first callers share one domain instead of each creating one.
          Monitor.Enter(this, ref lockTaken);
          if (m_ApplicationDomain == null)
            m_ApplicationDomain = AppDomain.CreateDomain("PluginDomain");
          return m_ApplicationDomain;
        }
        finally
        {
          if (lockTaken)
            Monitor.Exit(this);
        }
      }
    }

    public void ResetApplicationDomain()
    {
      bool lockTaken = false;
      try
      {
        Monitor.Enter(this, ref lockTaken);
        // After unloading, assemblies loaded into the old domain are gone, and the next
        // ApplicationDomain access creates a new one.
        if (m_ApplicationDomain != null)
          AppDomain.Unload(m_ApplicationDomain);
        m_ApplicationDomain = null;
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(this);
      }
    }
  }
}
