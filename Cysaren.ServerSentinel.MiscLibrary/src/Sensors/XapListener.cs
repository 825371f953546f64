/*
 * Turns xAP traffic into dispatched events from two sources: messages received by a
 * heartbeat-sending listener configured from resource settings, and raw xAP text carried in
 * notification items of the configured objects. Both paths parse a message, record its source
 * device instance in a shared filter cache and pass it to the base dispatcher through
 * EventOccured, which checks MatchFilter for each receiver. StartListening creates the listener
 * once; a new one is built only after StopListening clears it. The cache is guarded by locking the
 * dictionary itself, and each new entry raises FilterCacheChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Cysaren.ServerSentinel.Model;
using Cysaren.ServerSentinel.MiscLibrary.Resources;
using Cysaren.DataModel.Utils;
using Cysaren.Utils;


using KCS.xAP.Framework.Configurator;
using KCS.xAP.Framework.Message;
using KCS.xAP.Framework.Transport;

using log4net;

namespace Cysaren.ServerSentinel.MiscLibrary.Sensors
{
// ReSharper disable InconsistentNaming

  public class XapListener : EventDispatcher<xAPMessageEventArgs>
  {
    // ********************************************************************
    // private fields
    // ********************************************************************

    #region private fields

    private xAPListenerWithHeartbeat m_Listener;
    /// <summary>
    /// Keys are the distinct source device instances seen so far; values are always null, so the
    /// dictionary serves only as a set.
    /// </summary>
    private readonly Dictionary<string, object> m_FilterCache = new Dictionary<string, object>();

    private bool m_CatchAllMessageTypes = true;
    
    private static readonly ILog logger = LogManager.GetLogger(typeof(XapListener));

    #endregion

    // ********************************************************************
    // public properties
    // ********************************************************************

    #region public properties

    public xAPListenerWithHeartbeat ListenerInstance
    {
      get
      { 
        return m_Listener;
      }
    }

    public virtual bool CatchAllMessageTypes
    {
      get
      {
        return m_CatchAllMessageTypes;
      }

      set
      {
        m_CatchAllMessageTypes = value;
      }
    }

    public List<string> FilterCache
    {
      get
      {
        lock (m_FilterCache)
        {
          // The keys are copied while the lock is held, so callers get a snapshot that later
          // additions do not change.
          return m_FilterCache.Keys.ToList();  
        }
      }
    }
    #endregion

    #region xAP Instance

    /// <summary>
    /// Activate callback 
    /// </summary>
    private void XapListenerRegisterEvents ()
    {
      // Attaching this handler is what lets received messages reach
      // OnXapEventUnfilteredMessageReceived.
      if (Listener != null)
      {
        ListenerInstance.eventUnfilteredMessageReceived += OnXapEventUnfilteredMessageReceived;
      }
    }

    /// <summary>
    /// Deactivate callback
    /// </summary>
    private void XapListenerUnregisterEvents()
    {
      if (Listener != null)
      {
        if (ListenerInstance != null)
          ListenerInstance.eventUnfilteredMessageReceived -= OnXapEventUnfilteredMessageReceived;
      }
    }
    
    // ********************************************************************
    // public methods
    // ********************************************************************
    public override void StartListening()
    {
      // A non-null listener means an earlier call succeeded, so calling again does nothing instead
      // of building a second listener.
      if (ListenerInstance != null)
        return;

      // own address on the xAP network, port from the library's resources
      var lConfiguration = new xAPConfiguration(Resources.XapSensor.XapSource + "." + System.Environment.MachineName.ToLowerInvariant(), Resources.XapSensor.XapUid)
      {
        Port = Convert.ToInt32(Resources.XapSensor.XapPort, System.Globalization.CultureInfo.InvariantCulture),
        BroadcastAddress = System.Net.IPAddress.Loopback,
        HeartbeatInterval = Convert.ToInt32(Resources.XapSensor.XapHeartbeatInterval, System.Globalization.CultureInfo.InvariantCulture)
      };

      // If the socket cannot be opened, the error is logged and m_Listener stays null, so no
      // network messages arrive; notification items are still handled below, and a later call can
      // try again.
      try
      {
        m_Listener = new xAPListenerWithHeartbeat(lConfiguration);
        XapListenerRegisterEvents();
        logger.InfoFormat("Listening for xAP messages on port {0}", lConfiguration.Port);
      }
      catch (System.Net.Sockets.SocketException lException)
      {
        logger.ErrorFormat("Cannot listen for xAP messages on port {0}: {1}", lConfiguration.Port, lException.Message);
      }

      // messages the service passed on as notification items
      if (ConfiguredObjects.Instance != null)
      {
        // Removing before adding keeps a single subscription when StartListening runs more than
        // once, for instance after a failed start.
        ConfiguredObjects.Instance.NotificationItemProcessed -= OnInstanceNotificationItemProcessed;
        ConfiguredObjects.Instance.NotificationItemProcessed += OnInstanceNotificationItemProcessed;
      }
    }

    public override void StopListening()
    {
      // release resources
      if (ListenerInstance != null)
      {
        XapListenerUnregisterEvents();              
        logger.Info("Stop listening for events");
        // The handler is detached before the listener is disposed.
        ListenerInstance.Dispose();                
      }

      // Cleared even when no listener existed, so the next StartListening builds a new
      // configuration and listener.
      m_Listener = null;
    }
    
    #endregion

    // ********************************************************************
    // protected methods
    // ********************************************************************  

    protected void AddToFilterCache(String pFilterString)
    {
      // The add and the event both happen under the lock, so FilterCacheChanged fires once per
      // distinct string; the string is passed as the sender, with null event args.
      lock (m_FilterCache)
      {
        if (!m_FilterCache.ContainsKey(pFilterString))
        {
          m_FilterCache.Add(pFilterString, null); // poor mans hash set. value is not used at all.

          // inform
          FilterCacheChanged?.Invoke(pFilterString, null);
        }
      }
    }
    // ********************************************************************
    // events
    // ********************************************************************

    public event EventHandler FilterCacheChanged;
    /// <summary>
    /// Unless the mode is Promiscous, a message whose target does not match this listener's own
    /// source address is dropped; messages with no target are kept.
    /// </summary>
    protected virtual void OnXapEventUnfilteredMessageReceived (object pSender, xAPMessageEventArgs pArgs)
    {
      // a message for another target is none of ours
      if (ListenMode != ListenMode.Promiscous && pArgs.Message.Header.Target != null && !pArgs.Message.Header.Target.Matches(ListenerInstance.Configuration.Source))
        return;
      // On this path the source is cached before dispatch, while the notification path dispatches
      // first and then caches.
      AnalyzeMessage(pArgs.Message);
      EventOccured (pArgs);
    }

    #region overrides
    public XapListener(ListenMode pListenMode) : base(pListenMode)
    {   
    }

    /// <summary>
    /// Create prepared listener from SQL storage data, add listener to 
    /// domain manager
    /// </summary>
    private void OnInstanceNotificationItemProcessed(object pSender, NotificationItemEventArgs pArgs)
    {
      // ignore non-xap notification items
      var lItem = pArgs.NotificationItem as NotificationItemXap;
      if (lItem == null)
      {
        return;
      }

      // The stored raw text is parsed as xAP again; if it is not a valid xAP message it is not
      // dispatched, but the item is still marked as handled below.
      var lRaw = new xAPRawMessage(lItem.RawMessage);
      
      var lReader = new xAPMessageReader(lRaw);
      
      if (lReader.IsxAPMessage())
      {
        var lMessage = lReader.ReadMessage();

        this.EventOccured(new xAPMessageEventArgs(lMessage, new System.Net.IPEndPoint(0, 0)));
        AddToFilterCache(lMessage.Header.Source.VendorDeviceInstance);
      }

      // suppress further event dispatching for this interface
      pArgs.CancelNotify = true;
    }


    /// <summary>
    /// Decides for each receiver whether a message is delivered. Heartbeats never are. Any other
    /// message passes only when its source device instance equals one of the receiver's filter
    /// strings, compared ordinally and case-sensitively. An empty filter list therefore matches
    /// nothing. For example, filter "a.b.c" matches source "a.b.c" but not "A.B.C".
    /// </summary>
    public override bool MatchFilter(IReceiveEventDispatchData<xAPMessageEventArgs> pEventData, xAPMessageEventArgs pArgs)
    {
      xAPMessage lMessage = pArgs.Message;
      if (lMessage.IsHeartbeat())
      {
        return false;     // ignore heartbeats in receive events
      }

      // check, if a message filter has been defined
      foreach (string lVendor in pEventData.EventDataFilter)
      {
        if (lVendor.Equals(lMessage.Header.Source.VendorDeviceInstance))
        {
          return true;
        }
      }
      return false;
    }
    #endregion

    /// <summary>
    /// A null message is ignored. Otherwise only the source device instance is recorded, and
    /// AddToFilterCache skips strings it already holds.
    /// </summary>
    private void AnalyzeMessage(xAPMessage pMessage)
    {
      if (pMessage == null)
        return;

      var lFilter = pMessage.Header.Source.VendorDeviceInstance;
      AddToFilterCache(lFilter);
    }
  // ReSharper restore InconsistentNaming
  }
}
