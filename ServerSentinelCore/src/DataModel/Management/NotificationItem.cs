/*
 * Represents a notification record stored through NHibernate attribute mappings. It holds a title,
 * a message, a recipient id, a creation timestamp and a balloon-tip flag. It can build a
 * NotificationWindow for itself, and it persists by wrapping itself in a
 * DatabaseOperationOnNotificationItem and passing that to WatchConfig. The protected constructor
 * is used when NHibernate loads rows, and the public one fills in the text fields.
 */
using System;
using System.ComponentModel;
using Cysaren.ExtensionMethods;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Service;
using Cysaren.DataModel;
using Cysaren.DataModel.Database;

namespace Cysaren.DataModel.Management
{
    [Class(Polymorphism = PolymorphismType.Implicit)]
    public class NotificationItem
    {
        /// <summary>
        /// NHibernate needs a parameterless constructor to create instances when loading rows; the
        /// field initializers below still run before it.
        /// </summary>
        protected NotificationItem()
        {
        }

        public NotificationItem(string pNotificationMessage, string pNotificationTitle)
        {
            // Writes the fields directly, so the protected setters' truncation is skipped; only
            // the NotificationMessage getter still trims this text, on read.
            m_NotificationMessage = pNotificationMessage;
            m_NotificationTitle = pNotificationTitle;
        }

        /// <summary>Creates the desktop window that shows this notification.</summary>
        public virtual NotificationWindow CreateNotification()
        {
            return new NotificationWindow(this);
        }

        private string m_NotificationTitle;

        private string m_NotificationMessage;

        /// <summary>
        /// -1 matches UnsavedValue on Id, marking the item as not yet stored; the native generator
        /// supplies the real value, using uid_sequence where the database has sequences.
        /// </summary>
        private long m_Id = -1;

        private long m_RecipientId = -1;

        /// <summary>
        /// Stamped when the object is constructed; for a loaded item the CreationTimeStamp column
        /// value replaces it.
        /// </summary>
        private DateTime? m_Timestamp = DateTime.Now;

        private bool m_ShowBalloonTip = true;

        [Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [Generator(1, Class = "native")]
        [Param(2, Name = "sequence", Content = "uid_sequence")]
        public virtual long Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
            }
        }

        [DefaultValue(-1)]
        [Property(Type = "Int64", Length = 10)]
        public virtual long RecipientId
        {
            get
            {
                return m_RecipientId;
            }
            set
            {
                m_RecipientId = value;
            }
        }

        [Property(Column = "CreationTimeStamp")]
        [System.ComponentModel.Browsable(false)]
        public virtual DateTime? Timestamp
        {
            get
            {
                return m_Timestamp;
            }
            protected set
            {
                m_Timestamp = value;
            }
        }

        [Property(Length = 255)]
        public virtual string NotificationTitle
        {
            get
            {
                return m_NotificationTitle;
            }
            protected set
            {
                // The limit is 64 - 1 = 63, lower than the 255 length mapped for the column.
                m_NotificationTitle = value.Truncate(64 - 1);
            }
        }

        [Property(Length = 255)]
        public virtual string NotificationMessage
        {
            get
            {
                return m_NotificationMessage.Truncate(255);
            }
            protected set
            {
                m_NotificationMessage = value.Truncate(255);
            }
        }

        [DefaultValue(true)]
        [Property]
        public virtual bool ShowBalloonTip
        {
            get
            {
                return m_ShowBalloonTip;
            }
            set
            {
                m_ShowBalloonTip = value;
            }
        }

        public virtual void Save()
        {
            // Saving is delegated: the item is wrapped in an operation object and handed to the
            // shared WatchConfig instance instead of being written here.
            WatchConfig.Instance.OnPerformDatabaseOperation(new DatabaseOperationOnNotificationItem(this));
        }

        public virtual void Notify()
        {
        }
    }
}
