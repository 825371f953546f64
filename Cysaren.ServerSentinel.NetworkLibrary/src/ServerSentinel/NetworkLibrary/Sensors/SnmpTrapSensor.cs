using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using log4net;
using NHibernate;
using NHibernate.Mapping.Attributes;

using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.Sensors.Snmp.Controls;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.NetworkLibrary.Sensors
{
	/// <summary>
	/// Represents the SNMP trap sensor.
	/// </summary>
	[SentinelObject(HelpUrl = @"Sensors_SnmpTrapSensor.html", TestButtonEnabled = false,
	   Group = SensorGroupEnum.NetworkSensor)]
	[SensorEditor(typeof(EditSensorTrap))]
	[JoinedSubclass(0, ExtendsType = typeof(SnmpSensor))]
	[Key(1, Column = "SnmpSensor_Id")]
	public class SnmpTrapSensor : SnmpSensor, IReceiveEventDispatchData<SnmpEventInfo>, IProvideInitialSetup
	{
		#region Data Access Properties

		/// <summary>
		/// Is the property of <see cref="int"/> that contains the port that is used for
		/// catching traps.
		/// </summary>
		public const string cPropertyTrapPort = "TrapPort";
		/// <summary>
		/// Is the property of <see cref="string"/>, that contains the source of which
		/// an trap can be received.
		/// </summary>
		public const string cTrapSource = "TrapSource";
		/// <summary>
		/// Is the property of <see cref="string"/>, that contains the filter that are
		/// useful for filtering received data.
		/// </summary>
		public const string cPropertyTrapFilter = "TrapFilter";
		/// <summary>
		/// Is the property of <see cref="IList{SnmpSensor_Trap}"/> that contains 
		/// all SnmpTraps that were catched with this sensor.
		/// </summary>
		public const string cPropertyCollectedTrap = "CollectedTraps";
		/// <summary>
		/// Is the property of <see cref="Boolean"/> that determines, whether the
		/// trap sensor shall aplly class-specifikation. 
		/// </summary>
		public const string cPropertyClassSpecification = "ClassSpecification";

		/// <summary>Names of the properties whose change the editor follows.</summary>
		public virtual string ActiveProperty { get { return "Active"; } }
		public virtual string TrapSourceProperty { get { return "TrapSource"; } }
		public virtual string EventDataListProperty { get { return "EventDataFilterList"; } }
		public virtual string CollectedTrapProperty { get { return "CollectedTrap"; } }

		#endregion

		#region Member Variables and Member Access Properties

		private static readonly ILog logger = LogManager.GetLogger(typeof(SnmpTrapSensor));

		private static object m_SnmpTrapLock = new object();

		private IList<SnmpSensor_Trap> m_CollectedTrap;
		/// <summary>
		/// Is the database-Collection-object of all collected traps.
		/// </summary>
		[XmlIgnore]
		public virtual IList<SnmpSensor_Trap> CollectedTrap
		{
			get
			{
				if (m_CollectedTrap == null)
				{
					m_CollectedTrap = new List<SnmpSensor_Trap>();
				}
				return m_CollectedTrap;
			}
			set
			{
				m_CollectedTrap = value;
				OnPropertyChanged("CollectedTrap");
			}
		}

		private int m_TrapPort = 162;

		private static SnmpTrapListener m_SnmpTrapListener;
		/// <summary>
		/// Provides the SNMPTrap-Listener which is registered as snmptrapsensors.
		/// </summary>
		[XmlIgnore]
		public static SnmpTrapListener TrapListener
		{
			get
			{				
				lock (m_SnmpTrapLock)
				{
				   if (m_SnmpTrapListener == null)
						m_SnmpTrapListener = new SnmpTrapListener(ListenMode.Service);				
						
					return m_SnmpTrapListener;
				}
			}
		}
		/// <summary>
		/// Returns the trap source.
		/// </summary>
		[XmlIgnore]
		public virtual string EventDataSource
		{
			get { return this.TrapSource; }
		}
		/// <summary>
		/// Provides the port of the trap.
		/// </summary>
		[LocalizedDisplayName(typeof(SnmpTrapSensor), SnmpTrapSensor.cPropertyTrapPort)]
		[Property]
		[Description("The port the SNMP Manager recevies the Trap messages from the agent")]
		[LocalizedDescription(typeof(SnmpTrapSensor), SnmpTrapSensor.cPropertyTrapPort)]
		[TemplateEngineSource(typeof(SnmpTrapSensor), SnmpTrapSensor.cPropertyTrapPort, "Sensor")]
		public virtual int TrapPort
		{
			get { return m_TrapPort; }
			set 
			{
				m_TrapPort = value;
				OnPropertyChanged("TrapPort");
			}
		}

		private string m_TrapSource;
		[LocalizedDisplayName(typeof(SnmpTrapSensor), SnmpTrapSensor.cTrapSource)]
		[LocalizedDescription(typeof(SnmpTrapSensor), SnmpTrapSensor.cTrapSource)]
		[ImportantProperty]
		[Description("The Source of the Trap how will be send")]
		[Property(Length = 1200)]
		[TemplateEngineSource(typeof(SnmpTrapSensor), SnmpTrapSensor.cTrapSource, "Sensor")]
		public virtual string TrapSource
		{
			get
			{
				if (m_TrapSource == null)
				{
					m_TrapSource = string.Empty;
				}
				return m_TrapSource;
			}
			set
			{
				m_TrapSource = value;
				OnPropertyChanged("TrapSource");
			}
		}

		private IList<SnmpSensor_TrapFilter> m_EventDataFilterList;
		/// <summary>
		/// Is the object-list of Filterlist.
		/// </summary>
		[XmlIgnore]
		[ManyToMany(2, ClassType = typeof(SnmpSensor_TrapFilter), Column = "TrapFilterId")]
		[Key(1, Column = "SnmpSensor_Id")]
		[Bag(0, Table = "MM_SnmpSensor_TrapFilter", Cascade = "save-update, replicate", Lazy = CollectionLazy.Extra)]
		public virtual IList<SnmpSensor_TrapFilter> EventDataFilterList
		{
			get
			{
				if (m_EventDataFilterList == null)
				{
					m_EventDataFilterList = new List<SnmpSensor_TrapFilter>();
				}
				return m_EventDataFilterList;
			}
			set
			{
				m_EventDataFilterList = value;
				OnPropertyChanged("EventDataFilterList");
			}
		}
		/// <summary>
		/// Gets the list of event data filters.
		/// </summary>
		[XmlIgnore]
		public virtual IList<string> EventDataFilter
		{
			get
			{
				IList<string> list = new List<string>();

				foreach (SnmpSensor_TrapFilter oid in EventDataFilterList)
				{
					list.Add(oid.Value);
				}

				return list;
			}
		}
		/// <summary>
		/// Gets the list of event data filters in a form usefull for
		/// serialization.
		/// </summary>
		/// <remarks>
		/// <para>
		/// An array of <see cref="SnmpSensor_TrapFilter"/> filters is usefull for XML 
		/// serialization. The serializable propoety returns an array of serializable 
		/// filters and sets the given data to the <see cref="EventDataFilterList"/>.
		/// </para>
		/// </remarks>
		public virtual SnmpSensor_TrapFilter[] EventDataFilterSerializable
		{
			get
			{
				return EventDataFilterList.ToArray();
			}
			set
			{
				if (value == null)
					return;
				SnmpSensor_TrapFilter[] perColumnHeadersList = value;

				for (int i = 0;
						i < perColumnHeadersList.Length;
						i++)
				{
					SnmpSensor_TrapFilter perColumnHeaders = perColumnHeadersList[i];
					EventDataFilterList.Add(perColumnHeaders);
				}
			}
		}

		/// <summary>
		/// Returns the sensor data that is supplied for this sensor.
		/// </summary>
		[XmlIgnore]
		public override SensorData SensorData
		{
			get
			{
				lock (SensorDataLock)
				{
					SnmpSensorData result = base.SensorData as SnmpSensorData;
					if (result == null)
					{
						return base.SensorData;
					}
					else if (result.Result == null)
					{
						return base.SensorData;
					}
					else if (result.GetType().IsSubclassOf(typeof(SnmpSensorData)))
					{
						return result;
					}
					else
					{
						SnmpSensorData data = result.GenerateInterface() as SnmpSensorData;
						if (data == null)
						{
							return base.SensorData;
						}
						base.SensorData = data;
						return data;
					}
				}
			}
			set
			{
				base.SensorData = value;
			}
		}
		/// <summary>
		/// Returns the lifetime operation of this sensor.
		/// </summary>
		public override LifetimeOperation LifetimeOperation
		{
			get
			{
				return LifetimeOperation.Asynchronous;
			}
		}

		/// <summary>
		/// Gets a value indicating whether default response time mechanism is used.
		/// </summary>
		/// <value>
		/// 	<see langword="true"/> if default response time mechanism is used; otherwise, <see langword="false"/>. The default is
		/// 	<see langword="true"/>.
		/// </value>
		protected override bool UseDefaultResponseTimeMechanism
		{
			get 
			{
				return false;
			}
		}

		[XmlIgnore]
		public override SettingsStatus SettingsInvalid
		{
			get
			{
				string[] octets;
				int index;
				int part;
				var input = new List<string>();
				input.Add(Resources.SNMPSensorSettingsInvalidTrapSource);
				this.m_SettingsHints = input.ToArray();
				foreach (string hint in base.SettingsHints)
				{
					input.Add(hint);
				}

				if (TrapSource == null)
				{ return SettingsStatus.Invalid; }
				if (TrapSource.IndexOf('/') != -1)
				{
					if (!SnmpSensor.ValidateNetworkFilter(TrapSource))
					{ return SettingsStatus.Invalid; }

					input.Clear();
					m_SettingsHints = input.ToArray();
					return SettingsStatus.OK;
				}

				octets = TrapSource.Split('.');
				if (octets.Length != 4)
				{ return SettingsStatus.Invalid; }

				for (index = 0; index < octets.Length; index++)
				{
					if (!Int32.TryParse(octets[index], out part))
					{ return SettingsStatus.Invalid; }
					if (Convert.ToInt32(octets[index], CultureInfo.CurrentCulture) < 0)
					{ return SettingsStatus.Invalid; }
					if (Convert.ToInt32(octets[index], CultureInfo.CurrentCulture) > 255)
					{ return SettingsStatus.Invalid; }
				}

				input.Clear();
				m_SettingsHints = input.ToArray();
				return SettingsStatus.OK;
			}
		}

		private Boolean m_Registered = false;
		/// <summary>
		/// Gets or sets a value indicating whether this instance is registered.
		/// </summary>
		/// <value><c>true</c> if registered; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public virtual Boolean Registered
		{
			get { return m_Registered; }
			set { m_Registered = value; }
		}

		private DateTime m_LastReceivedNotificationItemTime;
		/// <summary>
		/// Gets or sets the last received notification item time.
		/// </summary>
		/// <value>The last received notification item time.</value>
		public virtual DateTime LastReceivedNotificationItemTime
		{
			get { return m_LastReceivedNotificationItemTime; }
			set { m_LastReceivedNotificationItemTime = value; }
		}

		private static Boolean AsynchronousExceptionAlreadyOccured = false;
		private static Exception m_AsynchronousException;
		/// <summary>
		/// Gets or sets the asynchronous exception.
		/// </summary>
		/// <value>The asynchronous exception.</value>
		public static Exception AsynchronousException
		{
			get { return m_AsynchronousException; }
			set
			{
				if (m_AsynchronousException != null)
				{
					logger.Error(string.Format(CultureInfo.CurrentCulture, Resources.ExceptionOccuredWhileStartingTrapListener, m_AsynchronousException.Message),
						 m_AsynchronousException);
					ErrorReport.WriteErrorToRegistry(string.Format(CultureInfo.CurrentCulture, Resources.ExceptionOccuredWhileStartingTrapListener, m_AsynchronousException.Message),
						 m_AsynchronousException);
					AsynchronousExceptionAlreadyOccured = true;
				}
				else
				{
					AsynchronousExceptionAlreadyOccured = false;
				}
				m_AsynchronousException = value;
			}
		}
		/// <summary>
		/// Returns whether an asynchronous exception has occured.
		/// </summary>
		/// <value><c>true</c> if [asynchronous exception occured]; otherwise, <c>false</c>.</value>
		public static Boolean AsynchronousExceptionOccured
		{
			get { return !(AsynchronousException == null); }
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="SnmpTrapSensor"/> class.
		/// </summary>
		public SnmpTrapSensor() : base() 
		{
			MIBUtils.StartParsing();
		}

		static SnmpTrapSensor()
		{
			StaticSnmpSensor.StartListener();
		}

		/// <summary>
		/// Removes potential data left over from previous actions.
		/// </summary>
		public override void CleanUp()
		{
			base.CleanUp();
			foreach (SnmpSensor_TrapFilter perDataFilter in this.EventDataFilterList)
			{
				perDataFilter.Id = -1;
			}
		}

		private void SaveNotification(SensorData pData)
		{
			SnmpSensorData sData;

			sData = pData as SnmpSensorData;
			if (sData == null)
			{ return; }

			var notificationItem = new NotificationItemSnmp(sData.Result, Id, DateTime.Now);
			DatabaseNotificationItem.WriteEntryInDB(notificationItem);
		}

		/// <summary>
		/// Registers for the notification.
		/// </summary>
		private void RegisterNotification()
		{
			ConfiguredObjects.Instance.NotificationItemProcessed += OnSnmpNotificationItemProcessed;
		}

		/// <summary>
		/// Creates the default condition for this class.
		/// </summary>
		/// <returns>The new condition.</returns>
		public override Condition CreateDefaultCondition()
		{
			ConditionRelation newCondition = new ConditionRelation();

			newCondition.Name = Condition.DefaultConditionName;
			newCondition.Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription,
				Name, GetType().Name);
			newCondition.PropertyName = "StatusFlag";
			newCondition.Operator = ConditionOperator.Equal;
			newCondition.Value = SensorStatus.OK.ToString();

			newCondition.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);

			return newCondition;
		}

		/// <summary>
		/// Deregisters from the notification.
		/// </summary>
		private void DeregisterNotification()
		{
			ConfiguredObjects.Instance.NotificationItemProcessed -= OnSnmpNotificationItemProcessed;
		}

		private void ProcessNotificationItem(NotificationItemSnmp pItem)
		{
			SnmpSensorData data;
			if (this.Id != pItem.SensorId)
			{ return; }
			if (NotificationItemAlreadyProcessed(pItem.Timestamp.Value))
			{ return; }
			LastReceivedNotificationItemTime = pItem.Timestamp.Value;

			data = new SnmpSensorData();
			data.Result = pItem.Result;
			data.StatusFlag = SensorStatus.OK;
			SensorData = data;
		}

		private Boolean NotificationItemAlreadyProcessed(DateTime pItem)
		{
			Int32 compare;

			compare = DateTime.Compare(LastReceivedNotificationItemTime, pItem);
			if (compare < 0)
			{ return false; }

			return true;
		}

		private void OnSnmpNotificationItemProcessed(Object pSender, NotificationItemEventArgs pArgs)
		{
			NotificationItemSnmp item;
			if (!(pArgs.NotificationItem is NotificationItemSnmp))
			{ return; }
			item = pArgs.NotificationItem as NotificationItemSnmp;
			ProcessNotificationItem(item);
		}

		private void LoadLastNotification()
		{
			NotificationItemSnmp item = null;
			SnmpSensorData sData = null;

			item = DatabaseNotificationItem.GetLastNotificationItem(Id);
			if (item != null)
			{
				ProcessNotificationItem(item);
				return;
			}
			sData = DatabaseNotificationItem.GetLastSensorDataObject(Id) as SnmpSensorData;
			if (sData != null)
			{
				SensorData = sData;
				return;
			}
		}

		/// <summary>
		/// Removes an snmp-filter-item from the filter-list.
		/// </summary>
		/// <param name="pItem">The item to remove.</param>
		public virtual void RemoveItemFromTrapList(string pItem)
		{
			foreach (SnmpSensor_TrapFilter perData in this.EventDataFilterList)
			{
				if (perData.Value.Equals(pItem))
				{
					EventDataFilterList.Remove(perData);
					OnPropertyChanged("TrapFilterList");
					return;
				}
			}
		}

		/// <summary>
		/// Adds an snmp-filter-item to the list.
		/// </summary>
		/// <param name="pItem">The item, which shall be added it.</param>
		public virtual void AddItemToTrapList(SnmpSensor_TrapFilter pItem)
		{
			foreach (SnmpSensor_TrapFilter perData in this.EventDataFilterList)
			{
				if (perData.Value.Equals(pItem.Value))
				{
					// Element will not be added, its already there.
					return;
				}
			}
			EventDataFilterList.Add(pItem);
			OnPropertyChanged("TrapFilterList");

		}

		/// <summary>
		/// Adds an snmp-trap-item to the collector.
		/// </summary>
		/// <param name="pItem">The item to add.</param>
		public virtual void AddItemToTrapCollector(SnmpSensor_Trap pItem)
		{
			CollectedTrap.Add(pItem);
		}

		/// <summary>
		/// Loads the item from database to the list.
		/// </summary>
		public virtual void LoadItemToTrapCollectorList()
		{
			try 
			{
				CollectedTrap = DatabaseTrapCollector.LoadAllTraps();
			}
			catch (SnmpDatabaseException e) 
			{
				logger.ErrorFormat(@"SnmpTrap -> Database Connection Faild because {0}.",e.Message);
			}
		}
		/// <summary>
		/// Register the SNMP-TrapListener except the sensor has already been registered.
		/// </summary>
		public virtual void StartTrap()
		{
			if (!Registered)
			{
				TrapListener.Register(this);
			}
			Registered = true;
		}
		/// <summary>
		/// Deregister the SNMP-TrapListener.
		/// </summary>
		public virtual void StopTrap()
		{
			TrapListener.Deregister(this);
			Registered = false;
		}

		private static void AdaptFilterList()
		{
		}

		/// <summary>
		/// Checks on an event.
		/// </summary>
		/// <param name="pEventInfo">Contains the event data.</param>
		public virtual void AsynchronousEvent(SnmpEventInfo pEventInfo)
		{
			String name = String.Empty;
			GeneratedValueList collectList = new GeneratedValueList();
			TrapData perTrapData;
			String oid;
			String value;
			String nameStr;
			CheckEventArgs checkEventArgs;

			logger.Debug("SNMPTrap: Asynchronous event occured.");

			lock (this)
			{
				AdaptFilterList();

				foreach (Object per in pEventInfo.Result)
				{
					perTrapData = (TrapData)per;
					name = perTrapData.Oid.Replace('.', '_');

					oid = perTrapData.Value;
					nameStr = MIBAccess.GetNameByOid(oid);
					if (!String.IsNullOrEmpty(nameStr))
					{
						oid = nameStr;
					}

					collectList.Add(new GeneratedValue(name, oid, perTrapData.TrapType));
				}

				if (!(String.IsNullOrEmpty(collectList.ToString())))
				{
					this.SnmpSensorData.StatusFlag = SensorStatus.OK;
					SensorData = StartClassSpecifikation(collectList.ToString());
					checkEventArgs = new CheckEventArgs(this);
					if (Active)
					{
						PerformCondition(checkEventArgs);
						checkEventArgs.PersistResult = true;
					}
				}
			}

		}

		/// <summary>
		/// Checks this instance.
		/// </summary>
		/// <returns>New settings.</returns>
		public override CheckResult Check()
		{
			if (AsynchronousExceptionOccured)
			{
				this.LifetimeDestruct();
				if (!AsynchronousExceptionAlreadyOccured)
				{
					Sensor.PersistCheckResult(this.SnmpSensorData, true);
				}
				this.StartTrap();
				return new CheckResult(Resources.UnableToOpenPort, AsynchronousException, SensorStatus.ERROR);
			}
			return new CheckResult(SensorStatus.OK);
		}

		/// <summary>
		/// Processes the condtions and actions.
		/// </summary>
		/// <param name="pCheckEventArgs"><see cref="CheckEventArgs"/> instance containing the event data.</param>
		protected void PerformCondition(CheckEventArgs pCheckEventArgs)
		{
			var exceptionList =
				 new List<ConditionEvaluationException>();
			var eventArgs = new ConditionEventArgs(this);
			var hasResult = ProcessConditions(exceptionList, eventArgs);

			if (pCheckEventArgs.PersistResult && eventArgs.PersistResult && WatchConfig.InstanceAvailable)
			{
				Sensor.PersistCheckResult(SensorData, false);
				SaveNotification(SensorData);
				var collectList = new GeneratedValueList((SensorData as SnmpSensorData).Result);
				foreach (GeneratedValue currValue in collectList)
				{
					var currNotification = new SnmpSensor_OIDReference(currValue.Key, currValue.Type, SensorData.Id);
					OIDReferenceAccess.WriteEntryInDB(currNotification);
				}
			}

			ResetAvailability();
			if (!hasResult || exceptionList.Count <= 0)
			{
				return;
			}

			// ProcessConditions has used the provided args to transport error details. If the condition processing
			// gracefully failed so the results are still valid. This only shows, that there are problems with the
			// scripts, but there is no need to display this to users.
			logger.Error(@"Exceptions have occured during the processing of conditions.");
			foreach (ConditionEvaluationException perException in exceptionList)
			{
				logger.Error(perException.Message);
				logger.DebugFormat(@"Detailed exception output: {0}", perException.StackTrace);
			}
		}

		/// <summary>
		/// Initializes the SNMP-Sensor when it is loaded by the Sentinel system.
		/// </summary>
		/// <remarks>
		/// This operation may take some time, so you should comment everything out
		/// which is not absolutely essential until the sensor can be used for the
		/// first time.
		/// </remarks>
		/// <returns>
		/// <see langword="true"/>, because the sensor can be used without problems.
		/// </returns>
		public override bool LifetimeInitialize()
		{
			StartTrap();

			ListenMode = ListenMode.Service;
			if (Cysaren.DataModel.Sensors.Snmp.SnmpUtils.IsTestEnvironment())
			{
				return true;
			}

			if (!IsService)
			{
				LoadLastNotification();
			}
			base.LifetimeInitialize();
			return true;
		}

		/// <summary>
		/// Destructs the SNMP-Sensor after the Sentinel system has terminated it.
		/// </summary>
		public override void LifetimeDestruct()
		{
			StopTrap();
			base.LifetimeDestruct();
		}

		/// <summary>
		/// Called when the sensor gets initialized for the editor.
		/// </summary>
		/// <remarks>
		/// This operation must be quick because it is called upon opening an editor
		/// window. This means that we cannot wait for a pop mail to arrive or for
		/// some other long operation to finish.
		/// </remarks>
		public override void EditorInitialize()
		{
			RegisterNotification();
			ListenMode = ListenMode.GUI;
			LoadLastNotification();
			LoadItemToTrapCollectorList();
			base.EditorInitialize();
		}

		/// <summary>
		/// Called when the sensor gets destructed after being used in an editor.
		/// </summary>
		public override void EditorDestruct()
		{
			DeregisterNotification();
			base.EditorDestruct();
		}

		/// <summary>
		/// Setup initial starting values.
		/// </summary>
		public virtual void SetupInitialValues()
		{
			TrapPort = Convert.ToInt32(Resources.SNMPDefaultTrapPort, CultureInfo.CurrentCulture);
			TrapSource = Resources.SNMPDefaultTrapSource;
			EventDataFilterList = new List<SnmpSensor_TrapFilter>();
			LoadItemToTrapCollectorList();
			InitialStartup = true;
		}

		protected virtual void OnSensorSnmpAfterCheck(object pSender, CheckEventArgs pArgs)
		{
			pArgs.PersistResult = false;
		}
	}
}
