#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Xml.Serialization;

using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

using NHibernate.Mapping.Attributes;

#endregion

namespace Cysaren.ServerSentinel.Core.Sensors
{
  /// <summary>
  /// Checks remote hosts using ICMP ECHO requests.
  /// </summary>
  /// <example>
  /// <code><![CDATA[
  /// <Cysaren.ServerSentinel.Core.Sensors.ICMPSensor classVersion="5">
  ///   <Id>01b0c790-d5e0-4ee3-bed3-7b0e2ad09b5e</Id>
  ///   <Watch>
  ///     <Id>422b29df-5498-4119-aecc-7e1f80a01b35</Id>
  ///   </Watch>
  ///   <Interval>8640</Interval>
  ///   <Enabled>false</Enabled>
  ///   <Synchronized>false</Synchronized>
  ///   <Name>ICMPSensor #1</Name>
  ///   <Description>Default description of ICMPSensor #1</Description>
  ///   <Accuracy>90</Accuracy>
  ///   <MaximumLogEntries>20</MaximumLogEntries>
  ///   <DaysLogEntriesValid>365</DaysLogEntriesValid>
  ///   <ConnectionTimeout>45</ConnectionTimeout>
  ///   <MaximumRetryCount>3</MaximumRetryCount>
  ///   <RetryDelay>720</RetryDelay>
  ///   <Ip>127.0.0.1</Ip>
  ///   <RemoteHost>127.0.0.1</RemoteHost>
  ///   <NumSamples>10</NumSamples>
  ///   <IntermediateTime>100</IntermediateTime>
  /// </Cysaren.ServerSentinel.Core.Sensors.ICMPSensor>
  /// ]]></code></example>
  [JoinedSubclass(0, ExtendsType = typeof(NetworkSensor))]
  [SensorEditor(typeof (EditSensorIcmp)), 
  SentinelObject(HelpUrl = "Sensors_PingSensor.html", Group = Group.SensorGroupEnum.Network),
  Key(1, Column = "NetworkSensor_Id")]
  public class ICMPSensor : NetworkSensor
  {
    private const string LOCAL_HOST = "localhost";
    private const string cLocalHost = LOCAL_HOST;
    private const string cAnswerPackagesPercentage = ICMPSensorData.cPropertyLostPackagesPercentage;
    private const int LOST_PACKAGES_PERCENTAGE = 0;
    private static class CommonStrings { internal const string PROPERTY_NAME_LAST_CHANGE = "RemoteHost"; }
    private static class NumSamplesDefinition { internal const string PROPERTY_NAME_NUMBER_OF_SAMPLES = "NumSamples"; }
    private static class PathHelper { internal const string PROPERTY_NAME_WAITING_TIME = "IntermediateTime"; }
    private static string GetPropertyNameFor(string pPropertyName) { return pPropertyName; }

    private const int SOCKET_ERROR = -1;
    private const string cRemoteHost = "RemoteHost";
    private const string cNumSamples = "NumSamples";
    private const string cIntermediateTime = "IntermediateTime";
    private string m_RemoteHost = LOCAL_HOST;
    private int m_NumSamples = 10;
    private int m_IntermediateTime = 100;
    private string[] m_SettingsHints = new string[0];
    private Stopwatch m_Stopwatch;

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ICMPSensor"/> class.
    /// </summary>
    public ICMPSensor ()
    {
    }

    #endregion

    /// <summary>
    /// Gets a <see cref="T:System.String"/> that can be used to retrieve information about this object.
    ///             Should by the complete set of parameters to uniquely identify a remote connection.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> containing information about this object.
    /// </returns>
    [TemplateEngineSource("Information", "Sensor")]
    public override string Information
    {
      get { return string.Format(CultureInfo.CurrentCulture, Properties.Resources.ICMPSensorInformation,
                                 RemoteHost ?? Properties.Resources.CommonUnspecifiedValue); }
    }

    #region StopWatch

    /// <summary>
    /// Gets the instance of the stopwatch scheduled to measure the ping
    /// </summary>
    /// <remarks>
    /// This can be overriden to provide some headroom to register another stopwatch mechanism for tests.
    /// </remarks>
    protected virtual Stopwatch Stopwatch
    {
      get
      {
        if (m_Stopwatch == null)
          m_Stopwatch = new Stopwatch();
        return m_Stopwatch;
      }
    }
    #endregion

    [Browsable (false)]
    protected override bool UseDefaultResponseTimeMechanism
    {
      get { return false; }
    }

    /// <summary>
    /// Gets or sets the remote host that's going to be checked
    /// </summary>
    /// <value>The remote host name or IP.</value>
    [ImportantProperty]
    [Property (Length = 1004)]
    [TemplateEngineSource (cRemoteHost, "Sensor"), Category ("3 ICMPSensor Properties"), DefaultValue ("127.0.0.1"),
    Description ("The host that will be checked. This can either be a fully qualified host name or an ip address")]
    public virtual string RemoteHost
    {
      get { return m_RemoteHost; }
      set
      {
        m_RemoteHost = value.Truncate (1004);
        OnPropertyChanged(GetPropertyNameFor(CommonStrings.PROPERTY_NAME_LAST_CHANGE));
      }
    }

    /// <summary>
    /// Gets or sets the number of samples to probe for at each check
    /// </summary>
    /// <value>The number of samples.</value>
    [Property, TemplateEngineSource (cNumSamples, "Sensor"), DefaultValue (10),
    Category ("3 ICMPSensor Properties"), Description ("The number of samples to probe for at each check")]
    public virtual int NumSamples
    {
      get { return m_NumSamples; }
      set
      {
        m_NumSamples = value;
        OnPropertyChanged(GetPropertyNameFor(NumSamplesDefinition.PROPERTY_NAME_NUMBER_OF_SAMPLES));
      }
    }

    /// <summary>
    /// Gets or sets the time to wait between the ping probes in milliseconds
    /// </summary>
    [Property, TemplateEngineSource (cIntermediateTime, "Sensor"), DefaultValue (100),
    Category ("3 ICMPSensor Properties"), Description ("The time to wait between the ping probes of the sample in milliseconds")]
    public virtual int IntermediateTime
    {
      get { return m_IntermediateTime; }
      set
      {
        m_IntermediateTime = value;
        OnPropertyChanged(PathHelper.PROPERTY_NAME_WAITING_TIME);
      }
    }

    /// <summary>
    /// Gets a <see cref="T:Cysaren.DataModel.Sensors.SettingsStatus"/> value indicating wether the current settings 
    /// of the object are valid.
    /// </summary>
    /// <returns>
    /// The valid status of the current values
    /// </returns>
    /// <seealso cref="M:Cysaren.DataModel.ISentinelObject.SettingsStatus"/>
    public override SettingsStatus SettingsInvalid
    {
      get
      {
        SettingsStatus status = base.SettingsInvalid;

        List<string> hints = new List<string> ();

        foreach (string hint in base.SettingsHints)
          hints.Add (hint);

        SettingsStatus result = SettingsStatus.Valid;

        bool found = false;
        if (NetworkBrowser.HasFinishedEnumerating)
        {
          foreach (string computer in NetworkBrowser.NetworkComputers)
          {
            if (computer.Equals (RemoteHost, StringComparison.OrdinalIgnoreCase))
            {
              found = true;
              break;
            }
          }
        }

        if (cLocalHost.Equals (RemoteHost, StringComparison.OrdinalIgnoreCase))
        {
          found = true;
        }

        if (!found)
        {
          if (RemoteHost.ValidateDomainName ())
          {}
          else if (IPAddress.TryParse (RemoteHost, out var _))
          {}
          else
          {
            hints.Add (Properties.Resources.ICMPSensorSettingsInvalidRemoteHost);
            result = SettingsStatus.Invalid;
          }
        }


        m_SettingsHints = hints.ToArray ();

        if (result != SettingsStatus.Valid)
          return result;
        return status;
      }
    }

    [Browsable (false)]
    public override IEnumerable<string> SettingsHints
    {
      get { return m_SettingsHints; }
    }

    /// <summary>
    /// Creates the default condition for this sensor.
    /// </summary>
    /// <returns>
    /// A object containing the default condition for this sensor type.
    /// </returns>
    public override Condition CreateDefaultCondition ()
    {
      ConditionRelation result;
      result = new ConditionRelation ();
      result.Name = Properties.Resources.CommonDefaultConditionNameICMPSensor;
      result.Description = string.Format (CultureInfo.CurrentCulture, Properties.Resources.CommonDefaultConditionFor, Name,
                                          GetType ().Name);
      result.PropertyName = cAnswerPackagesPercentage;
      result.Operator = ConditionOperator.GREATER;
      result.Value = LOST_PACKAGES_PERCENTAGE.ToString (CultureInfo.CurrentCulture);
      result.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
      return result;
    }

    /// <summary>
    /// Creates the sensor data. This should be overridden to create instances of specialized sensor data.
    /// </summary>
    /// <returns> The created sensor data <remarks>This function is called from the constructor of sensor and created the sensor data,
    ///             you have to take care the object is not fully initialized. Do not base your code in the available status of anything at that time.</remarks></returns>
    public override SensorData CreateSensorData ()
    {
      return new ICMPSensorData ();
    }

    /// <summary>
    /// Checks the remote host by sending ICMP ECHO requests.
    /// </summary>
    /// <returns>The check result.</returns>
    public override CheckResult Check ()
    {
      if (NumSamples is 0)
        return new CheckResult (Properties.Resources.NumberOfSamplesIsSetTo0, SensorStatus.WARNING);

      ICMPSensorData data = (ICMPSensorData) SensorData;
      // Resolve the dns name and get the ip address of the peer

      IPHostEntry hostEntry;
      if (IPAddress.TryParse(RemoteHost, out var ipAddress))
      {
        hostEntry = new IPHostEntry { HostName = RemoteHost, AddressList = new IPAddress[1] };
        hostEntry.AddressList[0] = ipAddress;
      }
      else
      {
        try
        {
          hostEntry = Dns.GetHostEntry(RemoteHost);
        }
        catch (SocketException e)
        {
          return new CheckResult(string.Format(CultureInfo.CurrentCulture, Properties.Resources.ICMPSensorHostNotFound, RemoteHost), e, SensorStatus.WARNING);
        }
      }
      var endpoint = new IPEndPoint(hostEntry.AddressList[0], 0);
        
      try
      {
        hostEntry = Dns.GetHostEntry(hostEntry.HostName);
        if (ipAddress == null && hostEntry.AddressList.Length > 0)
          endpoint = new IPEndPoint(hostEntry.AddressList[0], 0);
      }
      catch(SocketException)
      {}
        
      IPEndPoint srcEndpoint;
      {
        hostEntry = Dns.GetHostEntry (Dns.GetHostName ());

        srcEndpoint = new IPEndPoint (hostEntry.AddressList[0], 0);

        foreach (IPAddress address in hostEntry.AddressList)
        {
          if (address.AddressFamily == endpoint.AddressFamily)
          {
            srcEndpoint = new IPEndPoint (address, 0);
            break;
          }
        }
      }

      AddressFamily addressFamily = srcEndpoint.AddressFamily is AddressFamily.InterNetworkV6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork;

      long tminx = 0;
      long tmaxx = 0;
      long tmin = long.MaxValue;
      long tmax = long.MinValue;
      double ratio = 1000.0 / Stopwatch.Frequency;

      if (m_Stopwatch is null)
        m_Stopwatch = new Stopwatch ();

      var startIndex = new Random (Environment.TickCount).Next (ushort.MaxValue - NumSamples);
      using (var socket = new Socket (addressFamily, SocketType.Raw, addressFamily is AddressFamily.InterNetworkV6 ? ProtocolType.IcmpV6 : ProtocolType.Icmp))
      {
        for (int i = 0; i < NumSamples; i++)
        {
          PingHost (data, socket, endpoint, srcEndpoint, startIndex + i, ref tmin, ref tmax, ref tminx, ref tmaxx);
          if (i == 0)
            data.ResponseTime = (long) (ratio * tminx);
          if (i + 1 < NumSamples)
            System.Threading.Thread.Sleep(IntermediateTime);
        }
      }

      if (data.LostPackages >= NumSamples)
      {
        data.StatusFlag = SensorStatus.ERROR;
        data.MinimumTime = data.MaximumTime = SOCKET_ERROR;
        data.StandardDeviation = data.AverageTime = 0;
      }
      else
      {
        data.MaximumTime = (int) Math.Round (ratio * tmax);
        data.MinimumTime = (int) Math.Round (ratio * tmin);

        double n = data.AnswerPackages;
        double m = tminx / n;
        double av = ratio * m;
        double sd = ratio * Math.Sqrt ((tmaxx - n * m * m) / n);

        data.AverageTime = av;
        data.StandardDeviation = sd;

        if (data.LostPackagesPercentage >= 50)
          data.StatusFlag = SensorStatus.WARNING;
      }

      return new CheckResult (SensorStatus.OK);
    }

    public virtual void PingHost (ICMPSensorData pIcmpSensorData, Socket pSocket, EndPoint pEpServer, EndPoint pEpClient, int pSequenceNum, ref long pRMin, ref long pRMax, ref long pRSumTime, ref long pRSumTimeSquared)
    {
      int ret = 0;
      long dt = 0;
      int index = 0;
      IcmpPacket packet = new IcmpPacket ();
      packet.Type = pSocket.AddressFamily is AddressFamily.InterNetworkV6 ? (byte) 128 : (byte) 8;

      packet.SubCode = 0;
      packet.CheckSum = 0;
      packet.Identifier = (ushort) IPAddress.HostToNetworkOrder ((short) 1024);
      packet.SequenceNumber = (ushort) (pSequenceNum & 0xffff);

      const int DEFAULT_PAYLOAD_SIZE = 32;
      int pingData = DEFAULT_PAYLOAD_SIZE;
      packet.Data = new byte[pingData];

      for (index = 0; index < pingData; ++index)
      {
        packet.Data[index] = (byte) ('a' + (index%23));
      }

      int messagePacketSize = pingData + 8; //Good enough for our purpose
      byte[] icmpPacketBuffer = new byte[messagePacketSize];
      int packetsize = 0;

      /* Serialize the packets into byte arrays*/
      packetsize = Serialize (packet, icmpPacketBuffer, messagePacketSize, pingData);
      if (packetsize == SOCKET_ERROR)
      {
        throw new SensorCheckException (Properties.Resources.ICMPSensorSerializationOfTheIcmpPacketError);
      }

      // Prepare data from message which will be received in case of ICMP ECHO reply
      double doublepacketsize = Convert.ToDouble (packetsize);
      double doublearrsize = Math.Ceiling (doublepacketsize/2);
      int arraysize = Convert.ToInt32 (doublearrsize);

      //Change the packet into an UShort array;
      ushort[] icmpPacketBufferUshort = new ushort[arraysize];

      int dec = 0;
      int i;
      for (i = 0; i < arraysize; i++)
      {
        icmpPacketBufferUshort[i] = BitConverter.ToUInt16 (icmpPacketBuffer, dec);
        dec += 2;
      }

      /* Assigns the checksum to the packet header checksum field*/
      ushort checkSum = Checksum (icmpPacketBufferUshort, arraysize);
      packet.CheckSum = checkSum;

      /* Creates the byte array of the packet containing the checksum for sending*/
      byte[] sendbuf = new byte[messagePacketSize];
      packetsize = Serialize (packet, sendbuf, messagePacketSize, pingData);
      if (packetsize == SOCKET_ERROR)
      {
        throw new SensorCheckException (Properties.Resources.ICMPSensorSerializationOfTheIcmpPacketError);
      }

      m_Stopwatch.Reset ();
      m_Stopwatch.Start ();
      try
      {
        if (!pSocket.Connected)
        {
          try
          {
            pSocket.Connect (pEpServer);
          }
          catch (InvalidOperationException)
          {
            pSocket.Close ();
            pSocket.Dispose ();
            pSocket = new Socket (AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.Icmp);
            pSocket.Connect (pEpServer);
          }
        }
        while (true)
        {
          ret = pSocket.Send (sendbuf, messagePacketSize, SocketFlags.None);
          if (ret == SOCKET_ERROR)
          {
            throw new SensorCheckException (Properties.Resources.ICMPSensorSocketError);
          }
          var receiveBuffer = new byte[256];
          ret = 0;
          DateTime deadline = DateTime.UtcNow.AddMilliseconds (2000); // Mono restarts a receive timeout whenever a GC interrupts the call: poll up to a deadline
          do
          {
            while (!pSocket.Poll (Math.Max (0, (int) (deadline - DateTime.UtcNow).TotalMilliseconds) * 1000, SelectMode.SelectRead))
              if (DateTime.UtcNow >= deadline) throw new SocketException ((int) SocketError.TimedOut);
            ret = pSocket.Receive (receiveBuffer, 256, SocketFlags.None);
          } while (ret > 0 && !IsEchoReply (pSocket, receiveBuffer, ret, sendbuf));
          if (ret is SOCKET_ERROR)
          {
            pIcmpSensorData.LostPackages++;
            continue;
          }
          if (ret > 0)
          {
            Stopwatch.Stop ();
            dt = m_Stopwatch.ElapsedTicks;
            pIcmpSensorData.AnswerPackages++;
            pRSumTime = pRSumTime + dt;
            pRSumTimeSquared = pRSumTimeSquared + (dt*dt);
            if (pRMin > dt)
            {
              pRMin = dt;
            }
            if (pRMax < dt)
            {
              pRMax = dt;
            }
          }
          break;
        }
      }
      catch (SocketException socketException)
      {
        if (socketException.ErrorCode is 10060)
        {
          pIcmpSensorData.LostPackages++;
          return;
        }
        throw new SensorCheckException (string.Format (CultureInfo.CurrentCulture, Properties.Resources.ICMPSensorSocketException, socketException.Message), socketException);
      }
      catch (SecurityException securityException)
      {
        throw new SensorCheckException 
          (string.Format(CultureInfo.CurrentCulture, Properties.Resources.ICMPSensorSocketSecurityException, securityException.Message), 
          securityException);
      }
    }

    private static bool IsEchoReply (Socket pSocket, byte[] pReceived, int pLength, byte[] pSent)
    {
      bool v6 = pSocket.AddressFamily == AddressFamily.InterNetworkV6;
      int offset = v6 ? 0 : (pReceived[0] & 0x0f) * 4;
      if (pLength < offset + 8)
        return false;
      return pReceived[offset] == (v6 ? 129 : 0)
             && pReceived[offset + 4] == pSent[4] && pReceived[offset + 5] == pSent[5]
             && pReceived[offset + 6] == pSent[6] && pReceived[offset + 7] == pSent[7];
    }

    // Serialize the packet into byte array. Prepare it for sending over
    // a network socket. Return the size of the byte array
    private static int Serialize (IcmpPacket pPacket, byte[] pBuffer, int pPacketSize, int pPingData)
    {
      int dec = 0;

      int returnvalue;
      {
        var typeBytes = new byte[1];
        typeBytes[0] = pPacket.Type;
        var subCodeBytes = new byte[1];
        subCodeBytes[0] = pPacket.SubCode;
        var checkSumBytes = BitConverter.GetBytes (pPacket.CheckSum);
        var identifierBytes = BitConverter.GetBytes (pPacket.Identifier);
        var sequenceNumberBytes = BitConverter.GetBytes (pPacket.SequenceNumber);

        Array.Copy (typeBytes, 0, pBuffer, dec, typeBytes.Length);
        dec += typeBytes.Length;

        Array.Copy (subCodeBytes, 0, pBuffer, dec, subCodeBytes.Length);
        dec += subCodeBytes.Length;

        Array.Copy (checkSumBytes, 0, pBuffer, dec, checkSumBytes.Length);
        dec += checkSumBytes.Length;

        Array.Copy (identifierBytes, 0, pBuffer, dec, identifierBytes.Length);
        dec += identifierBytes.Length;

        Array.Copy (sequenceNumberBytes, 0, pBuffer, dec, sequenceNumberBytes.Length);
        dec += sequenceNumberBytes.Length;

        Array.Copy (pPacket.Data, 0, pBuffer, dec, pPingData);
      }

      dec += pPingData;

      if (dec != pPacketSize)
        return -1;
      returnvalue = dec;

      return returnvalue;
    }

    // Method to create the checksum of the ICMP packet
    public virtual ushort Checksum (ushort[] pBuffer, int pSize)
    {
      int cksum = 0;

      int counter = 0;

      while (pSize > 0)
      {
        cksum += Convert.ToInt32 (pBuffer[counter]);
        counter++;
        pSize--;
      }
      cksum = (cksum >> 16) + (cksum & 0xffff);
      cksum += (cksum >> 16);
      return (ushort) (~cksum);
    }

    public override string Target
    {
      get { return RemoteHost; }
    }
  }
}
