/*
 * Abstract, persisted base for sensors that measure something under a scan path on a host, mapped
 * as an NHibernate joined subclass of Sensor keyed by Sensor_Id. ScanPath and Host are capped at
 * 1024 characters to match their mapped column length, and each raises a change notification.
 * Information, Target and UncPath are all derived from these two values. UncPath keeps a local
 * path for the local host and otherwise tries to turn the path into a UNC path for the remote
 * host, returning an empty string on failure.
 */
using System;
using System.Globalization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  //=========================================================================
  //
  // SizeSensor
  //
  //=========================================================================
  [JoinedSubclassAttribute(0, ExtendsType = typeof(Sensor))]
  [KeyAttribute(1, Column = "Sensor_Id")]
  public abstract class SizeSensor : Sensor
  {
    #region Constants
    /// <summary>
    /// Icon keys shared by subclasses for the property tool strip and similar displays.
    /// </summary>
    protected const string cIcon = "sensorFolder_16";
    protected const string cLargeIcon = "sensorFolder_32";

    /// <summary>
    /// Used both as the resource key for the localized display name and as the template engine
    /// source name.
    /// </summary>
    private const string cScanPath = "ScanPath";
    private const string cHost = "Host";
    protected const string cDefaultScanPath = "C:\\";
    #endregion

    #region Members
    /// <summary>
    /// Starts empty rather than null, so ScanPath reads as empty until SetupInitialValues or a
    /// setter assigns it.
    /// </summary>
    private string m_ScanPath = string.Empty;
    private string m_Host = "127.0.0.1";
    #endregion

    #region Dynamic properties
    //-----------------------------------------------------------------------
    // ScanPath
    //-----------------------------------------------------------------------
    [ImportantProperty]
    [TemplateEngineToolStripIconAttribute(cIcon)]
    [LocalizedDisplayName(typeof(SizeSensor), cScanPath)]
    [TemplateEngineSourceAttribute(typeof(SizeSensor), cScanPath, "Sensor")]
    [LocalizedDescriptionAttribute(typeof(SizeSensor), "ScanPath_Description")]
    [PropertyAttribute(Length = 1024)]
    public virtual string ScanPath
    {
      get
      {
        return m_ScanPath;
      }
      set
      {
        // The cut to 1024 characters matches the Length of the mapped column.
        m_ScanPath = value.Truncate(1024);
        OnPropertyChanged(() => ScanPath);
      }
    }

    //-----------------------------------------------------------------------
    // Host
    //-----------------------------------------------------------------------
    [ImportantProperty]
    [TemplateEngineToolStripIconAttribute(cIcon)]
    [LocalizedDescriptionAttribute(typeof(SizeSensor), "Host_Description")]
    [PropertyAttribute(Length = 1024)]
    [LocalizedDisplayName(typeof(SizeSensor), cHost)]
    [TemplateEngineSourceAttribute(typeof(SizeSensor), cHost, "Sensor")]
    public virtual string Host
    {
      get
      {
        return m_Host;
      }
      set
      {
        m_Host = value.Truncate(1024);
        OnPropertyChanged(() => Host);
      }
    }

    //-----------------------------------------------------------------------
    // Information
    //-----------------------------------------------------------------------
    [TemplateEngineToolStripIconAttribute(cIcon)]
    [TemplateEngineSourceAttribute(typeof(SizeSensor), "Information", "Sensor")]
    public override string Information
    {
      get
      {
        // Fills the localized SizeSensorInformation format with the scan path and the host. Either
        // value falls back to the common unspecified text when it is null.
        return string.Format(CultureInfo.CurrentCulture, Properties.Resources.SizeSensorInformation,
          ScanPath ?? Properties.Resources.CommonUnspecifiedValue,
          Host ?? Properties.Resources.CommonUnspecifiedValue);
      }
    }

    //-----------------------------------------------------------------------
    // Target
    //-----------------------------------------------------------------------
    public override string Target
    {
      get
      {
        // The host being scanned serves as the sensor's target.
        return Host;
      }
    }

    //-----------------------------------------------------------------------
    // UncPath
    //-----------------------------------------------------------------------
    protected virtual string UncPath
    {
      get
      {
        // No UNC path is needed for the local host.
        if (Network.IsLocalHost(Host))
        {
          // For the local host, the scan path is used exactly as entered.
          return ScanPath;
        }
        var scanPath = UncHelper.GetUniversalPath(ScanPath, Host);

        // If the scan path could not be converted into a UNC path, no UNC path is returned.
        return scanPath.Equals(ScanPath) ? string.Empty : scanPath;
      }
    }
    #endregion

    #region Constructor
    //-----------------------------------------------------------------------
    // SizeSensor
    //-----------------------------------------------------------------------
    protected SizeSensor()
    {
    }
    #endregion

    #region Methods
    //-----------------------------------------------------------------------
    // SetupInitialValues
    //-----------------------------------------------------------------------
    public virtual void SetupInitialValues()
    {
      // Assigns through the property setters, so truncation and change notifications apply just as
      // for user edits.
      Host = "127.0.0.1";
      ScanPath = "C:\\";
    }

    //-----------------------------------------------------------------------
    // CheckIntervalDefaultMillis
    //-----------------------------------------------------------------------
    public override long CheckIntervalDefaultMillis
    {
      get
      {
        // 3600000 ms = 60 × 60 × 1000, one check per hour by default.
        return 3600000; 
      }
    }
    #endregion
  }
}
