/*
 * Deletes one stored condition inside a ReadCommitted transaction held under the shared session
 * lock, and reports Completed once the commit succeeds.
 */
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Service;
using log4net;
using NHibernate;

namespace Cysaren.DataModel.Database
{
	public class DatabaseOperationDeleteCondition : DatabaseOperation
	{
		private readonly Condition m_Condition;

		public DatabaseOperationDeleteCondition(Condition pCondition)
		{
			m_Condition = pCondition;
		}

		#region Overrides of DatabaseOperation

		public override State PerformOperation(ISession pSession)
		{
			// The lock is taken before the transaction begins; if Delete or Commit throws, the
			// exception leaves this method and the uncommitted transaction is disposed.
			using (var syncSession = WatchConfig.Instance.SessionAccess.Lock)
			{
				using (ITransaction transaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
				{
					pSession.Delete(m_Condition);

					transaction.Commit();
				}
			}

			return State.Completed;
		}

		#endregion
	}
}
