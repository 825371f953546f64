/*
 * Runs a sensor's rules after a check and decides which of their actions execute. It also stores
 * check results, either by handing them to WatchConfig for a later save or by saving them at once.
 * ProcessConditions raises BeforeCondition first and stops if a handler turns processing off. For
 * each rule, it skips rules with no actions or in excluded time, evaluates active rules, and runs
 * the rule's actions when the rule matched or owns a status action. Every action result is written
 * to the action log. After the last rule it raises AfterCondition. PersistCheckResult saves a
 * detached base-class copy inside its own session and transaction, and the
 * GetLastPersistedSensorData overloads fetch the newest saved records for this sensor.
 */
using System;
using System.Collections.Generic;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using System.Threading;
using Cysaren.DataModel.Management;
using log4net;
using Cysaren.ServerSentinel.Core.Logging;
using System.Windows.Forms;
using System.Globalization;


namespace Cysaren.ServerSentinel.Core.Sensors
{
    public partial class Sensor : ExecutionTask, IActivatable, ITimestamped, IDescriptive, IValidateSettings, IGroupSensor, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true only after every rule has been handled. Each early return of false skips
        /// the remaining rules and the AfterCondition event.
        /// </summary>
        protected bool ProcessConditions(IList<Cysaren.DataModel.Conditions.Condition> pRules, List<Cysaren.DataModel.Conditions.ConditionEvaluationException> pConditionEvaluationExceptions, Cysaren.DataModel.Conditions.ConditionEventArgs pConditionEventArgs)
        {
            OnBeforeCondition(pConditionEventArgs);
            // A BeforeCondition handler can set ProcessConditions to false; then no rule is
            // evaluated and false is returned.
            if (!pConditionEventArgs.ProcessConditions) return false;

            // Becomes true once the user has answered Yes, so the confirmation dialog appears at
            // most once per call, however many rules match.
            bool lMustConfirm = false;
            bool lHasStatusAction = false;

            foreach (Cysaren.DataModel.Conditions.Condition lRule in pRules)
            {
                #region Evaluate lazy load exception
                // Reading AssociatedActions on a rule whose loading session has closed can throw
                // LazyInitializationException.
                try
                {
                    if (lRule.AssociatedActions == null || lRule.AssociatedActions.Count == 0)
                    {
                        continue;
                    }
                } catch (NHibernate.LazyInitializationException)
                {
                    using (NHibernate.ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
                    {
                        // LockMode.None reattaches the detached rule to a fresh session without a
                        // database lock, so the action collection can load; that session is
                        // disposed straight after the check.
                        lSession.Lock(lRule, NHibernate.LockMode.None);
                        if (lRule.AssociatedActions == null || lRule.AssociatedActions.Count == 0)
                        {
                            continue;
                        }
                    }
                }
                #endregion

                #region Excluded time!
                // A rule in excluded time is skipped completely: it is not evaluated, its
                // consecutive-match count is not updated and nothing is logged for its actions.
                // The message names this sensor, not the rule.
                if (lRule.IsWithinExcludedTime(DateTime.Now))
                {
                    logger.DebugFormat(Cysaren.ServerSentinel.Core.Resources.ActionExecute._0_1_Is_not_processed_because_of_excluded_time, Name, Id);
                    continue;
                }
                #endregion

                // An inactive rule stays unmatched but is not skipped, so its status actions still
                // run below.
                bool lConditionMatched = false;

                #region Evaluate rule if active
                if (lRule.Active)
                {
                    try
                    {
#pragma warning disable 612,618
                        lConditionMatched = lRule.ActionRequired(this, pConditionEventArgs);
#pragma warning restore 612,618
                        // Reached only if evaluation did not throw, so a failing rule never
                        // changes its consecutive-match count.
                        lRule.UpdateMatchedConsecutively(lConditionMatched);
                    }
                    catch (Exception e)
                    {
                        // The failure is collected and this rule's actions are skipped. The list
                        // reaches AfterCondition handlers through EvaluationExceptions.
                        pConditionEvaluationExceptions.Add(new Cysaren.DataModel.Conditions.ConditionEvaluationException(lRule, e));

                        continue;
                    }
                }
                #endregion

                lHasStatusAction = false;

                #region Search lHasStatusAction
                foreach (var lAssociatedAction in lRule.AssociatedActions)
                {
                    if (lAssociatedAction is Cysaren.ServerSentinel.Core.Actions.IStatusAction)
                    {
                        lHasStatusAction = true;
                    }
                }
                #endregion

                // An unmatched rule goes on only if at least one of its actions is an
                // IStatusAction. In that case every active action of the rule executes with
                // lConditionMatched false, not just the status actions.
                if (!lConditionMatched && !lHasStatusAction)
                {
                    continue;
                }

                #region ASK FOR CONFIRMATION?

                // These stops and the dialog apply only when the code is not running as a service.
                if (Cysaren.DataModel.Service.WatchConfig.IsService == false)
                {
                    // Event-collector sensors execute no actions outside the service, and
                    // returning here ends all rule processing.
                    if (LifetimeOperation == Cysaren.DataModel.Sensors.LifetimeOperation.EventCollector)
                    {
                        return false;
                    }

                    if (IsCancelled)
                    {
                        // A pending cancel is consumed here, so it stops only this one call.
                        IsCancelled = false;
                        return false;
                    }

                    // Answering No ends the whole call with false; answering Yes lets this rule
                    // and all later rules run without asking again.
                    if (pConditionEventArgs.PerformActionDirectly)
                        if (lMustConfirm == false)
                        {
                            DialogResult lAnswer = MessageBox.Show(Cysaren.ServerSentinel.Core.Properties.Resources.AConditonIsMetShouldTheAssociatedActionsBeenExecuted, Cysaren.ServerSentinel.Core.Properties.Resources.ExecuteAction, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (lAnswer == System.Windows.Forms.DialogResult.No)
                            {
                                return false;
                            } else
                            {
                                lMustConfirm = true;
                            }
                        }
                }
                #endregion

                // Each action is guarded on its own, so a failing action is logged as Failed and
                // the next action still runs.
                foreach (Cysaren.ServerSentinel.Core.Actions.Action action in lRule.AssociatedActions)
                {
                    try
                    {
                        #region Action active and time check

                        if (!action.Active)
                        {
                            logger.DebugFormat(CultureInfo.CurrentCulture, "Action {0} ({1}) is inactive.", action.Name, action.Id);
                            Cysaren.DataModel.Logging.ActionLog.CreateActionLogEntry(this, lRule, action, Cysaren.DataModel.Actions.ActionResult.Inactive());
                            continue;
                        }

                        // Action-level excluded time is logged with the same Inactive result as a
                        // disabled action.
                        if (action.IsWithinExcludedTime(DateTime.Now))
                        {
                            logger.DebugFormat(Cysaren.ServerSentinel.Core.Resources.ActionExecute._0_1_Is_not_processed_because_of_excluded_time, Name, Id);
                            Cysaren.DataModel.Logging.ActionLog.CreateActionLogEntry(this, lRule, action, Cysaren.DataModel.Actions.ActionResult.Inactive());
                            continue;
                        }

                        // An ActionDontExecute anywhere in the list ends the whole call with
                        // false, so the actions after it and all later rules do not run.
                        if (action is Cysaren.ServerSentinel.Core.Actions.ActionDontExecute)
                        {
                            return false;
                        }

                        #endregion

                        Cysaren.DataModel.Actions.ActionResult lResult;
                        // On a match, NotRequired results are not logged and notification items
                        // are created. On the status-action path, every result is logged and no
                        // notification is made.
                        if (lConditionMatched)
                        {
                            lResult = action.Execute(this, lRule);
                            if (lResult.Type != Cysaren.DataModel.Actions.ActionResultTypes.NotRequired)
                            {
                                Cysaren.DataModel.Logging.ActionLog.CreateActionLogEntry(this, lRule, action, lResult);
                            }

                            #region Create notification items
                            Cysaren.DataModel.Sensors.SensorHelper.HandleActionNotificationItem(action, this, lRule);
                            #endregion
                        }
                        else
                        {
                            lResult = action.Execute(this, lRule);
                            Cysaren.DataModel.Logging.ActionLog.CreateActionLogEntry(this, lRule, action, lResult);
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // The runtime raises a ThreadAbortException again at the end of this catch
                        // block unless the abort is reset.
                        logger.InfoFormat(Cysaren.ServerSentinel.Core.Resources.ActionException.Service_is_stopping1_of_current_action__0_, action.Name);
                    }
                    catch (Exception e)
                    {
#pragma warning disable 612,618
                        if (e is NHibernate.Exceptions.GenericADOException)
                        {
                            // Replaces the NHibernate wrapper with the underlying database
                            // exception when one can be extracted, so the log shows the database
                            // error.
                            e = NHibernate.Exceptions.ADOExceptionHelper.ExtractDbException(e) ?? e;
                        }

                        logger.ErrorFormat(e, Cysaren.ServerSentinel.Core.Resources.ActionError.An_error_occured_when_executing_action__0___1__, action.Name, action.GetType().Name);
#pragma warning restore 612,618
                        Cysaren.DataModel.ErrorReport.WriteErrorToRegistry(string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Properties.Resources.ActionError, action.Name, e.Message), e);
                        logger.Debug(e.StackTrace);

                        Cysaren.DataModel.Logging.ActionLog.CreateActionLogEntry(this, lRule, action, Cysaren.DataModel.Actions.ActionResult.Failed(e));
                    }
                }
            }

            // The list is attached even when it is empty.
            pConditionEventArgs.EvaluationExceptions = pConditionEvaluationExceptions;
            OnAfterCondition(pConditionEventArgs);
            return true;
        }

        /// <summary>
        /// With pAsync true, the data goes to WatchConfig.OnSaveSensorData and the method returns
        /// at once. Otherwise the save runs here, serialized with other session users by
        /// SessionAccess.Lock.
        /// </summary>
        public static void PersistCheckResult(SensorData pSensorData, bool pAsync)
        {
            if (pAsync)
            {
                WatchConfig.Instance.OnSaveSensorData(pSensorData);
                return;
            }
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                using (NHibernate.ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    try
                    {
                        using (NHibernate.ITransaction lTransaction = lSession.BeginTransaction())
                        {
                            SensorData lDetachedBaseClass = pSensorData;
                            // Generated subclasses are not saved as they are. A new instance of
                            // the direct base type receives a shallow copy of the base-type fields
                            // and is saved instead, and its new Id is copied back so the caller
                            // sees the database key.
                            Cysaren.DataModel.CodeGeneration.ICompilerServiceGenerated lCompilerServiceGeneratedClass = pSensorData as Cysaren.DataModel.CodeGeneration.ICompilerServiceGenerated;

                            if (lCompilerServiceGeneratedClass != null)
                            {
                                lDetachedBaseClass = DataOperation.InstantiateType<SensorData>(pSensorData.GetType().BaseType);
                            }

                            DataOperation.ShallowCopyObjectToBaseType<SensorData>(pSensorData, lDetachedBaseClass);

                            lSession.Save(lDetachedBaseClass);
                            // lSession.Transaction is the transaction begun above, so this commits
                            // the save.
                            lSession.Transaction.Commit();

                            if (lCompilerServiceGeneratedClass != null)
                            {
                                pSensorData.Id = lDetachedBaseClass.Id;
                            }
                        }
                    }
                    catch (NHibernate.ADOException ex)
                    {
                        Sensor.logger.FatalFormat(Cysaren.ServerSentinel.Core.Resources.ActionError.Sensor_result_cannot_be_persisted___0_, ex.Message);
                        Sensor.logger.InfoFormat(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Check_log_for_more_information + Environment.NewLine + Cysaren.ServerSentinel.Core.Resources.ActionError.FatalSensorMessagePersistError, pSensorData.ToString());
                        // The exception is rethrown after logging, so the Evict below does not run
                        // on failure.
                        throw;
                    }
                    lSession.Evict(pSensorData);
                }
            }
            
        }

        public virtual void Persist()
        {
            // Saving a sensor is handed to ConfiguredObjects.
            Cysaren.ServerSentinel.Model.ConfiguredObjects.Instance.PersistSensor(this);
        }

        /// <summary>
        /// Get sensor result
        /// </summary>
        /// <param name="pSession"></param>
        /// <returns></returns>
        public virtual SensorData GetLastPersistedSensorData(NHibernate.ISession pSession)
        {
            // Asks for one record and returns null when none was found.
            List<SensorData> lResult = GetLastPersistedSensorData(pSession, 1);

            if(lResult.Count != 1)
                return null;

            return lResult[0];
        }

        public virtual List<SensorData> GetLastPersistedSensorData(NHibernate.ISession pSession, int pNumber)
        {
            // An instance is created only to learn the runtime record type that is queried.
            return this.GetLastPersistedSensorData(pSession, pNumber, this.CreateSensorData().GetType());
        }
    }
}
