/*
 * Summarises a group's sensor check intervals and latest results for display. RefreshCheckInterval
 * counts how many sensors use each interval in milliseconds, then adds in the counts from each
 * subgroup's own cached map, so a group's map covers every nested sensor. The map is built lazily
 * on first read. DisplayCheckInterval reduces it to one number according to
 * SensorGroupOptions.CheckIntervalComparer. The status image is chosen from the last result
 * counts, worst status first.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Time;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.HelperForms;

namespace Cysaren.DataModel.Management
{
    public partial class SensorGroup : IGroupSensor
    {
        /// <summary>
        /// Picks the colour of the worst status that has at least one result: errors win over
        /// warnings, and warnings win over OK. Returns null when all three counts are zero.
        /// </summary>
        [XmlIgnore]
        public virtual Image LastResultImage
        {
            get
            {
                if (LastResultDictionary[Resources.Sensor_StatusError] > 0)
                    return Resources.red;
                if (LastResultDictionary[Resources.Sensor_StatusWarning] > 0)
                    return Resources.orange;
                if (LastResultDictionary[Resources.Sensor_StatusOk] > 0)
                    return Resources.green;
                return null;
            }
        }

        /// <summary>
        /// Built on first read without notifying the parent; later rebuilds come through
        /// RefreshCheckInterval calls that can notify.
        /// </summary>
        private Dictionary<long, int> CheckIntervalDictionary
        {
            get
            {
                if (m_CheckIntervalDictionary == null)
                    RefreshCheckInterval(false);
                return m_CheckIntervalDictionary;
            }
        }

        /// <summary>
        /// Synchronized locks on this instance, so two rebuilds of the same group cannot interleave
        /// while the map is replaced and filled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void RefreshCheckInterval(bool pNotifyChanges)
        {
            // A new map is assigned before filling, so the old counts are dropped rather than
            // added to.
            m_CheckIntervalDictionary = new Dictionary<long, int>();
            foreach (Sensor sensor in Sensors)
            {
                if (m_CheckIntervalDictionary.ContainsKey(sensor.CheckIntervalMillis))
                    m_CheckIntervalDictionary[sensor.CheckIntervalMillis]++;
                else
                    m_CheckIntervalDictionary.Add(sensor.CheckIntervalMillis, 1);
            }
            // Reading a subgroup's CheckIntervalDictionary rebuilds it only if that subgroup has
            // none yet; an existing child map is merged as it stands.
            foreach (SensorGroup sensorGroup in SensorGroups)
            {
                foreach (KeyValuePair<long, int> entry in sensorGroup.CheckIntervalDictionary)
                {
                    if (m_CheckIntervalDictionary.ContainsKey(entry.Key))
                        m_CheckIntervalDictionary[entry.Key] += entry.Value;
                    else
                        m_CheckIntervalDictionary.Add(entry.Key, entry.Value);
                }
            }
            // Only a refresh that asks for notification and has a parent propagates upward. The
            // flag is passed on, so the notification keeps climbing the tree.
            if (pNotifyChanges && ParentGroup != null)
                ParentGroup.NotifyChanges(UserControlSingleTimespan.Ⴐ(9, '\u00A0', 485227624, 6), pNotifyChanges);
        }

        [XmlIgnore]
        public virtual long DisplayCheckInterval
        {
            get
            {
                // -1 is the result when no comparer case yields a value.
                long ret = -1;
                int sum = 0;
                switch (SensorGroupOptions.CheckIntervalComparer)
                {
                    case CheckIntervalComparer.Average:
                        ret = 0;
                        foreach (KeyValuePair<long, int> entry in CheckIntervalDictionary)
                        {
                            sum += entry.Value;
                            // Each interval is weighted by its sensor count: {60000:2, 120000:1}
                            // gives ret 240000 and sum 3, so the result is 80000.
                            ret += entry.Key * entry.Value;
                        }
                        // An empty map returns 0 here, which also keeps the division below from
                        // dividing by a zero sum.
                        if (CheckIntervalDictionary.Count == 0) return 0;
                        return ret / sum;

                    case CheckIntervalComparer.Greatest:
                        ret = long.MinValue;
                        foreach (KeyValuePair<long, int> entry in CheckIntervalDictionary)
                            if (entry.Key > ret)
                                ret = entry.Key;
                        // If long.MinValue survives the loop, the map was empty.
                        if (ret == long.MinValue) return -1;
                        return ret;

                    case CheckIntervalComparer.Smallest:
                        ret = long.MaxValue;
                        foreach (KeyValuePair<long, int> entry in CheckIntervalDictionary)
                            if (entry.Key <= ret)
                                ret = entry.Key;
                        if (ret == long.MaxValue) return -1;
                        return ret;

                    // Returns the interval used by the most sensors. On a tie, the first one met
                    // in enumeration order stays, since only a strictly larger count replaces it.
                    // An empty map leaves -1.
                    case CheckIntervalComparer.Common:
                        int maxCount = 0;
                        foreach (KeyValuePair<long, int> entry in CheckIntervalDictionary)
                            if (entry.Value > maxCount)
                            {
                                maxCount = entry.Value;
                                ret = entry.Key;
                            }
                        return ret;
                    case CheckIntervalComparer.OnlyIfUnique:
                        // Gives an answer only when TargetDictionary holds exactly one entry. It
                        // then returns the first interval key met, or -1 if the map is empty.
                        if (TargetDictionary.Count != 1)
                            break;
                        foreach (KeyValuePair<long, int> entry in CheckIntervalDictionary)
                            return entry.Key;
                        break;
                    default:
                        break;
                }
                return -1;
            }
        }

        /// <summary>
        /// Built lazily by RefreshLastCheckTime(false) on first read, with no parent notification.
        /// </summary>
        private Dictionary<string, double?> LastCheckTimeDictionary
        {
            get
            {
                if (m_LastCheckTimeDictionary == null)
                    RefreshLastCheckTime(false);
                return m_LastCheckTimeDictionary;
            }
        }
    }
}
