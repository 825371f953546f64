/*
 * Reverts a sensor to its stored state. It reloads the sensor with the same Id in a read-committed
 * transaction, stores the loaded object in the shared dictionary and swaps it into the user
 * interface. The swap moves ConfiguredObjects' property-changed handler from the old sensor to the
 * new one, then has the UI dispatcher run the replacement delegate with the old and new sensor and
 * waits up to one second. A timeout is only logged; a database error rolls back and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using NHibernate;
using log4net;
using NHibernate.Linq;

using Cysaren.DataModel.Time;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;

namespace Cysaren.DataModel.Database
{
   internal sealed class DatabaseOperationRevertSensor : DatabaseOperation
   {
      private readonly static ILog logger = LogManager.GetLogger(typeof(DatabaseOperationRevertSensor));

      private readonly Sensor m_Sensor;      
      private readonly ConfiguredObjects m_ConfiguredObjects;
      private readonly Dispatcher m_Dispatcher;
      private readonly Dictionary<long, Sensor> m_Dictionary;
      private readonly ConfiguredObjects.ReplacementUIDelegate<Sensor> m_ReplacementDelegate;
      
      public DatabaseOperationRevertSensor(Sensor pSensor, ConfiguredObjects pConfiguredObjects, Dispatcher pUiDispatcher, Dictionary<long, Sensor> pDictionary, ConfiguredObjects.ReplacementUIDelegate<Sensor> pReplacementDelegate)
      {
         m_Sensor = pSensor;
         m_ConfiguredObjects = pConfiguredObjects;
         m_Dispatcher = pUiDispatcher;                 
         m_Dictionary = pDictionary;
         m_ReplacementDelegate = pReplacementDelegate;
      }

      public override State PerformOperation(ISession pSession)
      {
         using (ITransaction vTransaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
         {
            try
            {
               // Get the list of sensors from database
               var vList =
                  pSession.Query<Cysaren.ServerSentinel.Core.Sensors.Sensor>().Where(lRepositorySensor => lRepositorySensor.Id == m_Sensor.Id).ToList();

               // Check if only one sensor is existing
               if (vList.Count == 1)
               {
                  // Bounds how long this operation blocks waiting for the UI thread.
                  TimeSpan vTimeSpan = new TimeSpan(0, 0, 1);

                  var vLoadedSensor = vList[0];
                  // Written even when no matching sensor is found in ConfiguredObjects.Sensors
                  // below, so the dictionary and that list can then hold different objects for the
                  // same Id.
                  m_Dictionary[vLoadedSensor.Id] = vLoadedSensor;

                  // search for the sensor in the configured objects list
                  Sensor replace_item = null;
                  // Linear search by Id where the first match wins; with no match, no handler
                  // moves and the UI is not told.
                  for (int i = 0; i < m_ConfiguredObjects.Sensors.Count; ++i)
                  {
                     if (m_ConfiguredObjects.Sensors[i].Id == vLoadedSensor.Id)
                     {
                        replace_item = m_ConfiguredObjects.Sensors[i];
                        break;
                     }
                  }
                  // remove property changed listener from the old sensor, attach listener to new sensor
                  if (replace_item != null)
                  {
                     // Detaching before attaching stops changes on the discarded sensor from
                     // reaching ConfiguredObjects while the new sensor starts reporting.
                     replace_item.PropertyChanged -= m_ConfiguredObjects.OnSensorPropertyChanged;
                     vLoadedSensor.PropertyChanged += m_ConfiguredObjects.OnSensorPropertyChanged;
                     var dispatcherOperation = m_Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                        m_ReplacementDelegate, replace_item, vLoadedSensor);

                     // A replacement that misses the deadline is logged but not cancelled, so it
                     // may still run later while the transaction goes on to commit.
                     if(dispatcherOperation.Wait(vTimeSpan) != DispatcherOperationStatus.Completed)
                     {
                        logger.ErrorFormat("Replace Sensor in the user interface failed in {0}", vTimeSpan.ToString());
                     }
                  }
               }
               // Reached whether zero, one or several rows matched; only exactly one match
               // triggers the replacement.
               vTransaction.Commit();
            }
            catch (Exception)
            {
               ConfiguredObjects.Rollback(vTransaction);
               throw;
            }
         }

         return State.Completed;
      }
   }
}
