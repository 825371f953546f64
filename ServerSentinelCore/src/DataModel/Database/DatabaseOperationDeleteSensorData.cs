/*
 * Deletes every stored data record of one sensor while keeping the sensor itself. PerformOperation
 * opens its own session from the shared factory, deletes the data in batches of up to 100 until a
 * batch deletes nothing, and logs the total.
 */
using System;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using log4net;
using NHibernate;
using NHibernate.Linq;

namespace Cysaren.DataModel.Database
{
  public class DatabaseOperationDeleteSensorData : DatabaseOperation
  {
    #region Setup/Teardown

    public DatabaseOperationDeleteSensorData (Sensor pSensor)
    {
      m_Sensor = pSensor;
    }

    private static readonly ILog logger =
      LogManager.GetLogger (typeof (DatabaseOperationDeleteSensorData));

    #endregion

    #region Actions

    public override State PerformOperation (ISession pSession)
    {
      // This session is disposed in the finally block, whichever way the method leaves.
      ISession        session = WatchConfig.Instance.SessionFactory.OpenSession();

      int             totalDeleted = 0 ;

      try
      {
        int                     i = 0 ;

        // e.g. 250 records are removed in passes of 100, 100 and 50, then a pass deleting 0 ends
        // the loop.
        do
        {
          IQuerySensorData        querySensorData = QuerySensorData
            .CachedFactory (m_Sensor.CreateSensorData().GetType()) ;

          var sensorDatas = querySensorData.QuerySensorDataAsList (session,
                                                                   m_Sensor,
                                                                   null,
                                                                   null,
                                                                   100);

          i = ConfiguredObjects.SensorDataDeleteObjects (session, sensorDatas);
          totalDeleted += i;
        }
        while (i > 0) ;

        logger.InfoFormat ("Deleted [{0}] sensor data records for sensor '{1}'",
                           totalDeleted,
                           m_Sensor.Name);
      }
      catch (Exception e)
      {
        // Any exception is logged with the sensor name and turned into Reenqueue instead of
        // propagating to the caller.
        logger.Error (string.Format ("Failed to delete sensor data for sensor '{0}'",
                                     m_Sensor.Name), e);
        return State.Reenqueue;
      }
      finally
      {
        session.Dispose();
      }

      return State.Completed ;
    }

    #endregion

    #region Data members

    private Sensor                  m_Sensor = null ;

    #endregion
  }
}
