/*
 * Deletes one sensor with all its stored sensor data, then removes the sensor row.
 * PerformOperation first finds the session's copy of the sensor by Id and marks it inactive in its
 * own transaction. It then deletes the sensor's data in batches of up to 1000 until a batch
 * deletes nothing, and sweeps any data rows still linked to it. A final ReadCommitted transaction
 * clears other sensors' dependencies on it, deletes it and drops it from the shared dictionary
 * keyed by sensor Id. A StaleStateException in that step rolls back and returns Reenqueue so the
 * operation is queued again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using log4net;
using NHibernate;
using NHibernate.Exceptions;
using NHibernate.Linq;

namespace Cysaren.DataModel.Database
{
  public class DatabaseOperationDeleteSensorAndSensorData : DatabaseOperation
  {
    #region Setup/Teardown

    static readonly ILog logger = LogManager.GetLogger (typeof (DatabaseOperationDeleteSensorAndSensorData));

    /// <summary>
    /// pDictionary is kept as the same object, so removing the sensor from it at the end changes
    /// the caller's dictionary.
    /// </summary>
    public DatabaseOperationDeleteSensorAndSensorData (Sensor pSensor, Dictionary <long, Sensor> pDictionary)
    {
      m_Sensor = pSensor;
      m_SensorsDictionary = pDictionary;
    }

    #endregion

    #region Actions

    public override State PerformOperation (ISession pSession)
    {
      Sensor        sensor = null ;
      ITransaction  t ;

      using (t = pSession.BeginTransaction ())
      {
        var sensors = from s
                      in pSession.Query <Sensor>()
                      select s ;

        // Every stored sensor is scanned, and the last one whose Id equals m_Sensor.Id is kept;
        // that session-bound instance is used from here on instead of m_Sensor.
        foreach (var storedSensor in sensors)
        {
          if (storedSensor.Id == m_Sensor.Id)
          {
            sensor = storedSensor ;
          }
        }

        if (logger.IsInfoEnabled) logger.InfoFormat ("Deleting sensor:[{0}] [{1}]",
                                                     sensor.Name,
                                                     sensor.Id);

        // The inactive flag is committed before any data is deleted; when the sensor is already
        // inactive nothing is committed and the transaction is only disposed.
        if (sensor.Active)
        {
          sensor.Active = false;
          pSession.Update (sensor);
          t.Commit ();
        }
      }

      int                     deleted    = 0 ;

      // Each pass deletes one batch of at most 1000 records and adds its count to m_TotalDeleted;
      // the loop ends on the first pass that deletes zero, e.g. 2500 records take passes of 1000,
      // 1000, 500 and a final 0.
      do
      {
        Cysaren.DataModel.Utils.ApplicationStatus.Instance.SetMessage (Resources.ConfiguredObjectsDeletionOfSensorXInProgress,
                                                                   sensor.Name);

        IQuerySensorData  querySensorData = QuerySensorData
          .CachedFactory (sensor.CreateSensorData ().GetType ()) ;

        var sensorDatas = querySensorData.QuerySensorData (pSession,
                                                           sensor,
                                                           null,
                                                           null,
                                                           1000);

        deleted = ConfiguredObjects.SensorDataDeleteObjects (pSession, sensorDatas);
        m_TotalDeleted += deleted;
      }
      while (deleted > 0) ;

      // A second sweep by DataOrigin catches rows the type-specific query did not return; if the
      // number deleted differs from the number found, an error is logged.
      IQueryable <SensorData>   query = from data
                                        in pSession.Query <SensorData>()
                                        where data.DataOrigin.Id == sensor.Id
                                        select data;

      IList <SensorData>        sensorDataList = query.ToList ();

      if (sensorDataList.Count > 0)
      {
        logger.Debug ("Sensor data count:" + sensorDataList.Count);

        int sensorDataDeleted = ConfiguredObjects.SensorDataDeleteObjects (pSession, query);

        if (sensorDataList.Count != sensorDataDeleted)
        {
          logger.Error ("Orphaned sensor data");
        }
      }

      if (m_TotalDeleted > 0)
      {
        Cysaren.DataModel.Utils.ApplicationStatus.Instance.SetMessage (Resources.ConfiguredObjectsDeletedNObjects,
                                                                   m_TotalDeleted);
      }

      using (ITransaction transaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
      {
        try
        {
          try
          {
            var allSensors = from s
                     in pSession.Query <Sensor>()
                     select s;

            // Any other sensor that depends on this one has that reference cleared inside the same
            // transaction as the delete.
            foreach (var otherSensor in allSensors)
            {
              if (otherSensor.DependsOnSensor == null)
                continue ;

              if (otherSensor.DependsOnSensor.Id == sensor.Id)
              {
                otherSensor.DependsOnSensor = null;
                pSession.Update (otherSensor);
              }
            }

            pSession.Evict (sensor);
            pSession.Delete (sensor);

            m_SensorsDictionary.Remove (sensor.Id);

            transaction.Commit();
          }
          catch (StaleStateException)
          {
            // On a stale-state conflict the transaction is rolled back and Reenqueue returned; the
            // finally block below still runs, so the status messages are shown on this path too.
            ConfiguredObjects.Rollback(transaction) ;

            return State.Reenqueue;
          }
        }
        finally
        {
          if (m_TotalDeleted > 0)
          {
            Cysaren.DataModel.Utils.ApplicationStatus.Instance.SetMessage (Resources.ConfiguredObjectsDeletedNObjects,
                                                                       m_TotalDeleted);
          }

          // Inform the user that the cleanup is finished ...

          Cysaren.DataModel.Utils.ApplicationStatus.Instance.SetMessage (Resources.DeletionFinished);
        }
      }

      return State.Completed ;
    }

    #endregion

    #region Data members

    private readonly Sensor         m_Sensor ;
    private readonly Dictionary <long, Sensor>
                                    m_SensorsDictionary ;
    /// <summary>
    /// Running count of deleted data records; as an instance field it keeps growing if the same
    /// instance performs the operation again.
    /// </summary>
    private int                     m_TotalDeleted = 0 ;

    #endregion
  }
}
