/*
 * Creates, deletes, persists and compares sensor groups. DeleteGroup hands the group's direct
 * sensors and subgroups to its parent and saves them, then deletes the group, all in one session.
 * DeleteSensorsAndSubgroups instead tears the contents down. It clears dependencies on each
 * sensor, drops sensors from ConfiguredObjects, and queues deletion of every subgroup after
 * recursing into it. Equality and hashing rest on GUID alone, so CleanUp, which issues a new GUID,
 * makes a group unequal to its former self.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Model;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.DataModel.Management
{
    [Class]
    public partial class SensorGroup : IGroupSensor, INotifyPropertyChanged, IIdentifiable
    {
        public SensorGroup()
        {


        }

        /// <summary>
        /// Each child is saved with this group's ParentGroup before the delete runs in the same
        /// session. A group without a parent gives its children a null ParentGroup.
        /// </summary>
        public virtual void DeleteGroup()
        {
            using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                foreach (Sensor sensor in Sensors)
                {
                    sensor.ParentGroup = ParentGroup;

                    var saveOp = new DatabaseOperationSaveSensor(sensor);

                    saveOp.PerformOperation(session);
                }
                foreach (SensorGroup group in SensorGroups)
                {
                    group.ParentGroup = ParentGroup;

                    var saveOp = new DatabaseOperationSaveSensorGroup(group);

                    saveOp.PerformOperation(session);
                }

                var deleteGroup = new DatabaseOperationDeleteSensorGroup(this);
                deleteGroup.PerformOperation(session);
            }


        }

        public virtual void DeleteSensorsAndSubgroups()
        {

            foreach (Sensor sensor in Sensors)
            {
                long[] affectedSensorIds;

                // Sensors reported as affected by this sensor have DependsOnSensor cleared and are
                // persisted before this sensor leaves ConfiguredObjects.
                WatchConfig.Instance.HibernateConfigurator.GetInfoAffectedSensorsFor(sensor, out affectedSensorIds);

                foreach (long id in affectedSensorIds)
                {
                    Sensor item = ConfiguredObjects.Instance.SensorsDictionary[id];

                    item.DependsOnSensor = null;
                    ConfiguredObjects.Instance.PersistSensor(item);
                }

                if (ConfiguredObjects.Instance.SensorsDictionary.ContainsKey(sensor.Id))
                {
                    ConfiguredObjects.Instance.Sensors.Remove(ConfiguredObjects.Instance.SensorsDictionary[sensor.Id]);
                }
            }

            var dataBaseOperations = new List<DatabaseOperationDeleteSensorGroup>();

            // Recursion empties a subgroup before its own delete operation is built. The
            // operations are queued only after the loop, and then the list is cleared. This
            // group's own Sensors collection and its record are left in place.
            foreach (var subGroup in SensorGroups)
            {
                subGroup.DeleteSensorsAndSubgroups();
                dataBaseOperations.Add(new DatabaseOperationDeleteSensorGroup(subGroup));
            }

            foreach (var operation in dataBaseOperations)
            {
                ConfiguredObjects.Instance.QueueDatabaseOperation(operation);
            }

            SensorGroups.Clear();
        }

        private bool m_IsCheckable = true;

        private long m_Id = -1;

        private long m_SerializableGroup = -1;

        public virtual void Persist()
        {
            ConfiguredObjects.PersistSensorGroup(this);
        }

        /// <summary>
        /// Resets Id to -1 and assigns a new GUID, so the group compares and hashes as a different
        /// object. Any hashed collection already holding it will no longer find it.
        /// </summary>
        public virtual void CleanUp()
        {
            Id = -1;
            GUID = System.Guid.NewGuid();
        }

        public override bool Equals(object pObj)
        {
            if (ReferenceEquals(pObj, this))
                return true;

            var other = pObj as SensorGroup;

            if (other == null)
                return false;

            // Two distinct instances with the same GUID are equal, whatever their Id or contents.
            return GUID.Equals(other.GUID);
        }

        public override int GetHashCode()
        {
            return GUID.GetHashCode();
        }

        #region IIconProvider<IGroupSensor> Member

        public virtual System.Drawing.Image Icon
        {
            get { return null; }
        }

        public virtual System.Drawing.Image LargeIcon
        {
            get { return null; }
        }


        #endregion
    }
}
