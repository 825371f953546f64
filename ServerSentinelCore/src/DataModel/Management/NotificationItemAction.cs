/*
 * Stores a notification linked to a sensor, a condition and an action, mapped by NHibernate as a
 * joined subclass of NotificationItem keyed on Notification_Id. Only the three ids are mapped
 * columns. The linked objects either come from the public constructor or are fetched lazily by the
 * Associated getters, each fetch opening its own short session from the WatchConfig session
 * factory. The id properties take the id of a held object over the stored id, so a newly built
 * item saves the ids of the objects it was given.
 */
namespace Cysaren.DataModel.Management
{
    using Cysaren.DataModel.Conditions;
    using Cysaren.DataModel.Service;
    using Cysaren.ExtensionMethods;
    using Cysaren.ServerSentinel.Core.Actions;
    using Cysaren.ServerSentinel.Core.Sensors;
    using NHibernate.Linq;
    using NHibernate.Mapping.Attributes;
    using System;
    using System.Linq;

    [JoinedSubclass(0, ExtendsType = typeof(NotificationItem)), Key(1, Column="Notification_Id")]
    public class NotificationItemAction : NotificationItem
    {
        private long m_ActionId;
        private long m_ConditionId;
        private long m_SensorId;
        private ServerSentinel.Core.Actions.Action m_Action;
        private Condition m_Condition;
        private Sensor m_Sensor;

        /// <summary>
        /// Parameterless constructor that NHibernate uses to create instances when loading rows.
        /// </summary>
        protected NotificationItemAction()
        {
        }

        /// <summary>
        /// Only the objects are kept here; the id fields stay 0, and the id getters read the ids
        /// from these objects instead.
        /// </summary>
        public NotificationItemAction(string pNotificationMessage, string pNotificationTitle, Sensor pSensor, Condition pCondition, ServerSentinel.Core.Actions.Action pAction) : base(pNotificationMessage, pNotificationTitle)
        {
            this.m_Sensor = pSensor;
            this.m_Condition = pCondition;
            this.m_Action = pAction;
        }

        /// <summary>
        /// Looks up the action by the stored id; the session closes when the using block ends, so
        /// the loaded object is used outside the session that fetched it.
        /// </summary>
        private void LoadAction()
        {
            using (NHibernate.ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                this.m_Action = (from a in session.Query<ServerSentinel.Core.Actions.Action>() select a).Where<ServerSentinel.Core.Actions.Action>(a => (a.Id == this.m_ActionId)).FirstEX<ServerSentinel.Core.Actions.Action>();
            }
        }

        private void LoadCondition()
        {
            using (NHibernate.ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                this.m_Condition = (from a in session.Query<Condition>() select a).Where<Condition>(a => (a.Id == this.m_ConditionId)).FirstEX<Condition>();
            }
        }

        private void LoadSensor()
        {
            using (NHibernate.ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                this.m_Sensor = (from a in session.Query<Sensor>() select a).Where<Sensor>(a => (a.Id == this.m_SensorId)).FirstEX<Sensor>();
            }
        }

        public virtual ServerSentinel.Core.Actions.Action AssociatedAction
        {
            get
            {
                // The database is queried only while the field is null; a value from the
                // constructor, the setter or an earlier load is reused.
                if (this.m_Action == null)
                {
                    this.LoadAction();
                }
                return this.m_Action;
            }
            protected set
            {
                this.m_Action = value;
            }
        }

        public virtual Condition AssociatedCondition
        {
            get
            {
                if (this.m_Condition == null)
                {
                    this.LoadCondition();
                }
                return this.m_Condition;
            }
            protected set
            {
                this.m_Condition = value;
            }
        }

        public virtual Sensor AssociatedSensor
        {
            get
            {
                if (this.m_Sensor == null)
                {
                    this.LoadSensor();
                }
                return this.m_Sensor;
            }
            protected set
            {
                this.m_Sensor = value;
            }
        }

        /// <summary>
        /// The getter supplies the column value on save. For example, with a held action whose Id
        /// is 7 and a stored id of 0, the column gets 7.
        /// </summary>
        [Property(NotNull=true)]
        protected virtual long AssociatedActionId
        {
            get
            {
                return this.m_Action != null ? this.m_Action.Id : this.m_ActionId;
            }
            set
            {
                // Only the raw id is stored; a held action is kept, so its Id still wins in the
                // getter.
                this.m_ActionId = value;
            }
        }

        [Property(NotNull=true)]
        protected virtual long AssociatedConditionId
        {
            get
            {
                return this.m_Condition != null ? this.m_Condition.Id : this.m_ConditionId;
            }
            set
            {
                this.m_ConditionId = value;
            }
        }

        [Property(NotNull=true)]
        protected virtual long AssociatedSensorId
        {
            get
            {
                return this.m_Sensor != null ? this.m_Sensor.Id : this.m_SensorId;
            }
            set
            {
                this.m_SensorId = value;
            }
        }
    }
}
