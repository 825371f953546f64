/*
 * Records one executed action as a persisted log row, mapped to the database through NHibernate
 * attributes. The static CreateActionLogEntry gathers names, ids and messages from a sensor, the
 * condition that fired, the action and its result. It copies them into a new instance through its
 * setters and saves it with a database operation on a newly opened session. Each string setter
 * passes its value through Truncate with the same number as that column's mapped Length.
 */
using System;
using System.ComponentModel;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using NHibernate.Mapping.Attributes;

namespace Cysaren.DataModel.Logging
{
	[NHibernate.Mapping.Attributes.Class]
	public class ActionLog : IActivatable, INotifyPropertyChanged
	{
		/// <summary>
		/// Starts at -1 to match UnsavedValue, so NHibernate treats a new instance as unsaved and
		/// lets the native generator assign the key, using uid_sequence where the database uses
		/// sequences.
		/// </summary>
		private long m_Id = -1;

		[Id(0, Column="Id", Name="Id", Type="Int64", UnsavedValue="-1", Length=10)]
		[Generator(1, Class="native")]
		[Param(2, Name="sequence", Content="uid_sequence")]
		public virtual long Id
		{
			get { return m_Id; }
			set { m_Id = value; }
		}

		private string m_SensorName;
		[Property(Length = 255)]
		public virtual string SensorName
		{
			get { return m_SensorName; }
			// The Truncate limit here and in the other string setters equals the Length in the
			// Property attribute, so change both together.
			set { m_SensorName = value.Truncate(255); }
		}

		private string m_TriggerCondition;
		[Property(Length = 255)]
		public virtual string TriggerCondition
		{
			get { return m_TriggerCondition; }
			set { m_TriggerCondition = value.Truncate(255); }
		}

		private DateTime? m_CreationTime;
		[Property(Type = "datetime")]
		public virtual DateTime? CreationTime
		{
			get { return m_CreationTime; }
			set { m_CreationTime = value; }
		}

		private string m_ActionName;
		[Property(Length = 255)]
		public virtual string ActionName
		{
			get { return m_ActionName; }
			set { m_ActionName = value.Truncate(255); }
		}
		private string m_ActionDescription;
		[Property(Length = 1024)]
		public virtual string ActionDescription
		{
			get { return m_ActionDescription; }
			set { m_ActionDescription = value.Truncate(1024); }
		}

		private string m_ActionType;
		[Property(Length = 255)]
		public virtual string ActionType
		{
			get { return m_ActionType; }
			set { m_ActionType = value.Truncate(255); }
		}

		private string m_ErrorMessage;
		[Property(Length = 512)]
		public virtual string ErrorMessage
		{
			get { return m_ErrorMessage; }
			set { m_ErrorMessage = value.Truncate(512); }
		}

		private string m_StackTrace;
		[Property(Length = 512)]
		public virtual string StackTrace
		{
			get { return m_StackTrace; }
			set { m_StackTrace = value.Truncate(512); }
		}

		private Actions.ActionResultTypes m_ResultType;
		[Property]
		public virtual Actions.ActionResultTypes ResultType
		{
			get { return m_ResultType; }
			set { m_ResultType = value; }
		}

		private long m_ActionId;
		[Property]
		public virtual long ActionId
		{
			get { return m_ActionId; }
			set { m_ActionId = value; }
		}

		private long m_SensorId;
		[Property]
		public virtual long SensorId
		{
			get { return m_SensorId; }
			set { m_SensorId = value; }
		}

		/// <summary>
		/// Always reads false and ignores writes, so this entity never reports itself active
		/// through IActivatable.
		/// </summary>
		public virtual bool Active
		{
			get { return false; }
			set { }
		}

		public static void CreateActionLogEntry(ServerSentinel.Core.Sensors.Sensor pSensor, Conditions.Condition pCondition,
		                                        ServerSentinel.Core.Actions.Action pAction, Actions.ActionResult pActionResult)
		{
			// Actions flagged with DisableActionLogging leave no row and never open a session.
			if (pAction.DisableActionLogging)
			{
				return;
			}
			var actionLog = new ActionLog();
			actionLog.SensorName = pSensor.Name;
			// The condition is described against the runtime type of the sensor's current data,
			// with an empty string as the first argument.
			actionLog.TriggerCondition = pCondition.GetHumanReadableDescription("", pSensor.SensorData.GetType());
			// Local time from DateTime.Now, not UTC, is what gets stored.
			actionLog.CreationTime = DateTime.Now;
			actionLog.ActionName = pAction.Name;
			actionLog.ActionDescription = pAction.ExecuteDescription;
			actionLog.ErrorMessage = pActionResult.Message;
			actionLog.SensorId = pSensor.Id;
			actionLog.ActionType = ServerSentinel.Core.Utils.ResourceHelper.GetDisplayName(pAction.GetType());
			actionLog.ActionId = pAction.Id;
			// StackTrace stays null when the result carries no exception, while ErrorMessage is
			// copied either way.
			if (pActionResult.Exception != null)
			{
				actionLog.StackTrace = pActionResult.Exception.StackTrace;
			}
			actionLog.ResultType = pActionResult.Type;
			var databaseOperation = (new Database.DatabaseOperationSaveActionLog(actionLog));
			// Each call opens its own session and disposes of it when the save returns, so it
			// shares no session with the caller.
			using (var session = Service.WatchConfig.Instance.SessionFactory.OpenSession())
			{
				databaseOperation.PerformOperation(session);
			}
		}

		public virtual event PropertyChangedEventHandler PropertyChanged;
	}
}
