/*
 * Loads all sensor groups, opening and closing the session while WatchConfig's SessionAccess lock
 * is held, so the lock is released only after the session is disposed.
 */
using System.Collections.Generic;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;

namespace Cysaren.ServerSentinel.Core
{
	public class SensorGroupRepository
	{
		public virtual IList<SensorGroup> Get()
		{
			IList<SensorGroup> result = null;

            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    result = session.GetGroups();
                }
            }
			return result;
		}
	}
}
