/*
 * Configures and runs an action that sets a Cleware signal light, found by its serial number, to
 * the chosen lights. Execute gives SetStatus to a device looked up lazily from ClewareApi and
 * cached until SerialNumber changes, and turns a ClewareException into a failed result.
 * ShowAssistant opens a dialog form to edit this action.
 */
using System.ComponentModel;
using System.Windows.Forms;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.UsbLibrary.ActionControls;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.UsbLibrary.Actions {
    /// <summary>
    /// Sets the lights of a Cleware signal light. Aborts while the signal light follows the sensor states
    /// (global signal light notification, <see cref="SignalLightSensorStatusChangedHandler"/>).
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(Cysaren.ServerSentinel.Core.Actions.Action))]
    [Key(1, Column = "Action_Id")]
    [SentinelObject(HelpUrl = "Actions_UsbSignalLight.html")]
    public class ActionSignalLight : Cysaren.ServerSentinel.Core.Actions.Action, IProvideAssistance {
        private AmpelStates m_SetStatus = AmpelStates.Green;
        private ClewareAmpelDevice m_Device;
        private long m_SerialNumber;
        /// <summary>
        /// Looked up on first use and kept; the SerialNumber setter clears the cache, so the next
        /// access finds the device for the new number.
        /// </summary>
        private ClewareAmpelDevice Device {
            get {
                return m_Device ?? (m_Device = ClewareApi.Instance.GetDevice<ClewareAmpelDevice>(m_SerialNumber));
            }
        }
        public override string ExecuteDescription {
            get {
                return Properties.Resources.ActionSignalLight_ExecuteDescription2.FormatString(m_SetStatus);
            }
        }
        [Property(Type = "Int64", Length = 10)]
        [LocalizedDescription(typeof(ActionSignalLight), "SerialNumber_Description")]
        [LocalizedDisplayName(typeof(ActionSignalLight), "SerialNumber")]
        public virtual long SerialNumber {
            get {
                return m_SerialNumber;
            }
            set {
                m_SerialNumber = value;
                m_Device = null;
            }
        }
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [Property(TypeType = typeof(AmpelStates))]
        [LocalizedDisplayName(typeof(ActionSignalLight), "SetStatus")]
        [LocalizedDescription(typeof(ActionSignalLight), "SetStatus_Description")]
        public virtual AmpelStates SetStatus {
            get {
                return m_SetStatus;
            }
            set {
                m_SetStatus = value;
            }
        }
        public override ActionResult Execute(Sensor pSensor, Condition pCondition) {
            base.Execute(pSensor, pCondition);
            // Checked before the device is touched, so while the global notification is on this
            // action never changes the light.
            if (Settings.Service.General.SignalLightNotification)
                return ActionResult.Aborted(UsbLibrary.Resources.ActionSignalLight.Aborted_GlobalSignalLightNotificationOn);
            // Only a ClewareException becomes a failed result carrying its message; any other
            // exception from the lookup or the state change leaves Execute.
            try {
                Device.State = SetStatus;
            } catch (ClewareException e) {
                return ActionResult.Failed(e.Message, e);
            }
            return ActionResult.Successful();
        }
        public virtual DialogResult ShowAssistant(IWin32Window pOwner) {
            // The form is disposed when the dialog closes, whatever result it returns.
            using (AssistanceFormSignalLight frm = new AssistanceFormSignalLight()) {
                return frm.ShowDialog(pOwner, this);
            }
        }
    }
}
