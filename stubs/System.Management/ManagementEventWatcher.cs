/*
 * Stand-in for the WMI host: intrinsic events (__InstanceCreationEvent, __InstanceModificationEvent,
 * __InstanceDeletionEvent) of the class named by "TargetInstance ISA 'Class'", found by polling that class
 * every WITHIN interval (1 s if none) and comparing with the instances seen before, as WMI does for
 * classes without an event provider.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace System.Management
{
    public class ManagementEventWatcher : Component
    {
        private readonly BlockingCollection<ManagementBaseObject> m_Pending = new BlockingCollection<ManagementBaseObject>();
        private Dictionary<string, ManagementBaseObject> m_Known;
        private Timer m_Timer;
        private bool m_Asynchronous;
        private readonly object m_Lock = new object();

        public ManagementEventWatcher()
            : this(new ManagementScope(), new EventQuery(), null)
        {
        }

        public ManagementEventWatcher(string pQuery)
            : this(new ManagementScope(), new EventQuery(pQuery), null)
        {
        }

        public ManagementEventWatcher(EventQuery pQuery)
            : this(new ManagementScope(), pQuery, null)
        {
        }

        public ManagementEventWatcher(string pScope, string pQuery)
            : this(new ManagementScope(pScope), new EventQuery(pQuery), null)
        {
        }

        public ManagementEventWatcher(ManagementScope pScope, EventQuery pQuery)
            : this(pScope, pQuery, null)
        {
        }

        public ManagementEventWatcher(ManagementScope pScope, EventQuery pQuery, EventWatcherOptions pOptions)
        {
            Scope = pScope ?? new ManagementScope();
            Query = pQuery;
            Options = pOptions ?? new EventWatcherOptions();
        }

        public ManagementScope Scope { get; set; }

        public EventQuery Query { get; set; }

        public EventWatcherOptions Options { get; set; }

        public event EventArrivedEventHandler EventArrived;

        public event StoppedEventHandler Stopped;

        /// <summary>
        /// Delivers the events to EventArrived on a thread of its own until Stop.
        /// </summary>
        public void Start()
        {
            lock (m_Lock)
            {
                m_Asynchronous = true;
                Subscribe();
            }
        }

        public void Stop()
        {
            lock (m_Lock)
            {
                var lWasRunning = m_Timer != null;
                if (m_Timer != null) m_Timer.Dispose();
                m_Timer = null;
                m_Known = null;
                m_Asynchronous = false;
                if (lWasRunning && Stopped != null) Stopped(this, new StoppedEventArgs(ManagementStatus.NoError));
            }
        }

        /// <summary>
        /// The next event (the first call starts watching); ManagementStatus.Timedout after Options.Timeout.
        /// </summary>
        public ManagementBaseObject WaitForNextEvent()
        {
            lock (m_Lock) Subscribe();
            ManagementBaseObject lEvent;
            var lTimeout = Options.Timeout == TimeSpan.MaxValue ? Timeout.Infinite : (int)Options.Timeout.TotalMilliseconds;
            if (!m_Pending.TryTake(out lEvent, lTimeout))
                throw new ManagementException(ManagementStatus.Timedout, "Timed out");
            return lEvent;
        }

        private WqlQuery m_Parsed;
        private WmiClass m_TargetClass;

        private void Subscribe()
        {
            if (m_Timer != null) return;
            Scope.EnsureConnected();
            m_Parsed = Wql.Parse(Query == null ? null : Query.QueryString);
            var lEventClass = m_Parsed.ClassName;
            // Only the four intrinsic instance event classes are accepted here, and any other
            // class throws InvalidClass. System.Management also watches extrinsic event classes,
            // which this stub does not support.
            if (!new[] { "__InstanceCreationEvent", "__InstanceModificationEvent", "__InstanceDeletionEvent", "__InstanceOperationEvent" }
                .Any(x => string.Equals(x, lEventClass, StringComparison.OrdinalIgnoreCase)))
                throw new ManagementException(ManagementStatus.InvalidClass, "Invalid class");
            var lTarget = m_Parsed.Where == null ? null : m_Parsed.Where.FindIsa("TargetInstance");
            if (lTarget == null)
                throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query: no TargetInstance ISA class");
            m_TargetClass = Repository.GetClass(Scope.NamespaceName, lTarget);
            m_Known = Snapshot();
            var lInterval = m_Parsed.Within > TimeSpan.Zero ? m_Parsed.Within : TimeSpan.FromSeconds(1);
            m_Timer = new Timer(Poll, null, lInterval, lInterval);
        }

        private Dictionary<string, ManagementBaseObject> Snapshot()
        {
            var lSnapshot = new Dictionary<string, ManagementBaseObject>(StringComparer.OrdinalIgnoreCase);
            foreach (var lInstance in m_TargetClass.Instances(Scope.NamespaceName))
                lSnapshot[(string)lInstance.SystemProperties["__RELPATH"].Value] = lInstance;
            return lSnapshot;
        }

        private void Poll(object pState)
        {
            List<ManagementBaseObject> lEvents;
            lock (m_Lock)
            {
                if (m_Timer == null || m_Known == null) return;
                Dictionary<string, ManagementBaseObject> lNow;
                try
                {
                    lNow = Snapshot();
                }
                catch (Exception)
                {
                    return;
                }
                lEvents = new List<ManagementBaseObject>();
                var lClass = m_Parsed.ClassName;
                foreach (var lPair in lNow)
                {
                    ManagementBaseObject lBefore;
                    if (!m_Known.TryGetValue(lPair.Key, out lBefore))
                        lEvents.Add(CreateEvent("__InstanceCreationEvent", lPair.Value, null));
                    else if (!SameValues(lBefore, lPair.Value))
                        lEvents.Add(CreateEvent("__InstanceModificationEvent", lPair.Value, lBefore));
                }
                foreach (var lPair in m_Known.Where(x => !lNow.ContainsKey(x.Key)))
                    lEvents.Add(CreateEvent("__InstanceDeletionEvent", lPair.Value, null));
                m_Known = lNow;
                lEvents = lEvents.Where(x => string.Equals(lClass, "__InstanceOperationEvent", StringComparison.OrdinalIgnoreCase) ||
                                             string.Equals(lClass, (string)x.SystemProperties["__CLASS"].Value, StringComparison.OrdinalIgnoreCase))
                                 .Where(x => m_Parsed.Where.Evaluate(x)).ToList();
            }
            foreach (var lEvent in lEvents)
            {
                if (m_Asynchronous)
                {
                    var lHandler = EventArrived;
                    if (lHandler != null) lHandler(this, new EventArrivedEventArgs(lEvent));
                }
                else
                    m_Pending.Add(lEvent);
            }
        }

        private static bool SameValues(ManagementBaseObject pBefore, ManagementBaseObject pNow)
        {
            foreach (PropertyData lData in pNow.Properties)
            {
                var lOld = pBefore.Properties.Find(lData.Name);
                var lOldValue = lOld == null ? null : lOld.Value;
                if (lOldValue is Array || lData.Value is Array)
                {
                    if (!(lOldValue is Array && lData.Value is Array && ((Array)lOldValue).Cast<object>().SequenceEqual(((Array)lData.Value).Cast<object>())))
                        return false;
                }
                else if (!Equals(lOldValue, lData.Value))
                    return false;
            }
            return true;
        }

        private ManagementBaseObject CreateEvent(string pEventClass, ManagementBaseObject pTarget, ManagementBaseObject pPrevious)
        {
            var lEvent = new ManagementBaseObject { NamespaceName = Scope.NamespaceName };
            lEvent.SetProperty("TargetInstance", CimType.Object, false, pTarget);
            if (pPrevious != null) lEvent.SetProperty("PreviousInstance", CimType.Object, false, pPrevious);
            lEvent.SetProperty("TIME_CREATED", CimType.UInt64, false, (ulong)DateTime.UtcNow.ToFileTimeUtc());
            lEvent.SetProperty("SECURITY_DESCRIPTOR", CimType.UInt8, true, null);
            lEvent.SetSystemProperty("__CLASS", CimType.String, false, pEventClass);
            lEvent.SetSystemProperty("__GENUS", CimType.SInt32, false, 2);
            return lEvent;
        }

        protected override void Dispose(bool pDisposing)
        {
            if (pDisposing) Stop();
            base.Dispose(pDisposing);
        }
    }
}
