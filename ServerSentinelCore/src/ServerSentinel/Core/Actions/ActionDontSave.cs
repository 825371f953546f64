/*
 * Keeps a sensor's current check result from being stored by reacting to the sensor's
 * BeforePersist event. Execute, when the action is active, attaches a handler to that event. When
 * the sensor raises the event, the handler clears PersistResult and then detaches itself, so only
 * the next persist is affected. Execute must therefore run before the sensor persists the result.
 * The action also returns an empty notification item with balloon tips switched off.
 */
using System;
using System.Windows.Forms;
using Cysaren.DataModel.actioncontrols;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Actions
{
    /// <summary>
    /// Takes care of not saving check results.
    /// </summary>
    [SentinelObject(HelpUrl = "Actions_DontSave.html", TestButtonEnabled = false)]
    [JoinedSubclass(0, ExtendsType = typeof(Action))]
    [Key(1, Column = "Action_Id")]
    public class ActionDontSave : Action, IProvideAssistance
    {
        #region public override string ExecuteDescription

        /// <summary>
        /// Description of what the action is doing
        /// </summary>
        public override string ExecuteDescription
        {
            get
            {
                return Properties.Resources.ActionDontSave_ExecuteDescription;
            }
        }

        #endregion

        #region	public override Cysaren.DataModel.Management.NotificationItem NotificationItem

        /// <summary>
        /// NotificationItem shut disabled with tis class.
        /// </summary>
        public override NotificationItem NotificationItem
        {
            get
            {
                // Every access builds a new item with an empty title and text, so no earlier
                // caller's changes carry over.
                NotificationItem lNotificationItem = new NotificationItem(string.Empty, string.Empty);
                lNotificationItem.ShowBalloonTip = false;	//suppress ballon tips
                return lNotificationItem;
            }
        }

        #endregion

        #region public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="pSensor">The executing sensor.</param>
        /// <param name="pActionCondition">The executed condition.</param>
        public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
        {
            base.Execute(pSensor, pActionCondition);

            // When the action is inactive, nothing is attached, yet success is still returned, so
            // the result is saved as usual.
            if (Active == true)
            {
                // If Execute runs twice before one persist, two handlers are attached. Both fire,
                // and each removes one copy.
                pSensor.BeforePersist += new EventHandler<CheckEventArgs>(OnSensorBeforePersist);
            }

            return ActionResult.Successful();
        }

        #endregion

        #region private void OnSensorBeforePersist(object pSender, CheckEventArgs pEventArgs)

        /// <summary>
        /// Called if sensor persist is about to be called.
        /// </summary>
        /// <param name="pSender">The sender of the event.</param>
        /// <param name="pEventArgs">The participated event arguments.</param>
        private void OnSensorBeforePersist(object pSender, CheckEventArgs pEventArgs)
        {
            // Clearing this flag is the signal that tells the sensor to skip storing this result.
            pEventArgs.PersistResult = false;
            // The handler unsubscribes from the sensor carried in the event args. A new delegate
            // to the same method and instance compares equal, so it removes the subscription made
            // in Execute.
            pEventArgs.Sensor.BeforePersist -= new EventHandler<CheckEventArgs>(OnSensorBeforePersist);
        }

        #endregion

        #region public virtual DialogResult ShowAssistant(IWin32Window pOwner)

        /// <summary>
        /// Shows the assistance form.
        /// </summary>
        /// <param name="pOwner">Owner</param>
        /// <returns></returns>
        public virtual DialogResult ShowAssistant(IWin32Window pOwner)
        {
            // The dialog edits this action and is disposed once it closes. The dialog's result is
            // returned to the caller.
            using (var lDialog = new AssistanceFormOperationDontSave())
            {
                return lDialog.ShowDialog(pOwner, this);
            }
        }

        #endregion

    }
}
