/*
 * Monitors a DNS server by sending one query per check and storing the response for later
 * condition evaluation. Query text, query type and server list are persisted through NHibernate
 * attributes and exposed to the template engine. Reading SettingsInvalid validates the server list
 * and caches the hints that SettingsHints returns, so it must be read first for the hints to be
 * current. SetupInitialValues pre-fills the server list from the machine's network adapters
 * through WMI. Two EnumStringType subclasses store the DNS enums as strings.
 */
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Resources;
using Cysaren.TemplateEngine;
using LumiSoft.Net.DNS;
using LumiSoft.Net.DNS.Client;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Management;
using System.Net;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  [JoinedSubclass(ExtendsType = typeof(NetworkSensor))]
  [SensorEditor(typeof(EditSensorDns))]
  [Key(Column = "NetworkSensor_Id")]
  [SentinelObject(Group = SensorGroupEnum.Network, HelpUrl = "Sensors_DnsSensor.html")]
  public class DNSSensor : Sensors.NetworkSensor, IProvideInitialSetup
  {
    private const string cQueryText = "QueryText";
    private const string cQueryType = "QueryType";
    private const string cServerIps = "ServerIps";
    /// <summary>
    /// Both separators are accepted, so "a;b,c" yields three server entries.
    /// </summary>
    internal static char[] cSplitChars = new char[2] { ';', ',' };
    private string m_QueryText = Properties.Resources.DnsSensorQueryTextDefaultValue;
    private DNS_QType m_QueryType = DNS_QType.A;
    private string m_ServerIps;
    /// <summary>
    /// Starts empty, so SettingsHints returns nothing until SettingsInvalid has been read at least
    /// once.
    /// </summary>
    private string[] m_SettingsHints = new string[0];
    public DNSSensor()
    {
    }

    [TemplateEngineSource("QueryText", "Sensor")]
    [Property(Length = 1024)]
    public virtual string QueryText
    {
      get
      {
        return this.m_QueryText;
      }
      set
      {
        // Capped at 1024 characters to match the mapped column length.
        this.m_QueryText = value.Truncate(1024);
        this.OnPropertyChanged(nameof (QueryText));
      }
    }

    [Property(TypeType = typeof (QueryTypeType))]
    [ImportantProperty]
    [TemplateEngineSource("QueryType", "Sensor")]
    [DefaultValue(DNS_QType.A)]
    public virtual DNS_QType QueryType
    {
      get
      {
        return this.m_QueryType;
      }
      set
      {
        this.m_QueryType = value;
        this.OnPropertyChanged(nameof (QueryType));
      }
    }

    [TemplateEngineSource("ServerIps", "Sensor")]
    [ImportantProperty]
    [Property(Length = 1024)]
    public virtual string ServerIps
    {
      get
      {
        return this.m_ServerIps;
      }
      set
      {
        this.m_ServerIps = value.Truncate(1024);
        this.OnPropertyChanged(nameof (ServerIps));
      }
    }

    public virtual string[] DnsServers
    {
      get
      {
        // String.Split keeps empty entries, so "a;;b" or a trailing separator produces an empty
        // string, which later fails IP parsing in SettingsInvalid.
        return this.ServerIps == null ? new string[0] : this.ServerIps.Split(DNSSensor.cSplitChars);
      }
    }

    public override SettingsStatus SettingsInvalid
    {
      get
      {
        // The base status is kept and returned unless this sensor's own check finds the settings
        // Invalid.
        SettingsStatus settingsInvalid = base.SettingsInvalid;
        List<string> stringList = new List<string>();
        // Base hints are copied first so they come before the DNS-specific hint.
        foreach (string settingsHint in base.SettingsHints)
          stringList.Add(settingsHint);
        SettingsStatus settingsStatus = SettingsStatus.Valid;
        // A null ServerIps gives an empty array here, which is also reported as invalid with the
        // same hint.
        if (this.DnsServers != null && this.DnsServers.Length != 0)
        {
          string[] dnsServers = this.DnsServers;
          int index = 0;
          while (index < dnsServers.Length)
          {
            IPAddress address;
            if (!IPAddress.TryParse(dnsServers[index], out address))
            {
              stringList.Add(Cysaren.ServerSentinel.Core.Properties.Resources.DNSSensorSettingsInvalidIps);
              settingsStatus = SettingsStatus.Invalid;
              // Stops at the first unparsable entry, so the hint is added once even when several
              // entries are bad.
              break;
            }
            checked { ++index; }
          }
        }
        else
        {
          stringList.Add(Cysaren.ServerSentinel.Core.Properties.Resources.DNSSensorSettingsInvalidIps);
          settingsStatus = SettingsStatus.Invalid;
        }
        // Stored as a side effect for SettingsHints to return.
        this.m_SettingsHints = stringList.ToArray();
        return settingsStatus == SettingsStatus.Invalid ? settingsStatus : settingsInvalid;
      }
    }

    [Browsable(false)]
    public override IEnumerable<string> SettingsHints
    {
      get
      {
        return this.m_SettingsHints;
      }
    }

    [TemplateEngineSource("Information", "Sensor")]
    public override string Information
    {
      get
      {
        return string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Properties.Resources.DNSSensorInformation, this.ServerIps, this.QueryText ?? Cysaren.ServerSentinel.Core.Properties.Resources.CommonNullValue, this.QueryType);
      }
    }

    public virtual void SetupInitialValues()
    {
      ManagementObjectCollection instances;
      // The class object is disposed right after GetInstances; the returned collection is disposed
      // separately once enumerated.
      using (ManagementClass managementClass = new ManagementClass(WMIProperty.WMIPropertyNetworkAdapterConfiguration))
        instances = managementClass.GetInstances();
      using (instances)
      foreach (ManagementObject adapter in instances)
      using (adapter)
      {
        // Adapters without IP enabled or without a DNS search order are skipped.
        if (!(bool) adapter[WMIPropertyNetworkAdapterConfiguration.WMIPropertyIPEnabled])
          continue;
        if (adapter[WMIPropertyNetworkAdapterConfiguration.WMIPropertyDNSServerSearchOrder] == null)
          continue;
        string[] servers = (string[]) adapter[WMIPropertyNetworkAdapterConfiguration.WMIPropertyDNSServerSearchOrder];
        if (servers == null)
          continue;
        // Reset and then rebuilt with commas, so {"x","y"} becomes "x,y"; each assignment goes
        // through the setter and raises PropertyChanged.
        this.ServerIps = string.Empty;
        for (int index = 0; index < servers.Length; index++)
        {
          this.ServerIps = this.ServerIps + servers[index];
          if (index < servers.Length - 1)
            this.ServerIps = this.ServerIps + ",";
        }
        // Only the first qualifying adapter is used; if none qualifies, ServerIps keeps its
        // previous value.
        break;
      }
    }

    public override CheckResult Check()
    {
      // DnsServers and UseDnsCache are static on Dns_Client, so they are set before the client is
      // created and apply to every Dns_Client in the process.
      Dns_Client.DnsServers = this.DnsServers;
      DNSSensorData data = this.SensorData as DNSSensorData;
      Dns_Client.UseDnsCache = false;
      using (Dns_Client dnsClient = new Dns_Client())
      {
        DnsServerResponse dnsServerResponse = dnsClient.Query(this.QueryText, this.QueryType);
        // No response is treated as a timeout: the code is set to SERVER_FAILURE so the default
        // condition still fires, and the check reports ERROR.
        if (dnsServerResponse == null)
        {
          data.DnsResponseCode = DNS_RCode.SERVER_FAILURE;
          return new CheckResult(Cysaren.ServerSentinel.Core.Properties.Resources.DnsTimeout, SensorStatus.ERROR);
        }
        // Any received response yields OK here; judging the response code is left to conditions.
        data.AssignValues(dnsServerResponse);
      }
      return new CheckResult(SensorStatus.OK);
    }

    public override Condition CreateDefaultCondition()
    {
      ConditionRelation conditionRelation = new ConditionRelation();
      conditionRelation.Name = Cysaren.ServerSentinel.Core.Properties.Resources.CommonDefaultConditionNameDnsSensor;
      conditionRelation.Description = string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Properties.Resources.CommonDefaultConditionFor, new object[2]
      {
        this.Name,
        this.GetType().Name
      });
      // Must match the DNSSensorData property name; the value is compared as the enum's name
      // string, so any code other than NO_ERROR triggers.
      conditionRelation.PropertyName = "DnsResponseCode";
      conditionRelation.Operator = ConditionOperator.NOT_EQUAL;
      conditionRelation.Value = DNS_RCode.NO_ERROR.ToString();
      // The default mail action runs when the condition is met.
      conditionRelation.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
      return conditionRelation;
    }

    public override SensorData CreateSensorData()
    {
      return (SensorData) new DNSSensorData();
    }

    public override string Target
    {
      get
      {
        // Returns the raw server string, separators included.
        return this.ServerIps;
      }
    }
  }

  /// <summary>
  /// Maps DNS_RCode to a string column of length 16.
  /// </summary>
  public class RCODEType : EnumStringType
  {
    public RCODEType()
      : base(typeof (DNS_RCode), 16)
    {
    }
  }

  /// <summary>
  /// Maps DNS_QType to a string column of length 5; the QueryType property uses it through its
  /// Property attribute.
  /// </summary>
  public class QueryTypeType : EnumStringType
  {
    public QueryTypeType()
      : base(typeof (DNS_QType), 5)
    {
    }
  }
}
