/*
 * Deletes an action from the database after first detaching it from every condition that lists it.
 * RemoveActionFromExistingConditions strips the action from each condition's AssociatedActions and
 * returns the changed conditions. ListAffectedSensors then finds the sensors whose rules match
 * those conditions. PerformOperation saves both lists in one transaction and deletes the action in
 * a second. The session is flushed and cleared between the two transactions, and each transaction
 * runs while the shared session lock is held.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using log4net;
using NHibernate;
using NHibernate.Linq;
using Action=Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.DataModel.Database
{
    public class DatabaseOperationDeleteAction : DatabaseOperation
    {
        private readonly Action m_Action;
        /// <summary>
        /// Actions keyed by Id; the deleted action's entry is removed from it inside the second
        /// transaction.
        /// </summary>
        private readonly Dictionary<long, Action> m_ActionsDictionary;
        private static readonly ILog logger = LogManager.GetLogger(typeof (DatabaseOperationDeleteAction));

        public DatabaseOperationDeleteAction(Action pAction,Dictionary<long, Action> pActionsDictionary)
        {
            m_Action = pAction;
            m_ActionsDictionary = pActionsDictionary;
        }

        /// <summary>
        /// Loads every condition and returns only those that had at least one entry with the
        /// action's Id, after all such entries are removed.
        /// </summary>
        private static List<Conditions.Condition> RemoveActionFromExistingConditions(Action pAction, ISession pSession)
        {
            var retVal = new List<Conditions.Condition>();
            var conditions = from x in pSession.Query<Conditions.Condition>() select x;
            foreach (var condition in conditions)
            {
                var elementsRemoved = 0;
                var count = condition.AssociatedActions.Count;
                for (var i = 0; i < count; i++)
                {
                    // Subtracting elementsRemoved keeps the index on the next unvisited entry
                    // after earlier removals: with [A, X, A] and A deleted, i=0 removes index 0,
                    // i=1 reads X at index 0, and i=2 removes index 1.
                    var lAction = condition.AssociatedActions[i-elementsRemoved];
                    if (lAction.Id != pAction.Id)
                        continue;

                    condition.AssociatedActions.RemoveAt(i - elementsRemoved);
                    elementsRemoved++;
                }
                if (elementsRemoved > 0)
                    retVal.Add(condition);
            }
            return retVal;
        }

        /// <summary>
        /// Returns a sensor when at least one of its Rules has the same Id as a changed condition;
        /// the Rules list is only read here, never modified.
        /// </summary>
        private static List<Sensor> ListAffectedSensors(List<Conditions.Condition> pConditions, ISession pSession)
        {
            var retVal = new List<Sensor>();
            var sensors = from x in pSession.Query<Sensor>() select x;
            foreach (var sensor in sensors)
            {
                var elementsRemoved = 0;
                var count = sensor.Rules.Count;
                for (var i = 0; i < count; i++)
                {
                    var lRule = sensor.Rules[i-elementsRemoved];
                    foreach (var condition in pConditions)
                    {
                        if (lRule.Id != condition.Id)
                            continue;

                        elementsRemoved++;
                        break;
                    }
                }
                if (elementsRemoved > 0)
                    retVal.Add(sensor);
            }
            return retVal;
        }

        #region Overrides of DatabaseOperation

        /// <summary>
        /// Conditions and sensors are committed first, so the action is no longer referenced by any
        /// condition when it is deleted in the later transaction.
        /// </summary>
        public override State PerformOperation(ISession pSession)
        {
            logger.InfoFormat("Removing action \"{0}\" with id {1}", m_Action.Name, m_Action.Id);

            List<Conditions.Condition> lConditions = RemoveActionFromExistingConditions(m_Action, pSession);
            List<Sensor> lSensors = ListAffectedSensors(lConditions, pSession);

            using (var syncSession = WatchConfig.Instance.SessionAccess.Lock)
            {
                using (var transaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        foreach (var lCondition in lConditions)
                        {
                            pSession.Update(lCondition);
                        }
                        foreach (var lSensor in lSensors)
                        {
                            // Raising Version makes each affected sensor count as changed when it
                            // is saved, even though its own fields are otherwise untouched.
                            lSensor.Version++;
                            pSession.Update(lSensor);
                        }
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // A failure here stops the method before the delete, so the action is not
                        // removed and the exception reaches the caller.
                        ConfiguredObjects.Rollback(transaction);
                        throw;
                    }
                }
            }
            // Writes pending changes and evicts every loaded object, so the delete below runs
            // against an empty session.
            pSession.Flush();
            pSession.Clear();
            using (var syncSession = WatchConfig.Instance.SessionAccess.Lock)
            {
                using (var transaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    try
                    {
                        pSession.Delete(m_Action);
                        m_ActionsDictionary.Remove(m_Action.Id);
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        ConfiguredObjects.Rollback(transaction);
                        throw;
                    }
                }
            }

            // Reached only when both transactions have committed; any failure leaves by the
            // rethrow instead.
            return State.Completed;
        }

        #endregion
    }
}
