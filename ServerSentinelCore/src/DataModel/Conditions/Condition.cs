/*
 * Abstract base for sensor conditions, mapped to the "Conditions" table through NHibernate
 * attributes. It holds a name, description, active flag, optional exclusion times and an
 * observable list of associated actions, and raises PropertyChanged when these change.
 * ActionRequired(Sensor, ConditionEventArgs) picks an evaluation mode from ConsecutiveMatches and
 * calls the per-data ActionRequired overload, which subclasses override, against the current
 * sensor data and, for some modes, against recent persisted data. MatchedConsecutively is the
 * counter shared by the consecutive-match mode and UpdateMatchedConsecutively. MigrateSchema moves
 * exclusion times from actions onto conditions when the foreign key is first added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Time;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using log4net;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.DataModel.Conditions 
{
	[Compare]
	[Class(Table = "Conditions", Polymorphism = PolymorphismType.Explicit)]
	public abstract class Condition: IActivatable, IIdentifiable, INotifyPropertyChanged, IDescriptive
	{
		#region Constants

		protected const string cConditionNameIcon = "a16";

		protected const string cConditionOperatorIcon = "lesser16";

		protected const string cConditionValueIcon = "four16";

		protected const string cConditionGroup = "Condition";

		public const string cPropertyActive = "Active";

		public const string cPropertyAssociatedActions = "AssociatedActions";

		public const string cPropertyName = "Name";

		public const string cPropertyTemplateName = "ConditionName";

		public const string cPropertyConditionMatched = "ConditionMatched";

		public const string cPropertyDescription = "Description";

		public const string cPropertyConsecutiveMatches = "ConsecutiveMatches";

		/// <summary>
		/// Special ConsecutiveMatches values: 0 selects the first-match mode, -1 is the default and
		/// is compared against the PerformAlways mode, and values below -1 encode a required run
		/// length.
		/// </summary>
		public const int cPerformOnce = 0;

		public const int cPerformAlways = -1;

		private const string cPropertyExclusionTimes = "ExclusionTimes";

		public const string cConditionMatchedTemplate = "[$ConditionMatched$]";

		private const string cPropertyMatchedConsecutively = "MatchedConsecutively";

		#endregion Constants

		/// <summary>
		/// Cached action ids, built on first read from AssociatedActions or assigned directly
		/// during deserialization.
		/// </summary>
		private long[] m_SerializableAssociatedActions = null;


		private IList<Action> m_AssociatedActions = null;

		private string m_Name = null;

		private string m_Description = null;

		private int m_MatchedConsecutively = 0;

		private ExclusionTimes m_ExclusionTimes = null;

		/// <summary>
		/// Last value seen by PropertyChangedEvaluation, passed by ref so overrides can keep it
		/// between evaluations.
		/// </summary>
		private string m_LastValue = null;

		/// <summary>
		/// Set once in the constructor so the same delegate instance is attached to and detached
		/// from each action list.
		/// </summary>
		private readonly NotifyCollectionChangedEventHandler AssociatedActionsCollectionChangedEventHandler;

		public const string cMatchConditioVaribale = "[$ConditionMatched$]";

		#region Events
		public virtual event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Properties

		public abstract string GetHumanReadableDescription(string pMessage, Type pSensorDataType);

		public virtual long[] SerializableAssociatedActions
		{
			get
			{
				// The array is built only when empty, so later changes to AssociatedActions do not
				// refresh it.
				if (m_SerializableAssociatedActions == null)
				{
					m_SerializableAssociatedActions = new long[AssociatedActions.Count];

					int i = 0;
					foreach (Action action in AssociatedActions)
					{
						m_SerializableAssociatedActions[i++] = action.Id;
					}
				}
				return m_SerializableAssociatedActions;
			}
			set
			{
				m_SerializableAssociatedActions = value;
			}
		}

		[XmlIgnore()]
		[LocalizedDescription(typeof(Condition), "ConditionMatched_Description")]
		[TemplateEngineSource(cPropertyConditionMatched, cConditionGroup, cConditionOperatorIcon)]
		[Visibility(Visibility.None)]
		[LocalizedDisplayName(typeof(Condition), cPropertyConditionMatched)]
		[TemplateEngineToolStripIcon(cConditionNameIcon)]
		public virtual string ConditionMatched
		{
			// Always empty; the property exists so the template engine can offer it as a source
			// under the "ConditionMatched" name.
			get { return string.Empty; }
		}

		/// <summary>
		/// An Id of -1 tells NHibernate the entity is unsaved; new ids come from the native
		/// generator using uid_sequence.
		/// </summary>
		[Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1")]
		[Generator(1, Class = "native")]
		[Browsable(false)]
		[Param(2, Name = "sequence", Content = "uid_sequence")]
		public virtual long Id
		{
			get	{ return m_Id; }
			set	{ m_Id = value;	}
		}
		private long m_Id = -1;

		/// <summary>
		/// Get and sets associated actions
		/// </summary>
		[Key(1, Column = "Id_Condition")]
		[List
		(
			0,
			Name = cPropertyAssociatedActions,
			Table = "MM_Condition_Action",
			Lazy = CollectionLazy.Extra,
			Cascade = "save-update, replicate",
			CollectionTypeType = typeof(NHibernate.Collection.Observable.ObservableListType<Action>)
		)]
		[Compare]
		[Browsable(false)]
		[Index(2, Column="Order_Index")]
		[XmlIgnore]
		[ManyToMany(3, Column="Id_Action", ClassType = typeof(Action))]
		public virtual IList<Action> AssociatedActions
		{
			get
			{
				// Lazily creates an observable list wired to the change handler, so adding or
				// removing actions raises PropertyChanged for AssociatedActions.
				if (m_AssociatedActions == null)
				{
					ObservableCollection<Action> observableAssociatedActions = new ObservableCollection<Action>();
					observableAssociatedActions.CollectionChanged += AssociatedActionsCollectionChangedEventHandler;
					m_AssociatedActions = observableAssociatedActions;

				}
				return m_AssociatedActions;
			}
			set
			{
				if (m_AssociatedActions != value)
				{
					// The handler is detached from the old list first, otherwise that list would
					// keep raising events for this condition.
					if (m_AssociatedActions is INotifyCollectionChanged)
					{
						((INotifyCollectionChanged)m_AssociatedActions).CollectionChanged -= AssociatedActionsCollectionChangedEventHandler;
					}
					m_AssociatedActions = value;
					// Setting null leaves the field empty, so the next read creates a fresh, empty
					// observable list.
					if (m_AssociatedActions != null)
					{
						if (m_AssociatedActions is INotifyCollectionChanged)
						{
							((INotifyCollectionChanged)m_AssociatedActions).CollectionChanged += AssociatedActionsCollectionChangedEventHandler;
						}
						else
						{
							logger.WarnFormat("The object in question {0} does not support change events", m_AssociatedActions);
						}
					}
					OnPropertyChanged(cPropertyAssociatedActions);
				}
			}
		}

		/// <summary>
		/// Get and sets nthe name of the condition
		/// </summary>
		[TemplateEngineSource(cPropertyTemplateName, cConditionGroup,cConditionOperatorIcon)]
		[Category("1 " + cConditionGroup)]
		[LocalizedDisplayName(typeof(Condition), cPropertyTemplateName)]
		[Description("A descriptive name of the condition")]
		[LocalizedDescription(typeof(Condition), "ConditionName_Description")]
		[Property(Length = 255)]
		[TemplateEngineToolStripIcon(cConditionNameIcon)]
		public virtual string Name
		{
			get { return m_Name; }
			set
			{
				// Truncated to 255 characters to fit the mapped column length; the event is raised
				// even when the value is unchanged.
				m_Name = value.Truncate(255);
				OnPropertyChanged(cPropertyName);
			}
		}

		[Category("1 " + cConditionGroup)]
		[Property(Length = 100)]
		[Description("A short description of up to 100 characters")]
		public virtual string Description
		{
			get { return m_Description; }
			set
			{
				// Truncated to the 100-character column length.
				m_Description = value.Truncate(100);
				OnPropertyChanged(cPropertyDescription);
			}
		}

		[Category("1 " + cConditionGroup)]
		[Description("If true the condition is currently active (the default)")]
		[DefaultValue(true)]
		[Property(Column = "IsActive")]
		public virtual bool Active
		{
			get { return m_Active; }
			set
			{
				if (m_Active != value)
				{
					m_Active = value;
					OnPropertyChanged(cPropertyActive);
				}
			}
		}
		private bool m_Active= true;

		/// <summary>
		/// Stored in the "Inverted" column; the value chooses the evaluation mode used by
		/// ActionRequired.
		/// </summary>
		[Property(Column = "Inverted")]
		[DefaultValue(cPerformAlways)]
		[Browsable(false)]
		[Description("If this property is set to true, the condition always evaluates to true if met, if this property is set to false ")]
		public virtual int ConsecutiveMatches
		{
			get { return m_ConsecutiveMatches; }
			set
			{
				if (m_ConsecutiveMatches != value)
				{
					m_ConsecutiveMatches = value;
					OnPropertyChanged(cPropertyConsecutiveMatches);
				}
			}
		}
		private int m_ConsecutiveMatches = cPerformAlways;

		/// <summary>
		/// The readable formate of the inverted property
		/// </summary>
		private ConditionEvaluationEnum ConsecutiveMatchesReadable
		{
			get
			{
				return (ConditionEvaluationEnum) ConsecutiveMatches;
			}
		}

		[Property]
		[LocalizedDisplayName(typeof(Condition), cPropertyMatchedConsecutively)]
		[LocalizedDescription(typeof(Condition), "MatchedConsecutively_Description")]
		[TemplateEngineSource(cPropertyMatchedConsecutively, cConditionGroup, cConditionOperatorIcon)]
		[XmlIgnore]
		[Description("If this property is set to true, the condition always evaluates to true if met, if this property is set to false ")]
		[DefaultValue(0)]
		[Browsable(false)]
		[TemplateEngineToolStripIcon(cConditionNameIcon)]
		public virtual int MatchedConsecutively
		{
			get { return m_MatchedConsecutively; }
			set { m_MatchedConsecutively = value; }
		}

		[Category("1 " + cConditionGroup)]
		[Visibility(Visibility.None)]
		[LocalizedDescription(typeof(Condition), "ExclusionTimes_Description")]
		[LocalizedDisplayName(typeof(Condition), cPropertyExclusionTimes)]
		[ManyToOne(0, Name = cPropertyExclusionTimes, Lazy = Laziness.Proxy, ClassType = typeof(ExclusionTimes), Cascade = "all")]
		[Browsable(false)]
		public virtual ExclusionTimes ExclusionTimes
		{
			set { m_ExclusionTimes = value; }
			get { return m_ExclusionTimes; }
		}

		#endregion Properties

		#region Public Methods & Properties

		#region Default Resources
		public static string DefaultConditionName => ServerSentinel.Core.Properties.Resources.DefaultConditionName;

		public static string DefaultConditionDescription => ServerSentinel.Core.Properties.Resources.CommonDefaultConditionFor;
		#endregion


		#region Exclusion Times

		/// <summary>
		/// Determines whether the given datetime is within the condition's exclusion times
		/// </summary>
		public virtual bool IsWithinExcludedTime(DateTime pDateTime)
		{
			// Without exclusion times the condition is never excluded.
			if (ExclusionTimes == null)
			{
				return false;
			}
			else
			{
				return ExclusionTimes.IsWithinExcludedTime(pDateTime);
			}
		}

		#endregion Exclusion Times

		/// <summary>
		/// Finds the next action to evaluate based on the given the
		/// the number of consecutive matches and the type of condition
		/// (i.e. change in sensor data or both current and past sensor data)
		/// </summary>
		/// <param name="pSensor">Sensor to use for actions related to the sensor</param>
		/// <param name="pConditionEventArgs">Additional args to use during the evaluation</param>
		public virtual bool ActionRequired(Sensor pSensor, ConditionEventArgs pConditionEventArgs)
		{
			if (pSensor == null)
				throw new ArgumentNullException("pSensor");

			// Stays null, so LoadSensorData always reads from the datastore in the modes below.
			List<SensorData> sensorDatas = null;

			// Plain match on the current data; this is the result when no mode below applies.
			bool performAction = ActionRequired(pSensor, pSensor.SensorData);

			// A non-null result from the hook decides the outcome directly and skips every mode;
			// pConditionEventArgs is only read after this point.
			bool? ret = PropertyChangedEvaluation(pSensor, ref m_LastValue);
			if (ret.HasValue)
				return ret.Value;

			if (ConsecutiveMatchesReadable == ConditionEvaluationEnum.PerformAlways || pConditionEventArgs.AlwaysEvaluate)
				return ActionRequired(pSensor, pSensor.SensorData);

			// Converts ConsecutiveMatches to a count: -4 gives 3 consecutive matches, while 0
			// gives 1 entry to load.
			int times = 0;
			if (ConsecutiveMatches < -1)
				times = -1 - ConsecutiveMatches;
			else
				times = 1 + ConsecutiveMatches;

			// Later branches overwrite earlier ones, so the last applicable mode decides the
			// result.
			if (ConsecutiveMatches < -1)
				performAction = ActionRequieredConsecutiveMatches(pSensor, times);
			if (ConsecutiveMatchesReadable == ConditionEvaluationEnum.PerformNegotiateCondition)
				performAction = ActionRequieredNegotiateCondition(pSensor, sensorDatas, times);
			if (ConsecutiveMatches == cPerformOnce)
				performAction = ActionRequiredPerfomanceOnce(pSensor, sensorDatas, times);
			return performAction;
		}

		/// <summary>
		/// Performs the action only if the condition has been met the found number of consecutive times
		/// Was specified by the user. Otherwise increments times matched
		/// </summary>
		private bool ActionRequieredConsecutiveMatches(Sensor pSensor, int pTimes)
		{
			// Updates the shared counter itself, which is why UpdateMatchedConsecutively skips
			// this mode.
			bool actionRequired = ActionRequired(pSensor, pSensor.SensorData);

			//Reset Data
			if (!actionRequired)
				MatchedConsecutively = 0;
			else
				MatchedConsecutively += 1;

			// True only on the exact match count: with pTimes 3, the third consecutive match
			// returns true, the fourth and later return false until a miss resets the counter.
			if (MatchedConsecutively == pTimes)
			{
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Checks the current sensor data and the match 
		///	for the last given sensor data
		/// </summary>
		private bool ActionRequieredNegotiateCondition(Sensor pSensor, List<SensorData> pSensorDatas, int pTimes)
		{
			// Signals the change from matched to not matched: true only when the current data
			// fails and the first loaded entry matched.
			bool actionRequiredCurrent = ActionRequired(pSensor, pSensor.SensorData);

			pSensorDatas = LoadSensorData(pSensor, pSensorDatas, pTimes);
			if (pSensorDatas != null)
			{
				if (pSensorDatas.Count >= 1)
				{
					if (!actionRequiredCurrent)
					{
						return ActionRequired(pSensor, pSensorDatas[0]);
					}
					return false;
				}
			}
			// No loaded history (null or empty) never triggers the action.
			return false;
		}

		/// <summary>
		///  Performs action if the conditions is met for the first time 
		///	for the given sensor data
		/// </summary>
		private bool ActionRequiredPerfomanceOnce(Sensor pSensor, List<SensorData> pSensorDatas, int pTimes)
		{
			// A miss on the current data never triggers the action.
			bool actionRequiredCurrent = ActionRequired(pSensor, pSensor.SensorData);
			if (!actionRequiredCurrent)
				return false;
			
			pSensorDatas = LoadSensorData(pSensor, pSensorDatas, pTimes);
			// With no history, including after a load failure, a current match returns true;
			// otherwise true only if at least one loaded entry did not match, e.g. loaded [match,
			// miss] gives true, [match, match] gives false.
			if (pSensorDatas.Count > 0)
			{
				actionRequiredCurrent = false;
				foreach (SensorData sensorData in pSensorDatas)
				{
					bool check = ActionRequired(pSensor, sensorData);
					actionRequiredCurrent |= !check;
				}
			}
			return actionRequiredCurrent;
		}

		/// <summary>
		/// Determines if the condition is met
		/// </summary>
		/// <param name="pSensor">Persited Sensor</param>
		/// <param name="pSensorData">Unpersisted Sensor Data</param>
		/// <returns>True if the condition is met</returns>
		public virtual bool ActionRequired(Sensor pSensor, SensorData pSensorData)
		{
			// Base rule never matches; subclasses override this to test their sensor data, and
			// every mode above depends on it.
			logger.Debug("ActionRequired for Sensor Data");
			return false;
		}

		/// <summary>
		/// Loads "amount" of persisted sensor data entries from datastore
		/// If amount == 0, no data will be removed
		/// </summary>
		private static List<SensorData> LoadSensorData(Sensor pSensor, List<SensorData> pSensorDatas, int matches)
		{
			// A null list is read from the datastore under the shared session lock in a
			// read-committed transaction; any exception yields an empty list instead of
			// propagating.
			if (pSensorDatas == null)
			{
				try
				{
					using (ISynchronizeSession sessionLock = WatchConfig.Instance.SessionAccess.Lock)
					using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
					{
						using (ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
						{
							pSensorDatas = pSensor.GetLastPersistedSensorData(session, matches);
							session.Transaction.Commit();
						}
						session.Close();
					}
				}
				catch
				{
					pSensorDatas = new List<SensorData>();
				}
			}
			else
			{
				// A given list is copied and trimmed from the end to at most matches entries, e.g.
				// 5 entries with matches 2 removes the last 3; when matches is at least the count
				// nothing is removed.
				pSensorDatas = new List<SensorData>(pSensorDatas);
				int toRemove = pSensorDatas.Count - matches;
				int removed = 0;
				while(removed < toRemove)
				{
					pSensorDatas.RemoveAt(pSensorDatas.Count - 1);
					++removed;
				}
			}
			return pSensorDatas;
		}

		/// <summary>
		/// Update external actions that the condition has been met.
		/// </summary>
		/// <param name="pActionRequired">True if the action will be performed</param>
		public virtual void UpdateMatchedConsecutively(bool pActionRequired)
		{
			// The consecutive-match mode maintains this counter in
			// ActionRequieredConsecutiveMatches, so it is left alone here to avoid counting twice.
			if (ConsecutiveMatches < -1)
				return;

			//Reset Data
			if (!pActionRequired)
				MatchedConsecutively = 0;
			else
				MatchedConsecutively += 1;
		}

		#endregion Public Methods & Properties

		#region Non Public Methods

		/// <summary>
		/// Evaluates a condition for a property of the sensor data that has
		/// been modified since the last process.
		/// </summary>
		protected virtual bool? PropertyChangedEvaluation(Sensor pSensor, ref string pLastValue)
		{
			// Null means no decision, letting ActionRequired fall through to its mode logic.
			return null;
		}

		#endregion Non Public Methods

		#region Events

		/// <summary>
		/// Records handlers subscribed through PropertyChangedEvents so RemoveAllEvents can detach
		/// them.
		/// </summary>
		private ArrayList delegates = new ArrayList();

		protected Condition()
		{
			AssociatedActionsCollectionChangedEventHandler = OnAssociatedActionsCollectionChanged;
		}

		protected internal virtual void OnAssociatedActionsCollectionChanged(object pSender, NotifyCollectionChangedEventArgs pArgs)
		{
			OnPropertyChanged(cPropertyAssociatedActions);
		}

		/// <summary>
		/// For Testing Purposes only
		/// </summary>
		protected internal virtual void AssociatedActionsClear()
		{
			// Clearing the field this way detaches the handler from the current list and lets the
			// getter build a new empty one.
			AssociatedActions = null;
		}

		#endregion Events

		#region NHibernate

		/// <summary>
		/// Migrates the database schema to the most current version
		/// </summary>
		/// <param name="pIConfigureNHibernate"></param>
		/// <param name="pSession"></param>
		[Description("Migrates the database schema to the most current version")]
		public static void MigrateSchema(DbSettings.IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
		{
			// Ensures the ExclusionTimes and ConsecutiveMatches columns exist in the table named
			// by Sensor.cPropertyAssociatedConditions.
			pIConfigureNHibernate.CreateIfNotExists(pSession, Sensor.cPropertyAssociatedConditions, Condition.cPropertyExclusionTimes, new SqlType(DbType.Int32));
			pIConfigureNHibernate.CreateIfNotExists(pSession, Sensor.cPropertyAssociatedConditions, Condition.cPropertyConsecutiveMatches, new SqlType(DbType.Int32));

			bool retVal = pIConfigureNHibernate.CreateFKIfNotExists(pSession
				, Sensor.cPropertyAssociatedConditions
				, ExclusionTimes.cPropertyExclusionTimes
				, ExclusionTimes.cPropertyExclusionTimes
				, ExclusionTimes.cPropertyIdentifier
			);

			// Data migration runs only when CreateFKIfNotExists reports true.
			if (retVal == true)
			{
				using (ITransaction t = pSession.BeginTransaction())
				{
					IQueryable<Sensor> sensors = from s in pSession.Query<Sensor>() select s;

					foreach (Sensor s in sensors.ToList())
					{
						// Each rule with at least one action takes the exclusion times of its
						// first action; rules without actions keep their current value.
						IEnumerator<Condition> rules = s.Rules.GetEnumerator();
						Condition rule;
						try
						{
							// Go to first row
							while (rules.MoveNext())
							{
								rule = rules.Current;
								// Change exclusion time of first action to exclusion time of condition
								if (rule.AssociatedActions.Count > 0)
									rule.ExclusionTimes = rule.AssociatedActions[0].ExclusionTimes;
							}
						}
						finally
						{
							if (rules != null)
								rules.Dispose();
						}
						pSession.SaveOrUpdate(s);
					}
					t.Commit();
				}

				// Runs after the first transaction commits, because clearing action exclusion
				// times first would lose the values copied onto conditions.
				using (ITransaction t = pSession.BeginTransaction())
				{
					IQueryable<Action> actions = from a in pSession.Query<Action>() select a;

					foreach (Action a in actions.ToList())
					{
						// Remove exclusion time of action to keep consistency
						a.ExclusionTimes = null;
						pSession.SaveOrUpdate(a);
					}
					t.Commit();
				}
			}
		}

		#endregion //NHibernate
		#region PropertyChanged

		[Description("A property change event wrapper")]
		public virtual event PropertyChangedEventHandler PropertyChangedEvents
		{
			// Handlers added here are also tracked in delegates; handlers added directly to
			// PropertyChanged are not, and survive RemoveAllEvents.
			add
			{
				PropertyChanged += value;
				delegates.Add(value);
			}
			remove
			{
				PropertyChanged -= value;
				delegates.Remove(value);
			}
		}

		public virtual void RemoveAllEvents()
		{
			// Detaches every tracked handler and then forgets them, so a second call does nothing.
			foreach (PropertyChangedEventHandler handler in delegates)
			{
				PropertyChanged -= handler;
			}
			delegates.Clear();
		}

		protected virtual void OnPropertyChanged(string pPropertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
		}
		#endregion PropertyChanged

		/// <summary>
		/// Only ConsecutiveMatches is compared, so changes to name, actions or exclusion times
		/// report false; pOldCondition must not be null.
		/// </summary>
		public virtual bool IsModified(Condition pOldCondition)
		{
			if (!ConsecutiveMatches.Equals(pOldCondition.ConsecutiveMatches))
				return true;

			return false;
		}

		/// <summary>
		/// Shared by all conditions; used for the missing change events warning and the base
		/// ActionRequired debug message.
		/// </summary>
		internal static readonly ILog logger = LogManager.GetLogger(typeof(Condition));
	}
}
