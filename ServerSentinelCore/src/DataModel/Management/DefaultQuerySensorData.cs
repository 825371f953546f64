/*
 * Builds NHibernate LINQ queries that return the SensorData rows of one sensor, optionally limited
 * to a half-open check-time window and capped to a row count. Both methods filter in the same way.
 * QuerySensorData returns the query without running it, so the session must stay open until the
 * caller enumerates it. QuerySensorDataAsList runs the query at once and returns the rows. In
 * both, results come newest first, so a cap keeps the most recent readings.
 */
namespace Cysaren.DataModel.Management
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cysaren.ServerSentinel.Core.Sensors;
    using NHibernate;
    using NHibernate.Linq;

    public class DefaultQuerySensorData : IQuerySensorData
    {
        public IOrderedQueryable QuerySensorData(ISession pSession, Sensor pSensorDataFilter, DateTime? pSensorDataDateFrom, DateTime? pSensorDataDateTo, int pSensorDataLimit)
        {
            IOrderedQueryable<SensorData> sensorDataQuery = null;
            // Each of the four branches handles one combination of missing bounds. A null bound
            // adds no condition, so when both are null every reading of the sensor is matched.
            if (pSensorDataDateFrom == null)
            {
                if (pSensorDataDateTo == null)
                {
                    sensorDataQuery = (from sd in pSession.Query<SensorData>()
                                      where sd.DataOrigin.Equals(pSensorDataFilter)
                                      orderby sd.CheckTime descending
                                      select sd);
                }
                else
                {
                    sensorDataQuery = (from sd in pSession.Query<SensorData>()
                                      where sd.DataOrigin.Equals(pSensorDataFilter) && sd.CheckTime < pSensorDataDateTo
                                      orderby sd.CheckTime descending
                                      select sd);
                }
            }
            else
            {
                if (pSensorDataDateTo == null)
                {
                    sensorDataQuery = (from sd in pSession.Query<SensorData>()
                                      where sd.DataOrigin.Equals(pSensorDataFilter) && sd.CheckTime >= pSensorDataDateFrom
                                      orderby sd.CheckTime descending
                                      select sd);
                }
                else
                {
                    // The window is half-open: from 10:00 to 11:00 keeps a reading checked at
                    // 10:00 and drops one checked at 11:00, so adjacent windows never share a row.
                    sensorDataQuery = (from sd in pSession.Query<SensorData>()
                                      where sd.DataOrigin.Equals(pSensorDataFilter) && sd.CheckTime < pSensorDataDateTo && sd.CheckTime >= pSensorDataDateFrom
                                      orderby sd.CheckTime descending
                                      select sd); 
                }
            }
            // Take comes after the descending order, so a limit of 5 yields the five latest
            // readings. A limit of zero or below leaves the query uncapped.
            if (pSensorDataLimit > 0)
            {
                return (IOrderedQueryable)sensorDataQuery.Take(pSensorDataLimit);
            }
            return sensorDataQuery;
        }

        /// <summary>
        /// Applies the same filters and ordering as QuerySensorData, but fetches the rows before
        /// returning, so the caller can use the list after the session closes.
        /// </summary>
        public List<SensorData> QuerySensorDataAsList(ISession pSession, Sensor pSensorDataFilter, DateTime? pSensorDataDateFrom, DateTime? pSensorDataDateTo, int pSensorDataLimit)
        {
            IOrderedQueryable<SensorData> sensorDataQuery = null;
            if (pSensorDataDateFrom == null)
            {
                if (pSensorDataDateTo == null)
                {
                    sensorDataQuery = (from sd in pSession.Query<SensorData>()
                            where sd.DataOrigin == pSensorDataFilter
                            orderby sd.CheckTime descending
                            select sd);
                }
                else
                {
                    sensorDataQuery = (from sd in pSession.Query<SensorData>()
                            where sd.DataOrigin == pSensorDataFilter &&
                                  sd.CheckTime < pSensorDataDateTo
                            orderby sd.CheckTime descending
                            select sd);
                }
            }
            else
            {
                if (pSensorDataDateTo == null)
                {
                    sensorDataQuery = (from sd in pSession.Query<SensorData>()
                            where sd.DataOrigin == pSensorDataFilter &&
                                  sd.CheckTime >= pSensorDataDateFrom
                            orderby sd.CheckTime descending
                            select sd);
                }
                else
                {
                    sensorDataQuery = (from sd in pSession.Query<SensorData>()
                             where sd.DataOrigin == pSensorDataFilter &&
                                     sd.CheckTime >= pSensorDataDateFrom &&
                                     sd.CheckTime < pSensorDataDateTo
                             orderby sd.CheckTime descending
                             select sd);
                }
            }
            if (sensorDataQuery != null)
            {
                if (pSensorDataLimit > 0)
                {
                    // ToList runs the query now, and NHibernate turns Take into a row limit in the
                    // SQL rather than trimming the rows in memory.
                    return sensorDataQuery.Take(pSensorDataLimit).ToList<SensorData>();
                }
                return sensorDataQuery.ToList<SensorData>();
            }
            return null;
        }
    }
}
