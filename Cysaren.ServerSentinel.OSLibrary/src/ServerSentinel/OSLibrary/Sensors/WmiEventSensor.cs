/*
 * Serves as the base for WMI sensors that react to events instead of polling: a watcher relays
 * each event to EventArrived, which counts it, and Check only clears the sensor data and resets
 * that count. LifetimeInitialize runs the base setup and then PerformEventRegistration. If
 * registration throws, it builds an Unavailable result and sends it through ProcessSensorData, so
 * it runs the same after-check handlers, conditions and persistence as a normal result.
 * LifetimeDestruct releases the watcher before the base tears down. The editor variants wrap these
 * calls and show a dialog on failure. Subclasses supply registration, release, EventQuery and
 * CreateSensorData, since here these are empty, return null or throw.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Management;
using log4net;
using NHibernate.Mapping.Attributes;
using Cysaren;
using Cysaren.Data;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.OSLibrary.Properties;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Service;

#endregion

namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
	#region WmiEventSensor

	/// <summary>
	///		A WMI event sensor.
	/// </summary>
	[JoinedSubclass(0, ExtendsType = typeof(WmiSensor))]
	[Cysaren.DataModel.Attributes.Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
	[Key(1, Column = "WmiSensor_Id")]
	public class WmiEventSensor
		: WmiSensor, IDisposable, IProvideInitialSetup
	{
		#region Private

		/// <summary>
		/// One logger shared by every instance of this type.
		/// </summary>
		static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof (WmiEventSensor));
		/// <summary>
		/// Counts events since the last Check; Check sets it to 0 and EventArrived adds one per
		/// event.
		/// </summary>
		int m_EventCount;
		/// <summary>
		/// Guards Dispose(bool) so its body runs at most once.
		/// </summary>
		bool m_Disposed;
		
		#endregion

		#region Protected

		#region Properties

		/// <summary>
		/// Check and EventArrived use the field directly, so overriding this property does not
		/// change how they count.
		/// </summary>
		protected virtual int EventCount
		{
			get { return m_EventCount; }
			set { m_EventCount = value; }
		}

		#endregion

		#endregion

		#region Public

		#region Properties

		/// <summary>
		/// Returns null and ignores assignments at this level.
		/// </summary>
		public virtual EventQuery EventQuery
		{
			get { return null; }
			set { }
		}

		#endregion

		#region Methods

		/// <summary>
		///		Allows the sensor to create its own sensor data information object.
		/// </summary>
		/// <returns></returns>
		public override SensorData CreateSensorData()
		{
			// Subclasses must override this, because the registration-failure path in
			// LifetimeInitialize calls it to build its Unavailable result.
			throw new NotImplementedException("The WmiEventSensor class is abstract and does not support creating sensor data objects.");
		}

		#region Constructor

		/// <summary>
		///		Constructs a new WmiEventSensor instance.
		/// </summary>
		public WmiEventSensor()
		{
		}

		#endregion

		#region ProcessSensorData

		/// <summary>
		///		Processes the sensor's data.
		/// </summary>
		/// <param name="pSensorData">The sensor data to process.</param>
		protected void ProcessSensorData(SensorData pSensorData)
		{
			// Assigned first so the after-check handlers and the conditions below all see the new
			// data.
			SensorData = pSensorData;

			CheckEventArgs CheckEvent = new CheckEventArgs(this);
			// Runs before the conditions; a handler can set PersistResult to false and so block
			// persistence below.
			OnAfterCheck(CheckEvent);

		    List<ConditionEvaluationException> Exceptions = new List<ConditionEvaluationException>();

			//	Process all conditions against the sensor.
            ConditionEventArgs ConditionEvents = new ConditionEventArgs(this);
			// Conditions that fail to evaluate add their exceptions to the list instead of
			// stopping the pass.
			bool ConditionResult = ProcessConditions(Exceptions, ConditionEvents);

			// Persists only when both the check and condition handlers allow it and a WatchConfig
			// instance is available.
			if (CheckEvent.PersistResult && ConditionEvents.PersistResult && WatchConfig.InstanceAvailable)
				Sensor.PersistCheckResult(pSensorData, true);

			//	Reset the flag that determines whether we're waiting for the next periodic check.
			ResetAvailability();

			//	If the condition raised any exceptions, take a little time to log them immediately.
			if (Exceptions.Count > 0)
		    {
			    // Collected exceptions are logged whatever ProcessConditions returned.
			    logger.Error("Exception while processing sensor conditions.  Proceeding to log exceptions now...");
			    foreach(ConditionEvaluationException Exception in Exceptions)
			    {
				    logger.Error(Exception.Message);
				    // Stack traces go to debug level, so they appear only when debug logging is
				    // on.
				    logger.DebugFormat("StackTrace:  {0}", Exception.StackTrace);
			    }
		    }
		}

		#endregion

		#region Check

		/// <summary>
		///		Checks the event log for new events.
		/// </summary>
		/// <returns>A CheckResult object indicating whether the check was successfull.
		///	For asynchronous sensors, this should indicate success if it began asynchronously successfully.</returns>
		public override CheckResult Check()
		{
			// Queries nothing and always reports Good; for example, three events since the last
			// check leave the count at 3, and after this call it is 0.
			ResetSensorData();
			System.Threading.Interlocked.Exchange(ref m_EventCount, 0);
			return new CheckResult(SensorStatus.OK);
		}

		/// <summary>
		///		As a watcher receives WMI events, it relays them here.
		/// </summary>
		/// <param name="pSender">The watcher raising the event.</param>
		/// <param name="pArgs"></param>
        public virtual void EventArrived(object pSender, EventArrivedEventArgs pArgs)
		{
			// Events that arrive while execution is suppressed are not counted.
			if (SuppressExecution)
				return;

			System.Threading.Interlocked.Increment(ref m_EventCount);
		}

		#endregion

		#region EditorInitialize

		/// <summary>
		///		Called when the editor is initializing.	
		/// </summary>
		public override void EditorInitialize()
		{
			//	Allow the base class to initialize things.
			base.EditorInitialize();

			//	Actually initialize, but trap any unhandled errors and just spit them back out to
			//	the user.  This assumes that the sensor was properly constructed, but failed to
			//	initialize outside of the sensor's control.  Therefore, we will assume that the
			//	sensor is transient, and shouldn't be involved in a transaction.  We will call
			//	LifetimeInitialize and LifetimeDestruct to perform that task.
			try
			{
				// The return value is ignored; only exceptions reach the catch below, because
				// registration failures are already handled inside LifetimeInitialize.
				LifetimeInitialize();
			}
			catch (Exception ex)
			{
				// Logs the host and message, then shows them to the editor user; the exception is
				// not rethrown.
				logger.ErrorFormat("Unhandled exception when initializing WMI Event Sensor on [{0}]:  {1}", UncHost, ex.Message);
				MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.Jam_DataModel_Sensors_Sys_WmiEventLogSensor_CouldNotConnect, UncHost, ex.Message), Properties.Resources.Jam_DataModel_Sensors_Sys_WmiEventLogSensor_CouldNotConnectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion
		#region EditorDestruct

		/// <summary>
		///		Called when the editor is destructing.
		/// </summary>
		public override void EditorDestruct()
		{
			//	Do the following destructing steps first:
			LifetimeDestruct();

			//	Allow the base class to destruct things.
			base.EditorDestruct ();
		}

		#endregion

		#region LifetimeInitialize

		/// <summary>
		///		Initializes the watcher that monitors the Event Log for new events.
		/// </summary>
		/// <returns>True if the initialize was successfull; false otherwise.</returns>
		public override bool LifetimeInitialize()
		{
			// If base setup fails, registration is not attempted.
			if (!base.LifetimeInitialize())
				return false;

			//	And start monitoring for events.
			try
			{
				//	Since this is a real-time sensor, we will check only to register the sensor.
				//	After that point, the sensor "checks" will be triggered by WMI events.
				PerformEventRegistration();
			}
			catch (Exception ex)
			{
				// Logged at info level; the failure reaches users through the Unavailable status
				// set below.
				logger.InfoFormat(CultureInfo.CurrentCulture, "Exception when initializing event sensor:  {0}", ex.Message);

				//	When an exception occurs, we post a status message to the user:
				SensorData LocalSensorData = CreateSensorData();
				LocalSensorData.StatusFlag = SensorStatus.ERROR;
				LocalSensorData.Status = Properties.Resources.RegistrationException;
				// Sends the failure through the normal pipeline so conditions and persistence
				// record the sensor as unavailable.
				ProcessSensorData(LocalSensorData);
				return false;
			}

			return true;
		}

		#endregion
		#region LifetimeDestruct

		/// <summary>
		///		Called before the sensor object is disposed or deleted to cleanup any resources.
		/// </summary>
		public override void LifetimeDestruct()
		{
			//	Release the event log watcher because we're practically destroying the sensor!
			PerformEventLogRelease();

			// The watcher is released before base teardown.
			base.LifetimeDestruct();
		}

		#endregion
		#region PerformEventRegistration

		/// <summary>
		/// Empty here; an exception thrown by an override becomes an Unavailable result in
		/// LifetimeInitialize.
		/// </summary>
		public virtual void PerformEventRegistration()
		{
		}

		#endregion
		#region PerformEventLogRelease

		/// <summary>
		///		Releases any event log watch instance related to this sensor.
		/// </summary>
		public virtual void PerformEventLogRelease()
		{
		}

		#endregion

		#region Destructor/IDisposable

		/// <summary>
		///		Destructor.
		/// </summary>
		~WmiEventSensor()
		{
			// Passes false because the finalizer runs without a Dispose call.
			Dispose(false);
		}
		/// <summary>
		///		Disposes of this resource.
		/// </summary>
		public void Dispose() 
		{
			Dispose(true);
			// After an explicit Dispose, the finalizer no longer needs to run.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only sets the flag; a second call returns early.
		/// </summary>
		protected virtual void Dispose(bool pDisposing) 
		{
			// Since this Dispose(bool disposing) method is called by both the 
			// Dispose() method and the ~WmiEventSensor destructor,
			// we only want to execute the code if this method was not already
			// called.

			if (m_Disposed)
				return;

			// Indicate that the object has been disposed.
			m_Disposed = true;
		}

		#endregion

		#endregion

		#endregion
	}

	#endregion
}
