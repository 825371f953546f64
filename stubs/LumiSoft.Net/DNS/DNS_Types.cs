// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: the DNS types of LumiSoft.Net.DNS
// (query types, response codes, resource records). Values are the RFC 1035 numbers; the names are stored as strings by the project.
using System.Net;

namespace LumiSoft.Net.DNS
{
  /// <summary>DNS query types.</summary>
  public enum DNS_QType
  {
    A = 1,
    NS = 2,
    CNAME = 5,
    SOA = 6,
    PTR = 12,
    HINFO = 13,
    MX = 15,
    TXT = 16,
    AAAA = 28,
    SRV = 33,
    NAPTR = 35,
    SPF = 99,
    ANY = 255
  }

  /// <summary>Query type constants.</summary>
  public static class QTYPE
  {
    public const DNS_QType ANY = DNS_QType.ANY;
  }

  /// <summary>DNS response codes (RFC 1035 4.1.1).</summary>
  public enum DNS_RCode
  {
    NO_ERROR = 0,
    FORMAT_ERRROR = 1,
    SERVER_FAILURE = 2,
    NAME_ERROR = 3,
    NOT_IMPLEMENTED = 4,
    REFUSED = 5
  }

  /// <summary>A resource record.</summary>
  public abstract class DNS_rr
  {
    protected DNS_rr(DNS_QType recordType, int ttl)
    {
      RecordType = recordType;
      TTL = ttl;
    }

    public DNS_QType RecordType { get; private set; }

    /// <summary>Time to live in seconds.</summary>
    public int TTL { get; private set; }
  }

  public class DNS_rr_A : DNS_rr
  {
    public DNS_rr_A(IPAddress ip, int ttl) : base(DNS_QType.A, ttl) { IP = ip; }

    public IPAddress IP { get; private set; }
  }

  public class DNS_rr_AAAA : DNS_rr
  {
    public DNS_rr_AAAA(IPAddress ip, int ttl) : base(DNS_QType.AAAA, ttl) { IP = ip; }

    public IPAddress IP { get; private set; }
  }

  public class DNS_rr_CNAME : DNS_rr
  {
    public DNS_rr_CNAME(string alias, int ttl) : base(DNS_QType.CNAME, ttl) { Alias = alias; }

    public string Alias { get; private set; }
  }

  public class DNS_rr_HINFO : DNS_rr
  {
    public DNS_rr_HINFO(string cpu, string os, int ttl) : base(DNS_QType.HINFO, ttl)
    {
      CPU = cpu;
      OS = os;
    }

    public string CPU { get; private set; }

    public string OS { get; private set; }
  }

  public class DNS_rr_MX : DNS_rr
  {
    public DNS_rr_MX(int preference, string host, int ttl) : base(DNS_QType.MX, ttl)
    {
      Preference = preference;
      Host = host;
    }

    public int Preference { get; private set; }

    public string Host { get; private set; }
  }

  public class DNS_rr_NAPTR : DNS_rr
  {
    public DNS_rr_NAPTR(int order, int preference, string flags, string services, string regexp, string replacement, int ttl)
      : base(DNS_QType.NAPTR, ttl)
    {
      Order = order;
      Preference = preference;
      Flags = flags;
      Services = services;
      Regexp = regexp;
      Replacement = replacement;
    }

    public int Order { get; private set; }

    public int Preference { get; private set; }

    public string Flags { get; private set; }

    public string Services { get; private set; }

    public string Regexp { get; private set; }

    public string Replacement { get; private set; }
  }

  public class DNS_rr_NS : DNS_rr
  {
    public DNS_rr_NS(string nameServer, int ttl) : base(DNS_QType.NS, ttl) { NameServer = nameServer; }

    public string NameServer { get; private set; }
  }

  public class DNS_rr_PTR : DNS_rr
  {
    public DNS_rr_PTR(string domainName, int ttl) : base(DNS_QType.PTR, ttl) { DomainName = domainName; }

    public string DomainName { get; private set; }
  }

  public class DNS_rr_SOA : DNS_rr
  {
    public DNS_rr_SOA(string nameServer, string adminEmail, long serial, long refresh, long retry, long expire, long minimum, int ttl)
      : base(DNS_QType.SOA, ttl)
    {
      NameServer = nameServer;
      AdminEmail = adminEmail;
      Serial = serial;
      Refresh = refresh;
      Retry = retry;
      Expire = expire;
      Minimum = minimum;
    }

    public string NameServer { get; private set; }

    public string AdminEmail { get; private set; }

    public long Serial { get; private set; }

    public long Refresh { get; private set; }

    public long Retry { get; private set; }

    public long Expire { get; private set; }

    public long Minimum { get; private set; }
  }

  public class DNS_rr_SRV : DNS_rr
  {
    public DNS_rr_SRV(int priority, int weight, int port, string target, int ttl) : base(DNS_QType.SRV, ttl)
    {
      Priority = priority;
      Weight = weight;
      Port = port;
      Target = target;
    }

    public int Priority { get; private set; }

    public int Weight { get; private set; }

    public int Port { get; private set; }

    public string Target { get; private set; }
  }

  public class DNS_rr_TXT : DNS_rr
  {
    public DNS_rr_TXT(string text, int ttl) : base(DNS_QType.TXT, ttl) { Text = text; }

    public string Text { get; private set; }
  }
}
