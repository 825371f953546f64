namespace Cysaren.ServerSentinel.Core.Sensors
{
	using NHibernate;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Data;
	using System.Globalization;
	using System.Threading;
	using System.Xml.Serialization;
	using Cysaren.DataModel;
	using Cysaren.DataModel.Attributes;
	using Cysaren.DataModel.CodeGeneration;
	using Cysaren.DataModel.Conditions;
	using Cysaren.DataModel.Interfaces;
	using Cysaren.DataModel.Management;
	using Cysaren.DataModel.Sensors;
	using Cysaren.DataModel.Service;

	public partial class Sensor : ExecutionTask, IActivatable, ITimestamped, IDescriptive, IValidateSettings, IGroupSensor, INotifyPropertyChanged
	{
	    #region Properties
		
		/// <summary>
		/// A link to the SensorData persisted.
		/// </summary>
		[Category("2 Sensor Properties")]
		[ReadOnly(true)]
		[Description("The most recently collected sensor data.")]
		[XmlIgnore()]
		[TypeConverter(typeof(SensorDataUIConverter))]
		public virtual SensorData SensorData
		{
			get { 
				lock(SensorDataLock){
					if(m_SensorData == null){
						SensorData = CreateSensorData();
						SensorData.DataOrigin = this;		
					}
					
					return m_SensorData;
				}
			}
			set { 
				lock(SensorDataLock){
					m_SensorData = value;
				}
				
				if( !(m_SensorData is IGenerateSubClassInterface) || 
					!(m_SensorData.DataOrigin is IPerformCheckToCreateData) ||
				    !(m_SensorData.DataOrigin as IPerformCheckToCreateData).SupressPropertyChangedEvents){
					
					OnPropertySensorDataChanged();
				}
			}
		}
		
		/// <summary>
		/// The last ten persisted Sensor data entries.
		/// </summary>
		[XmlIgnore()]
		[Obsolete("This method is only test code for new WPF GUI")]
		public virtual ObservableCollection<SensorData> GetSensorDataCollection
		{
			get { 
				var lList = new ObservableCollection<SensorData>();

				IList<SensorData> lResult = new List<SensorData>();
				
				using(ISynchronizeSession lSyncSessionManager = WatchConfig.Instance.SessionAccess.Lock)
				using(ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession()){
					using(var lTrans = lSession.BeginTransaction(IsolationLevel.ReadCommitted)){
						lResult = GetLastPersistedSensorData(lSession, 10);
					}
					lSession.Close();
				}

				foreach(var lLine in lResult){
					lList.Add(lLine);
				}
				return lList;
			}
		}
		
		/// <summary>
		/// Access the CheckIntervalMinimum.
		/// </summary>
		[Category("2 Sensor Properties")]
		[Description("The minimum interval time the Sensor is inactive until the next check")]
		[XmlIgnore()]
		public virtual long CheckIntervalMinimum { get { return 5000L; } }

		
		/// <summary>
		/// Force terminating a task after TaskTimeout milliseconds.
		/// </summary>
		[Description("The interval after the task is terminated")]
		[Category("2 Sensor Properties")]
		[XmlIgnore()]
		public virtual int TaskTimeout { get { return int.MaxValue; } }
		
		/// <summary>
		/// Access the CheckIntervalMinimum.
		/// </summary>
		[Description("The minimum interval time the Sensor is inactive until the next check")]
		[Category("2 Sensor Properties")]
		[XmlIgnore()]
		public virtual TimeSpan CheckIntervalMinimumTimespan { get { return TimeSpan.FromMilliseconds((double)CheckIntervalMinimum); } }
				
		/// <summary>
		/// Get or set the CheckIntervalMillis.		
		/// </summary>
		[Category("2 Sensor Properties")]
		[Description("The interval time the Sensor is inactive until the next check")]
		[XmlIgnore()]
		public virtual TimeSpan CheckIntervalTimeSpan {
			get { return TimeSpan.FromMilliseconds((double)CheckIntervalMillis); } 
			set { CheckIntervalMillis = (long)value.TotalMilliseconds; }
		}
		
		/// <summary>
		/// Access the Default Check Interval in Milisseconds.
		/// </summary>
		public virtual long CheckIntervalDefaultMillis { get { return 600000L; } }	//10 Minutes
		
		/// <summary>
		/// Use default response time mechanism
		/// </summary>
		[Browsable(false)]
		protected virtual bool UseDefaultResponseTimeMechanism { get { return true; } }
		
		#endregion
		
		#region Methods

		/// <summary>
		/// Behavior of data collection. This flag can be used to identify of a process should
		/// be watched by just assing the process ids or so it does process scanning.
		/// </summary>
		[DefaultValue(LifetimeOperation.PullData)]
		[XmlIgnore()]
		[Browsable(false)]
		public virtual LifetimeOperation LifetimeOperation { get { return LifetimeOperation.PullData; } }
		
		/// <summary>
		/// Valdiate the current settings.
		/// </summary>
		[Browsable(false)]
		public virtual SettingsStatus SettingsInvalid { get { return SettingsStatus.Valid; } }

		/// <summary>
		/// Ignorable problem that can be hinted in the UI.
		/// </summary>
		[XmlIgnore()]
		[Browsable(false)]
		public virtual IEnumerable<string> SettingsHints { get { return new string[] { }; } }

		/// <summary>
		/// Returns the maximum busy time.
		/// </summary>
		protected override int MaxBusyTime {
			get { return int.MaxValue; }
		}
		   
		/// <summary>
		/// A multi-line Information property for external notification and monitoring.
		/// </summary>
		public virtual string Information {
			//Override in detail
			get { return string.Format(CultureInfo.CurrentCulture, "{0}", this.Description??string.Empty); }
		}
		
		#region Before Check Event

		/// <summary>
		/// Used to subscribe to a BeforeCheck Event. Can be used to subscribe to mail folder access etc...
		/// </summary>
		public virtual event EventHandler BeforeCheck {
			add {
				EventHandler lCurrent = m_BeforeCheck;
				EventHandler lPrevious;
				do {
					lPrevious = lCurrent;
					lCurrent = Interlocked.CompareExchange(ref m_BeforeCheck, (EventHandler)Delegate.Combine(lPrevious, value), lPrevious);
				} while(!ReferenceEquals(lCurrent, lPrevious));
			}
			remove {
				EventHandler lCurrent = m_BeforeCheck;
				EventHandler lPrevious;
				do {
					lPrevious = lCurrent;
					lCurrent = Interlocked.CompareExchange(ref m_BeforeCheck, (EventHandler)Delegate.Remove(lPrevious, value), lPrevious);
				} while(!ReferenceEquals(lCurrent, lPrevious));
			}
		}

		protected virtual void OnBeforeCheck()
		{
			if (m_BeforeCheck != null)
				m_BeforeCheck(this, new CheckEventArgs(this));
		}			

		#endregion

		#region After Check Event

		/// <summary>
		/// After performing the check, do some actions, like sending mail when failed...
		/// </summary>
		public virtual event EventHandler<CheckEventArgs> AfterCheck {
			add {
				EventHandler<CheckEventArgs> lCurrent = m_AfterCheck;
				EventHandler<CheckEventArgs> lPrevious;
				do {
					lPrevious = lCurrent;
					lCurrent = Interlocked.CompareExchange(ref m_AfterCheck, (EventHandler<CheckEventArgs>)Delegate.Combine(lPrevious, value), lPrevious);
				} while(!ReferenceEquals(lCurrent, lPrevious));
			}
			remove {
				EventHandler<CheckEventArgs> lCurrent = m_AfterCheck;
				EventHandler<CheckEventArgs> lPrevious;
				do {
					lPrevious = lCurrent;
					lCurrent = Interlocked.CompareExchange(ref m_AfterCheck, (EventHandler<CheckEventArgs>)Delegate.Remove(lPrevious, value), lPrevious);
				} while(!ReferenceEquals(lCurrent, lPrevious));
			}
		}

		protected virtual void OnAfterCheck(CheckEventArgs pEventArgs)
		{
			if (m_AfterCheck != null)
				m_AfterCheck(this, pEventArgs);
		}
		#endregion
		
		#region Before Persist Event

		/// <summary>
		/// Called before any write to the db. Can be used to abort the write.
		/// </summary>
		public virtual event EventHandler<CheckEventArgs> BeforePersist {
			add {
				EventHandler<CheckEventArgs> lCurrent = m_BeforePersist;
				EventHandler<CheckEventArgs> lPrevious;
				do {
					lPrevious = lCurrent;
					lCurrent = Interlocked.CompareExchange(ref m_BeforePersist, (EventHandler<CheckEventArgs>)Delegate.Combine(lPrevious, value), lPrevious);
				} while(!ReferenceEquals(lCurrent, lPrevious));
			}
			remove {
				EventHandler<CheckEventArgs> lCurrent = m_BeforePersist;
				EventHandler<CheckEventArgs> lPrevious;
				do {
					lPrevious = lCurrent;
					lCurrent = Interlocked.CompareExchange(ref m_BeforePersist, (EventHandler<CheckEventArgs>)Delegate.Remove(lPrevious, value), lPrevious);
				} while(!ReferenceEquals(lCurrent, lPrevious));
			}
		}

		protected virtual void OnBeforePersist(CheckEventArgs pEventArgs)
		{
			EventHandler<CheckEventArgs> lHandler = m_BeforePersist;
			if (lHandler != null)
				lHandler(this, pEventArgs);
		}
		#endregion
		
		#region After Persist Check Event

		/// <summary>
		/// Called after the check has been performed and the changes have been persisted successfully.
		/// </summary>
		public virtual event EventHandler<CheckEventArgs> AfterPersistCheck {
			add {
				EventHandler<CheckEventArgs> lCurrent = m_AfterPersistCheck;
				EventHandler<CheckEventArgs> lPrevious;
				do {
					lPrevious = lCurrent;
					lCurrent = Interlocked.CompareExchange(ref m_AfterPersistCheck, (EventHandler<CheckEventArgs>)Delegate.Combine(lPrevious, value), lPrevious);
				} while(!ReferenceEquals(lCurrent, lPrevious));
			}
			remove {
				EventHandler<CheckEventArgs> lCurrent = m_AfterPersistCheck;
				EventHandler<CheckEventArgs> lPrevious;
				do {
					lPrevious = lCurrent;
					lCurrent = Interlocked.CompareExchange(ref m_AfterPersistCheck, (EventHandler<CheckEventArgs>)Delegate.Remove(lPrevious, value), lPrevious);
				} while(!ReferenceEquals(lCurrent, lPrevious));
			}
		}

		protected virtual void OnAfterPersistCheck(CheckEventArgs pEventArgs)
		{
			if (m_AfterPersistCheck != null)
				m_AfterPersistCheck(this, pEventArgs);
		}
		#endregion

		#region Before Condition Event

		/// <summary>
		/// Called before Conditions are Evaluated.
		/// </summary>
		public virtual event EventHandler<ConditionEventArgs> BeforeCondition {
			add {
				EventHandler<ConditionEventArgs> lCurrent = m_BeforeCondition;
				EventHandler<ConditionEventArgs> lPrevious;
				do {
					lPrevious = lCurrent;
					lCurrent = Interlocked.CompareExchange(ref m_BeforeCondition, (EventHandler<ConditionEventArgs>)Delegate.Combine(lPrevious, value), lPrevious);
				} while(!ReferenceEquals(lCurrent, lPrevious));
			}
			remove {
				EventHandler<ConditionEventArgs> lCurrent = m_BeforeCondition;
				EventHandler<ConditionEventArgs> lPrevious;
				do {
					lPrevious = lCurrent;
					lCurrent = Interlocked.CompareExchange(ref m_BeforeCondition, (EventHandler<ConditionEventArgs>)Delegate.Remove(lPrevious, value), lPrevious);
				} while(!ReferenceEquals(lCurrent, lPrevious));
			}
		}

		protected virtual void OnBeforeCondition(ConditionEventArgs pConditionEventArgs)
		{
			if(m_BeforeCondition != null)
				m_BeforeCondition(this, pConditionEventArgs);
		}
		#endregion
		#endregion
	}
}
