// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: the address types of LumiSoft.Net.Mail
// (Mail_t_Address, Mail_t_Mailbox, Mail_t_AddressList, Mail_t_MailboxList). MimeKit parses and formats addresses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MimeKit;

namespace LumiSoft.Net.Mail
{
  /// <summary>An address of a message (RFC 5322 3.4).</summary>
  public abstract class Mail_t_Address
  {
  }

  /// <summary>A mailbox: an e-mail address with an optional display name.</summary>
  public class Mail_t_Mailbox : Mail_t_Address
  {
    public Mail_t_Mailbox(string displayName, string address)
    {
      if (address == null)
        throw new ArgumentNullException("address");
      DisplayName = displayName;
      Address = address;
    }

    /// <summary>Parses a mailbox like "Name &lt;user@domain&gt;" or "user@domain"; an ArgumentException when it is none.</summary>
    public static Mail_t_Mailbox Parse(string value)
    {
      MailboxAddress mailbox;
      if (value == null || !MailboxAddress.TryParse(value, out mailbox))
        throw new ArgumentException("Invalid mailbox: '" + value + "'.", "value");
      return FromMimeKit(mailbox);
    }

    public string DisplayName { get; private set; }

    /// <summary>The address (local-part@domain).</summary>
    public string Address { get; private set; }

    /// <summary>The domain of the address; empty when it has none.</summary>
    public string Domain
    {
      get
      {
        int at = Address.LastIndexOf('@');
        return at < 0 ? string.Empty : Address.Substring(at + 1);
      }
    }

    public override string ToString()
    {
      return ToMimeKit().ToString();
    }

    internal MailboxAddress ToMimeKit()
    {
      return new MailboxAddress(DisplayName ?? string.Empty, Address);
    }

    internal static Mail_t_Mailbox FromMimeKit(MailboxAddress mailbox)
    {
      return new Mail_t_Mailbox(string.IsNullOrEmpty(mailbox.Name) ? null : mailbox.Name, mailbox.Address);
    }
  }

  /// <summary>A list of addresses (To, Cc, Bcc).</summary>
  public class Mail_t_AddressList : IEnumerable<Mail_t_Address>
  {
    private readonly List<Mail_t_Address> m_pList = new List<Mail_t_Address>();

    public Mail_t_AddressList()
    {
    }

    internal Mail_t_AddressList(IEnumerable<Mail_t_Address> addresses)
    {
      m_pList.AddRange(addresses);
    }

    public void Add(Mail_t_Address address)
    {
      if (address == null)
        throw new ArgumentNullException("address");
      m_pList.Add(address);
    }

    public int Count
    {
      get { return m_pList.Count; }
    }

    /// <summary>The mailboxes of the list.</summary>
    public Mail_t_Mailbox[] Mailboxes
    {
      get { return m_pList.OfType<Mail_t_Mailbox>().ToArray(); }
    }

    public IEnumerator<Mail_t_Address> GetEnumerator()
    {
      return m_pList.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }

  /// <summary>A list of mailboxes (From).</summary>
  public class Mail_t_MailboxList : IEnumerable<Mail_t_Mailbox>
  {
    private readonly List<Mail_t_Mailbox> m_pList = new List<Mail_t_Mailbox>();

    public Mail_t_MailboxList()
    {
    }

    internal Mail_t_MailboxList(IEnumerable<Mail_t_Mailbox> mailboxes)
    {
      m_pList.AddRange(mailboxes);
    }

    public void Add(Mail_t_Mailbox mailbox)
    {
      if (mailbox == null)
        throw new ArgumentNullException("mailbox");
      m_pList.Add(mailbox);
    }

    public int Count
    {
      get { return m_pList.Count; }
    }

    public Mail_t_Mailbox this[int index]
    {
      get { return m_pList[index]; }
    }

    public IEnumerator<Mail_t_Mailbox> GetEnumerator()
    {
      return m_pList.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
