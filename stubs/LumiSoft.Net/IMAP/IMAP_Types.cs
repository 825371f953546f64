// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: the IMAP data types of LumiSoft.Net.IMAP
// (sequence sets, fetch items and their results, search keys, flags, the untagged responses the IMAP_Client returns).
using System;
using System.Collections.Generic;
using System.Globalization;
using MailKit.Search;

namespace LumiSoft.Net.IMAP
{
  /// <summary>An IMAP sequence set like "1:*", "5" or "1,3:7".</summary>
  public class IMAP_t_SeqSet
  {
    /// <summary>The value that stands for "*" (the highest number in the mailbox).</summary>
    public const long Last = long.MaxValue;

    private readonly List<KeyValuePair<long, long>> m_pRanges = new List<KeyValuePair<long, long>>();

    private IMAP_t_SeqSet()
    {
    }

    /// <summary>The ranges (start, end) of the set; <see cref="Last"/> stands for "*".</summary>
    public IList<KeyValuePair<long, long>> Ranges
    {
      get { return m_pRanges; }
    }

    public static IMAP_t_SeqSet Parse(string value)
    {
      if (string.IsNullOrEmpty(value))
        throw new ArgumentException("The sequence set is empty.", "value");
      var result = new IMAP_t_SeqSet();
      foreach (string item in value.Split(','))
      {
        string[] bounds = item.Split(':');
        if (bounds.Length > 2)
          throw new FormatException("Invalid sequence set: " + value);
        long start = ParseNumber(bounds[0], value);
        long end = bounds.Length == 2 ? ParseNumber(bounds[1], value) : start;
        result.m_pRanges.Add(start <= end ? new KeyValuePair<long, long>(start, end) : new KeyValuePair<long, long>(end, start));
      }
      return result;
    }

    private static long ParseNumber(string text, string value)
    {
      long number;
      if (text.Trim() == "*")
        return Last;
      if (!long.TryParse(text.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out number) || number < 1)
        throw new FormatException("Invalid sequence set: " + value);
      return number;
    }
  }

  /// <summary>A data item to fetch.</summary>
  public abstract class IMAP_t_Fetch_i
  {
  }

  /// <summary>Fetches the size of a message (RFC822.SIZE).</summary>
  public class IMAP_t_Fetch_i_Rfc822Size : IMAP_t_Fetch_i
  {
  }

  /// <summary>Fetches the UID of a message.</summary>
  public class IMAP_t_Fetch_i_Uid : IMAP_t_Fetch_i
  {
  }

  /// <summary>The fetched RFC822.SIZE.</summary>
  public class IMAP_t_Fetch_r_i_Rfc822Size
  {
    public IMAP_t_Fetch_r_i_Rfc822Size(int size)
    {
      Size = size;
    }

    public int Size { get; private set; }
  }

  /// <summary>The fetched UID.</summary>
  public class IMAP_t_Fetch_r_i_Uid
  {
    public IMAP_t_Fetch_r_i_Uid(long uid)
    {
      UID = uid;
    }

    public long UID { get; private set; }
  }

  /// <summary>A response of the server.</summary>
  public abstract class IMAP_r
  {
  }

  /// <summary>An untagged response of the server.</summary>
  public abstract class IMAP_r_u : IMAP_r
  {
  }

  /// <summary>The untagged FETCH response for one message.</summary>
  public class IMAP_r_u_Fetch : IMAP_r_u
  {
    public IMAP_r_u_Fetch(IMAP_t_Fetch_r_i_Rfc822Size rfc822Size, IMAP_t_Fetch_r_i_Uid uid)
    {
      Rfc822Size = rfc822Size;
      UID = uid;
    }

    /// <summary>The size, or null if not fetched.</summary>
    public IMAP_t_Fetch_r_i_Rfc822Size Rfc822Size { get; private set; }

    /// <summary>The UID, or null if not fetched.</summary>
    public IMAP_t_Fetch_r_i_Uid UID { get; private set; }
  }

  /// <summary>The untagged LIST response for one folder.</summary>
  public class IMAP_r_u_List : IMAP_r_u
  {
    public IMAP_r_u_List(string folderName)
    {
      FolderName = folderName;
    }

    public string FolderName { get; private set; }
  }

  /// <summary>The untagged LSUB response for one subscribed folder.</summary>
  public class IMAP_r_u_LSub : IMAP_r_u
  {
    public IMAP_r_u_LSub(string folderName)
    {
      FolderName = folderName;
    }

    public string FolderName { get; private set; }
  }

  /// <summary>The untagged STATUS response for one folder.</summary>
  public class IMAP_r_u_Status : IMAP_r_u
  {
    public IMAP_r_u_Status(string folderName, long messagesCount, long unseenCount)
    {
      FolderName = folderName;
      MessagesCount = messagesCount;
      UnseenCount = unseenCount;
    }

    public string FolderName { get; private set; }

    public long MessagesCount { get; private set; }

    public long UnseenCount { get; private set; }
  }

  /// <summary>The untagged QUOTAROOT response: the quota roots of a folder.</summary>
  public class IMAP_r_u_QuotaRoot : IMAP_r_u
  {
    public IMAP_r_u_QuotaRoot(string folderName, string[] quotaRoots)
    {
      FolderName = folderName;
      QuotaRoots = quotaRoots;
    }

    public string FolderName { get; private set; }

    public string[] QuotaRoots { get; private set; }
  }

  /// <summary>The untagged QUOTA response: the resources of a quota root.</summary>
  public class IMAP_r_u_Quota : IMAP_r_u
  {
    public IMAP_r_u_Quota(string quotaRootName, IMAP_Quota_Entry[] entries)
    {
      QuotaRootName = quotaRootName;
      Entries = entries;
    }

    public string QuotaRootName { get; private set; }

    public IMAP_Quota_Entry[] Entries { get; private set; }
  }

  /// <summary>One resource of a quota: its name (STORAGE in units of 1024 octets, MESSAGE), usage and limit.</summary>
  public class IMAP_Quota_Entry
  {
    public IMAP_Quota_Entry(string resourceName, long currentUsage, long maxUsage)
    {
      ResourceName = resourceName;
      CurrentUsage = currentUsage;
      MaxUsage = maxUsage;
    }

    public string ResourceName { get; private set; }

    public long CurrentUsage { get; private set; }

    public long MaxUsage { get; private set; }
  }

  /// <summary>A search key.</summary>
  public abstract class IMAP_Search_Key
  {
    internal abstract SearchQuery ToQuery();
  }

  /// <summary>SUBJECT: messages whose subject contains the value.</summary>
  public class IMAP_Search_Key_Subject : IMAP_Search_Key
  {
    public IMAP_Search_Key_Subject(string value)
    {
      if (value == null)
        throw new ArgumentNullException("value");
      Value = value;
    }

    public string Value { get; private set; }

    internal override SearchQuery ToQuery()
    {
      return SearchQuery.SubjectContains(Value);
    }
  }

  /// <summary>How STORE changes the flags.</summary>
  public enum IMAP_Flags_SetType
  {
    Replace,
    Add,
    Remove
  }

  /// <summary>A set of message flags.</summary>
  public class IMAP_t_MsgFlags
  {
    public const string Deleted = "\\Deleted";

    public IMAP_t_MsgFlags(params string[] flags)
    {
      Flags = flags ?? new string[0];
    }

    public string[] Flags { get; private set; }
  }
}
