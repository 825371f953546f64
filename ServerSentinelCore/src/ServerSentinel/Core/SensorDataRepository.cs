/*
 * Reads stored sensor readings for one sensor, newest first, through a session opened from the
 * WatchConfig session factory, with each query in its own transaction. Both Get overloads query
 * under the entity name that GetDataEntityName resolves and caches for the sensor's runtime type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Management;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.Core
{
	public class SensorDataRepository
	{
		/// <summary>A type the hidden-string calls name (typeof); it holds nothing.</summary>
		internal sealed class ab { }

		/// <summary>
		/// Filled lazily by GetDataEntityName with one entry per sensor runtime type, kept for the
		/// repository's lifetime.
		/// </summary>
		private readonly IDictionary<Type, string> m_SensorTypeToDataEntityNameMapping  = new Dictionary<Type, string>();
		public virtual IList<SensorData> Get(Sensor pSensor, DateTime pFromDate, DateTime pToDate)
		{
			IList<SensorData> result = null;

			var stopWatch = Stopwatch.StartNew();
			using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
			{
				using (var transaction = session.BeginTransaction())
				{
					// Whole days are covered: from 15:00 on day D to 09:00 on day E selects
					// readings from D at 00:00 up to, but not including, 00:00 on the day after E.
					result = session.QueryOver<SensorData>(GetDataEntityName(pSensor))
						.Where(x => x.DataOrigin.Id == pSensor.Id && x.CheckTime >= pFromDate.Date && x.CheckTime < pToDate.AddDays(1).Date)
						.OrderBy(x => x.CheckTime).Desc.List();

					transaction.Commit();
				}
			}

			return result;
		}
		
		public virtual IList<SensorData> Get(Sensor pSensor, int pAmount)
		{
			IList<SensorData> result = null;
			
			using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
			{
				using (var transaction = session.BeginTransaction())
				{
					// Returns at most pAmount of the latest readings, since ordering is applied
					// before Take.
					result = session.QueryOver<SensorData>(GetDataEntityName(pSensor))
						.Where(x => x.DataOrigin.Id == pSensor.Id)
						.OrderBy(x => x.CheckTime).Desc.Take(pAmount).List();

					session.Transaction.Commit();
				}
			}
			
			return result;
		}

		private string GetDataEntityName(Sensor pSensor)
		{
			Type sensorType = pSensor.GetType();
			if (m_SensorTypeToDataEntityNameMapping.ContainsKey(sensorType) == false)
			{
				// A fresh data object is built only to learn its class; when its base class
				// implements IGenerateSubClassInterface, the base class mapping's entity name is
				// used instead.
				if (typeof(IGenerateSubClassInterface).IsAssignableFrom(pSensor.CreateSensorData().GetType().BaseType))
				{
					m_SensorTypeToDataEntityNameMapping.Add(
						sensorType,
						WatchConfig.Instance.CurrentConfiguration.GetClassMapping(pSensor.CreateSensorData().GetType().BaseType)
							.EntityName);
				}
				else
				{
					m_SensorTypeToDataEntityNameMapping.Add(
						sensorType,
						WatchConfig.Instance.CurrentConfiguration.GetClassMapping(pSensor.CreateSensorData().GetType()).EntityName);
				}
			}
			
			return m_SensorTypeToDataEntityNameMapping[sensorType];
		}
	}
}
