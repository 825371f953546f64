using System;
using System.Collections.Generic;
using System.Linq;
using Cysaren.ServerSentinel.Core.Sensors;
using System.ComponentModel;
using Cysaren.Utils;
using NHibernate;
using Cysaren.DataModel.Database;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Sensors;

namespace Cysaren.DataModel.Management
{
    public partial class SensorGroup : IGroupSensor, INotifyPropertyChanged, IIdentifiable
    {
        /// <summary>
        /// Notifies about all changes in this SensorGroup
        /// </summary>
        /// <param name="pPropertyToRefresh">The property that needs to get notified</param>
        /// <param name="pNotifyParent">If set tu true the parent instance gets also notified</param>
        private void NotifyChanges(string pPropertyToRefresh, bool pNotifyParent)
        {
            // Some properties get refreshed two times, once here and once in the _all_ method.
            // It's not an error, they get refreshed twice. This is a GUI issue.

            switch (pPropertyToRefresh)
            {
                case "Availability":
                    RefreshAvailability(pNotifyParent);
                    break;
                case "Name":
                    RefreshTarget(pNotifyParent);
                    break;
                case "Type":
                    RefreshType(pNotifyParent);
                    break;
                case "Result":
                    RefreshLastResult(pNotifyParent);
                    break;
                case "LastCheck":
                    RefreshLastCheckTime(pNotifyParent);
                    break;
                case "CheckInterval":
                    RefreshCheckInterval(pNotifyParent);
                    break;
                case "Active":
                    RefreshActive(pNotifyParent);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Refresh all used properties and notifies the parent about the change if it's wanted
        /// </summary>
        /// <param name="pNotifyParent"></param>
        private void RefreshAll(bool pNotifyParent)
        {
            RefreshAvailability(pNotifyParent);
            RefreshTarget(pNotifyParent);
            RefreshType(pNotifyParent);
            RefreshLastResult(pNotifyParent);
            RefreshLastCheckTime(pNotifyParent);
            RefreshCheckInterval(pNotifyParent);
        }

        /// <summary>
        /// Notifies about all changes in this SensorGroup
        /// </summary>
        /// <param name="pNotifyParent">Gets or sets a boolean value that determines if the parent needs to be notified about the change</param>
        public virtual void NotifyChanges(bool pNotifyParent)
        {
            RefreshTarget(pNotifyParent);
            RefreshType(pNotifyParent);
            RefreshLastResult(pNotifyParent);
            RefreshLastCheckTime(pNotifyParent);
            RefreshCheckInterval(pNotifyParent);
            if (!m_IgnoreChangeEvents)
            {
                RefreshAvailability(pNotifyParent);
            }
        }

        /// <summary>
        /// Refresh all properties in this group, skips the parentgroup property
        /// </summary>
        public virtual void Refresh()
        {
            using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                this.SensorGroups = session.GetSubGroupsFromGroup(this.Id).ToObservableCollection();
                this.Sensors = session.GetSensorsFromGroup(this.Id).ToObservableCollection();
            }

            foreach (var item in this.Sensors)
            {
                item.ParentGroup = this;
            }

            foreach (var group in this.SensorGroups)
            {
                group.ParentGroup = this;
            }

            NotifyChanges(true);
        }

        /// <summary>
        /// Refresh all properties in this group, skips the parentgroup property
        /// </summary>
        public virtual void Refresh2()
        {
            Func<SensorGroup, bool> toAddGroup = null;
            Func<Sensor, bool> toAddSensor = null;
            Action<SensorGroup> refresh2group = null;
            Action<Sensor> refresh2sensor = null;

            using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                var subgroups = session.GetSubGroupsFromGroup(this.Id);
                var subsensors = session.GetSensorsFromGroup(this.Id);

                SensorGroups.RemoveAll(p => !subgroups.Contains(p));
                this.Sensors.RemoveAll(p => !subsensors.Contains(p));

                if (toAddGroup == null)
                {
                    toAddGroup = x => { return !this.SensorGroups.Contains(x); };
                }
                subgroups.Where(toAddGroup).ForEach(SensorGroups.Add);

                if (toAddSensor == null)
                {
                    toAddSensor = x => { return !this.Sensors.Contains(x); };
                }
                subsensors.Where(toAddSensor).ForEach(this.Sensors.Add);

                if (refresh2group == null)
                {
                    refresh2group = k =>
                    {
                        k.Refresh2();
                    };
                }
                this.SensorGroups.ForEach(refresh2group);

                if (refresh2sensor == null)
                {
                    refresh2sensor = k => { k.DetermineSyncAvailabilityLastCheckTimeAndStatus(); };
                }
                this.Sensors.ForEach(refresh2sensor);
            }

            NotifyChanges(true);
        }

        /// <summary>
        /// Appends a sensor to the SensorGroup
        /// </summary>
        /// <param name="pNewSensor"></param>
        public virtual void AppendSensor(Sensor pNewSensor)
        {
            AppendSensor(pNewSensor, true);
        }

        /// <summary>
        /// Appends a sensor to the SensorGroup
        /// </summary>
        /// <param name="pNewSensor"></param>
        public virtual void AppendSensor(Sensor pNewSensor, bool pSaveDirect)
        {
            // Append to collection
            this.Sensors.Add(pNewSensor);
            pNewSensor.ParentGroup = this;

            if (pSaveDirect)
            {
                DatabaseOperationSaveSensor saveOp = new DatabaseOperationSaveSensor(pNewSensor);
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    saveOp.PerformOperation(session);
                }
            }

            RefreshAll(true);
        }

        /// <summary>
        /// Appends a subgroup to the SensorGroup
        /// </summary>
        /// <param name="pNewSensorGroup"></param>
        public virtual void AppendSensorGroup(SensorGroup pNewSensorGroup)
        {
            AppendSensorGroup(pNewSensorGroup, true);
        }

        /// <summary>
        /// Appends a subgroup to the SensorGroup
        /// </summary>
        /// <param name="pNewSensorGroup"></param>
        public virtual void AppendSensorGroup(SensorGroup pNewSensorGroup, bool pSaveDirect)
        {
            // Append to collection
            SensorGroups.Add(pNewSensorGroup);
            pNewSensorGroup.ParentGroup = this;

            if (pSaveDirect)
            {
                DatabaseOperationSaveSensorGroup saveOp = new DatabaseOperationSaveSensorGroup(pNewSensorGroup);
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    saveOp.PerformOperation(session);
                }
            }

            RefreshAll(true);
        }

        /// <summary>
        /// Appends a subsensor or a subgroup to the SensorGroup
        /// </summary>
        /// <param name="pNewItem"></param>
        public virtual void AppendItem(IGroupSensor pNewItem)
        {
            Sensor castedSensor = pNewItem as Sensor;
            if(castedSensor != null)
            {
                AppendSensor(castedSensor);
                return;
            }

            SensorGroup castedGroup = pNewItem as SensorGroup;
            if(castedGroup != null)
            {
                AppendSensorGroup(castedGroup);
                return;
            }
        }

        /// <summary>
        /// Removes a sensor from the group
        /// </summary>
        /// <param name="pSensor"></param>
        public virtual void RemoveSensor(Sensor pSensor)
        {
            this.Sensors.Remove(pSensor);
            RefreshAll(true);
        }

        /// <summary>
        /// Removes a subgroup from this group
        /// </summary>
        /// <param name="pSensorGroup"></param>
        public virtual void RemoveSensorGroup(SensorGroup pSensorGroup)
        {
            foreach (var item in SensorGroups)
            {
                if (item.Id == pSensorGroup.Id)
                {
                    SensorGroups.Remove(item);
                    RefreshAll(true);
                    return;
                }
            }

            RefreshAll(true);
        }

        /// <summary>
        /// Removes a sensor or a subgroup from the SensorGroup
        /// </summary>
        /// <param name="pItem"></param>
        public virtual void RemoveItem(IGroupSensor pItem)
        {
            Sensor castedSensor = pItem as Sensor;
            if (castedSensor != null)
            {
                RemoveSensor(castedSensor);
                return;
            }

            SensorGroup castedGroup = pItem as SensorGroup;
            if (castedGroup != null)
            {
                RemoveSensorGroup(castedGroup);

                DatabaseOperationSaveSensorGroup saveOp = new DatabaseOperationSaveSensorGroup(this);
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    saveOp.PerformOperation(session);
                }
            }
        }

        /// <summary>
        /// Replaces one sensor with another one
        /// </summary>
        /// <param name="pReplacedSensor">The sensor that needs to get replaced and that is inside this group</param>
        /// <param name="pReplaceSensor">The replacement sensor that doesn't need to be inside this group</param>
        public virtual void ReplaceItem(IGroupSensor pReplacedSensor, IGroupSensor pReplaceSensor)
        {
            Sensor originalSensor = pReplacedSensor as Sensor;
            int indexOfFoundSensor = -1;
            if (originalSensor != null)
            {
                for (int i = 0; i < this.Sensors.Count; i++)
                {
                    if (this.Sensors[i].Id == originalSensor.Id)
                    {
                        indexOfFoundSensor = i;
                        break;
                    }
                }
                if (indexOfFoundSensor != -1)
                {
                    this.Sensors[indexOfFoundSensor] = pReplaceSensor as Sensor;
                    NotifyChanges(true);
                }
            }
        }

        /// <summary>
        /// Checks this sensorgroup
        /// </summary>
        /// <returns>The result of this check</returns>
        public virtual CheckResult Check()
        {
            return new CheckResult(SensorStatus.OK);
        }
    }
}
