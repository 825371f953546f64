/*
 * Tracks whether a sensor group and its members are active by caching per-member active states in
 * a string-keyed dictionary and folding them into one combined state stored under the key "this".
 * The cache is built from the group's direct sensors, its child groups and their sensors. Reading
 * ActiveState builds the cache lazily. Setting it pushes Activ or Inactiv down to every direct
 * sensor and child group, then rebuilds the cache and notifies the parent group. RefreshStatus
 * walks the tree recursively before recomputing the group's own aggregates, and GetGroup searches
 * child groups depth first for a sensor's parent.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using Cysaren.DataModel.Components;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Time;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Sensors;
using NHibernate;

namespace Cysaren.DataModel.Management
{
    using System.Collections.Specialized;
    using System.Xml.Serialization;

    /// <summary>
    /// Representation of a group of sensors for the class library.
    /// </summary>
    public partial class SensorGroup : IGroupSensor, INotifyPropertyChanged, IIdentifiable
    {
        #region Common

        /// <summary>
        /// Chooses a key into AvailabilityDictionary from the group's AvailabilityComparer, each
        /// key coming from a helper call; any comparer other than Smallest, Greatest or Average
        /// yields null instead of a lookup.
        /// </summary>
        [XmlIgnore]
        public virtual double? Availability
        {
            get
            {
                if (SensorGroupOptions.AvailabilityComparer == AvailabilityComparer.Smallest)
                    return AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.Actions.NetworkPowerStatus), 383478479, 5)];
                else if (SensorGroupOptions.AvailabilityComparer == AvailabilityComparer.Greatest)
                    return AvailabilityDictionary[NetworkSensorData.Ⴄ('/', 1747552459, 8, null)];
                else if (SensorGroupOptions.AvailabilityComparer == AvailabilityComparer.Average)
                    return AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(13, 'Ù', 485224088, 6)];
                else
                    return null;
            }
        }

        /// <summary>
        /// Gets the custom collection for faster access of SensorGroup.ActiveState.
        /// </summary>
        private Dictionary<string, ActiveStates> ActiveDictionary
        {
            get
            {
                // A null field means the cache has not been built yet; it is filled without
                // notifying the parent, so a plain read raises no change notification.
                if (m_ActiveDictionary == null)
                    RefreshActive(false);

                return m_ActiveDictionary;
            }
        }


        /// <summary>
        /// Refreshes whole cached Active state dictionary.
        /// </summary>
        public virtual void RefreshActive(bool pNotifyChanges)
        {
            // A fresh dictionary is built on every call, so entries for removed members do not
            // survive; keys are member Ids formatted with the current culture, and groups and
            // sensors share one key space.
            m_ActiveDictionary = new Dictionary<string, ActiveStates>();

            {
                foreach (var group in SensorGroups)
                {
                    string gid = group.Id.ToString(CultureInfo.CurrentCulture);
                    // The first entry for a key wins, so a repeated Id keeps the value stored
                    // earlier.
                    if (!m_ActiveDictionary.ContainsKey(gid))
                        m_ActiveDictionary.Add(gid, group.ActiveState);

                    foreach (var sensor in group.Sensors)
                    {
                        string sid = sensor.Id.ToString(CultureInfo.CurrentCulture);
                        if (!m_ActiveDictionary.ContainsKey(sid))
                            m_ActiveDictionary.Add(sid, sensor.ActiveState);

                        // Folds each sensor of the child group into the group's entry: Unknown
                        // takes the sensor's state, Mixed stays Mixed, and a disagreement between
                        // Activ and Inactiv becomes Mixed. For example, a group stored as Activ
                        // whose sensors are Activ and then Inactiv ends as Mixed.
                        switch (m_ActiveDictionary[gid])
                        {
                            case ActiveStates.Unknown:
                            {
                                m_ActiveDictionary[gid] = sensor.ActiveState;
                                break;
                            }

                            case ActiveStates.Mixed:
                            {
                                m_ActiveDictionary[gid] = ActiveStates.Mixed;
                                break;
                            }

                            case ActiveStates.Activ:
                            {
                                if (sensor.ActiveState == ActiveStates.Inactiv)
                                    m_ActiveDictionary[gid] = ActiveStates.Mixed;

                                break;
                            }

                            case ActiveStates.Inactiv:
                            {
                                if (sensor.ActiveState == ActiveStates.Activ)
                                    m_ActiveDictionary[gid] = ActiveStates.Mixed;

                                break;
                            }
                        }
                    }
                }

                // Direct sensors overwrite any existing entry with the same key, so their own
                // state replaces a value added earlier for a child group or its sensors.
                foreach (var sensor in Sensors)
                {
                    string s = sensor.Id.ToString(CultureInfo.CurrentCulture);
                    if (!m_ActiveDictionary.ContainsKey(s))
                        m_ActiveDictionary.Add(s, sensor.ActiveState);
                    else
                        m_ActiveDictionary[s] = sensor.ActiveState;
                }

                // include inactivity of this node
                ActiveStates thisState = ActiveStates.Unknown;

                // Combines every entry into the node's own state. Activ with Activ stays Activ,
                // and Inactiv after Unknown or Inactiv gives Inactiv. Any disagreement or Mixed
                // entry gives Mixed, while an Unknown entry resets the running result to Unknown,
                // so the outcome depends on enumeration order. For example, entries Activ then
                // Inactiv give Mixed, and Inactiv then Inactiv give Inactiv.
                foreach (KeyValuePair<string, ActiveStates> item in m_ActiveDictionary)
                {
                    switch (item.Value)
                    {
                        case ActiveStates.Unknown:
                        {
                            thisState = item.Value;
                            break;
                        }

                        case ActiveStates.Mixed:
                        {
                            switch (thisState)
                            {
                                case ActiveStates.Unknown:
                                case ActiveStates.Activ:
                                case ActiveStates.Inactiv:
                                {
                                    thisState = item.Value;
                                    break;
                                }
                            }

                            break;
                        }

                        case ActiveStates.Activ:
                        {
                            switch (thisState)
                            {
                                case ActiveStates.Unknown:
                                {
                                    thisState = item.Value;
                                    break;
                                }

                                case ActiveStates.Activ:
                                {
                                    // This continue moves on to the next dictionary entry, because
                                    // the running state is already Activ and stays unchanged.
                                    continue;
                                }

                                case ActiveStates.Mixed:
                                case ActiveStates.Inactiv:
                                {
                                    thisState = ActiveStates.Mixed;
                                    break;
                                }
                            }

                            break;
                        }

                        case ActiveStates.Inactiv:
                        {
                            switch (thisState)
                            {
                                case ActiveStates.Activ:
                                case ActiveStates.Mixed:
                                {
                                    thisState = ActiveStates.Mixed;
                                    break;
                                }

                                case ActiveStates.Unknown:
                                case ActiveStates.Inactiv:
                                {
                                    thisState = ActiveStates.Inactiv;
                                    break;
                                }
                            }

                            break;
                        }
                    }
                }

                // The combined state is stored under "this", the key the ActiveState getter reads.
                if (!m_ActiveDictionary.ContainsKey("this"))
                    m_ActiveDictionary.Add("this", thisState);
                else
                    m_ActiveDictionary["this"] = thisState;

                // Only the direct parent is told, and only when the caller asks for notification.
                if (pNotifyChanges && ParentGroup != null)
                    ParentGroup.NotifyChanges("ActiveDictionary", pNotifyChanges);
            }
        }

        [XmlIgnore]
        public virtual ActiveStates ActiveState
        {
            get { return ActiveDictionary["this"]; }
            set
            {
                // Only Activ and Inactiv are passed down; Unknown or Mixed leave everything
                // unchanged. Each child group's setter rebuilds its own cache first, so the
                // RefreshActive call here reads the children's updated combined states.
                if (value == ActiveStates.Activ || value == ActiveStates.Inactiv)
                {
                    foreach (Sensor item in Sensors)
                        item.ActiveState = value;

                    foreach (SensorGroup item in SensorGroups)
                        item.ActiveState = value;

                    RefreshActive(true);
                }
            }
        }

        /// <summary>
        /// Event handler for Collection notification
        /// </summary>
        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // always reset temporary dictionary
            m_TargetDictionary = null;
            // m_ActiveDictionary is not among the cleared fields, so the active-state cache keeps
            // its contents until RefreshActive runs.
            m_CheckIntervalDictionary = null;
            m_TypeDictionary = null;
        }

        /// <summary>
        /// Gets the group, containing the Sensor.
        /// </summary>
        /// <param name="pSensor">Specified Sensor.</param>
        /// <returns>SensorGroup, otherwise null.</returns>
        public virtual IGroupSensor GetGroup(IGroupSensor pSensor)
        {
            // Searches depth first, matching on the Id of pSensor's ParentGroup, which must be
            // non-null. This group itself is never compared, and the first matching descendant is
            // returned.
            foreach (SensorGroup item in SensorGroups)
            {
                IGroupSensor parentSensor;
                if (item.Id == pSensor.ParentGroup.Id)
                    parentSensor = item;
                else
                    parentSensor = item.GetGroup(pSensor);

                if (parentSensor != null)
                    return parentSensor;
            }

            return null;
        }

        /// <summary>
        /// Refreshes the status of a SensorGroup.
        /// </summary>
        /// <param name="pSession">Database session.</param>
        /// <returns>true, if something has changed, otherwise false.</returns>
        public virtual bool RefreshStatus(ISession pSession)
        {
            // ret is combined with |= rather than a short-circuit operator, so every sensor and
            // child group is refreshed even after one of them reports a change.
            bool ret = false;

            // update each sensor
            foreach (Sensor item in Sensors)
                ret |= item.RefreshStatus(pSession);

            // update each sensor group
            foreach (SensorGroup item in SensorGroups)
                ret |= item.RefreshStatus(pSession);

            // Aggregates are recomputed with notification only after all children are refreshed;
            // their results do not affect the returned flag.
            RefreshAvailability(true);
            RefreshLastResult(true);
            RefreshLastCheckTime(true);

            return ret;
        }

        #endregion
    }
}
