/*
 * Deletes a sensor over one or more calls, using the returned State to say whether more work
 * remains. Each call first makes sure the sensor is inactive, then deletes the sensor's data
 * returned by a query; if anything was deleted, it returns EnqueueScheduled and keeps the running
 * total. Once a call deletes nothing, it removes leftover data by DataOrigin id. It then clears
 * other sensors' DependsOnSensor links, deletes the sensor and drops it from the shared
 * dictionary, all in one transaction. A StaleStateException rolls that transaction back and
 * returns Reenqueue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using log4net;
using NHibernate;
using NHibernate.Linq;

namespace Cysaren.DataModel.Database
{
	public class DatabaseOperationDeleteSensor : DatabaseOperation
	{
		private readonly Sensor m_Sensor;
		/// <summary>
		/// Shared map keyed by sensor id; only the final transaction touches it, removing this
		/// sensor's entry.
		/// </summary>
		private readonly Dictionary<long, Sensor> m_SensorsDictionary;
		/// <summary>
		/// Kept on the instance rather than locally, so the count adds up across repeated calls on
		/// the same operation.
		/// </summary>
		private int m_TotalDeleted;
		private static readonly ILog logger = LogManager.GetLogger(typeof(DatabaseOperationDeleteSensor));

		public DatabaseOperationDeleteSensor(Sensor pSensor, Dictionary<long, Sensor> pDictionary)
		{
			m_Sensor = pSensor;
			m_SensorsDictionary = pDictionary;
		}

		#region Overrides of DatabaseOperation

		public override State PerformOperation(ISession pSession)
		{
			Sensor sensor;

			using (var syncSession = WatchConfig.Instance.SessionAccess.Lock)
			{
				using (var transaction = pSession.BeginTransaction())
				{
					// Filters all sensors by id in memory; First throws if no stored sensor has
					// m_Sensor.Id, so the call fails instead of completing.
					sensor = (from s in pSession.Query<Sensor>()
							  select s).AsEnumerable().Where(s => s.Id == m_Sensor.Id).Select(s => s).First();

					logger.InfoFormat("Deleting sensor {0} (id {1})...", sensor.Name, sensor.Id);

					// Commits only when the sensor is still active, so later calls find Active
					// already false and leave the transaction uncommitted.
					if (sensor.Active)
					{
						sensor.Active = false;

						pSession.Update(sensor);

						transaction.Commit();
					}
				}
			}

			ApplicationStatus.Instance.SetMessage(Cysaren.ServerSentinel.Core.Properties.Resources.ConfiguredObjectsDeletionOfSensorXInProgress, sensor.Name);

			int deleted = 0;

			// Get sensor data
			IQuerySensorData querySensorData = Management.QuerySensorData.CachedFactory(sensor.CreateSensorData().GetType());
			IOrderedQueryable queryable = querySensorData.QuerySensorData(pSession, sensor, null, null, 1000);

			ConfiguredObjects db = ConfiguredObjects.Instance;
			// Without a ConfiguredObjects instance, the call returns Completed with neither the
			// data nor the sensor deleted.
			if (db == null)
				return State.Completed;

			deleted = ConfiguredObjects.SensorDataDeleteObjects(pSession, queryable);
			m_TotalDeleted += deleted;

			// A call that deletes anything stops here, so the sensor row is reached only on a call
			// whose query deletes nothing.
			if (deleted > 0)
				return State.EnqueueScheduled;

			// A second pass over all SensorData by DataOrigin id; a count mismatch is only logged
			// and does not stop the sensor deletion.
			var remaining = from s in pSession.Query<SensorData>()
							where s.DataOrigin.Id == m_Sensor.Id
							select s;
			var remainingList = remaining.ToList();
			if (remainingList.Count > 0)
			{
				logger.Debug("Objects remaining after delete is " + remainingList.Count);

				if (ConfiguredObjects.SensorDataDeleteObjects(pSession, remaining) != remainingList.Count)
					logger.Error("Not all remaining sensor data objects could be deleted.");
			}

			if (m_TotalDeleted > 0)
				ApplicationStatus.Instance.SetMessage(Cysaren.ServerSentinel.Core.Properties.Resources.ConfiguredObjectsDeletedNObjects, m_TotalDeleted);

			using (var syncSession = WatchConfig.Instance.SessionAccess.Lock)
			{
				using (ITransaction transaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
				{
					try
					{
						// Links are cleared in the same transaction as the delete, so a rollback
						// restores them along with the sensor.
						foreach (Sensor s in (from s in pSession.Query<Sensor>() select s))
						{
							if ((s.DependsOnSensor != null) &&
								(s.DependsOnSensor.Id == m_Sensor.Id))
							{
								s.DependsOnSensor = null;

								pSession.Update(s);
							}
						}

						while (true)
						{
							pSession.Evict(sensor);
							pSession.Delete(sensor);
							m_SensorsDictionary.Remove(sensor.Id);
							break;
						}

						transaction.Commit();

					} 
					catch (StaleStateException)
					{
						ConfiguredObjects.Rollback(transaction);

						return State.Reenqueue;
					}
					finally
					{
						// Runs after a commit and on the Reenqueue path alike, posting the total
						// if any data went, else DeletionFinished.
						if (m_TotalDeleted > 0)
							ApplicationStatus.Instance.SetMessage(Cysaren.ServerSentinel.Core.Properties.Resources.ConfiguredObjectsDeletedNObjects, m_TotalDeleted);
						else
							ApplicationStatus.Instance.SetMessage(Cysaren.ServerSentinel.Core.Properties.Resources.DeletionFinished);
					}
				}
			}

			return State.Completed;
		}

		#endregion
	}
}
