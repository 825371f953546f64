/*
 * Persists an xAP notification as an NHibernate joined subclass of NotificationItem, storing the
 * message text as a UTF-16 blob in Data and exposing it as a string through RawMessage.
 */
using System;
using System.Text;
using System.Drawing.Design;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Management;

namespace Cysaren.ServerSentinel.MiscLibrary.Sensors
{
    [JoinedSubclass(0, ExtendsType = typeof(NotificationItem))]
    [Key(1, Column = "Notification_Id")]
    public class NotificationItemXap : NotificationItem
    {
        /// <summary>
        /// This gives NHibernate a parameterless constructor to create mapped rows.
        /// </summary>
        protected NotificationItemXap()
        {
        }

        public virtual string RawMessage
        {
            get
            {
                byte[] data = Data;
                // A null blob reads back as a null message, not as an empty string.
                return data == null ? null : Encoding.Unicode.GetString(data);
            }
            set
            {
                Data = Encoding.Unicode.GetBytes(value);
            }
        }

        [Property(Type = "BinaryBlob")]
        public virtual byte[] Data
        {
            get;
            set;
        }
    }
}
