using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.VDS;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.HarddiskLibrary.Resources;
using Cysaren.ServerSentinel.HarddiskLibrary.VDS;
using Cysaren.ServiceModel;
using Cysaren.Utils;
using NHibernate;
using NHibernate.Mapping.Attributes;
using COM = Cysaren.DataModel.VDS.COM;

namespace Cysaren.ServerSentinel.HarddiskLibrary.Sensors
{

	[SentinelObject(Group=SensorGroupEnum.Storage, HelpUrl="Sensors_RaidSensor.html")]
	[JoinedSubclass(ExtendsType = typeof(Cysaren.ServerSentinel.Core.Sensors.Sensor))]
	[SensorEditor(typeof(EditVDSSensor))]
	[Key(1, Column="Sensor_Id")]
	public class VDSSensor : Sensor
	{

		private IList<VDSSensor_Observable> m_ObservedObjects = new List<VDSSensor_Observable>();
		private string m_Host = HealthType.Ⴍ(3, 12L, null, 1069817177);
		private SettingsStatus m_SettingStatus;
		private readonly List<string> m_Hints = new List<string>();
		private CheckResult m_Result = new CheckResult(SensorStatus.OK); //result of last check

		private NetworkCredentials m_NetworkCredentials;

		[ManyToOne(Name="NetworkCredentials", ClassType = typeof(NetworkCredentials), Lazy=Laziness.Proxy, Cascade="all")]
		[Browsable(false)]
		[Visibility(Visibility.DesignOnly)]
		public virtual NetworkCredentials NetworkCredentials
		{
			get{ return m_NetworkCredentials; }
			set { m_NetworkCredentials = value; }
		}

		public virtual string Password
		{
			get
			{
				if(NetworkCredentials != null)
					return NetworkCredentials.PasswordEncrypted ;
				else
					return string.Empty;
			}
			set 
			{
				if(NetworkCredentials == null)
					NetworkCredentials = new NetworkCredentials() ;

				NetworkCredentials.PasswordEncrypted = value ;
			}
		}
		
		public virtual string Domain
		{
			get
			{
				if(NetworkCredentials != null) 
					return NetworkCredentials.Domain ;
				else
					return string.Empty;
			}
			set
			{
				if(NetworkCredentials == null)
					NetworkCredentials = new NetworkCredentials() ;

				NetworkCredentials.Domain = value ;
			}
		}

		[Browsable(false)]
		public virtual bool NetworkCredentialsAssigned 
		{
			get
			{
				if(m_NetworkCredentials == null)
					return false;

				if(string.IsNullOrEmpty(NetworkCredentials.Username))
					return false ;

				return true ;
			}

		}

		public virtual string Username
		{
			get
			{
				if(NetworkCredentials != null)
					return NetworkCredentials.Username ;
				else
					return string.Empty;

			}
			set
			{
				if(NetworkCredentials == null)
					NetworkCredentials = new NetworkCredentials() ;

				NetworkCredentials.Username = value ;
			}
		}

		[PasswordPropertyText(true)]
		[XmlIgnore]
		public virtual string PasswordPlain
		{
			get
			{
				if(NetworkCredentials != null)
					return NetworkCredentials.Password ;
				else
					return string.Empty;
			}
			set
			{
				if(NetworkCredentials == null)
					NetworkCredentials = new NetworkCredentials() ;

				NetworkCredentials.Password = value ;
			}
		}

		[Bag(0, Table = "MM_VDSSensor_ObservedObjects", Cascade="all", Lazy=CollectionLazy.Extra)]
		[Key(1, Column="VDSSensor_Id")]
		[ManyToMany(2, Column="VDSSensor_ObservableId", ClassType=typeof(Cysaren.DataModel.VDS.VDSSensor_Observable))]
		[XmlIgnore]
		public virtual IList<VDSSensor_Observable> ObservedObjects
		{
			get
			{
				return m_ObservedObjects;  
			}
			set 
			{ 
				m_ObservedObjects = value;
			}
		}

		public virtual VDSSensor_Observable[] SerializableObservedObject
		{
			get
			{
				VDSSensor_Observable[] returnValue = new VDSSensor_Observable[ObservedObjects.Count];
				ObservedObjects.CopyTo(returnValue, 0);
				return returnValue;
			}
			set
			{
				if(value == null)
					return ;
				
				m_ObservedObjects = new List<VDSSensor_Observable>();
				foreach(VDSSensor_Observable obj in value)
				{
					ObservedObjects.Add(obj);
				}
			}	
		}

		[Property(Length=255)]
		public virtual string Host
		{
			get
			{
				return m_Host;
			}
			set
			{
				if(m_Host.Equals(value, StringComparison.CurrentCultureIgnoreCase))
					return ;

				if(string.IsNullOrEmpty(value))
					m_Host     = VDSHelper.Ⴃ(null, 6, 4, 2136186836);
				else
					m_Host = value.Truncate(255) ;

				this.Reset() ;

				OnPropertyChanged(EditSensorSmart.Ⴗ(8, 4L, 1682682864));
			}
		}

		public override string Target
		{
			get
			{
				return Host;
			}
		}

		public override string Information
		{
			get
			{
				StringCollectionEx foundObjects = new StringCollectionEx() ;

				for(int i=0; i < ObservedObjects.Count; i++)
				{
					foundObjects.Add(ObservedObjects[i].FriendlyName) ;
				}

				return string.Format(  
					System.Globalization.CultureInfo.InvariantCulture, 
					Resources.VDSSensor.MonitoringOf, 
					foundObjects.ToString(Resources.SmartSensor.Ⴅ(typeof(COM.Enumerations.LunFlags), 3, 1037943301, 3)), 
					Host) ;
			}
		}

		public override long CheckIntervalDefaultMillis
		{
			get { return 300000; }					//  now check every 5 minutes
		}

		public override long CheckIntervalMinimum
		{
			get{ return 60000; }					//  now check every minute
		}

		public override Condition CreateDefaultCondition()
		{
			ConditionRelation condition = new ConditionRelation() ;
			condition.Name = Resources.VDSSensor.VDSSensorDefaultCondition ;
			condition.Description = String.Format(
				System.Globalization.CultureInfo.CurrentCulture, 
				Resources.VDSSensor.DefaultCondition, 
				Name, 
				this.GetType().Name) ;

			condition.PropertyName = HealthType.Ⴍ(4, 7L, null, 1069817175);
			condition.Operator = ConditionOperator.NotEqual ;
			condition.Value = COM.Enumerations.Health.Healthy.ToString() ;
			condition.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction) ;
			return condition ;
		}

		public virtual bool IsObjectObserved(VDSSensor_Observable observable)
		{
			bool result = false;
			foreach (VDSSensor_Observable observed in ObservedObjects)
			{
				if(observable.Equals(observed))
					return true ;
			}
			return result;
		}

		public override CheckResult Check()
		{
			VDSCheckResult checkResult = null ;
			base.ResetSensorData(); 

			m_Result = new CheckResult(SensorStatus.OK);
			if(ObservedObjects.Count == 0)
			{
				Result.Status = SensorStatus.ERROR ;
				Result.Message = Resources.VDSSensor.NothingToCheck ;
				return Result ;
			}

			if(Username == null || Username == string.Empty)
			{
				VDSHelper vdsHelper = new VDSHelper(Host);
				checkResult = vdsHelper.CheckObservedObjects(SerializableObservedObject);

			}
			else if (WatchConfig.IsService)
			{
				try
				{
					//create the impersonation information from this very sensor
					ImpersonationInfo info = new ImpersonationInfo(Domain, Username, Password);
					info.Application = ImpersonationVDSHelper.ExecutablePath;
					info.Commandline = Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
					ImpersonatedProcess.CreateProcess(info);

					IApplicationControl ctrl = null;
					WCFServiceHost wcfWrapper = ImpersonationVDSHelper.CreateWcfServiceInstance(Id);
					IImpersonationVDSHelper vdsHelper = ImpersonationVDSHelper.GetWcfObject(wcfWrapper);

					try
					{
						checkResult = vdsHelper.ImpersonatedCheck(SerializableObservedObject, Host);
					}
					finally
					{
						ctrl = ImpersonationVDSHelper.GetWcfControlObject(wcfWrapper);
						if (ctrl != null)
							ctrl.ShutdownApplication();
					}
				}
				catch (Exception ex)
				{
					// a communication failure after the result has arrived is ignored
					if (!(ex is System.ServiceModel.CommunicationException) || checkResult == null)
					{
						Result.Exception = ex;
						Result.Message = ex.Message;
						if (ex is ImpersonationException)
							Result.Status = SensorStatus.ERROR;
						else
							Result.Status = SensorStatus.ERROR;
					}
				}
			}
			else
			{
				string probableProblems = string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.VDSSensor.PleaseNoteThatTheTestOfTheSensorViaTheGUIWillNot, DiskNode.Ⴄ(8, 'Å', null, 214494601), Username);
				probableProblems += System.Environment.NewLine;
				probableProblems += string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.VDSSensor.ItWillBeExecutedInTheContextOfTheCurrentLoggedInUser, System.Environment.UserName);

				System.Windows.Forms.MessageBox.Show(probableProblems, Resources.VDSSensor.ExecutionWarning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

				VDSHelper vdsHelper = new VDSHelper(Host);
				checkResult = vdsHelper.CheckObservedObjects(SerializableObservedObject);
			}

			if (checkResult != null)
			{
				if (Id >= 0)
					CheckForUpdatedGuids(checkResult.UpdatedObservables);
			
				if(checkResult.Exception != null)
				{
					Result.Exception = checkResult.Exception;
					Result.Message = checkResult.Exception.Message;
					Result.Status = SensorStatus.ERROR;
				}
				else
					for(int i=0; i < ObservedObjects.Count; i++)
					{
						Result = GetResultForHealth(checkResult.HealthResults[i], ObservedObjects[i]) ;
					}
			}
			return Result;
		}

		//if guids in the dictionary are not the same map them
		private void CheckForUpdatedGuids(VDSSensor_Observable[] pUpdatedObservables)
		{
			bool updated = false;
			for (int i=0;i<pUpdatedObservables.Length;i++)
			{
				if (pUpdatedObservables[i] != null)
				{
					ObservedObjects[i].Guid = pUpdatedObservables[i].Guid;
					updated = true;
				}
			}
			if (updated)
				UpdateDatabase();
		}

		private CheckResult GetResultForHealth(COM.Enumerations.Health pHealth, VDSSensor_Observable pObservable)
		{
			CheckResult checkResult = new CheckResult(SensorStatus.OK);

			switch (pHealth)
			{
				case COM.Enumerations.Health.Unknown : 
					checkResult = new CheckResult(Resources.VDSSensor.NoValidObject, SensorStatus.ERROR); 
					break;
				case COM.Enumerations.Health.Healthy : 
				case COM.Enumerations.Health.Rebuilding : 
					break;
				case COM.Enumerations.Health.Stale :
					checkResult = new CheckResult(Resources.VDSSensor.StaleHealth, SensorStatus.ERROR); 

					break;
				case COM.Enumerations.Health.Failing : 
				case COM.Enumerations.Health.FailingRedundancy : 
				case COM.Enumerations.Health.FailedRedundancy : 
				case COM.Enumerations.Health.FailedRedundancyFailing : 
				case COM.Enumerations.Health.Failed :
				case COM.Enumerations.Health.Replaced :
				case COM.Enumerations.Health.PendingFailure :
				case COM.Enumerations.Health.Degraded :
				case COM.Enumerations.Health.RaidFailure:
					checkResult = new CheckResult(
						string.Format(
						System.Globalization.CultureInfo.InvariantCulture, 
						Resources.VDSSensor.CheckObject, 
						pObservable.FriendlyName, 
						this.Host), 
						SensorStatus.ERROR); 

					break;
                default:
					checkResult = new CheckResult(string.Format(
						System.Globalization.CultureInfo.InvariantCulture, 
						Resources.VDSSensor.NotClassifiedHealth, 
						pHealth), 
						SensorStatus.ERROR); 
					break;
			}

			VDSSensorData sensorData = this.SensorData as VDSSensorData ;

			if(sensorData == null)
				return checkResult ;
			
			// Track the state worsening: the stored health is only
			// replaced by a more severe or an unknown one.
			if(pHealth > sensorData.Health || pHealth == COM.Enumerations.Health.Unknown)
				sensorData.Health = pHealth;

			return checkResult ;
		}

		private CheckResult Result
		{
			get
			{
				return m_Result;
			}
			set	
			{
				switch(m_Result.Status)
				{
					case SensorStatus.ERROR : 
						m_Result.Message += HealthType.Ⴐ(null, 5, 938923017, 14) + value.Message ;
						if(value.Status == SensorStatus.ERROR) 
						{
							m_Result = value ;
						}
						break;
#if CRITICAL_DIFFERS_FROM_FAILED // Critical and Failed are both SensorStatus.ERROR, handled by the case above
					case SensorStatus.ERROR : 
						if(value.Status == SensorStatus.ERROR)
						{
							m_Result.Message += HealthType.Ⴐ(null, 1, 938923021, 20) + value.Message ;
						}
						break;
#endif
					default: 
						m_Result = value ;
						break;
				}
			}
		}
		
		private void Reset()
		{
			m_ObservedObjects.Clear() ;
			m_Hints.Clear() ;
			m_SettingStatus = SettingsStatus.Ok ;
			m_Result = new CheckResult(SensorStatus.OK);
		}

		public virtual void UpdateDatabase()
		{
			DatabaseOperationSaveSensor operation = new DatabaseOperationSaveSensor(this);
			using(ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
			{
				operation.PerformOperation(session);
			}
		}

		#region ICheckableSensor Member

		[XmlIgnore]
		public override SettingsStatus SettingsInvalid
		{
			get 
			{
				SettingsStatus status = base.SettingsInvalid;
				if(status == SettingsStatus.Invalid)
					return SettingsStatus.Invalid ;

				return m_SettingStatus;
			}
		}

		[XmlIgnore]
		public override IEnumerable<string> SettingsHints
		{
			get 
			{
				List<string> hints = new List<string>(m_Hints);
				hints.AddRange(base.SettingsHints);
				return hints;
			}
		}

		#endregion

		#region ISensorData Member

		public override SensorData CreateSensorData()
		{
			return new VDSSensorData();
		}

		#endregion
		
		public virtual IList<VDSSensor_Observable> QueryAllObservableItems()
		{
			IList<VDSSensor_Observable> returnValue = null ;
			VDSHelper vdsHelper = new VDSHelper(Host) ;
			try
			{
				returnValue = vdsHelper.QueryAllObservableItems();
			}
			catch(VDSException ex) 
			{
				//inform the user about something in here
				m_SettingStatus = SettingsStatus.Invalid;
				m_Hints.Add(ex.Message) ;
				if(WatchConfig.IsService==false)
					m_Hints.Add(Resources.VDSSensor.NotAuthorizedGUI) ;

				return new List<VDSSensor_Observable>() ;
			}
			
			return returnValue ;
		}

		#region ICleanableObject Member

		public override void CleanUp()
		{
			base.CleanUp();

			if(m_NetworkCredentials != null)
				NetworkCredentials.Id = -1;

			foreach(VDSSensor_Observable obj in ObservedObjects)
			{
				obj.Id = -1 ; 
				foreach(VDSSensor_Observable child in obj.ChildObservables)
				{
					child.Id = -1 ;
				}
			}
		}

		#endregion
	}
}
