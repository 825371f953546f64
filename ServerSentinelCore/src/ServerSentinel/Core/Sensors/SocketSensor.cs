using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  /// <summary>
  /// Performing a check by sending to the specified host a byte stream.
  /// </summary>
  [JoinedSubclass(0, ExtendsType = typeof(NetworkSensor))]
  [Key(1, Column = "NetworkSensor_Id")]
  public abstract class SocketSensor : NetworkSensor
  {
    #region Member variables

    /// <summary>
    /// Identifier for the remote host property.
    /// </summary>
    public const String cPropertyRemoteHost = "RemoteIP";

    /// <summary>
    /// Identifier for the remote port property.
    /// </summary>
    public const String cPropertyRemotePort = "RemotePort";
    
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the remote IP address or host name.
    /// </summary>
    [LocalizedDisplayName(typeof(SocketSensor), cPropertyRemoteHost)]
    [LocalizedDescription(typeof(SocketSensor), "RemoteIP_Description")]
    [Property(Length = 255)]
    [ImportantProperty]
    [TemplateEngineSource(typeof(SocketSensor), cPropertyRemoteHost, Sensor.cSensorName)]
    [TemplateEngineToolStripIcon("sensor_http_16")]
    public virtual String RemoteIp
    {
      get { return m_RemoteIp; }
      set
      {
        m_RemoteIp = value.Truncate(255);

        OnPropertyChanged(cPropertyRemoteHost);
      }
    }

    /// <summary>
    /// Gets or sets the remote port.
    /// </summary>
    [LocalizedDisplayName(typeof(SocketSensor), cPropertyRemotePort)]
    [LocalizedDescription(typeof(SocketSensor), "RemotePort_Description")]
    [Property]
    [ImportantProperty]
    [TemplateEngineSource(typeof(SocketSensor), cPropertyRemotePort, Sensor.cSensorName)]
    [TemplateEngineToolStripIcon("sensor_http_16")]
    public virtual Int32 RemotePort
    {
      get { return m_RemotePort; }
      set
      {
        m_RemotePort = value;

        this.OnPropertyChanged(cPropertyRemotePort);
      }
    }

    /// <summary>
    /// Verifies the sensor settings for consistency.
    /// </summary>
    [XmlIgnore]
    public override SettingsStatus SettingsInvalid
    {
      get
      {
        SettingsStatus lBaseStatus = base.SettingsInvalid;

        // Initialize tooltip hint list
        var lTempHintList = new List<String>();

        // Add the hints from the base sensor class
        foreach (var lTempHint in base.SettingsHints)
        {
          lTempHintList.Add(lTempHint);
        }

        SettingsStatus lSettingsValid = SettingsStatus.Valid;
        String lRegEx = Properties.Resources.SocketSensorSettingsValidIP;

        // Check whether the remote IP address was set
        if (this.RemoteIp == null)
        {
          lTempHintList.Add(Properties.Resources.SocketSensorSettingsInvalidIP);
          lSettingsValid = SettingsStatus.Invalid;
        }
        else if (Regex.IsMatch(this.RemoteIp, lRegEx))
        {
          try
          {
            /*Valid IP addresses don't end with a '.' or '.-', so we'll check IP address 
              format here by validating if each segment is between 0 and 255*/
            var lSplitAddress = this.RemoteIp.Split('.');
            if (lSplitAddress.Length != 4)
            {
              lTempHintList.Add(Properties.Resources.SocketSensorSettingsInvalidIP);
              lSettingsValid = SettingsStatus.Invalid;
            }
            else
            {
              for (Int32 i = 0; i < lSplitAddress.Length; i++)
              {
                Int32 lNumericSegment;
                if (!Int32.TryParse(lSplitAddress[i], out lNumericSegment))
                {
                  lTempHintList.Add(Properties.Resources.SocketSensorSettingsInvalidIP);
                  lSettingsValid = SettingsStatus.Invalid;
                }
                else if (Convert.ToInt32(lSplitAddress[i], CultureInfo.CurrentCulture) < 0
                  || Convert.ToInt32(lSplitAddress[i], CultureInfo.CurrentCulture) > 255)
                {
                  lTempHintList.Add(Properties.Resources.SocketSensorSettingsInvalidIP);
                  lSettingsValid = SettingsStatus.Invalid;
                }
              }
            }
          }
          catch (ArgumentOutOfRangeException)
          {
            lTempHintList.Add(Properties.Resources.SocketSensorSettingsInvalidIP);
            lSettingsValid = SettingsStatus.Invalid;
          }
          catch (NullReferenceException)
          {
            lTempHintList.Add(Properties.Resources.SocketSensorSettingsInvalidIP);
            lSettingsValid = SettingsStatus.Invalid;
          }
        }
        else
        {
          Boolean lIsNetBiosHostName = false;

          #region check against known network host names

          foreach (var lHostName in NetworkBrowser.NetworkComputers)
          {
            if (lHostName.Equals(this.RemoteIp, StringComparison.OrdinalIgnoreCase))
            {
              lIsNetBiosHostName = true;
              break;
            }
          }

          #endregion

          #region check against a reserved host name

          if (!lIsNetBiosHostName)
          {
            if (Properties.Resources.SocketSensorRemoteHostValidIP.Equals(this.RemoteIp, StringComparison.OrdinalIgnoreCase))
            {
              lIsNetBiosHostName = true;
            }
          }

          #endregion

          if (lIsNetBiosHostName)
          {
            // It's a known host name, so the settings stay valid
            lSettingsValid = SettingsStatus.Valid;
          }
          else
          {
            // Check whether the host name is valid domain name
            if (!this.RemoteIp.ValidateDomainName())
            {
              IPAddress lAddress;
              if (!IPAddress.TryParse(this.RemoteIp, out lAddress))
              {
                lTempHintList.Add(Properties.Resources.ICMPSensorSettingsInvalidRemoteHost);
                lSettingsValid = SettingsStatus.Invalid;
              }
            }
            else
            {
              lSettingsValid = SettingsStatus.Valid;
            }
          }
        }

        this.m_SettingsHints = lTempHintList.ToArray();

        // Valid socket settings report the state of the base sensor class
        return lSettingsValid == SettingsStatus.Valid ? lBaseStatus : lSettingsValid;
      }
    }

    /// <summary>
    /// Gets the hints for the settings.
    /// </summary>
    /// <value>The hints.</value>
    [XmlIgnore]
    public override IEnumerable<String> SettingsHints
    {
      get { return m_SettingsHints; }
    }

    /// <summary>
    /// Set the the default values of the sensor.
    /// </summary>
    public virtual void SetupInitialValues()
    {
      RemoteIp = Properties.Resources.SocketSensorDefaultIp;
      RemotePort = Convert.ToInt32(Properties.Resources.SocketSensorDefaultPort, CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// The IP address or host name of the server that will be tested.
    /// </summary>
    public override String Target
    {
      get { return this.RemoteIp; }
    }

    #endregion

    #region Member variables

    /// <summary>
    /// Settings hint array.
    /// </summary>
    private String[] m_SettingsHints = new String[0];

    /// <summary>
    /// Holds the IP address of the remote device being queried
    /// </summary>
    private String m_RemoteIp;

    /// <summary>
    /// Holds the IP port number that will be queried
    /// </summary>
    private Int32 m_RemotePort;

    #endregion

    #region Methods

    /// <summary>
    /// Check the server based on the  sensor instance.
    /// </summary>
    /// <remarks>
    /// This method is overridden.
    /// </remarks>
    /// <returns></returns>
    public abstract override CheckResult Check();

    #endregion
  }
}
