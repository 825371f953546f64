// Replacement of LumiSoft.Net (not served by NuGet), written from the project's callers: LumiSoft.Net.DNS.Client.Dns_Client and
// DnsServerResponse. DnsClient.NET sends the queries; without DnsServers set, it asks the name servers this machine is set up with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DnsClient;
using DnsClient.Protocol;
using LumiSoft.Net.DNS;

namespace LumiSoft.Net.DNS.Client
{
  public class Dns_Client : IDisposable
  {
    private static string[] s_DnsServers;
    private static bool s_UseDnsCache = true;
    private static readonly object s_LookupLock = new object();
    private static LookupClient s_pLookup;
    private static string s_LookupKey;

    /// <summary>The name servers to ask (IP addresses or host names); null or empty: those of this machine.</summary>
    public static string[] DnsServers
    {
      get { return s_DnsServers; }
      set { s_DnsServers = value; }
    }

    /// <summary>Whether answers are cached (for their TTL).</summary>
    public static bool UseDnsCache
    {
      get { return s_UseDnsCache; }
      set { s_UseDnsCache = value; }
    }

    /// <summary>Queries <paramref name="queryText"/> for records of <paramref name="queryType"/>; null when no server answered in
    /// time. For PTR, an IP address is turned into its reverse name.</summary>
    public DnsServerResponse Query(string queryText, DNS_QType queryType)
    {
      if (string.IsNullOrEmpty(queryText))
        throw new ArgumentException("The query text is empty.", "queryText");
      IPAddress address;
      if (queryType == DNS_QType.PTR && IPAddress.TryParse(queryText, out address))
        queryText = address.GetArpaName();
      IDnsQueryResponse response;
      try
      {
        response = CreateLookup().Query(queryText, (QueryType)(int)queryType);
      }
      catch (DnsResponseException e)
      {
        if (e.Code == DnsResponseCode.ConnectionTimeout)
          return null;
        return new DnsServerResponse(false, DNS_RCode.SERVER_FAILURE, new DNS_rr[0]);
      }
      int code = (int)response.Header.ResponseCode;
      DNS_RCode rcode = code <= (int)DNS_RCode.REFUSED ? (DNS_RCode)code : DNS_RCode.SERVER_FAILURE;
      IEnumerable<DnsResourceRecord> records = response.Answers.Concat(response.Authorities).Concat(response.Additionals);
      return new DnsServerResponse(true, rcode, records.Select(Convert).Where(r => r != null).ToArray());
    }

    /// <summary>The MX records of <paramref name="domain"/>, lowest preference first; empty when there are none.</summary>
    public DNS_rr_MX[] QueryMXRecords(string domain)
    {
      DnsServerResponse response = Query(domain, DNS_QType.MX);
      if (response == null || response.ResponseCode != DNS_RCode.NO_ERROR)
        return new DNS_rr_MX[0];
      return response.AllAnswers.OfType<DNS_rr_MX>().OrderBy(mx => mx.Preference).ToArray();
    }

    public void Dispose()
    {
    }

    /// <summary>The lookup client for the current settings (kept while they stay the same, so that its cache is used).</summary>
    private static LookupClient CreateLookup()
    {
      string key = (s_DnsServers == null ? string.Empty : string.Join(",", s_DnsServers)) + "|" + s_UseDnsCache;
      lock (s_LookupLock)
      {
        if (s_pLookup == null || s_LookupKey != key)
        {
          s_pLookup = NewLookup();
          s_LookupKey = key;
        }
        return s_pLookup;
      }
    }

    private static LookupClient NewLookup()
    {
      LookupClientOptions options;
      if (s_DnsServers != null && s_DnsServers.Any(s => !string.IsNullOrWhiteSpace(s)))
      {
        var servers = new List<IPAddress>();
        foreach (string server in s_DnsServers.Where(s => !string.IsNullOrWhiteSpace(s)))
        {
          IPAddress address;
          if (IPAddress.TryParse(server.Trim(), out address))
            servers.Add(address);
          else
            servers.AddRange(System.Net.Dns.GetHostAddresses(server.Trim()));
        }
        options = new LookupClientOptions(servers.ToArray());
      }
      else
      {
        options = new LookupClientOptions();
      }
      options.UseCache = s_UseDnsCache;
      options.ThrowDnsErrors = false;
      options.ContinueOnDnsError = false;
      options.Recursion = true;
      return new LookupClient(options);
    }

    private static DNS_rr Convert(DnsResourceRecord record)
    {
      int ttl = record.InitialTimeToLive;
      if (record is ARecord)
        return new DNS_rr_A(((ARecord)record).Address, ttl);
      if (record is AaaaRecord)
        return new DNS_rr_AAAA(((AaaaRecord)record).Address, ttl);
      if (record is CNameRecord)
        return new DNS_rr_CNAME(Name(((CNameRecord)record).CanonicalName), ttl);
      if (record is HInfoRecord)
        return new DNS_rr_HINFO(((HInfoRecord)record).Cpu, ((HInfoRecord)record).OS, ttl);
      if (record is MxRecord)
        return new DNS_rr_MX(((MxRecord)record).Preference, Name(((MxRecord)record).Exchange), ttl);
      if (record is NAPtrRecord)
      {
        var naptr = (NAPtrRecord)record;
        return new DNS_rr_NAPTR(naptr.Order, naptr.Preference, naptr.Flags, naptr.Services, naptr.RegularExpression, Name(naptr.Replacement), ttl);
      }
      if (record is NsRecord)
        return new DNS_rr_NS(Name(((NsRecord)record).NSDName), ttl);
      if (record is PtrRecord)
        return new DNS_rr_PTR(Name(((PtrRecord)record).PtrDomainName), ttl);
      if (record is SoaRecord)
      {
        var soa = (SoaRecord)record;
        return new DNS_rr_SOA(Name(soa.MName), Name(soa.RName), soa.Serial, soa.Refresh, soa.Retry, soa.Expire, soa.Minimum, ttl);
      }
      if (record is SrvRecord)
      {
        var srv = (SrvRecord)record;
        return new DNS_rr_SRV(srv.Priority, srv.Weight, srv.Port, Name(srv.Target), ttl);
      }
      if (record is TxtRecord)
        return new DNS_rr_TXT(string.Concat(((TxtRecord)record).Text), ttl);
      return null;
    }

    private static string Name(DnsString name)
    {
      return name == null ? null : name.Value.TrimEnd('.');
    }
  }

  /// <summary>The answer of a name server.</summary>
  public class DnsServerResponse
  {
    internal DnsServerResponse(bool connectionOk, DNS_RCode responseCode, DNS_rr[] allAnswers)
    {
      ConnectionOk = connectionOk;
      ResponseCode = responseCode;
      AllAnswers = allAnswers;
    }

    /// <summary>Whether a name server answered.</summary>
    public bool ConnectionOk { get; private set; }

    public DNS_RCode ResponseCode { get; private set; }

    /// <summary>The records of the answer, authority and additional sections, in this order.</summary>
    public DNS_rr[] AllAnswers { get; private set; }
  }
}
