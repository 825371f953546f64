/*
 * Reloads the stored copy of a sensor data record by matching the Id of the item given to the
 * constructor, inside a read-committed transaction, and returns the first match.
 */
using System;
using System.Linq;
using NHibernate;
using NHibernate.Linq;

using Cysaren.DataModel.Time;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;

namespace Cysaren.DataModel.Database
{ 
   public class DatabaseOperationLoadSensorData
      : DatabaseOperationLoadItem<SensorData>
   {
      #region constructors
      public DatabaseOperationLoadSensorData(SensorData pItem) : base(pItem)
      {
      }
      #endregion

      public override SensorData PerformOperation(ISession pSession)
      {
         SensorData loadItem = Item;
         using (ITransaction vTransaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
         {
            try
            {
               var vList = pSession.Query<SensorData>().Where(lData => lData.Id == loadItem.Id).ToList();

               // With no matching row, indexing the empty list throws, which takes the rollback
               // path.
               return vList[0];
            }
            catch (Exception)
            {
               ConfiguredObjects.Rollback(vTransaction);
               throw;
            }
         }
      }
   }
}
