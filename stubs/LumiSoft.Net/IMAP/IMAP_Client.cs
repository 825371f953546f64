// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: LumiSoft.Net.IMAP.Client.IMAP_Client and
// IMAP_ClientException. MailKit's ImapClient speaks the protocol on the socket that Connect opened; it reads the greeting and does
// STARTTLS in one step, so the session starts at the first call after Connect/StartTls that needs the server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using LumiSoft.Net.TCP;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;

namespace LumiSoft.Net.IMAP.Client
{
  public class IMAP_Client : TCP_Client
  {
    private readonly ImapClient m_pImap = new ImapClient();
    private bool m_StartTls;
    private IMailFolder m_pSelectedFolder;

    public override bool IsConnected
    {
      get { return base.IsConnected || m_pImap.IsConnected; }
    }

    /// <summary>Switches the connection to TLS (STARTTLS) before anything else is sent.</summary>
    public void StartTls()
    {
      if (m_pImap.IsConnected)
        throw new InvalidOperationException("STARTTLS is only possible right after the greeting.");
      m_StartTls = true;
      Open();
    }

    /// <summary>Logs in (LOGIN or SASL, whichever MailKit finds strongest).</summary>
    public void Login(string userName, string password)
    {
      Open();
      Run(() => m_pImap.Authenticate(userName, password));
    }

    /// <summary>The folders that match <paramref name="filter"/> (IMAP wildcards * and %; null: all folders).</summary>
    public IMAP_r_u_List[] GetFolders(string filter)
    {
      return ListFolders(filter, false).Select(f => new IMAP_r_u_List(f.FullName)).ToArray();
    }

    /// <summary>The subscribed folders that match <paramref name="filter"/> (null: all).</summary>
    public IMAP_r_u_LSub[] GetSubscribedFolders(string filter)
    {
      return ListFolders(filter, true).Select(f => new IMAP_r_u_LSub(f.FullName)).ToArray();
    }

    /// <summary>The number of messages and unseen messages of a folder (STATUS).</summary>
    public IMAP_r_u_Status[] FolderStatus(string folder)
    {
      IMailFolder mailFolder = GetFolder(folder);
      Run(() => mailFolder.Status(StatusItems.Count | StatusItems.Unread));
      return new[] { new IMAP_r_u_Status(mailFolder.FullName, mailFolder.Count, mailFolder.Unread) };
    }

    /// <summary>Opens a folder read-only (EXAMINE).</summary>
    public void ExamineFolder(string folder)
    {
      OpenFolder(folder, FolderAccess.ReadOnly);
    }

    /// <summary>Opens a folder read-write (SELECT).</summary>
    public void SelectFolder(string folder)
    {
      OpenFolder(folder, FolderAccess.ReadWrite);
    }

    /// <summary>Searches the selected folder; returns UIDs when <paramref name="uid"/>, else sequence numbers.</summary>
    public int[] Search(bool uid, Encoding charset, IMAP_Search_Key criteria)
    {
      if (criteria == null)
        throw new ArgumentNullException("criteria");
      IMailFolder folder = SelectedFolder;
      int[] result = null;
      Run(() =>
      {
        IList<UniqueId> uids = folder.Search(criteria.ToQuery());
        result = uid || uids.Count == 0
                   ? uids.Select(u => (int)u.Id).ToArray()
                   : folder.Fetch(uids, new FetchRequest(MessageSummaryItems.UniqueId)).Select(s => s.Index + 1).ToArray();
      });
      return result;
    }

    /// <summary>Replaces, adds or removes message flags (STORE) of the messages in <paramref name="seqSet"/>.</summary>
    public void StoreMessageFlags(bool uid, IMAP_t_SeqSet seqSet, IMAP_Flags_SetType setType, IMAP_t_MsgFlags flags)
    {
      if (seqSet == null)
        throw new ArgumentNullException("seqSet");
      if (flags == null)
        throw new ArgumentNullException("flags");
      IMailFolder folder = SelectedFolder;
      MessageFlags systemFlags = MessageFlags.None;
      var keywords = new List<string>();
      foreach (string flag in flags.Flags)
      {
        MessageFlags systemFlag;
        if (flag.StartsWith("\\", StringComparison.Ordinal) && Enum.TryParse(flag.Substring(1), true, out systemFlag))
          systemFlags |= systemFlag;
        else
          keywords.Add(flag);
      }
      StoreAction action = setType == IMAP_Flags_SetType.Add ? StoreAction.Add
                           : setType == IMAP_Flags_SetType.Remove ? StoreAction.Remove : StoreAction.Set;
      var request = new StoreFlagsRequest(action, systemFlags, keywords) { Silent = true };
      Run(() =>
      {
        if (uid)
          foreach (IList<UniqueId> uids in ToUids(seqSet))
            folder.Store(uids, request);
        else
          foreach (var range in seqSet.Ranges)
            folder.Store(ToIndexes(folder, range), request);
      });
    }

    /// <summary>Removes the messages flagged \Deleted from the selected folder (EXPUNGE).</summary>
    public void Expunge()
    {
      IMailFolder folder = SelectedFolder;
      Run(() => folder.Expunge());
    }

    /// <summary>Fetches <paramref name="items"/> of the messages in <paramref name="seqSet"/>; each FETCH response goes to
    /// <paramref name="callback"/>.</summary>
    public void Fetch(bool uid, IMAP_t_SeqSet seqSet, IMAP_t_Fetch_i[] items, EventHandler<EventArgs<IMAP_r_u>> callback)
    {
      if (seqSet == null)
        throw new ArgumentNullException("seqSet");
      if (items == null)
        throw new ArgumentNullException("items");
      IMailFolder folder = SelectedFolder;
      MessageSummaryItems summaryItems = uid ? MessageSummaryItems.UniqueId : MessageSummaryItems.None;
      bool fetchSize = items.OfType<IMAP_t_Fetch_i_Rfc822Size>().Any();
      bool fetchUid = uid || items.OfType<IMAP_t_Fetch_i_Uid>().Any();
      if (fetchSize)
        summaryItems |= MessageSummaryItems.Size;
      if (fetchUid)
        summaryItems |= MessageSummaryItems.UniqueId;
      var request = new FetchRequest(summaryItems);
      var summaries = new List<IMessageSummary>();
      Run(() =>
      {
        if (uid)
          foreach (IList<UniqueId> uids in ToUids(seqSet))
            summaries.AddRange(folder.Fetch(uids, request));
        else
          foreach (var range in seqSet.Ranges)
            if (folder.Count > 0)
              summaries.AddRange(folder.Fetch((int)Math.Min(range.Key - 1, int.MaxValue), range.Value == IMAP_t_SeqSet.Last ? -1 : (int)(range.Value - 1), request));
      });
      if (callback == null)
        return;
      foreach (IMessageSummary summary in summaries)
      {
        var response = new IMAP_r_u_Fetch(fetchSize && summary.Size.HasValue ? new IMAP_t_Fetch_r_i_Rfc822Size((int)summary.Size.Value) : null,
                                          fetchUid ? new IMAP_t_Fetch_r_i_Uid(summary.UniqueId.Id) : null);
        callback(this, new EventArgs<IMAP_r_u>(response));
      }
    }

    /// <summary>The quota roots of a folder and the quota of its root (GETQUOTAROOT): an IMAP_r_u_QuotaRoot followed by an
    /// IMAP_r_u_Quota whose entries are STORAGE and MESSAGE, as far as the server sets them.</summary>
    public IMAP_r[] GetFolderQuotaRoots(string folder)
    {
      IMailFolder mailFolder = GetFolder(folder);
      FolderQuota quota = null;
      Run(() => quota = mailFolder.GetQuota());
      if (quota == null || quota.QuotaRoot == null)
        return new IMAP_r[] { new IMAP_r_u_QuotaRoot(mailFolder.FullName, new string[0]) };
      var entries = new List<IMAP_Quota_Entry>();
      if (quota.StorageLimit.HasValue)
        entries.Add(new IMAP_Quota_Entry("STORAGE", quota.CurrentStorageSize ?? 0, quota.StorageLimit.Value));
      if (quota.MessageLimit.HasValue)
        entries.Add(new IMAP_Quota_Entry("MESSAGE", quota.CurrentMessageCount ?? 0, quota.MessageLimit.Value));
      return new IMAP_r[]
               {
                 new IMAP_r_u_QuotaRoot(mailFolder.FullName, new[] { quota.QuotaRoot.FullName }),
                 new IMAP_r_u_Quota(quota.QuotaRoot.FullName, entries.ToArray())
               };
    }

    /// <summary>Logs out and closes the connection.</summary>
    public override void Disconnect()
    {
      CloseSocket();
      m_pSelectedFolder = null;
      if (m_pImap.IsConnected)
        Run(() => m_pImap.Disconnect(true));
    }

    private IMailFolder SelectedFolder
    {
      get
      {
        if (m_pSelectedFolder == null || !m_pSelectedFolder.IsOpen)
          throw new InvalidOperationException("No folder is selected.");
        return m_pSelectedFolder;
      }
    }

    private void Open()
    {
      if (!m_pImap.IsConnected)
        Run(() => HandOver(m_pImap, m_StartTls));
    }

    private IEnumerable<IMailFolder> ListFolders(string filter, bool subscribedOnly)
    {
      Open();
      IList<IMailFolder> folders = null;
      Run(() => folders = m_pImap.GetFolders(m_pImap.PersonalNamespaces.Count > 0 ? m_pImap.PersonalNamespaces[0] : new FolderNamespace('/', string.Empty), subscribedOnly));
      if (string.IsNullOrEmpty(filter))
        return folders;
      var pattern = new Regex("^" + Regex.Escape(filter).Replace("\\*", ".*").Replace("%", "[^/.]*") + "$", RegexOptions.IgnoreCase);
      return folders.Where(f => pattern.IsMatch(f.FullName));
    }

    private IMailFolder GetFolder(string folder)
    {
      if (string.IsNullOrEmpty(folder))
        throw new ArgumentException("The folder name is empty.", "folder");
      Open();
      IMailFolder result = null;
      Run(() => result = string.Equals(folder, "INBOX", StringComparison.OrdinalIgnoreCase) ? m_pImap.Inbox : m_pImap.GetFolder(folder));
      return result;
    }

    private void OpenFolder(string folder, FolderAccess access)
    {
      IMailFolder mailFolder = GetFolder(folder);
      Run(() => mailFolder.Open(access));
      m_pSelectedFolder = mailFolder;
    }

    private static IEnumerable<IList<UniqueId>> ToUids(IMAP_t_SeqSet seqSet)
    {
      return seqSet.Ranges.Select(range => new UniqueIdRange(new UniqueId((uint)Math.Min(range.Key, uint.MaxValue)),
                                                             range.Value == IMAP_t_SeqSet.Last ? UniqueId.MaxValue : new UniqueId((uint)Math.Min(range.Value, uint.MaxValue))));
    }

    private static IList<int> ToIndexes(IMailFolder folder, KeyValuePair<long, long> range)
    {
      long end = Math.Min(range.Value, folder.Count);
      var result = new List<int>();
      for (long seqNo = range.Key; seqNo <= end; seqNo++)
        result.Add((int)seqNo - 1);
      return result;
    }

    private void Run(Action action)
    {
      try
      {
        action();
      }
      catch (ImapCommandException e)
      {
        throw new IMAP_ClientException(e.Response.ToString().ToUpperInvariant(), e.ResponseText, e);
      }
      catch (MailKit.Security.AuthenticationException e)
      {
        throw new IMAP_ClientException("NO", e.Message, e);
      }
      catch (FolderNotFoundException e)
      {
        throw new IMAP_ClientException("NO", e.Message, e);
      }
      catch (NotSupportedException e)
      {
        throw new IMAP_ClientException("BAD", e.Message, e);
      }
      catch (ProtocolException e)
      {
        throw new IOException(e.Message, e);
      }
    }
  }

  /// <summary>An error reply (NO or BAD) of an IMAP server.</summary>
  public class IMAP_ClientException : Exception
  {
    public IMAP_ClientException(string statusCode, string responseText, Exception innerException = null)
      : base(statusCode + " " + responseText, innerException)
    {
      ResponseText = responseText;
    }

    /// <summary>The text of the server's reply.</summary>
    public string ResponseText { get; private set; }
  }
}
