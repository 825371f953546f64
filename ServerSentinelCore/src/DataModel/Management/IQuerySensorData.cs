using System;
using System.Collections.Generic;
using System.Linq;
using Cysaren.ServerSentinel.Core.Sensors;
using NHibernate;

namespace Cysaren.DataModel.Management
{
    /// <summary>
    /// Queries the sensor data of a sensor (<see cref="DefaultQuerySensorData"/>, or a class generated per sensor data type).
    /// </summary>
    public interface IQuerySensorData
    {
        IOrderedQueryable QuerySensorData(ISession pSession, Sensor pSensorDataFilter, DateTime? pSensorDataDateFrom, DateTime? pSensorDataDateTo, int pSensorDataLimit);

        List<SensorData> QuerySensorDataAsList(ISession pSession, Sensor pSensorDataFilter, DateTime? pSensorDataDateFrom, DateTime? pSensorDataDateTo, int pSensorDataLimit);
    }
}
