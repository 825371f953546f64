using System;
using System.Collections.Generic;
using System.Threading;

using Mono.Unix;
using Mono.Unix.Native;

using Cysaren.DataModel.Database;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.SystemService
{
  /// <summary>
  /// The monitoring service: brings up the runtime and checks the due sensors on every
  /// <see cref="ServiceGeneralSettings.ThreadInterval"/> until it is stopped (Ctrl-C / SIGTERM).
  /// </summary>
  public static class Program
  {
    private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(Program));
    private static readonly ManualResetEvent m_Stop = new ManualResetEvent(false);

    public static int Main(string[] pArgs)
    {
      LogHelper.InitializeServiceLoggers();
      var vSignals = new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) };
      new Thread(() => { UnixSignal.WaitAny(vSignals); m_Stop.Set(); }) { IsBackground = true }.Start();
      UpdateMigration.RunBeforeDatabaseInitializationAsync().Wait();
      WatchConfig.CreateInstance(null, SchemaOperation.None, 0, false);
      UpdateMigration.RunAfterDatabaseInitializationAsync().Wait();
      DatabaseOptimizations.CreateIndices();
      StoreSensorData(WatchConfig.Instance);
      WatchConfig.Instance.PerformDatabaseOperation += (pSender, pArgs) => { using (var vSession = WatchConfig.Instance.SessionFactory.OpenSession()) pArgs.Data.PerformOperation(vSession); };
      var vSensors = new Dictionary<long, Sensor>();
      do
      {
        if (EvaluationHelper.Expired || EvaluationHelper.Corrupted)
        {
          logger.Error(new EvaluationException().Message);
          break;
        }
        if (!WatchConfig.Instance.CheckConnection())
          continue;
        try
        {
          Reload(vSensors, WatchConfig.GetAllSensors());
          foreach (Sensor vSensor in vSensors.Values)
            SpawnIfDue(vSensor);
          DatabasePurge.Purge();
          ActionLogPurge.Purge();
        }
        catch (Exception ex)
        {
          logger.Error("Service loop", ex);
        }
      } while (!m_Stop.WaitOne(ServiceGeneralSettings.Default.ThreadInterval));
      foreach (Sensor vSensor in vSensors.Values)
        if (vSensor.LifetimeInitialized) vSensor.LifetimeDestruct();
      return 0;
    }

    /// <summary>
    /// Stores the results that the checks hand on asynchronously.
    /// </summary>
    public static void StoreSensorData(WatchConfig pConfig)
    {
      pConfig.SaveSensorData += (pSender, pData) => Sensor.PersistCheckResult(pData.Data, false);
    }

    /// <summary>
    /// Takes over the active sensors: a sensor that is new or whose version changed replaces the one held,
    /// a sensor no longer active is dropped; event collectors live from their arrival to their removal.
    /// </summary>
    public static void Reload(IDictionary<long, Sensor> pHeld, IList<Sensor> pActive)
    {
      var vSeen = new HashSet<long>();
      foreach (Sensor vSensor in pActive)
      {
        vSeen.Add(vSensor.Id);
        Sensor vOld;
        if (pHeld.TryGetValue(vSensor.Id, out vOld) && vOld.Version == vSensor.Version)
          continue;
        if (vOld != null && vOld.LifetimeInitialized) vOld.LifetimeDestruct();
        pHeld[vSensor.Id] = vSensor;
        if (vSensor.LifetimeOperation == LifetimeOperation.EventCollector) vSensor.LifetimeInitialize();
      }
      foreach (long vId in new List<long>(pHeld.Keys))
      {
        if (vSeen.Contains(vId)) continue;
        if (pHeld[vId].LifetimeInitialized) pHeld[vId].LifetimeDestruct();
        pHeld.Remove(vId);
      }
    }

    /// <summary>
    /// Starts the check of a pulling sensor that is due; a check still running is left alone.
    /// </summary>
    public static bool SpawnIfDue(Sensor pSensor)
    {
      if (pSensor.LifetimeOperation == LifetimeOperation.EventCollector || !pSensor.IsDue())
        return false;
      try
      {
        pSensor.SpawnTask();
        return true;
      }
      catch (SpawnTaskException)
      {
        return false;
      }
    }
  }
}
