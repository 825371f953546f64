/*
 * Runs the model's background loop, which keeps sensors, conditions and actions in step with the
 * configuration database. It starts with a one-time cleanup of notification items and subscribes
 * to database-operation requests. Each pass then waits for the configured interval, probes the
 * connection after an outage, and either runs the pending database operations or reloads all three
 * object kinds at most once an hour, plus sensor data when the filter changed. Changed objects,
 * sensor data and notification items are handed to the UI dispatcher at the end of a pass.
 * Depending on their kind, failures mark the database unavailable, are logged, or end the loop.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Threading;
using Cysaren.DataModel;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using NHibernate;
using NHibernate.Linq;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;
using Condition=Cysaren.DataModel.Conditions.Condition;
#endregion

namespace Cysaren.ServerSentinel.Model
{
	public sealed partial class ConfiguredObjects : IDisposable, INotifyPropertyChanged
	{
		/// <summary>
		/// Thread function is executed for each service thread.
		/// </summary>
		private void ThreadFunction()
		{
			// The loop runs until this flag is cleared.
			ThreadRunning = true;
			// Conditions are tracked in a local dictionary that lives only as long as this thread,
			// while sensors and actions use the shared SensorsDictionary and ActionsDictionary.
			var conditionsDictionary = new Dictionary<long, Condition>();
			// Filled by ProcessSensorDataFilter and handed to the UI as a whole, then replaced by
			// a new list after each hand-off.
			List<SensorData> sensorData = new List<SensorData>();
			bool UITriggerUpdateSensorData = false;
			// Counts failed reconnection probes; it is reset to zero when an outage is detected.
			int databaseOperationFailCounter = 0;
			int loopCounter = 0;
			List<NotificationItem> notificationItems = new List<NotificationItem>();

			#region Clean up NotificationItems if applicable.
			try
			{
				// Startup cleanup uses its own session; a failure is rolled back and logged and
				// does not keep the loop from starting.
				using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
				using (ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
				{
					try
					{
						notificationItems = CleanUpNotificationItems(session);
						transaction.Commit();
					}
					catch (Exception ex)
					{
						logger.Info("Caught unhandled exception while removing notification items: " + ex.Message);
						Rollback(transaction);
					}
				}
			}
			catch (TransactionException ex)
			{
				logger.Info("NHibernate session factory is disposed. " + ex.Message);
			}
			#endregion

			bool databaseError = false;
			// MinValue makes the first pass exceed the one-hour threshold, so objects are loaded
			// at once.
			DateTime lastPurge = DateTime.MinValue;

			#region Setup database operation event handler.
			// Subscribed before the loop so that requests raised through WatchConfig reach
			// OnPerformDatabaseOperation while the thread runs.
			WatchConfig.Instance.PerformDatabaseOperation +=
				new EventHandler<DataEventArgs<DatabaseOperation>>(OnPerformDatabaseOperation);
			#endregion

			while (ThreadRunning)
			{
				try
				{
					#region Wait for settings.General.GuiUpdates.ThreadInterval
					// The first pass runs at once; later passes, and every pass during an outage,
					// wait first.
					if (loopCounter > 0 || databaseError)
					{
						// notificationEvent is signalled before each wait. The wait ends early if
						// manualResetEvent is set, or else after ThreadInterval, and Reset makes
						// the next wait block again.
						notificationEvent.Set();
						manualResetEvent.WaitOne(Core.Configuration.Settings.Service.General.ThreadInterval, false);
						manualResetEvent.Reset();
					}
					#endregion

					#region Initialize some variables
					List<KeyValuePair<Sensor, Sensor>> newSensors = new List<KeyValuePair<Sensor, Sensor>>();
					List<KeyValuePair<Condition, Condition>> newConditions = new List<KeyValuePair<Condition, Condition>>();
					List<KeyValuePair<Action, Action>> newActions = new List<KeyValuePair<Action, Action>>();


					ISession sessionOnlyForChecking = null;
					#endregion

					try
					{
						#region Check that (still) connected to database.
						// During an outage a trivial query probes the connection; Firebird needs a
						// FROM clause, so it selects from its one-row system table rdb$database.
						if (databaseError)
						{
							try
							{
								using (IStatelessSession sessionFactory = WatchConfig.Instance.SessionFactory.OpenStatelessSession())
								{
									using (IDbCommand cmd = sessionFactory.Connection.CreateCommand())
									{
										cmd.CommandText = WatchConfig.Dialect is NHibernate.Dialect.FirebirdDialect ? "select cast(1 as int) from rdb$database" : "select 1";
										cmd.ExecuteScalar();
									}
									databaseError = false;
									logger.Info("Connection to database reestablished.");

									/// Configuration database is available again.
									ApplicationStatus.Instance.ShowBalloonTip(
										Resources.DataProvidersDatabaseAvailableAgainBalloonTip);
								}
							}
							catch (Exception)
							{
								++databaseOperationFailCounter;
							}
						}

						// If the database is still unavailable, the rest of the pass is skipped;
						// the finally below runs but has no session to close.
						if (databaseError)
						{
							/// Configuration database missing.
							ApplicationStatus.Instance.Message = Resources.DataProvidersDatabaseUnavailableMessage;
							continue;
						}
						#endregion

						#region Execute pending database operations
						// This one session serves the operation queue, the reload, the sensor-data
						// query and the notification cleanup of the pass, and it is closed in the
						// finally.
						sessionOnlyForChecking = WatchConfig.Instance.SessionFactory.OpenSession();

						List<DatabaseOperation> removedEntries =
							CheckPending<DatabaseOperation>(DatabaseOperationsToBePerformed);

						// A pass with pending operations only runs them and skips loading, so
						// queued writes reach the database before objects are read again on a
						// later pass.
						if (removedEntries.Count > 0)
						{
							int i = -1;
							foreach (DatabaseOperation operation in removedEntries)
							{
								++i;
								try
								{
									logger.DebugFormat("+ Executing deferred database operation {0}", operation.GetType().Name);
									State state = operation.PerformOperation(sessionOnlyForChecking);
									// Reenqueue and EnqueueScheduled put the operation back and
									// continue the foreach, so OperationCompleted is invoked only
									// for Completed or an unlisted state.
									switch (state)
									{
										case State.Completed:
											/// No further action required, so do nothing
											break;
										case State.Reenqueue:
											/// Did not work but the exception occured in a protected block.
											QueueDatabaseOperation(operation);
											continue;
										case State.EnqueueScheduled:
											QueueDatabaseOperation(operation, 1);
											continue;
										default:
											break;
									}
									if (operation.OperationCompleted != null)
										operation.OperationCompleted();
								}
								catch (ADOException ex)
								{
									// On a locked database the operation goes back near its old
									// index, clamped to the list length: with i = 5 and 2 queued
									// entries it is inserted at index 2. Other ADO errors are
									// rethrown to the HibernateException handler below.
									if (CheckLockedDatabase(ex))
										DatabaseOperationsToBePerformed.Insert(Math.Min(i, DatabaseOperationsToBePerformed.Count), operation);
									else
										throw;
								}
								catch (TransactionException ex)
								{
									DBConnectionErrorData transactionData = ExceptionHandler.HandleDatabaseConnectionError(false);
									if (transactionData.ErrorOccured)
									{
										ApplicationStatus.Instance.SetMessage(false, false, false, transactionData.Message,
																			  transactionData.Caption, string.Empty);
									}
									else
									{
										ApplicationStatus.Instance.SetMessage(false, string.Empty);
									}
									if (CheckLockedDatabase(ex))
										DatabaseOperationsToBePerformed.Insert(Math.Min(i, DatabaseOperationsToBePerformed.Count), operation);
									else
										throw;
								}
								catch (InvalidOperationException ex)
								{
									// Only this concurrent-modification message is retried, at the
									// front of the queue; other invalid-operation errors
									// propagate.
									if (ex.Message.Contains("Collection was modified"))
									{
										logger.Error("NHibernate exception: " + ex.Message);
										/// Add ongoing database operation again to the start of the list. Will be executed the next time.
										DatabaseOperationsToBePerformed.Insert(0, operation);
									}
									else
										throw;
								}
							}

							// Clearing the session discards the entities loaded by the operations,
							// and the pass ends without loading.
							sessionOnlyForChecking.Clear();
							continue;
						}
						#endregion

						#region Load objects
						try
						{
							// lastPurge advances only after a successful commit, so a failed
							// reload is tried again on the next pass.
							if ((DateTime.Now - lastPurge) > TimeSpan.FromHours(1))
							{
								using (ITransaction transaction = sessionOnlyForChecking.BeginTransaction(IsolationLevel.ReadCommitted))
								{
									// Each call gets the query, the lookup dictionary, a list that
									// collects changed pairs, the handler to attach (none for
									// actions), and the remove and add callbacks from the
									// UI-collections part.
									QueryObjectAndUpdateCollection<Sensor>(from obj in sessionOnlyForChecking.Query<Sensor>()
																		   select obj,
																		   SensorsDictionary,
																		   newSensors,
																		   this.SensorPropertyChangedHandler,
																		   RemoveSensorItems,
																		   AddSensorItems);

									QueryObjectAndUpdateCollection<Condition>(from obj in sessionOnlyForChecking.Query<Condition>()
																			  select obj,
																			  conditionsDictionary,
																			  newConditions,
																			  ConditionPropertyChangedHandler,
																			  RemoveConditionItems,
																			  AddConditionItems);

									QueryObjectAndUpdateCollection<Action>(from obj in sessionOnlyForChecking.Query<Action>()
																		   select obj,
																		   ActionsDictionary,
																		   newActions,
																		   null,
																		   RemoveActionItems,
																		   AddActionItems);
									transaction.Commit();
								}
								lastPurge = DateTime.Now;
							}

							// The flag is cleared before the query runs, so a change flagged while
							// it runs causes another load on a later pass.
							if (m_SensorDataFilterWasModified)
							{
								// Request sensor data to be imported from (new) or changed sensors.
								m_SensorDataFilterWasModified = false;
								if (SensorDataFilter != null)
									ProcessSensorDataFilter(sessionOnlyForChecking, ref sensorData);
								// Set even without a filter: the empty list is then dispatched,
								// and ChangeSensorDataCollection clears the UI collection.
								UITriggerUpdateSensorData = true;
							}
						}
						catch (ADOException ex)
						{
							DBConnectionErrorData transactionData = ExceptionHandler.HandleDatabaseConnectionError(false);
							if (transactionData.ErrorOccured)
							{
								ApplicationStatus.Instance.SetMessage(false, false, false, transactionData.Message, transactionData.Caption, string.Empty);
							}
							else
							{
								ApplicationStatus.Instance.SetMessage(false, string.Empty);
							}
							// Load errors are reported through ApplicationStatus but do not mark
							// the database unavailable; the next pass tries again.
							if (CheckLockedDatabase(ex))
							{
								logger.Info("Object update will be postponed until next configuration reload.");
							}
						}
						catch (TransactionException ex)
						{
							if (CheckLockedDatabase(ex))
								logger.Info("Object update will be postponed until next configuration reload.");

							DBConnectionErrorData transactionData = ExceptionHandler.HandleDatabaseConnectionError(false);
							if (transactionData.ErrorOccured)
							{
								ApplicationStatus.Instance.SetMessage(false, false, false, transactionData.Message, transactionData.Caption, string.Empty);
							}
							else
							{
								ApplicationStatus.Instance.SetMessage(false, string.Empty);
							}
						}
						#endregion

						#region Cleanup the Applications NotificationItems entry.
						try
						{
							// Cleanup holds the shared session-access lock; on a Hibernate error
							// the list is emptied so that no old items are shown.
							using (WatchConfig.Instance.SessionAccess.Lock)
							{
								using (ITransaction transaction = sessionOnlyForChecking.BeginTransaction(IsolationLevel.ReadCommitted))
								{
									try
									{
										notificationItems = CleanUpNotificationItems(sessionOnlyForChecking);
										transaction.Commit();
									}
									catch (HibernateException ex)
									{
										logger.Info("Caught exception while removing notification items: " + ex.Message);
										Rollback(transaction);
										notificationItems = new List<NotificationItem>();
									}
								}
							}
						}
						catch (TransactionException ex)
						{
							logger.Info("NHibernate session factory is disposed. " + ex.Message);
							notificationItems = new List<NotificationItem>();
						}
						#endregion
					}
					catch (HibernateException ex)
					{
						// Only two known failures, recognised by the inner exception's message or
						// stack trace, are treated as a database outage.
						bool hibernateExceptionToBeHandled = false;
						if (ex.InnerException != null)
						{
							string innerException = ex.InnerException.Message;
							hibernateExceptionToBeHandled |= innerException.Contains("Collection was modified");
							hibernateExceptionToBeHandled |=
								ex.InnerException.StackTrace.Contains("string DataOperation.GetValueOrEmptyString");
						}
						// Any other Hibernate error is rethrown to the outer catch while the
						// application runs; after exit it ends the thread quietly.
						if (!hibernateExceptionToBeHandled)
						{
							if (!ApplicationStatus.Instance.Exited)
								throw;

							logger.Info(string.Format(CultureInfo.CurrentCulture,
								"Caught NHibernate exception after the application exited: {0}", ex.Message));
							return;
						}

						logger.Info("Caught NHibernate exception while updating lists: ");
						// Closed and set to null here so that the finally does not close it a
						// second time.
						if (sessionOnlyForChecking != null)
							sessionOnlyForChecking.Close();
						sessionOnlyForChecking = null;
						databaseOperationFailCounter = 0;
						databaseError = true;
						string balloonTip = string.Format(CultureInfo.CurrentUICulture,
							Resources.DataProvidersDatabaseUnavailableBalloonTip, "configuration database");
						ApplicationStatus.Instance.ShowBalloonTip(balloonTip);
						continue;
					}
					finally
					{
						if (sessionOnlyForChecking != null)
							sessionOnlyForChecking.Close();
					}

					#region Execute notifications/executions

					// Merging happens after the session is closed; excluded sensors and conditions
					// are skipped, and each copy goes through the UI dispatcher.
					foreach (KeyValuePair<Sensor, Sensor> entry in newSensors)
					{
						if (m_SensorExclusion.IsInExclusionList(entry.Key))
							continue;

						/// The dictionaries have already been updated, so now merge the changed data.
						DataOperation.ShallowCopyObject(entry.Key, entry.Value, UiDispatcher);
					}

					foreach (KeyValuePair<Condition, Condition> entry in newConditions)
					{
						if (ConditionExclusion.IsInExclusionList(entry.Key))
							continue;

						/// The dictionaries have already been updated, so now merge the changed data.
						DataOperation.ShallowCopyObject(entry.Key, entry.Value, UiDispatcher);
					}

					foreach (KeyValuePair<Action, Action> entry in newActions)
					{
						/// The dictionaries have already been updated, so now merge the changed data.
						DataOperation.ShallowCopyObject(entry.Key, entry.Value, UiDispatcher);
					}

					if (UITriggerUpdateSensorData)
					{
						// BeginInvoke queues the refresh on the UI thread and returns at once,
						// which is why the worker then starts a fresh list instead of reusing the
						// one it handed over.
						UpdateSensorDataCollection refreshSensorDataCollection = ChangeSensorDataCollection;
						UiDispatcher.BeginInvoke(DispatcherPriority.Normal, refreshSensorDataCollection, sensorData);
						sensorData = new List<SensorData>();
						UITriggerUpdateSensorData = false;
					}

					/// If there are notification items then update the list now.
					if (notificationItems.Count > 0)
					{
						// ProcessNotificationItems shows the items on the UI dispatcher;
						// notificationItems is assigned again by the cleanup on the next full
						// pass.
						UpdateListDelegate<NotificationItem> updateList =
							ProcessNotificationItems;
						UiDispatcher.BeginInvoke(DispatcherPriority.Normal, updateList, notificationItems);
					}

					// m_Initializing is cleared by the first pass that reaches this point.
					if (m_Initializing)
					{
						m_Initializing = false;
					}

					// Wraps to 1 rather than 0, so the wait before each pass still applies after
					// overflow.
					if (loopCounter == int.MaxValue)
						loopCounter = 1;
					else
						++loopCounter;

					#endregion
				}
				catch (Exception ex)
				{
					// Unexpected errors are logged and the loop continues, except after a code
					// generation failure, which ends the thread.
					logger.ErrorFormat(CultureInfo.CurrentCulture, ex.Message);
					if (CodeGenerator.CodeGenerationExceptionOccured)
						return;
				}
			}
		}
	}
}
