/*
 * Turns xAP messages into results for an event-driven sensor. Each instance registers with one
 * static XapListener when its lifetime or editor starts and deregisters when it ends. The listener
 * feeds messages to AsynchronousEvent, which skips heartbeats and stores the raw text of the first
 * other message as ClassSpecification. For each message it builds a generated XapSensorData
 * subclass from the message's class specifier, stores the raw text as Result, evaluates conditions
 * and may persist. ClassSpecifier re-parses the stored text, so CreateSensorData can give typed
 * data before the next message arrives. Check itself only reports OK.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using System.Data;

using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.MiscLibrary.SensorControls;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

using KCS.xAP.Framework.Message;
using KCS.xAP.Framework.Transport;

using log4net;

using NHibernate;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;

#endregion

namespace Cysaren.ServerSentinel.MiscLibrary.Sensors
{
  #region XapSensor

  /// <summary>
  /// Mapped as a joined subclass of Sensor keyed by Sensor_Id, and the editor's test button is
  /// turned off for it.
  /// </summary>
  [SentinelObject(
    HelpUrl = "Sensors_SpeedFanSensor.html"
    , TestButtonEnabled = false
    )]
  [SensorEditor(typeof(EditSensorXap))]
  [Key		(1, Column="Sensor_Id")]
  [SentinelSince(Version = "1.2.0.0")]
  [JoinedSubclass(0, ExtendsType = typeof(Sensor))]
  public class XapSensor : Sensor, IProvideInitialSetup, IReceiveEventDispatchData<xAPMessageEventArgs>, IEventbasedSensor, IUseCodeGeneration
  {
    #region private

    private static readonly ILog logger
      = LogManager.GetLogger(typeof (XapSensor));
    /// <summary>
    /// Static, so every XapSensor instance shares one listener; the XapListener property creates it
    /// on first use.
    /// </summary>
    private static XapListener m_XapListenerService = null;

    private string               m_Host;
    private string               m_MessageFilter			  = string.Empty;
    private string               m_ClassSpecification;
    /// <summary>
    /// Cached list behind EventDataFilter; null means it must be rebuilt from MessageFilter on the
    /// next read.
    /// </summary>
    private List<String>         m_EventDataFilter;
    /// <summary>
    /// Set to Unicast by LifetimeInitialize and to Promiscous by EditorInitialize, each time just
    /// before Register.
    /// </summary>
    private ListenMode           m_ListenMode;

    #endregion

    #region public properties

    #region Host

    private const string cHost = "Host";
    [LocalizedDescription(typeof(XapSensorData), "Host_Description")]
    [TemplateEngineSource(typeof(XapSensorData), "Host", "Sensor")]
    [LocalizedDisplayName(typeof(XapSensorData), "Host")]
    [ImportantProperty]
    [Property(Length = 255)]
    public virtual string Host
    {
			get { return m_Host; }
			// Cut to 255 characters to match the mapped column length.
			set {	m_Host = value.Truncate(255); }
    } // Host

    #endregion

    #region MessageFilter

    private const string cPropertyMessageFilter = "MessageFilter";
    [LocalizedDescription(typeof(XapSensorData), "MessageFilter_Description")]
    [TemplateEngineSource(typeof(XapSensorData), "MessageFilter", "Sensor")]
    [Property(Length = 512)]
    [ImportantProperty]
    [LocalizedDisplayName(typeof(XapSensorData), "MessageFilter")]
    public virtual string MessageFilter
    {
      get { return m_MessageFilter; }
      set 
      {
        m_MessageFilter = value.Truncate(512);
        // Drops the cached filter list, so EventDataFilter rebuilds it from the new filter text on
        // its next read.
        m_EventDataFilter = null;
      }
    } // MessageFilter

    #endregion

    #region ClassSpecification

    private const string cPropertyClassSpecification = "ClassSpecification";
    /// <summary>
    /// Holds the raw text of the first non-heartbeat message AsynchronousEvent received; it stays
    /// set after that.
    /// </summary>
    [Visibility(Visibility.Hidden)]
    [Browsable(false)]
    public virtual string ClassSpecification
    {
			get { return m_ClassSpecification; }
			set { m_ClassSpecification = value; }
    } // ClassSpecification

    #endregion

        #region ClassSpecifier

        /// <summary>
        /// Rebuilds the class specifier from the stored message text. It returns null while no text
        /// is stored or when the text does not parse as an xAP message.
        /// </summary>
        public virtual IClassSpecifier ClassSpecifier
        {
            get
            {
                string sClassSpecification = ClassSpecification;
                if (string.IsNullOrEmpty(sClassSpecification))
                {
                    logger.Debug("Unable to find previously found class specification.  Will generate one at processing the next xAP message.");
                    return null;
                }

                // The text is parsed again on every read; no specifier is cached.
                xAPRawMessage lRawMessage = new xAPRawMessage(ClassSpecification);
                xAPMessageReader lReader = new xAPMessageReader(lRawMessage);
                if (!lReader.IsxAPMessage())
                {
                    logger.Debug("Last specified class specification does not contain a valid xAP message.");
                    return null;
                }

                xAPMessage lMessage = lReader.ReadMessage();
                return CreateClassSpecifier(lMessage);
            }
        } // ClassSpecifier

        #endregion

    #region SensorData

    /// <summary>
    /// Lazily upgrades plain stored data to its generated subclass, under SensorDataLock. Data that
    /// is not XapSensorData, or that has no Result, is returned as stored. Data that is already a
    /// subclass of XapSensorData is returned directly.
    /// </summary>
    [XmlIgnore]
    public override SensorData SensorData
    {
        get
        {
            lock (SensorDataLock)
            {
                XapSensorData lInternalSensorData = base.SensorData as XapSensorData;
                if (null == lInternalSensorData)
                {
                    return base.SensorData;
                }
                if (null == lInternalSensorData.Result)
                {
                    return base.SensorData;
                }
                // True only for an exact XapSensorData. Its Result is turned into a generated
                // subclass, which replaces the stored data so the conversion runs once. If
                // GenerateInterface returns null, the old data is kept.
                if (!lInternalSensorData.GetType().IsSubclassOf(typeof(XapSensorData)))
                {
                    XapSensorData lResult = lInternalSensorData.GenerateInterface() as XapSensorData;
                    if (null != lResult)
                    {
                        base.SensorData = lResult;
                        return lResult;
                    }
                    return base.SensorData;
                }
                return lInternalSensorData;
            }
        }
        set
        {
            base.SensorData = value;
        }
    } // SensorData

    #endregion

    #region XapListener

    protected virtual ListenMode ListenMode
    {
      get { return m_ListenMode; }
      set { m_ListenMode = value; }
    } // ListenMode

    /// <summary>
    /// The listener is always created in Unicast mode, whatever this instance's ListenMode is.
    /// </summary>
    public virtual XapListener XapListener
    {
      get
      {
        if (null == m_XapListenerService)
        {
          m_XapListenerService = new XapListener(ListenMode.Unicast);
        }
        return m_XapListenerService;
      }
    } // XapListener

    #endregion

    #region LifetimeMode

    /// <summary>
    /// Persistent, so the sensor stays alive between checks to keep receiving events.
    /// </summary>
    public override LifetimeOperation LifetimeOperation
    {
      get
      {
        return LifetimeOperation.Persistent;
      }
    } // LifetimeMode

    #endregion

    #region SettingsInvalid

    public override SettingsStatus SettingsInvalid
    {
      get
      {
        return base.SettingsInvalid;
      }
    } // SettingsInvalid

    #endregion

    #region SettingsHints

    public override IEnumerable<string> SettingsHints
    {
      get
      {
        List<string> lResult = new List<string>();
        lResult.Add("No settings to change for this sensor.");
        // The fixed hint follows the base hints.
        return base.SettingsHints.Concat(lResult);
      }
    } // SettingsHints

    #endregion

    #region UseDefaultResponseTimeMechanism

    /// <summary>
    /// Off, because results come from incoming messages rather than from timed checks.
    /// </summary>
    protected override bool UseDefaultResponseTimeMechanism
    {
      get
      {
        return false;
      }
    }

    #endregion

    #region EventDataSource

    public virtual string EventDataSource
    {
      get
      {
        return string.Empty;
      }
    } // SensorEventSource

    #endregion

    #endregion

    #region CreateClassSpecifier

    #region CreateClassSpecifier

    /// <summary>
    /// Builds the specifier from the message header. The specification is the header class's full
    /// name, a dot, then the source value: class "a.b" and source "c.d" give "a.b.c.d". A missing
    /// header is logged and returns null. The casts throw InvalidCastException if the header values
    /// are of other types.
    /// </summary>
    public static ClassSpecifierXap CreateClassSpecifier(xAPMessage pMessage)
    {
      string lClassSpecification = string.Empty;
      xAPHeaderBase lHeader = pMessage.Header;
      if (null == lHeader)
      {
        logger.Error("Unable to get header class");
        return null;
      }
      lClassSpecification = ((xAPMultiComponentValue)lHeader.Class).FullName + "." + ((xAPPairValue)lHeader.Source).Value;
      if (string.IsNullOrEmpty(lClassSpecification))
      {
        logger.Error("Unable to retrieve full class specification.");
        return null;
      }

      return new ClassSpecifierXap(lClassSpecification, pMessage);
    } // CreateClassSpecifier

    #endregion

    #region CreateSensorData

    /// <summary>
    /// With a stored specification this gives the code-generated subclass instance; without one it
    /// gives a plain XapSensorData.
    /// </summary>
    public override SensorData CreateSensorData()
    {
      IClassSpecifier lClassSpecifier = ClassSpecifier;
      if (null != lClassSpecifier)
      {
        return CodeGenerator.Instance.CreateSensorDataInstance(lClassSpecifier, this);
      }
      return new XapSensorData();
    }

    #endregion

    #endregion

    #region CreateDefaultCondition

    /// <summary>
    /// The default condition is met when Result differs from the name of SensorStatus.OK. Result
    /// holds the raw message text, so it is met whenever that text is not "OK". The default mail
    /// action is attached.
    /// </summary>
    public override Condition CreateDefaultCondition()
    {
      ConditionRelation lResult
        = new ConditionRelation()
        {
          Name = Condition.DefaultConditionName,
          Description = string.Format(CultureInfo.CurrentCulture,
            Condition.DefaultConditionDescription, Name, GetType().Name),
          PropertyName = "Result",
          Operator = ConditionOperator.Different,
          Value = SensorStatus.OK.ToString()
        };
      lResult.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
      return lResult;
    } // CreateDefaultCondition

    #endregion

    #region GetLastPersistedSensorData

    /// <summary>
    /// Always queries XapSensorData, whatever type is passed in. Each hit is then converted to its
    /// generated subclass.
    /// </summary>
    protected override List<SensorData> GetLastPersistedSensorData(ISession pSession, int pValue, Type pSensorDataType)
    {
      List<SensorData> lResult = base.GetLastPersistedSensorData(pSession, pValue, typeof(XapSensorData));
      // Entries that are not XapSensorData, or for which GenerateInterface returns null (text that
      // is not an xAP message), are left out of the result.
      if(0 < lResult.Count)
      {
        List<SensorData> lTypedResult = new List<SensorData>();
        foreach (SensorData lData in lResult)
        {
          XapSensorData lInternalSensorData = lData as XapSensorData;
          if (null != lInternalSensorData)
          {
            XapSensorData lGeneratedSensorData = lInternalSensorData.GenerateInterface() as XapSensorData;
            if (null != lGeneratedSensorData)
            {
              lTypedResult.Add(lGeneratedSensorData);
            }
          }
        }
        lResult = lTypedResult;
      }
      return lResult;
    } // GetLastPersistedSensorData

    #endregion

    #region ResetSensorData

    /// <summary>
    /// Left empty, so the base reset is not run and the last received data stays in place.
    /// </summary>
    public override void ResetSensorData()
    {
    } // ResetSensorData

    #endregion

    #region EventDataFilter

    /// <summary>
    /// A single-element list holding MessageFilter, rebuilt after each MessageFilter change.
    /// </summary>
    public virtual IList<string> EventDataFilter
    {
      get
      {
        if (null == m_EventDataFilter)
        {
          m_EventDataFilter = new List<string>() { MessageFilter };
        }
        return m_EventDataFilter;
      }
    } // EventDataFilter

    #endregion

    #region AsynchronousEvent

    /// <summary>
    /// Called by the listener for every received message; nothing happens while execution is
    /// suppressed.
    /// </summary>
    public virtual void AsynchronousEvent(xAPMessageEventArgs pArgs)
    {
      if (SuppressExecution)
      {
        return;
      }

      xAPMessage lMessage = pArgs.Message;

      // Ignore heartbeat messages
      if (lMessage.IsHeartbeat())
      {
        return;
      }

      // Only the first non-heartbeat message sets the specification; later messages leave it as it
      // is.
      if (string.IsNullOrEmpty(ClassSpecification))
      {
        // Update class specification
        ClassSpecification = lMessage.Raw.Text;
      }
      // A new specifier is built from each message, so every result gets the property values of
      // its own message.
      ClassSpecifierXap lClassSpecifier = CreateClassSpecifier(lMessage);
      XapSensorData lSensorData;
      if (null != lClassSpecifier)
      {
        lSensorData = CodeGenerator.Instance.CreateSensorDataInstance(lClassSpecifier, this) as XapSensorData;
        lClassSpecifier.ApplyData(lSensorData, lClassSpecifier.PropertyDefinitionData);
      }
      else
      {
        lSensorData = CreateSensorData() as XapSensorData;
      }
      // The full raw message text becomes Result, and the check time is the local time of receipt.
      lSensorData.Result = lMessage.Raw.Text;
      lSensorData.CheckTime = DateTime.Now;
      CheckEventArgs lEventArgs = new CheckEventArgs(this);
      // Listeners on the after-check event may clear PersistResult before the new data is
      // assigned.
      OnAfterCheck(lEventArgs);
      SensorData = lSensorData;

      List<ConditionEvaluationException> lConditionErrors = new List<ConditionEvaluationException>();

      ConditionEventArgs lConditionArgs = new ConditionEventArgs(this);
      // Conditions are evaluated only after SensorData holds the new data, so they see this
      // message's values.
      bool lConditionsMet = ProcessConditions(lConditionErrors, lConditionArgs);
      // The result is persisted only if both the after-check handlers and the condition processing
      // leave PersistResult set, and only while a WatchConfig instance exists.
      if (lEventArgs.PersistResult)
      {
        lEventArgs.PersistResult = lConditionArgs.PersistResult;
      }

      if (lEventArgs.PersistResult)
      {
        if (WatchConfig.InstanceAvailable)
        {
          // Persist result
          Sensor.PersistCheckResult(lSensorData, true);
        }
      }

      ResetAvailability();

      // Display errors
      if (lConditionsMet && (0 < lConditionErrors.Count))
      {
        // Errors are logged only when the conditions were also met.
        logger.Error("Sensor execution failed.");
        foreach (ConditionEvaluationException lException in lConditionErrors)
        {
          logger.Error(lException.Message);
          logger.InfoFormat("With the following stack trace: {0}", lException.StackTrace);
        }
      }
    } // AsynchronousEvent

    #endregion

    #region Lifetime

    #region LifetimeInitialize

    /// <summary>
    /// Registers with the shared listener only if base initialization succeeds; otherwise it
    /// returns false without registering.
    /// </summary>
    public override bool LifetimeInitialize()
    {
      if (!base.LifetimeInitialize())
      {
        return false;
      }

      // live behavior
      ListenMode = ListenMode.Unicast;
      XapListener.Register(this);

      // done
      return true;
    } // LifetimeInitialize

    #endregion

    #region LifetimeDestruct

    public override void LifetimeDestruct()
    {
      // Deregisters before the base teardown runs.
      XapListener.Deregister(this);
      base.LifetimeDestruct();
    }

    #endregion

    #endregion

    #region Editing

    #region EditorInitialize

    /// <summary>
    /// The editor listens in Promiscous mode, so messages can be seen while the sensor is being set
    /// up.
    /// </summary>
    public override void EditorInitialize()
    {
      base.EditorInitialize();

      // editing behavior
      ListenMode = ListenMode.Promiscous;
      XapListener.Register(this);
    } // EditorInitialize

    #endregion

    #region EditorDestruct

    public override void EditorDestruct()
    {
      // Mirrors EditorInitialize, deregistering before the base editor teardown.
      XapListener.Deregister(this);
      base.EditorDestruct();
    }

    #endregion

    #endregion

    #region SetupInitialValues

    #region SetupInitialValues

    public virtual void SetupInitialValues()
    {
      // The only initial value; MessageFilter starts as an empty string.
      Host = "localhost";
    } // SetupInitialValues

    #endregion

    #endregion

    #region CopyTo

    public override void CopyTo(Sensor pDestinationSensor)
    {
      // Locks the source first, then the destination, for the whole base copy.
      lock (this)
      {
        lock (pDestinationSensor)
        {
          base.CopyTo(pDestinationSensor);
        }
      }
    } // CopyTo

    #endregion

    #region Check
    /// <summary>
    /// Returns OK; real results come only through AsynchronousEvent.
    /// </summary>
    public override CheckResult Check()
    {
      return new CheckResult(SensorStatus.OK);
    }
    #endregion

    #region MigrateSchema

    /// <summary>
    /// Adds a binary "port" column to the "sensor" table if it does not already exist.
    /// </summary>
    [Description("Migrates the database schema to the most actual version")]
    public static void MigrateSchema(IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
    {
      pIConfigureNHibernate.CreateIfNotExists(pSession, "sensor", "port", new SqlType(DbType.Binary));
    } // MigrateSchema

    #endregion

    #region Construct

    #region XapSensor

    public XapSensor()
      : base()
    {
    } // XapSensor

    #endregion

    #endregion
  } // XapSensor

  #endregion
} // Jam.ServerSentinel.MiscLibrary.Sensors
