/*
 * Purges sensor data for a given list of sensors, or for every stored sensor when no list is
 * given, passing a cutoff date to each data query. PerformOperation walks the sensors in order and
 * deletes each one's data in batches of up to 500 until a batch deletes nothing. After each batch
 * it reports the batch count and the running total to an optional progress callback. The Cancelled
 * flag is guarded by a lock so another thread can set it, and it is checked before each sensor and
 * after each batch.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using log4net;
using NHibernate;
using NHibernate.Linq;

namespace Cysaren.DataModel.Database
{
  public class DatabaseOperationPurgeSensorData : DatabaseOperation
  {
    #region Constructors/Destructors/ProtectedFinalize

    /// <summary>
    /// Passing null as the sensor list makes PerformOperation load all sensors from the session.
    /// </summary>
    public DatabaseOperationPurgeSensorData (DateTime pDateTime, ProgressDelegate pDeletionProgress)
      : this (null, pDateTime, pDeletionProgress)
    {
    }

    public DatabaseOperationPurgeSensorData (List <Sensor> pSensors, DateTime pDateTime, ProgressDelegate pDeletionProgress)
    {
      m_DateTime = pDateTime;
      m_DeletionProgress = pDeletionProgress;
      m_Sensors = pSensors;
    }

    #endregion

    #region Properties

    public bool Cancelled
    {
      get
      {
        lock (m_CancelledLock)
        {
          bool  r = m_Cancelled ;

          return r ;
        }
      }

      set
      {
        lock (m_CancelledLock)
        {
          m_Cancelled = value ;
        }
      }
    }

    #endregion

    #region Actions

    public override State PerformOperation (ISession pSession)
    {
      if (m_Sensors == null)
      {
        var  sensors = from t1
                       in pSession.Query <Sensor>()
                       select t1;

        // The loaded list is stored in m_Sensors, so a later run of the same instance reuses it.
        m_Sensors = new List <Sensor> (sensors);
      }

      int      total = 0 ;

      // Cancellation only takes effect between batches; a batch already running is finished first.
      for (int i = 0; i < m_Sensors.Count && !Cancelled; i++)
      {
        Sensor  sensor = m_Sensors [i] ;
        int     counts ;

        do
        {
          try
          {
            counts = 0 ;

            IQuerySensorData        querySensorData = QuerySensorData
              .CachedFactory (sensor.CreateSensorData().GetType());

            var sensorDatas = querySensorData
              .QuerySensorData (pSession,
                                sensor,
                                null,
                                m_DateTime,
                                500);

            counts = ConfiguredObjects.SensorDataDeleteObjects (pSession, sensorDatas) ;
            total += counts;

            // The callback receives the batch count, the running total across all sensors and
            // null, e.g. batches of 500 and 120 report (500, 500) and then (120, 620).
            if (m_DeletionProgress != null)
              m_DeletionProgress (counts, total, null);
          }
          catch (Exception exception)
          {
            logger.ErrorFormat (CultureInfo.CurrentCulture, exception.Message);

            // When CodeGenerator reports that a code generation exception occurred, the error is
            // logged and the whole purge ends as Completed; otherwise the exception is thrown on.
            if (CodeGenerator.CodeGenerationExceptionOccured)
            {
              return State.Completed;
            }

            throw exception;
          }
        }
        while (counts > 0 && !Cancelled) ;
      }

      return State.Completed;
    }

    private static readonly ILog    logger = LogManager.GetLogger (typeof (DatabaseOperationPurgeSensorData)) ;

    #endregion

    #region Data members

    private readonly DateTime             m_DateTime ;
    private readonly ProgressDelegate     m_DeletionProgress ;
    private          object               m_CancelledLock = new object();
    private          List <Sensor>        m_Sensors ;
    private          bool                 m_Cancelled = false ;

    #endregion
  }
}
