/*
 * Notification item, mapped by NHibernate as a joined subclass, that plays the sound bytes stored
 * on its ActionPlayWav. ActionPlayWav creates a new one on every read of its NotificationItem
 * property, with balloon tips turned off. Notify logs an error and returns when there is no action
 * or no sound; otherwise it hands the bytes to PlaySound from memory.
 */
using System;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.SensorLibrary;
using Cysaren.ServerSentinel.OSLibrary.Properties;
using log4net;
using NHibernate.Mapping.Attributes;
using System.Globalization;

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
    [VisibilityAttribute(Visibility.Hide)]
    [Key(1, Column = "Notification_Id")]
    [JoinedSubclass(ExtendsType = typeof(NotificationItem))]
    public class NotificationItemPlaySound : NotificationItem
    {
        private static ILog logger = LogManager.GetLogger(typeof(NotificationItemPlaySound));
        private ActionPlayWav m_Action;

        /// <summary>
        /// The action is a lazy proxy loaded on first access, and saving this item does not cascade
        /// to it.
        /// </summary>
        [ManyToOne(Cascade = "none", Name = "AssociatedAction", ClassType = typeof(ActionPlayWav), Lazy = Laziness.Proxy)]
        public virtual ActionPlayWav AssociatedAction
        {
            get { return m_Action; }
            set { m_Action = value; }
        }

        /// <summary>
        /// Parameterless constructor that NHibernate uses to create instances when loading.
        /// </summary>
        protected NotificationItemPlaySound()
        { }

        public NotificationItemPlaySound(ActionPlayWav pAction)
            : base(Properties.Resources.ActionPlaySound_Name, string.Empty)
        {
            AssociatedAction = pAction;
            ShowBalloonTip = false;
        }

        public override void Notify()
        {
            if (AssociatedAction == null)
            {
                logger.Error("AssociatedAction is null.");

                return;
            }

            if (AssociatedAction == null)
            {
                logger.Error(string.Format(CultureInfo.CurrentCulture, Properties.Resources.NotificationItemNull, typeof(ActionPlayWav)));

                return;
            }

            ActionPlayWav lAction = AssociatedAction;
            byte[] lSoundData = lAction.Sound;

            // An empty array passes this check and still reaches PlaySound.
            if (!lAction.SoundAssigned || lSoundData == null)
            {
                logger.Error(Properties.Resources.NotifyMessage_EmptySound);

                return;
            }
            NativeMethods.PlaySound(lSoundData, IntPtr.Zero, SoundFlags.Memory);
        }
    }
}
