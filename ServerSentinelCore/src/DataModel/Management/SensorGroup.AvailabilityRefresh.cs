/*
 * Recomputes a sensor group's aggregated availability into a fresh four-entry dictionary of
 * nullable doubles, with every key produced by a helper call. RefreshAvailability first walks the
 * group's direct sensors, reading each one's Availability and LastCheckTime and asking a sensor to
 * determine them when they are not valid. It then folds in each child group's own
 * AvailabilityDictionary as it currently stands; this method does not refresh the children.
 * Finally it divides one entry by another, and on request it notifies the parent group.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Time;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.DataModel.Management
{
    /// <summary>
    /// Gruppe für Sensoren, die wiederum auch in Sensor-Gruppen zusammengefasst werden können.
    /// </summary>
    public partial class SensorGroup : IGroupSensor, INotifyPropertyChanged, IIdentifiable
    {

        #region Private Methods

        /// <summary>
        /// Synchronized takes a lock on this instance for the whole call, so two refreshes of the
        /// same group cannot interleave their writes to m_AvailabilityDictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RefreshAvailability(bool pNotifyChanges)
        {

            // A new dictionary replaces the previous one rather than clearing it, so every refresh
            // starts from the same four seeded entries.
            m_AvailabilityDictionary = new Dictionary<string, double?>();
            m_AvailabilityDictionary.Add(UserControlSingleTimespan.Ⴐ(13, 'Ù', 485224088, 6), null);
            m_AvailabilityDictionary.Add(RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.Actions.NetworkPowerStatus), 383478479, 5), null);
            m_AvailabilityDictionary.Add(NetworkSensorData.Ⴄ('/', 1747552459, 8, null), null);
            // Only this entry starts at 0 instead of null. Lifted nullable arithmetic turns null +
            // 1 into null, so a null start here would make the per-sensor additions below produce
            // null every time.
            m_AvailabilityDictionary.Add(ReceiveBufferSizeDefinition.Ⴓ(24, 0, 109657175, null), 0d);

            // Change events on this group stay suppressed while the sensors are read, and are
            // switched back on after the sensor loop.
            m_IgnoreChangeEvents = true;

            foreach (var wSensor in this.Sensors)
            {
                // The flag is set through the sensor's ParentGroup, not through this, and is
                // cleared again at the end of the same iteration.
                wSensor.ParentGroup.m_IgnoreChangeEvents = true;

                // A sensor counts only when both its Availability and its LastCheckTime have
                // values; otherwise the else branch tries to obtain them first.
                if (wSensor.Availability.HasValue && wSensor.LastCheckTime.HasValue)
                {
                    // An entry is read, increased by one and stored again; from the seeded 0 the
                    // first qualifying sensor gives 1.
                    m_AvailabilityDictionary[ReceiveBufferSizeDefinition.Ⴓ(23, 5, 109657170, null)] = m_AvailabilityDictionary[ReceiveBufferSizeDefinition.Ⴓ(18, 3, 109657172, null)] + 1;

                    // The entry is overwritten when it is still null or when this sensor's value
                    // is lower, so the lowest availability seen wins.
                    if (!m_AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Model.NotificationItemEventArgs), 383478466, 8)].HasValue
                        || wSensor.Availability.Value < m_AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Database.DatasbaseUtilsHelper), 383478474, 0)])
                        m_AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.actioncontrols.AssistanceStepActionTCPSettings), 383478478, 4)] = wSensor.Availability.Value;

                    // Mirror of the check above with greater-than, so the highest availability
                    // seen wins.
                    if (!m_AvailabilityDictionary[NetworkSensorData.Ⴄ('/', 1747552454, 5, null)].HasValue
                        || wSensor.Availability.Value > m_AvailabilityDictionary[NetworkSensorData.Ⴄ('\u00A0', 1747552455, 4, null)])
                        m_AvailabilityDictionary[NetworkSensorData.Ⴄ('*', 1747552448, 3, null)] = wSensor.Availability.Value;

                    // Adds this sensor's value when the entry already holds one; otherwise the
                    // value starts it, since null plus a number would stay null.
                    if (m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(1, '¶', 485224090, 4)].HasValue)
                        m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(11, 'Z', 485224094, 0)] = m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(7, 'â', 485224090, 4)] + wSensor.Availability.Value;
                    else
                        m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(4, 'å', 485224090, 4)] = wSensor.Availability;
                }
                else
                {
                    // Only a sensor whose availability is not valid is asked to determine it. A
                    // valid sensor that still lacks either value is skipped.
                    if (!wSensor.AvailabilityValid)
                        wSensor.DetermineSyncAvailabilityLastCheckTimeAndStatus();

                    // The same updates as the first branch, applied only if determining the values
                    // produced both of them.
                    if (wSensor.Availability.HasValue && wSensor.LastCheckTime.HasValue)
                    {
                        m_AvailabilityDictionary[ReceiveBufferSizeDefinition.Ⴓ(12, 5, 109657170, null)] = m_AvailabilityDictionary[ReceiveBufferSizeDefinition.Ⴓ(22, 8, 109657183, null)] + 1;

                        if (!m_AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.Management.EventMode), 383478479, 5)].HasValue
                            || wSensor.Availability.Value < m_AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.actioncontrols.AssistanceFormActionNetworkPowerSocket), 383478477, 7)])
                            m_AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.SensorDataRepository.ab), 383478477, 7)] = wSensor.Availability.Value;

                        if (!m_AvailabilityDictionary[NetworkSensorData.Ⴄ(',', 1747552453, 6, null)].HasValue
                            || wSensor.Availability.Value > m_AvailabilityDictionary[NetworkSensorData.Ⴄ('à', 1747552449, 2, null)])
                            m_AvailabilityDictionary[NetworkSensorData.Ⴄ('#', 1747552449, 2, null)] = wSensor.Availability.Value;

                        if (m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(14, '&', 485224091, 5)].HasValue)
                            m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(6, 'w', 485224095, 1)] = m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(14, 'y', 485224091, 5)] + wSensor.Availability.Value;
                        else
                            m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(1, ':', 485224086, 8)] = wSensor.Availability.Value;
                    }
                }

                // The sensor's parent flag is lowered before the next sensor is visited.
                wSensor.ParentGroup.m_IgnoreChangeEvents = false;
            }

            m_IgnoreChangeEvents = false;

            // Child groups are read only after change events on this group are enabled again, and
            // their dictionaries are used as they are.
            foreach (var wSensorGroup in this.SensorGroups)
            {
                // A child entry is added to this group's entry. If either side is null, the lifted
                // addition stores null.
                m_AvailabilityDictionary[ReceiveBufferSizeDefinition.Ⴓ(28, 1, 109657174, null)] = m_AvailabilityDictionary[ReceiveBufferSizeDefinition.Ⴓ(14, 6, 109657169, null)] + wSensorGroup.AvailabilityDictionary[ReceiveBufferSizeDefinition.Ⴓ(5, 3, 109657172, null)];

                if (wSensorGroup.AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(2, '\u0003', 485224091, 5)].HasValue)
                {
                    if (m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(8, 'A', 485224086, 8)].HasValue)
                        m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(6, 'I', 485224089, 7)] = m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(5, '\u0089', 485224094, 0)]
                            + wSensorGroup.AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(13, '\u0014', 485224089, 7)].Value * wSensorGroup.AvailabilityDictionary[ReceiveBufferSizeDefinition.Ⴓ(27, 3, 109657172, null)];
                    else
                        m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(5, '\u0015', 485224086, 8)] = wSensorGroup.AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(1, 'Ì', 485224090, 4)].Value
                            * wSensorGroup.AvailabilityDictionary[ReceiveBufferSizeDefinition.Ⴓ(7, 0, 109657175, null)];
                }

                // A child's value replaces this group's entry when this group has none yet or when
                // the child's value is greater.
                if (wSensorGroup.AvailabilityDictionary[NetworkSensorData.Ⴄ('4', 1747552453, 6, null)].HasValue)
                {
                    if (!m_AvailabilityDictionary[NetworkSensorData.Ⴄ('Ð', 1747552454, 5, null)].HasValue
                        || wSensorGroup.AvailabilityDictionary[NetworkSensorData.Ⴄ('§', 1747552459, 8, null)] > m_AvailabilityDictionary[NetworkSensorData.Ⴄ('Õ', 1747552449, 2, null)])
                        m_AvailabilityDictionary[NetworkSensorData.Ⴄ('>', 1747552450, 1, null)] = wSensorGroup.AvailabilityDictionary[NetworkSensorData.Ⴄ(' ', 1747552450, 1, null)];
                }

                // Mirror of the block above: the child's value is taken when this group has none
                // or when the child's value is smaller.
                if (wSensorGroup.AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.Sensorcontrols.EditSensorXml.v), 383478476, 6)].HasValue)
                {
                    if (!m_AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.Resources.ActionDontExecute), 383478466, 8)].HasValue
                        || wSensorGroup.AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Database.DatabaseOperation), 383478466, 8)] < m_AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.Actions.IStatusAction), 383478478, 4)])
                        m_AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.Configuration.GuiLogSettings), 383478466, 8)] = wSensorGroup.AvailabilityDictionary[RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.UserControls.ActionComboxItem), 383478472, 2)];
                }
            }

            // The division runs only when the entry is above one. A null entry compares false and
            // is skipped, and a value of exactly one would leave the result unchanged anyway. For
            // example, 3.6 / 4 gives 0.9.
            if (m_AvailabilityDictionary[ReceiveBufferSizeDefinition.Ⴓ(1, 7, 109657168, null)] > 1)
                m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(1, 'A', 485224088, 6)] = m_AvailabilityDictionary[UserControlSingleTimespan.Ⴐ(8, 'V', 485224088, 6)] / m_AvailabilityDictionary[ReceiveBufferSizeDefinition.Ⴓ(23, 8, 109657183, null)];

            // A top-level group has no ParentGroup, so nothing is notified. Because pNotifyChanges
            // is passed on, the parent can propagate the notification further up the tree.
            if (pNotifyChanges && ParentGroup != null)
                ParentGroup.NotifyChanges(RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Attributes.ActionEditorAttribute), 383482907, 7), pNotifyChanges);
        }

        #endregion
    }
}
