/*
 * Deletes a stored sensor group, reloaded by id inside a transaction under the shared session
 * lock. A group no longer stored yields Handled, a successful commit yields Completed, and a
 * stale-state or ADO failure yields Reenqueue so the deletion is tried again.
 */
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Model;
using log4net;
using NHibernate;

namespace Cysaren.DataModel.Database
{
	public class DatabaseOperationDeleteSensorGroup : DatabaseOperation
	{
		private readonly SensorGroup m_SensorGroup;
		private static readonly ILog logger = LogManager.GetLogger(typeof(DatabaseOperationDeleteSensorGroup));

		public DatabaseOperationDeleteSensorGroup(SensorGroup pSensorGroup)
		{
			m_SensorGroup = pSensorGroup;
		}

		#region Overrides of DatabaseOperation

		public override State PerformOperation(ISession pSession)
		{
			using (var syncSession = WatchConfig.Instance.SessionAccess.Lock)
			{
				using (ITransaction transaction = pSession.BeginTransaction())
				{
					try
					{
						// Deletes the stored copy rather than the passed-in object, so a group
						// already removed is not treated as an error.
						var storedGroup = pSession.Get<SensorGroup>(m_SensorGroup.Id);
						if (storedGroup == null)
							return State.Handled;

						pSession.Delete(storedGroup);
						transaction.Commit();
					}
					catch (StaleStateException)
					{
						ConfiguredObjects.Rollback(transaction);

						return State.Reenqueue;
					}
					catch (ADOException)
					{
						logger.DebugFormat("Sensor group {0} could not be deleted yet, deletion will be retried.", m_SensorGroup.Name);

						return State.Reenqueue;
					}
				}
			}

			return State.Completed;
		}

		#endregion
	}
}
