/*
 * Recomputes this group's last-check-time summary: a count of sensors that have a check time, the
 * latest and earliest such times, and their mean. Child groups contribute through their own
 * summaries, so a parent's figures cover its whole subtree.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.DataModel.Management {
	public partial class SensorGroup {

			/// <summary>
			/// Locks on this instance so two refreshes of one group don't interleave writes.
			/// </summary>
			[MethodImpl(MethodImplOptions.Synchronized)]
			private void RefreshLastCheckTime(bool pNotifyChanges) {
				// A fresh dictionary each time; the time keys start null, meaning "no value yet".
				m_LastCheckTimeDictionary = new Dictionary<string, double?>();
				m_LastCheckTimeDictionary.Add("SumChangedMinutes", null);
				m_LastCheckTimeDictionary.Add("SumChangedHours", null);
				m_LastCheckTimeDictionary.Add("SumChangedDays", null);
				m_LastCheckTimeDictionary.Add("SumChangedQuantity", 0);
				foreach (Sensor sensor in this.Sensors) {
					if (sensor.LastCheckTime == null) {
						// A sensor without a time gets one chance to compute it; if still null it
						// is skipped and not counted.
						if (sensor.AvailabilityValid == false) {
							sensor.DetermineSyncAvailabilityLastCheckTimeAndStatus();
						}
						if (sensor.LastCheckTime == null)
							continue;
					}
					m_LastCheckTimeDictionary["SumChangedQuantity"] = m_LastCheckTimeDictionary["SumChangedQuantity"] + 1;
					var lLastCheckTimeSensor = sensor.LastCheckTime.Value.ToDouble();

					// Despite the key names, "SumChangedHours" keeps the maximum time and
					// "SumChangedDays" the minimum.
					if (m_LastCheckTimeDictionary["SumChangedHours"] == null || lLastCheckTimeSensor > m_LastCheckTimeDictionary["SumChangedHours"])
						m_LastCheckTimeDictionary["SumChangedHours"] = lLastCheckTimeSensor;

					if (m_LastCheckTimeDictionary["SumChangedDays"] == null || lLastCheckTimeSensor < m_LastCheckTimeDictionary["SumChangedDays"])
						m_LastCheckTimeDictionary["SumChangedDays"] = lLastCheckTimeSensor;

					// Holds a running sum here; it becomes a mean after the loops.
					if (m_LastCheckTimeDictionary["SumChangedMinutes"] == null)
						m_LastCheckTimeDictionary["SumChangedMinutes"] = lLastCheckTimeSensor;
					else
						m_LastCheckTimeDictionary["SumChangedMinutes"] += lLastCheckTimeSensor;
				}

				// Each child's dictionary must hold all four keys or the indexer throws.
				foreach (SensorGroup sensorGroup in this.SensorGroups) {
					m_LastCheckTimeDictionary["SumChangedQuantity"] = m_LastCheckTimeDictionary["SumChangedQuantity"] + sensorGroup.LastCheckTimeDictionary["SumChangedQuantity"];

					// The child's value is a mean, so multiplying by its count restores its sum.
					// Example: own times 10 and 20, child mean 40 over 2 sensors: sum 30 + 80 =
					// 110, quantity 4, mean 27.5.
					if (sensorGroup.LastCheckTimeDictionary["SumChangedMinutes"] != null) {
						if (m_LastCheckTimeDictionary["SumChangedMinutes"] != null)
							m_LastCheckTimeDictionary["SumChangedMinutes"] = m_LastCheckTimeDictionary["SumChangedMinutes"] +
								(sensorGroup.LastCheckTimeDictionary["SumChangedMinutes"].Value * sensorGroup.LastCheckTimeDictionary["SumChangedQuantity"]);
						else
							m_LastCheckTimeDictionary["SumChangedMinutes"] = sensorGroup.LastCheckTimeDictionary["SumChangedMinutes"].Value *
								sensorGroup.LastCheckTimeDictionary["SumChangedQuantity"];
					}

					if (sensorGroup.LastCheckTimeDictionary["SumChangedDays"] != null
						&& (m_LastCheckTimeDictionary["SumChangedDays"] == null || sensorGroup.LastCheckTimeDictionary["SumChangedDays"] < m_LastCheckTimeDictionary["SumChangedDays"]))
						m_LastCheckTimeDictionary["SumChangedDays"] = sensorGroup.LastCheckTimeDictionary["SumChangedDays"];

					if (sensorGroup.LastCheckTimeDictionary["SumChangedHours"] != null
						&& (m_LastCheckTimeDictionary["SumChangedHours"] == null || sensorGroup.LastCheckTimeDictionary["SumChangedHours"] > m_LastCheckTimeDictionary["SumChangedHours"]))
						m_LastCheckTimeDictionary["SumChangedHours"] = sensorGroup.LastCheckTimeDictionary["SumChangedHours"];
				}
				// With quantity 0 or 1 the value is already null or the single time.
				if (m_LastCheckTimeDictionary["SumChangedQuantity"] > 1)
					m_LastCheckTimeDictionary["SumChangedMinutes"] = (m_LastCheckTimeDictionary["SumChangedMinutes"] / m_LastCheckTimeDictionary["SumChangedQuantity"]);
				// Only the direct parent is notified.
				if (pNotifyChanges && ParentGroup != null)
					ParentGroup.NotifyChanges("SensorGroups", pNotifyChanges);
			}
	}
}
