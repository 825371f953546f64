/*
 * Reloads each condition of a sensor from the session, so values written by other processes
 * replace the in-memory state.
 */
using NHibernate;
using Cysaren.DataModel.Conditions;
using Cysaren.ServerSentinel.Core.Sensors;
using System;

namespace Cysaren.DataModel.Database
{
   public class DatabaseOperationRefreshConditionsOf : DatabaseOperation
   {
      private readonly Sensor m_Sensor;

      #region constructors
      public DatabaseOperationRefreshConditionsOf(Sensor pSensor)
      {
         m_Sensor = pSensor;
      }
      #endregion

      public override State PerformOperation(ISession pSession)
      {
         if (m_Sensor == null)
         {
            // Checked first so a missing sensor fails with a clear message rather than a null
            // reference inside the loop.
            throw new InvalidOperationException("Sensor to refresh is null");
         }

         // refresh all changes done by other processes > we need a fresh written conditions list or null

         foreach (Condition vCondition in m_Sensor.Rules)
         {
            // Conditions with a negative Id are skipped, and zero counts as persisted.
            if (vCondition.Id >= 0)
            {
               pSession.Refresh(vCondition);
            }
         }

         return State.Completed;
      }
   }
}
