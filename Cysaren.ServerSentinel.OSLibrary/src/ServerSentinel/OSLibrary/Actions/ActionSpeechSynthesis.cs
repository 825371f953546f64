/*
 * Defines a notification action, stored in a database table, that speaks its message in a chosen
 * voice and can also show a balloon tip. Every read of NotificationItem builds a fresh speech item
 * from the current message, voice name and balloon flag. Test runs the base execution and then
 * raises that item's notification at once, while Execute leaves everything to the base class.
 * ShowAssistant opens a modal wizard bound to this instance.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.ExtensionMethods;
using Cysaren.Forms;
using Cysaren.SensorLibrary.ActionControls;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.OSLibrary.Properties;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

#endregion

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
    /// <summary>
    /// The NHibernate attributes map this class as a joined subclass of ActionNotification, with
    /// its own table keyed by the NotificationAction_Id column.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof (ActionNotification))]
    [Key(1, Column = "NotificationAction_Id")]
    [SentinelObject(HelpUrl = "Actions_SpeechSynthesizing.html")]
    public class ActionSpeechSynthesis : ActionNotification, IProvideAssistance, IImplementNotification
    {
        public override string ExecuteDescription
        {
            // Inserts the current Message into the localized execute-description text.
            get { return Properties.Resources.ActionSpeechSynthesis_ExecuteDescription.FormatString(Message); }
        }

        private const string cPropertyShowBalloonTip = "ShowBalloonTip";

        [LocalizedDescription(typeof (ActionSpeechSynthesis), "ShowBalloonTip_Description")]
        [LocalizedDisplayName(typeof (ActionSpeechSynthesis), "ShowBalloonTip")]
        [TypeConverter(typeof (BooleanToStringConverter))]
        [Property, DefaultValue(true)]
        public virtual bool ShowBalloonTip
        {
            get { return m_ShowBalloonTip; }
            set { m_ShowBalloonTip = value; }
        }

        /// <summary>
        /// Starts as true to match DefaultValue(true), so a new action and a property-grid reset
        /// give the same state.
        /// </summary>
        private bool m_ShowBalloonTip = true;

        private const string cPropertyVoiceName = "VoiceName";

        [LocalizedDescription(typeof (ActionSpeechSynthesis), "VoiceName_Description")]
        [LocalizedDisplayName(typeof (ActionSpeechSynthesis), "VoiceName")]
        [Browsable(false)]
        [TypeConverter(typeof (VoiceNameConverter))]
        [Property(Length = 255)]
        public virtual string VoiceName
        {
            get { return m_VoiceName; }
            // Truncating to 255 characters keeps the value within the Length = 255 column declared
            // in the Property attribute.
            set { m_VoiceName = value.Truncate(255); }
        }

        private string m_VoiceName;

        /// <summary>
        ///   Execute the action without running it.
        /// </summary>
        /// <param name = "pSensor">pass sensor being tested</param>
        /// <param name = "pActionCondition">pass condition initiating test</param>
        /// <param name = "pHandleNotificationItem">if <c>false</c> notificationitem has been handled</param>
        /// <returns></returns>
        public override ActionResult Test(Sensor pSensor, Condition pActionCondition, out bool pHandleNotificationItem)
        {
            // The base Execute result is discarded, so Test reports success whatever the base
            // execution returned.
            base.Execute(pSensor, pActionCondition);
            // Each read builds a new item, so this notification uses the message, voice and
            // balloon settings as they are at the moment of the test.
            NotificationItem.Notify();

            // The notification was already raised on the line above.
            pHandleNotificationItem = false;
            return ActionResult.Successful();
        }

        /// <summary>
        ///   Execute the action...
        /// </summary>
        /// <param name = "pSensor">pass sensor being tested</param>
        /// <param name = "pActionCondition">pass condition initiating test</param>
        public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
        {
            return base.Execute(pSensor, pActionCondition);
        }

        public override NotificationItem NotificationItem
        {
            get { return new NotificationItemSpeechSynthesis(Message, VoiceName, ShowBalloonTip); }
        }

        /// <summary>
        ///   Show the action wizard
        /// </summary>
        /// <param name = "pOwner">specify the window that owns this form</param>
        public virtual DialogResult ShowAssistant(IWin32Window pOwner)
        {
            // The using block disposes the wizard form once the modal dialog returns.
            using (var vAssistant = new AssistanceFormActionSpeech())
            {
                return vAssistant.ShowDialog(pOwner, this);
            }
        }
    }
}
