/*
 * Drives Cleware signal-light (ampel) devices from sensor status changes. Once registered, the
 * handler gets each StatusChanged event and moves the sensor's GUID into the OK, warning or error
 * set. If signal-light notification is enabled and ampel devices are found, it sets all of them to
 * one color derived from those sets. The sets are static, and the synchronized handler runs one
 * call at a time. A device that fails to change state is logged and reported without stopping the
 * others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Cysaren.DataModel;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Notification;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using log4net;

namespace Cysaren.ServerSentinel.UsbLibrary
{
    public sealed class SignalLightSensorStatusChangedHandler : INotifyStatus
    {
        #region Constants and Fields

        private static readonly ILog cLogger = LogManager.GetLogger(typeof(SignalLightSensorStatusChangedHandler));

        /// <summary>
        /// GUIDs of the tracked sensors, grouped by current status. UpdateSets removes a GUID from
        /// its old status's set before adding it to the new one.
        /// </summary>
        private static readonly ISet<Guid> cSensorsOk = new HashSet<Guid>();
        private static readonly ISet<Guid> cSensorsWarning = new HashSet<Guid>();
        private static readonly ISet<Guid> cSensorsError = new HashSet<Guid>();

        #endregion

        #region INotifyStatus Members

        /// <summary>
        /// Register method of StatusChangedHandler
        /// </summary>
        void INotifyStatus.Register()
        {
            // Each call adds another subscription, so registering twice makes each status change
            // run twice.
            StatusChangedNotifier.StatusChanged += OnStatusChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// On a static method, Synchronized locks on the type, so concurrent events cannot
        /// interleave set updates and device writes.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static void OnStatusChanged(object pSender, StatusChangedEventArgs pEventArgs)
        {
            // The sets are updated before the settings check, so they stay current while
            // notification is off and give the right color once it is turned on.
            UpdateSets(pEventArgs.Sensor, pEventArgs.OldStatus, pEventArgs.NewStatus);
            if (!Settings.Service.General.SignalLightNotification)
                return;

            // Without any ampel device there is nothing to set, so the color is never computed.
            var ampels = ClewareApi.Instance.GetDevices<ClewareAmpelDevice>().ToList();
            if (!ampels.Any())
                return;

            // One state is computed for all devices, so every ampel shows the same color.
            var stateToSet = DetermineSignalLightStateToSet();

            foreach (var ampel in ampels)
            {
                try
                {
                    ampel.State = stateToSet;
                }
                catch (ClewareException ex)
                {
                    cLogger.Error(Properties.Resources.SignalLightSensorStatusChangedHandler_Error_CouldNotChangeState.FormatString(ampel.SerialNumber), ex);
                    ErrorReport.WriteErrorToRegistry(Properties.Resources.SignalLightSensorStatusChangedHandler_Error_CouldNotChangeState.FormatString(ampel.SerialNumber), ex);
                    // As a service the message box is skipped; either way the loop goes on to the
                    // next device.
                    if (WatchConfig.IsService)
                        continue;
                    ErrorMessageBox.Show(Properties.Resources.SignalLightSensorStatusChangedHandler_Error_CouldNotChangeState.FormatString(ampel.SerialNumber) + Environment.NewLine + ex.Message);
                }
            }
        }
        
        private static void UpdateSets(Sensor pSensor, SensorStatus? pOldStatus, SensorStatus pNewStatus)
        {
            // In IncludeSpecific mode, sensors missing from the configured list are ignored
            // entirely and never affect the light. In any other mode every sensor is tracked.
            if (Settings.Service.General.SignalLightNotificationMode == GlobalNotificationMode.IncludeSpecific
                && !Settings.Service.General.SensorsForSignalLight.Contains(pSensor.GUID))
                return;

            switch (pOldStatus)
            {
                case SensorStatus.OK:
                    cSensorsOk.Remove(pSensor.GUID);
                    break;
                case SensorStatus.WARNING:
                    cSensorsWarning.Remove(pSensor.GUID);
                    break;
                case SensorStatus.ERROR:
                    cSensorsError.Remove(pSensor.GUID);
                    break;
                // A null old status, or any other value, removes the GUID from all three sets
                // because its previous set is unknown.
                default:
                    cSensorsOk.Remove(pSensor.GUID);
                    cSensorsWarning.Remove(pSensor.GUID);
                    cSensorsError.Remove(pSensor.GUID);
                    break;
            }

            // A new status other than these three leaves the GUID in no set, so that sensor stops
            // counting toward the color.
            switch (pNewStatus)
            {
                case SensorStatus.OK:
                    cSensorsOk.Add(pSensor.GUID);
                    break;
                case SensorStatus.WARNING:
                    cSensorsWarning.Add(pSensor.GUID);
                    break;
                case SensorStatus.ERROR:
                    cSensorsError.Add(pSensor.GUID);
                    break;
            }
        }

        private static AmpelStates DetermineSignalLightStateToSet()
        {
            // Error beats warning, which beats green. With 3 sensors OK, 1 WARNING and 1 ERROR the
            // light turns red, and with no tracked sensors it is green.
            if (cSensorsError.Any())
                return AmpelStates.Red;

            if (cSensorsWarning.Any())
                return AmpelStates.Yellow;

            return AmpelStates.Green;
        }

        #endregion
    }
}
