/*
 * Holds the monitored configuration as observable collections of conditions, sensors and actions,
 * together with the sensor log data and the state of its filter. Each collection is created on
 * first read, and the three main ones attach their collection-changed handler at that point.
 * Actions are split into views: entries marked Removed, pending new actions, and a sorted
 * selectable list built from both. The filter and time-window setters store the value and raise
 * PropertyChanged; some of them also mark the filter as modified. The two custom events swap their
 * delegate lists without locks, and the worker-thread flag is read and written under a lock on the
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;

using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Database;
using Cysaren.ComponentModel;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Management;

using Action = Cysaren.ServerSentinel.Core.Actions.Action;


namespace Cysaren.ServerSentinel.Model
{
    public sealed partial class ConfiguredObjects : IDisposable, INotifyPropertyChanged
    {
        #region Fields

        // message loop handling
        private bool m_InOnSensorPropertyChanged;

        //
        private static ConfiguredObjects m_ConfiguredSensors;

        // this thread
        private Thread m_Thread;

        // the dispatcher, to be used with WPF
        private readonly Dispatcher m_UiDispatcher;


        // for settings
        private ObservableCollection<Condition> m_ConditionCollection;
        /// <summary>
        /// Internal rather than private, so other code in the same assembly can set this flag.
        /// </summary>
        internal bool m_IgnoreCollectionChangeEvents;

        // for settings
        private ObservableCollection<Sensor> m_Sensors;
        internal bool m_IgnoreActionCollectionChangeEvents;

        private ObservableCollection<Action> m_Actions;

        /// <summary>
        /// Created lazily like the other lists, but no collection-changed handler is ever attached
        /// to it.
        /// </summary>
        private IList<Condition> m_RemovableCondtions;

        // event when an action is removed or added
        private EventHandler m_AvailableActionChanged = null;

        // event when a sensor is modified
        private EventHandler<SensorEventArgs> m_SensorModified = null;

        /// <summary>
        /// Pending actions kept apart from Actions; AvailableActions merges them into its result.
        /// </summary>
        private ObservableCollection<Action> m_NewActions;

        // log display
        private SortableBindingList<SensorData> m_SensorDataCollection;

        // cache of all logs, filtered
        private List<SensorData> m_FilteredSensorDataCollection;

        // flag to stop the thread
        private bool m_ThreadRunning = false;

        // flag to suppress change events
        private bool m_SuppresChangeEvent = false;

        #region Filter
        /// <summary>
        /// Filter state for the log view; the setters below write these fields.
        /// </summary>
        private bool m_SensorDataFilterWasModified;
        private Cysaren.ServerSentinel.Core.Sensors.Sensor m_SensorDataFilter = null;
        private DateTime? m_SensorDataDateFrom = null;
        private DateTime? m_SensorDataDateTo = null;

        private bool m_IsFilterActive = false;
        private string m_FilterProperty;
        private string m_FilterValue;
        private string m_FilterOperator;
        private EventHandler<FilterObjectsChangedEventArgs> m_FilterObjectsChanged = null;
        private EventHandler m_FilterDataObjectModified = null;
        #endregion Filter

        #region Notification
        private EventHandler<NotificationItemEventArgs> m_ShowInNotificationListEvent = null;
        #endregion Notification

        /// <summary>
        /// Stored handler delegates, so the same instance can later be passed to an event's -= to
        /// unsubscribe.
        /// </summary>
        private PropertyChangedEventHandler m_SensorPropertyChangedHandler;
        private PropertyChangedEventHandler m_ConditionPropertyChangedHandler;
        private PropertyChangedEventHandler m_PropertyChanged;

        #endregion Fields


        #region Events
        // event when an action is removed or added
        public event EventHandler AvailableActionChanged
        {
            // Lock-free subscribe: combine the handler into the last list read, then install it
            // only if the field still holds that list. If another thread swapped the field in
            // between, CompareExchange returns that newer list, the check fails, and the loop
            // retries with it. For example, if A and B subscribe at once, one CAS wins and the
            // other retries on [A] to give [A, B].
            add
            {
                EventHandler l_Prev = null;
                EventHandler l_Curr = m_AvailableActionChanged;
                do
                {
                    l_Prev = l_Curr;
                    var l_Next = (EventHandler)Delegate.Combine(l_Prev, value);
                    l_Curr = Interlocked.CompareExchange(ref m_AvailableActionChanged, l_Next, l_Prev);
                }
                while (l_Curr != l_Prev);
            }
            // Same retry loop with Delegate.Remove. Removing a handler that was never added leaves
            // the list unchanged, and the first CAS succeeds.
            remove
            {
                EventHandler l_Prev = null;
                EventHandler l_Curr = m_AvailableActionChanged;
                do
                {
                    l_Prev = l_Curr;
                    var l_Next = (EventHandler)Delegate.Remove(l_Prev, value);
                    l_Curr = Interlocked.CompareExchange(ref m_AvailableActionChanged, l_Next, l_Prev);
                }
                while (l_Curr != l_Prev);
            }
        }

        // event when an action is added or removed
        public void OnAvailableActionChanged()
        {
            // Does nothing when there are no subscribers; otherwise it passes a new empty
            // EventArgs.
            if (m_AvailableActionChanged != null)
            {
                m_AvailableActionChanged(this, new EventArgs());
            }
        }

        // event when a sensor was modified
        public event EventHandler<SensorEventArgs> SensorModified
        {
            // Uses the same compare-and-swap loop as AvailableActionChanged, applied to
            // m_SensorModified.
            add
            {
                EventHandler<SensorEventArgs> l_Prev = null;
                EventHandler<SensorEventArgs> l_Curr = m_SensorModified;
                do
                {
                    l_Prev = l_Curr;
                    var l_Next = (EventHandler<SensorEventArgs>)Delegate.Combine(l_Prev, value);
                    l_Curr = Interlocked.CompareExchange(ref m_SensorModified, l_Next, l_Prev);
                }
                while (l_Curr != l_Prev);
            }
            remove
            {
                EventHandler<SensorEventArgs> l_Prev = null;
                EventHandler<SensorEventArgs> l_Curr = m_SensorModified;
                do
                {
                    l_Prev = l_Curr;
                    var l_Next = (EventHandler<SensorEventArgs>)Delegate.Remove(l_Prev, value);
                    l_Curr = Interlocked.CompareExchange(ref m_SensorModified, l_Next, l_Prev);
                }
                while (l_Curr != l_Prev);
            }
        }

        // raises the event that a sensor was modified
        public void OnSensorModified(Sensor pSensor, NotifyCollectionChangedAction pAction)
        {
            // The NotifyCollectionChangedAction tells subscribers whether the sensor was added,
            // removed, replaced, and so on.
            if (m_SensorModified != null)
            {
                this.m_SensorModified(this, new SensorEventArgs(pSensor, pAction));
            }
        }
        #endregion


        #region PropertyName
        /// <summary>
        /// Property names as string constants, for code that compares or raises names without the
        /// lambda helper.
        /// </summary>
        public const string cPropertySensorDataFilter = "SensorDataFilter";
        public const string cPropertySensorDataLimit = "SensorDataLimit";
        public const string cPropertyActualizeDB = "ActualizeDB";
        public const string cPropertySensorDataDateFrom = "SensorDataDateFrom";
        public const string cPropertySensorDataDateTo = "SensorDataDateTo";
        public const string cPropertyIsFilterActive = "IsFilterActive";
        public const string cPropertyFilterProperty = "FilterProperty";
        public const string cPropertyFilterValue = "FilterValue";
        public const string cPropertyFilterOperator = "FilterOperator";
        #endregion

        #region Properties
        /// <summary>
        /// Polls the wait handle with a zero timeout, so this returns at once: true if it is
        /// signalled, false otherwise.
        /// </summary>
        private bool ThreadWakeUpIsSet
        {
            get { return manualResetEvent.WaitOne(0, false); }
        }

        /// <summary>
        /// Static, so the value is shared by the whole process rather than stored per instance.
        /// </summary>
        public static bool ApplicationRestarted
        {
            get { return m_ApplicationRestarted; }
            set { m_ApplicationRestarted = value; }
        }

        private Dispatcher UiDispatcher
        {
            get { return m_UiDispatcher; }
        }

        /// <summary>
        /// The handler is attached only in the branch that creates the collection, so repeated
        /// reads do not subscribe twice.
        /// </summary>
        public ObservableCollection<Condition> Conditions
        {
            get
            {
                if (m_ConditionCollection == null)
                {
                    m_ConditionCollection = new ObservableCollection<Condition>();

                    // register for events, but only once
                    m_ConditionCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(OnConditionCollectionChanged);
                }

                return m_ConditionCollection;
            }
        }

        public ObservableCollection<Sensor> Sensors
        {
            get
            {
                if (m_Sensors == null)
                {
                    m_Sensors = new ObservableCollection<Sensor>();

                    // register for events, but only once
                    m_Sensors.CollectionChanged += new NotifyCollectionChangedEventHandler(OnSensorCollectionChanged);
                }

                return m_Sensors;
            }
        }

        /// <summary>
        /// Returns the live dictionary, so changes made by the caller show up here.
        /// </summary>
        public Dictionary<long, Action> ActionsDictionary
        {
            get { return m_ActionsDictionary; }
        }

        public ObservableCollection<Action> Actions
        {
            get
            {
                if (m_Actions == null)
                {
                    m_Actions = new ObservableCollection<Action>();

                    // register for events, but only once
                    m_Actions.CollectionChanged += new NotifyCollectionChangedEventHandler(OnActionCollectionChanged);
                }

                return m_Actions;
            }
        }

        public IList<Condition> RemovableCondtions
        {
            get
            {
                if (m_RemovableCondtions == null)
                {
                    m_RemovableCondtions = new List<Condition>();
                }

                return m_RemovableCondtions;
            }
        }

        /// <summary>
        /// Builds a new list on every read, so changing the result does not change Actions.
        /// </summary>
        public List<Action> RemovableActions
        {
            get
            {
                IEnumerable<Action> l_Removables = Actions.Where(x => x.ModificationState == ModificationState.Removed);
                var l_ActionsToBeRemoved = new List<Action>();

                foreach (object l_Current in l_Removables)
                {
                    Action l_Action = l_Current as Action;
                    if (l_Action != null)
                    {
                        l_ActionsToBeRemoved.Add(l_Action);
                    }
                }
                return l_ActionsToBeRemoved;
            }
        }


        /// <summary>
        /// No collection-changed handler is attached here, so adding to this collection does not go
        /// through the handlers the other collections use.
        /// </summary>
        public ObservableCollection<Action> NewActions
        {
            get
            {
                if (m_NewActions == null)
                {
                    m_NewActions = new ObservableCollection<Action>();
                }
                return m_NewActions;
            }
        }

        // action list to be used in a combobox where you can select the new action
        public IList<Action> AvailableActions
        {
            // Entries in Actions marked Removed are dropped, NewActions are appended, and the
            // result is sorted by Name. For example, Actions {Mail, Beep (Removed)} plus
            // NewActions {Log} gives [Log, Mail]. A new list is built on every read.
            get
            {
                IList<Action> l_AvailableActions = new List<Action>(Actions.Where(x => x.ModificationState != ModificationState.Removed));
                l_AvailableActions = l_AvailableActions.Concat(NewActions).OrderBy(x => x.Name).ToList();
                return l_AvailableActions;
            }
        }


        public SortableBindingList<SensorData> SensorDataCollection
        {
            get
            {
                if (m_SensorDataCollection == null)
                {
                    m_SensorDataCollection = new SortableBindingList<SensorData>();
                }
                return m_SensorDataCollection;
            }
        }

        /// <summary>
        /// Setting null is allowed; the next get replaces it with a new empty list.
        /// </summary>
        public List<SensorData> FilteredSensorDataCollection
        {
            get
            {
                if (m_FilteredSensorDataCollection == null)
                {
                    m_FilteredSensorDataCollection = new List<SensorData>();
                }
                return m_FilteredSensorDataCollection;
            }

            set
            {
                m_FilteredSensorDataCollection = value;
            }
        }

        public Dictionary<long, Sensor> SensorsDictionary
        {
            get { return m_SensorsDictionary; }
        }

        public IList<DatabaseOperation> DatabaseOperationsToBePerformed
        {
            get { return m_DatabaseOperationsToBePerformed; }
        }

        /// <summary>
        /// Returns whatever is in the static field, which is null until something assigns it.
        /// </summary>
        public static ConfiguredObjects Instance
        {
            get { return m_ConfiguredSensors; }
        }

        /// <summary>
        /// Both accessors lock the instance, so a flag written on one thread is seen by the other.
        /// </summary>
        private bool ThreadRunning
        {
            get
            {
                bool l_Value;

                lock (this)
                {
                    l_Value = m_ThreadRunning;
                }

                return l_Value;
            }

            set
            {
                lock (this)
                {
                    m_ThreadRunning = value;
                }
            }
        }

        /// <summary>
        /// A plain field with no lock, unlike ThreadRunning.
        /// </summary>
        public bool SuppresChangeEvent
        {
            get
            {
                return m_SuppresChangeEvent;
            }

            set
            {
                m_SuppresChangeEvent = value;
            }
        }

        /// <summary>
        /// Object.Equals also handles null on either side. The filter is marked modified and the
        /// event raised only when the value really changes.
        /// </summary>
        public Sensor SensorDataFilter
        {
            get
            {
                return m_SensorDataFilter;
            }

            set
            {
                if (!Object.Equals(value, m_SensorDataFilter))
                {
                    m_SensorDataFilter = value;
                    SetSensorDataFilterModified();
                    OnPropertyChanged(TypeSafePropertyChanged.GetPropertyName(() => SensorDataFilter));
                }
            }
        }

        /// <summary>
        /// Start time of the time window of shown messages
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public DateTime? SensorDataDateFrom
        {
            get { return m_SensorDataDateFrom; }
            // A change means the HasValue flags differ, or the values differ. The HasValue test is
            // needed because GetValueOrDefault maps null to DateTime.MinValue: going from null to
            // MinValue would otherwise look unchanged. Two nulls compare equal and raise nothing.
            set
            {
                System.Nullable<DateTime> l_Prev = m_SensorDataDateFrom;
                System.Nullable<DateTime> l_SensorDataDateFrom = value;
                bool l_ValueTypesNotSame = l_Prev.HasValue != l_SensorDataDateFrom.HasValue;
                bool l_DifferentValues = l_Prev.GetValueOrDefault() != l_SensorDataDateFrom.GetValueOrDefault();
                bool l_DateFromDateToChanged = l_ValueTypesNotSame ? true :
                  l_DifferentValues;
                if (l_DateFromDateToChanged)
                {
                    m_SensorDataDateFrom = value;
                    OnPropertyChanged(TypeSafePropertyChanged.GetPropertyName(() => SensorDataDateFrom));
                }
            }
        }

        /// <summary>
        /// End time of the time window of shown messages
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public DateTime? SensorDataDateTo
        {
            get { return m_SensorDataDateTo; }
            // Same change test as SensorDataDateFrom. Like that setter, and unlike
            // SensorDataFilter, this one only raises PropertyChanged.
            set
            {
                System.Nullable<DateTime> l_Prev = m_SensorDataDateTo;
                System.Nullable<DateTime> l_SensorDataDateTo = value;

                bool l_ValueTypesNotSame = l_Prev.HasValue != l_SensorDataDateTo.HasValue;
                bool l_DifferentValues = l_Prev.GetValueOrDefault() != l_SensorDataDateTo.GetValueOrDefault();
                bool l_DateFromDateToChanged
                    = l_ValueTypesNotSame ? true :
                  l_DifferentValues;

                if (l_DateFromDateToChanged)
                {
                    m_SensorDataDateTo = value;
                    OnPropertyChanged(TypeSafePropertyChanged.GetPropertyName(() => SensorDataDateTo));
                }
            }
        }

        /// <summary>
        /// Limit of last entries of the messages, -1 means that the list contains all available messages
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(-1)]
        public int SensorDataLimit
        {
            // The value lives in the application settings, not in this object, so it is shared
            // with anything else that reads Settings.Gui.View.DataLimit.
            get
            {
                return Settings.Gui.View.DataLimit;
            }
            // There is no equality check, so setting the same value still marks the filter
            // modified and raises the event.
            set
            {
                Settings.Gui.View.DataLimit = value;

                SetSensorDataFilterModified();
                OnPropertyChanged(TypeSafePropertyChanged.GetPropertyName(() => SensorDataLimit));
            }
        }

        /// <summary>
        /// The setter always calls SetSensorDataFilterObjectModified and raises PropertyChanged,
        /// even when the value is the same.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool IsFilterActive
        {
            get
            {
                return m_IsFilterActive;
            }
            set
            {
                m_IsFilterActive = value;
                SetSensorDataFilterObjectModified();
                OnPropertyChanged(TypeSafePropertyChanged.GetPropertyName(() => IsFilterActive));
            }
        }

        /// <summary>
        /// Like IsFilterActive, the setter accepts any value, including null, and always marks the
        /// filter object modified before raising the event.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string FilterProperty
        {
            get
            {
                return m_FilterProperty;
            }
            set
            {
                m_FilterProperty = value;
                SetSensorDataFilterObjectModified();
                OnPropertyChanged(TypeSafePropertyChanged.GetPropertyName(() => FilterProperty));
            }
        }
        #endregion Properties

    }
}
