namespace Cysaren.ServerSentinel.Model
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Globalization;
  using System.Linq;
  using System.Windows.Threading;

  using log4net;

  using NHibernate;
  using NHibernate.Linq;

  using Cysaren.DataModel;
  using Cysaren.DataModel.CodeGeneration;
  using Cysaren.DataModel.Conditions;
  using Cysaren.DataModel.Database;
  using Cysaren.DataModel.Management;
  using Cysaren.DataModel.Service;
  using Cysaren.DataModel.Utils;
  using Cysaren.ServerSentinel.Core;
  using Cysaren.ServerSentinel.Core.Actions;
  using Cysaren.ServerSentinel.Core.Sensors;

  /// <summary>
  ///   A collection of the configured data that describes
  ///   the currently monitored activities.
  /// </summary>
  public sealed partial class ConfiguredObjects : IDisposable, INotifyPropertyChanged
  {
    #region Methods

    /// <summary>
    ///   Refreshes the passed <see cref="Sensor"/>
    ///   objects rule conditions.
    /// </summary>
    /// <param name="pSensor"></param>
    public static void RefreshConditionsOf(Sensor pSensor)
    {
      if (pSensor == null)
        throw new ArgumentNullException(nameof(pSensor));

      for (var lTry = 0; lTry <= 5; ++lTry)
      {
        if (Instance.WaitForDatabaseRefresh())
        {
          using (var lLock = WatchConfig.Instance.SessionAccess.Lock)
          using (var lSession = WatchConfig.Instance.SessionFactory.OpenSession())
          using (var lEnumerator = pSensor.Rules.GetEnumerator())
          {
            while (lEnumerator.MoveNext())
            {
              var lCurrentItem = lEnumerator.Current;
              if (lCurrentItem.Id >= 0)
                lSession.Refresh(lCurrentItem);
            }
          }

          return;
        }
      }

      logger.ErrorFormat("Sensor '{0}' with id '{1}' is inconsistent", pSensor.Name, pSensor.Id);
    }

    /// <summary>
    ///   Persists the passed <see cref="Sensor"/> object.
    /// </summary>
    /// <param name="pSensor">
    ///   The <see cref="Sensor"/> object that shall be persisted.
    /// </param>
    public void PersistSensor(Sensor pSensor)
    {
      DatabaseOperationSaveSensor lOperation;

      try
      {
        lOperation = new DatabaseOperationSaveSensor(pSensor, SensorsDictionary);

        using var lSession = WatchConfig.Instance.SessionFactory.OpenSession();
        lOperation.PerformOperation(lSession);
      }
      catch (TransactionException)
      {
        if (!ExceptionHandler.HandleDatabaseConnectionError(true).ErrorOccured)
          throw;
      }
    }

    /// <summary>
    ///   Persists the passed <see cref="SensorGroup"/> object.
    /// </summary>
    /// <param name="pSensorGroup">
    ///   The <see cref="SensorGroup"/> object that shall be persisted.
    /// </param>
    public static void PersistSensorGroup(SensorGroup pSensorGroup)
    {
      try
      {
        DatabaseOperationSaveSensorGroup lOperation = new DatabaseOperationSaveSensorGroup(pSensorGroup);
        using var lSession = WatchConfig.Instance.SessionFactory.OpenSession();
        lOperation.PerformOperation(lSession);
      }
      catch (TransactionException)
      {
        if (!ExceptionHandler.HandleDatabaseConnectionError(true).ErrorOccured)
          throw;
      }
    }

    /// <summary>
    ///   Persists the passed <see cref="Sensor"/> object.
    /// </summary>
    /// <param name="pSensor">
    ///   The <see cref="Sensor"/> object that shall be persisted.
    /// </param>
    /// <param name="pDelegate">
    ///   An additional delegate to be called after the operation has finished.
    /// </param>
    public void PersistSensor(Sensor pSensor, PersistDoneDelegate pDelegate)
    {
      QueueDatabaseOperation(new DatabaseOperationSaveSensor(pSensor, SensorsDictionary, pDelegate));
    }

    /// <summary>
    ///   Persists the passed <see cref="Core.Actions.Action"/> object.
    /// </summary>
    /// <param name="pAction">
    ///   The <see cref="Core.Actions.Action"/> object that shall be persisted.
    /// </param>
    public void PersistAction(Core.Actions.Action pAction)
    {
      QueueDatabaseOperation(new DatabaseOperationSaveAction(pAction));
    }

    /// <summary>
    ///   Persists the passed item.
    /// </summary>
    /// <param name="pItem">
    ///   The item that shall be persisted.
    /// </param>
    public void PersistItem<T>(T pItem) where T : DataModel.Interfaces.IIdentifiable
    {
      QueueDatabaseOperation(new DatabaseOperationSaveItem<T>(pItem));
    }

    /// <summary>
    ///   A wrapper method to replace an old <see cref="Sensor"/> object within the configuration with the new one. 
    /// </summary>
    /// <param name="pRevertSensor">The replaced <see cref="Sensor"/> object.</param>
    public void RevertSensor(Sensor pRevertSensor)
    {
      using (var lLock = WatchConfig.Instance.SessionAccess.Lock)
      using (var lSession = WatchConfig.Instance.SessionFactory.OpenSession())
      {
        RevertSensor(lSession, pRevertSensor, ReplaceSensorItem);
      }
    }

    /// <summary>
    ///   Retrieves the known <see cref="Sensor"/> object with the principles taken
    ///   from the passed one.
    /// </summary>
    /// <param name="pSensor">The pattern object to determine the new one.</param>
    /// <returns>
    ///   If found, the <see cref="Sensor"/> object that corresponds to the passed one.
    /// </returns>
    public Sensor GetSensor(Sensor pSensor)
    {
      for (var lCounter = 0; lCounter < Sensors.Count; ++lCounter)
        if (Sensors[lCounter].Id == pSensor.Id)
          return Sensors[lCounter];

      return null;
    }

    /// <summary>
    ///   Replaces the passed <see cref="Sensor"/> object inside the list of configured ones
    ///   with the passed one.
    /// </summary>
    /// <param name="pReplacedSensor">The <see cref="Sensor"/> object to find.</param>
    /// <param name="pReplaceSensor">The <see cref="Sensor"/> object to insert.</param>
    public void ReplaceSensor(Sensor pReplacedSensor, Sensor pReplaceSensor)
    {
      var lFoundIndex = -1;

      pReplacedSensor.PropertyChanged -= OnSensorPropertyChanged;

      for (var lCounter = 0; lCounter < Sensors.Count; ++lCounter)
      {
        if (Sensors[lCounter].Id == pReplacedSensor.Id)
        {
          lFoundIndex = lCounter;
        }
      }

      if (lFoundIndex >= 0)
        Sensors[lFoundIndex] = pReplaceSensor;

      pReplaceSensor.PropertyChanged += OnSensorPropertyChanged;
    }

    /// <summary>
    ///   A wrapper method to replace an old <see cref="Sensor"/> object within the configuration with the new one. 
    /// </summary>
    /// <param name="pRevertSensor">The replaced <see cref="Sensor"/> object.</param>
    /// <param name="pReplacementDelegate">The delegate to use for the replacement action.</param>
    void RevertSensor(ISession pSsession, Sensor pRevertSensor, ReplacementUIDelegate<Sensor> pReplacementDelegate)
    {
      const int cDefaultTimeout = 1;  // seconds

      var lTimeout = new TimeSpan(0, 0, cDefaultTimeout);

      var lResult = from lItem in pSsession.Query<Sensor>()
                    where lItem.Id == pRevertSensor.Id
                    select lItem;

      var lRequestedSensors =  lResult.ToList();

      if (lRequestedSensors.Count != 1)
        return;

      Sensor lRevertSensor = lRequestedSensors[0];

      SensorsDictionary[lRevertSensor.Id] = lRevertSensor;

      Sensor lFoundSensor = null;

      for (var lCounter = 0; lCounter < Sensors.Count; ++lCounter)
      {
        if (Sensors[lCounter].Id == lRevertSensor.Id)
        {
          lFoundSensor = Sensors[lCounter];
          break;
        }
      }

      // Both replaced sensor and new one must exist
      if (lFoundSensor is not null)
      {
        // Disconnecting the found sensor that will be replaced
        // to prevent event propagation handling issues
        lFoundSensor.PropertyChanged -= OnSensorPropertyChanged;

        // Replacing and connecting the new sensor for event propagation handling
        lRevertSensor.PropertyChanged += OnSensorPropertyChanged;

        var lOperation = UiDispatcher.BeginInvoke(DispatcherPriority.Normal, pReplacementDelegate, lFoundSensor, lRevertSensor);

        if (lOperation.Wait(lTimeout) != DispatcherOperationStatus.Completed)
          logger.ErrorFormat(Core.Properties.Resources.DatabaseOperationTimeOut, lTimeout);
      }
    }

    /// <summary>
    ///   Deletes the passed list of <see cref="SensorData"/> objects
    ///   from the persistent storage.
    /// </summary>
    /// <param name="pSensorDataObjects"></param>
    /// <returns></returns>
    public static Int32 SensorDataDeleteObjects(IEnumerable pSensorDataObjects)
    {
      Int32 lResult = 0;

      using (var lLock = WatchConfig.Instance.SessionAccess.Lock)
      using (var lSession = WatchConfig.Instance.SessionFactory.OpenSession())
      {
        lResult = SensorDataDeleteObjects(lSession, pSensorDataObjects);
      }

      return lResult;
    }

    /// <summary>
    ///   Deletes the passed list of <see cref="SensorData"/> objects
    ///   from the persistent storage.
    /// </summary>
    /// <param name="pSession"></param>
    /// <param name="pSensorDataObjects"></param>
    /// <returns></returns>
    public static Int32 SensorDataDeleteObjects(ISession pSession, IEnumerable pSensorDataObjects)
    {
      const Int32 cCommitCounter = 25;
      Int32 lObjectCounter = 0;
      var lLevel = IsolationLevel.ReadCommitted;          // Just for the delete operation
      Int32 lThreshold = cCommitCounter << 2;   // Number of deletions per transaction

      try
      {
        foreach (SensorData lCurrentData in pSensorDataObjects)
        {
          if (lCurrentData.Id == -1)
          {
            throw new StaleObjectStateException(lCurrentData.GetType().ToString(), lCurrentData);
          }

          if (lObjectCounter % lThreshold == 0)
          {
            pSession.BeginTransaction(lLevel);
          }

          // First we have to delete child elements.

          if (lCurrentData is IMergeGenerator lExceptionData)
          {
            lExceptionData.DeleteEntries(pSession);
          }

          // The next thing is to delete the concrete data object of the sensor

          if (lCurrentData is Cysaren.DataModel.Interfaces.IUseLaziness lLazyData && !pSession.Contains(lLazyData))
          {
            pSession.Delete(lLazyData.Downcast);
          }
          else if (lCurrentData is ICompilerServiceGenerated)
          {
            SensorData lSensorData = DataOperation.InstantiateType<SensorData>(lCurrentData.GetType().BaseType);
            lSensorData.Id = lCurrentData.Id;
            pSession.Delete(lSensorData);
          }
          else
          {
            pSession.Delete(lCurrentData);
          }

          ++lObjectCounter;

          if (lObjectCounter % lThreshold == 0)
          {
            pSession.Transaction.Commit();
          }
        }
      }
      catch (Exception e)
      {
        logger.ErrorFormat(CultureInfo.InvariantCulture, Core.Properties.Resources.DatabaseOperationFailed + e.ToString());
      }
      finally
      {
        if (pSession.Transaction.IsActive)
        {
          pSession.Transaction.Commit();
        }
      }

      return lObjectCounter;
    }

    #endregion Methods
  }
}
