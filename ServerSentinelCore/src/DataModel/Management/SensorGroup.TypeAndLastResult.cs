/*
 * Counts sensor type names and last check results for a sensor group, covering its own sensors
 * plus the totals already held by its child groups, and turns those counts into display strings.
 * RefreshType and RefreshLastResult rebuild the cached dictionaries. When asked, they notify the
 * parent group so the change can move up the tree. TypeFullname picks names from TypeDictionary
 * according to the configured comparer. LastResultString reports the most severe status in
 * LastResultDictionary, which builds itself on first read. Child totals are read through each
 * child's own properties, so building one group's counts reaches down through its subgroups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.Utils;
using Cysaren.DataModel.Utils;

namespace Cysaren.DataModel.Management
{
    public partial class SensorGroup : IGroupSensor
    {
        /// <summary>
        /// Synchronized locks on this instance, so two refreshes of the same group cannot run at
        /// once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void RefreshType(Boolean pNotifyChanges)
        {
            // Takes a snapshot of the sensors with ToList so the counting loop works over a fixed
            // list.
            List<Sensor> SensorList = this.Sensors.ToList();
            m_TypeDictionary = new Dictionary<String, int>();

            foreach (Sensor sensor in SensorList)
            {
                // Counts sensors per type name; for example, sensors of types A, A, B give {A:2,
                // B:1}.
                if (m_TypeDictionary.ContainsKey(sensor.TypeFullname))
                {
                    //increment      
                    m_TypeDictionary[sensor.TypeFullname] = m_TypeDictionary[sensor.TypeFullname] + 1;
                }
                else
                {
                    //add
                    m_TypeDictionary.Add(sensor.TypeFullname, 1);
                }
            }

            //flatten all from child groups
            foreach (SensorGroup sensorGroup in this.SensorGroups)
            {
                // Child counts are added to this group's counts, so the same type in several
                // places sums: own {A:1} plus a child's {A:2} gives A:3.
                foreach (KeyValuePair<string, int> pair in sensorGroup.TypeDictionary)
                {
                    if (m_TypeDictionary.ContainsKey(pair.Key))
                    {
                        //increment
                        m_TypeDictionary[pair.Key] = m_TypeDictionary[pair.Key] + pair.Value;
                    }
                    else
                    {
                        //add
                        m_TypeDictionary.Add(pair.Key, pair.Value);
                    }
                }
            }
            
            // Only the parent is told about the change, and the flag is passed along with the
            // notification.
            if (pNotifyChanges)
            {
                if (this.ParentGroup != null)
                {
                    this.ParentGroup.NotifyChanges(PROPERTYNAME_SENSORGROUP.TYPE, pNotifyChanges);
                }
            }
        }

        [XmlIgnore()]
        public virtual String TypeFullname
        {
            get
            {
                StringCollectionEx typeNames = new StringCollectionEx();
                Int32 greatestCount = 0;

                // Which rule is used comes from the shared SensorGroupOptions, not from this
                // group.
                switch (SensorGroupOptions.TypeComparer)
                {
                    case TypeComparer.Common:
                        // Common keeps every type tied for the highest count; {A:2, B:2, C:1}
                        // gives A and B joined by a newline. A higher count clears the earlier
                        // names.
                        foreach (KeyValuePair<String, Int32> pair in this.TypeDictionary)
                        {
                            //replace list if found a greater value then current i
                            if (pair.Value > greatestCount)
                            {
                                greatestCount = pair.Value;
                                typeNames.Clear();
                                typeNames.Add(pair.Key);
                            }
                            else
                            {
                                if (pair.Value == greatestCount)
                                {
                                    typeNames.Add(pair.Key);
                                }
                            }
                        }

                        return typeNames.ToString(Environment.NewLine);
                    
                    // Concat ignores the counts and joins every distinct type name with the
                    // configured separator.
                    case TypeComparer.Concat:
                        //concat typesnames
                        foreach (KeyValuePair<String, Int32> pair in this.TypeDictionary)
                        {
                            typeNames.Add(pair.Key);
                        }

                        return typeNames.ToString(SensorGroupOptions.TypeConcatString);

                    case TypeComparer.OnlyIfSingleton:
                        // OnlyIfSingleton returns a name only when the group's subtree holds
                        // exactly one distinct type. Two or more types give an empty string.
                        if (this.TypeDictionary.Count > 1)
                        {
                            return String.Empty;
                        }
                        else
                        {
                            //return first and only type fullname
                            foreach (KeyValuePair<String, Int32> pair in this.TypeDictionary)
                            {
                                // The loop body returns on its first pass, so it only serves to
                                // fetch the single key.
                                return pair.Key;
                            }
                        }
                        break;
                }

                
                // This is reached for an empty dictionary under OnlyIfSingleton, or for a comparer
                // value no case handles.
                return String.Empty;
            }
        }

        private Dictionary<String, Int32> LastResultDictionary
        {
            get
            {
                // The first read builds the counts without notifying the parent.
                if (m_LastResultDictionary == null)
                {
                    RefreshLastResult(false);
                }

                return m_LastResultDictionary;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void RefreshLastResult(Boolean pNotifyChanges)
        {
            // Works from a snapshot of the sensors, as RefreshType does.
            List<Sensor> sensors = this.Sensors.ToList();

            //setup return
            Dictionary<String, Int32> LastResultDictionary = new Dictionary<string,int>();

            // All five keys start at zero, so the increments below and the child merge can index
            // them without checking. LASTCHECKTIME shares this dictionary and counts sensors that
            // have a check time.
            LastResultDictionary.Add(Resources.Sensor_StatusOk, 0);
            LastResultDictionary.Add(Resources.Sensor_StatusWarning, 0);
            LastResultDictionary.Add(Resources.Sensor_StatusError, 0);
            LastResultDictionary.Add(Resources.Sensor_ResultNotAvailable, 0);
            LastResultDictionary.Add(PROPERTYNAME_SENSORGROUP.LASTCHECKTIME, 0);

            foreach (Sensor sensor in sensors)
            {
                // A sensor that already has a check time is counted and bucketed by its status. A
                // status other than OK, WARNING or ERROR adds only to the check-time count.
                if (sensor.LastCheckTime != null)
                {
                    //increase count
                    LastResultDictionary[PROPERTYNAME_SENSORGROUP.LASTCHECKTIME] = LastResultDictionary[PROPERTYNAME_SENSORGROUP.LASTCHECKTIME] + 1;

                    switch (sensor.LastStatus)
                    {
                        case SensorStatus.OK:
                            LastResultDictionary[Resources.Sensor_StatusOk] = LastResultDictionary[Resources.Sensor_StatusOk] + 1;
                            break;
                        case SensorStatus.WARNING:
                            LastResultDictionary[Resources.Sensor_StatusWarning] = LastResultDictionary[Resources.Sensor_StatusWarning] + 1;
                            break;
                        case SensorStatus.ERROR:
                            LastResultDictionary[Resources.Sensor_StatusError] = LastResultDictionary[Resources.Sensor_StatusError] + 1;
                            break;
                    }
                }
                else
                {
                    // With no check time but valid availability, the sensor is asked to determine
                    // its availability check time and status. This changes the sensor itself, and
                    // the sensor is counted again if that gave it a check time.
                    if (sensor.AvailabilityValid)
                    {
                        //Availability
                        sensor.DetermineSyncAvailabilityLastCheckTimeAndStatus();

                        //recheck
                        if (sensor.LastCheckTime != null)
                        {
                            //increase count
                            LastResultDictionary[PROPERTYNAME_SENSORGROUP.LASTCHECKTIME] = LastResultDictionary[PROPERTYNAME_SENSORGROUP.LASTCHECKTIME] + 1;

                            switch (sensor.LastStatus)
                            {
                                case SensorStatus.OK:
                                    LastResultDictionary[Resources.Sensor_StatusOk] = LastResultDictionary[Resources.Sensor_StatusOk] + 1;
                                    break;
                                case SensorStatus.WARNING:
                                    LastResultDictionary[Resources.Sensor_StatusWarning] = LastResultDictionary[Resources.Sensor_StatusWarning] + 1;
                                    break;
                                case SensorStatus.ERROR:
                                    LastResultDictionary[Resources.Sensor_StatusError] = LastResultDictionary[Resources.Sensor_StatusError] + 1;
                                    break;
                            }
                        }
                    }

                    //ResultNotAvailable - Count
                    if (sensor.LastCheckTime == null)
                    {
                        // A sensor still without a check time counts as not available, so each
                        // sensor lands in the check-time count or here, never both.
                        LastResultDictionary[Resources.Sensor_ResultNotAvailable] = LastResultDictionary[Resources.Sensor_ResultNotAvailable] + 1;
                    }
                }
            }

            //do same for child groups
            foreach (KeyValuePair<String, Int32> sensorGroupPair in this.SensorGroups.SelectMany(sensorGroup => sensorGroup.LastResultDictionary))
            {
                // Each child dictionary has the same five keys, so every key from SelectMany is
                // already present here. For example, own OK 2 plus child OK 3 gives OK 5.
                LastResultDictionary[sensorGroupPair.Key] = LastResultDictionary[sensorGroupPair.Key] + sensorGroupPair.Value;
            }

            // The field is replaced only after the new dictionary is complete.
            m_LastResultDictionary = LastResultDictionary;

            if (pNotifyChanges)
            {
                if (this.ParentGroup != null)
                {
                    this.ParentGroup.NotifyChanges(PROPERTYNAME_SENSORGROUP.LASTRESULTSTRING, pNotifyChanges);
                }
            }
        }

        [XmlIgnore()]
        public virtual String LastResultString
        {
            get
            {
                // Severity order is error, then warning, then OK. For example, {OK:5, WARNING:1,
                // ERROR:0} gives the warning text. The not-available text is returned only when no
                // sensor in the subtree counted as OK, warning or error.
                if (LastResultDictionary[Resources.Sensor_StatusError] > 0)
                {
                    return Resources.Sensor_StatusError;
                }
                else
                {
                    if (LastResultDictionary[Resources.Sensor_StatusWarning] > 0)
                    {
                        return Resources.Sensor_StatusWarning;
                    }
                    else
                    {
                        if (LastResultDictionary[Resources.Sensor_StatusOk] > 0)
                        {
                            return Resources.Sensor_StatusOk;
                        }
                        else
                        {
                            return Resources.Sensor_ResultNotAvailable;
                        }
                    }
                }
            }
        }
    }
}
