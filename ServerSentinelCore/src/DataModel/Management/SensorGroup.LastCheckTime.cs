/*
 * Turns the group's cached last-check values into a date or a display string.
 * LastCheckTimeDictionary holds OLE automation dates under string keys. The "SumChangedMinutes"
 * entry decides whether any value is available, and LastCheckTimeComparer decides which entry is
 * shown. Strings use the current culture's date format. AvailabilityDictionary is cached the same
 * lazy way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Core.Logging;

namespace Cysaren.DataModel.Management
{
    public partial class SensorGroup : IGroupSensor, INotifyPropertyChanged, IIdentifiable
    {
        /// <summary>
        /// Returns the "SumChangedDays" entry whenever "SumChangedMinutes" has a value, and null
        /// otherwise.
        /// </summary>
        public virtual DateTime? LastCheckTime
        {
            get
            {
                double? averageDouble =
                    LastCheckTimeDictionary["SumChangedMinutes"];

                if (averageDouble.HasValue)
                {
                    double? earliestDouble =
                        LastCheckTimeDictionary["SumChangedDays"];
                    // FromOADate takes the whole part as days and the fraction as time of day, so
                    // .5 is noon.
                    return DateTime.FromOADate(earliestDouble.Value);
                }
                else
                    return null;
            }
        }

        [XmlIgnore]
        public virtual string LastCheckTimeString
        {
            get
            {
                switch (SensorGroupOptions.LastCheckTimeComparer)
                {
                    // Latest shows the "SumChangedHours" entry but checks "SumChangedMinutes" to
                    // see whether a value is present.
                    case LastCheckTimeComparer.Latest:
                        double? averageLatestDouble =
                            LastCheckTimeDictionary["SumChangedMinutes"];

                        if (averageLatestDouble.HasValue)
                        {
                            double? latestDouble =
                                LastCheckTimeDictionary["SumChangedHours"];
                            DateTime latestTime =
                                DateTime.FromOADate(latestDouble.Value);
                            return latestTime.ToString(DateTimeFormatInfo.CurrentInfo);
                        }
                        else
                            return null;
                    case LastCheckTimeComparer.Average:
                        double? averageDouble =
                            LastCheckTimeDictionary["SumChangedMinutes"];

                        if (averageDouble.HasValue)
                        {
                            DateTime averageTime =
                                DateTime.FromOADate(LastCheckTimeDictionary["SumChangedMinutes"].Value);
                            return averageTime.ToString(DateTimeFormatInfo.CurrentInfo);
                        }
                        else
                            return null;
                    // Earliest, like Average, checks the same entry that it shows.
                    case LastCheckTimeComparer.Earliest:
                        double? earliestDouble =
                            LastCheckTimeDictionary["SumChangedDays"];

                        if (earliestDouble.HasValue)
                        {
                            DateTime earliestTime =
                                DateTime.FromOADate(LastCheckTimeDictionary["SumChangedDays"].Value);
                            return earliestTime.ToString(DateTimeFormatInfo.CurrentInfo);
                        }
                        else
                            return null;
                    // An unknown comparer gives an empty string, unlike the null returned when no
                    // value is stored.
                    default:
                        return string.Empty;
                }
            }
        }
        /// <summary>
        /// Built lazily by RefreshAvailability(false), so the first read refreshes without
        /// notifying the parent.
        /// </summary>
        private Dictionary<string, double?> 
            AvailabilityDictionary
        {
            get
            {
                if (m_AvailabilityDictionary == null)
                    RefreshAvailability(false);

                return m_AvailabilityDictionary;
            }
        }
    }
}
