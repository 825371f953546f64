using Cysaren.DataModel.Management;
using System;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.Model
{
    /// <summary>
    /// Class that holds information to the NotificationItemChanged Event
    /// </summary>
    public class NotificationItemEventArgs : EventArgs
    {
        /// <summary>
        /// The Notification Item that has changed
        /// </summary>
        private NotificationItem m_NotificationItem;
        /// <summary>
        /// Boolean to determine if the notification should be halted (or not)
        /// </summary>
        private bool m_CancelNotify;

        /// <summary>
        /// Gets the associated notification item with the event
        /// </summary>
        public NotificationItem NotificationItem
        {
            get { return m_NotificationItem; }
        }

        /// <summary>
        /// Gets or sets is the notification should be stopped (or not)
        /// </summary>
        public bool CancelNotify
        {
            get { return m_CancelNotify; }
            set { m_CancelNotify = value; }
        }
        /// <summary>
        /// Initializes a new instance of the NotificationItemEventArgs class
        /// </summary>
        public NotificationItemEventArgs(NotificationItem pNotificationItem)
        {
            m_NotificationItem = pNotificationItem;
        }
    }
}
