/*
 * Configures and runs an action that switches one socket of a Cleware multi-switch device, chosen
 * by serial number and socket index. Execute reads AdvancedState and calls SwitchOn, SwitchOff, or
 * both with a pause between, on a device fetched from ClewareApi and cached until SerialNumber
 * changes. A ClewareException from the device becomes a failed result; otherwise the result is
 * successful.
 */
using System.ComponentModel;
using System.Threading;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Utils.Enums;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.UsbLibrary.Actions {
    /// <summary>
    /// Switches one socket (0 to 2) of a Cleware multi-socket on, off, or off and on again after the interrupt delay.
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(Cysaren.ServerSentinel.Core.Actions.Action))]
    [Key(1, Column = "Action_Id")]
    [SentinelObject(HelpUrl = "Actions_UsbSwitchablePowerSocketControlling.html")]
    public class ActionSwitchableMultiSocket : Cysaren.ServerSentinel.Core.Actions.Action {
        private SwitchPowerOperations m_AdvancedState = SwitchPowerOperations.On;
        /// <summary>
        /// In seconds; Execute multiplies it by 1000 before sleeping.
        /// </summary>
        private int m_InterruptDelay = 1;
        private ClewareMultiSwitchDevice m_Device;
        private long m_SerialNumber;
        /// <summary>
        /// Cached after the first lookup; assigning SerialNumber clears it, so the next Execute
        /// looks the device up again.
        /// </summary>
        private ClewareMultiSwitchDevice Device {
            get {
                return m_Device ?? (m_Device = ClewareApi.Instance.GetDevice<ClewareMultiSwitchDevice>(m_SerialNumber));
            }
        }
        public override string ExecuteDescription {
            get {
                return Properties.Resources.ActionSwitch_ExecuteDescription.FormatString(m_AdvancedState);
            }
        }
        [Property(Type = "Int64", Length = 10)]
        [LocalizedDescription(typeof(ActionSwitchableMultiSocket), "SerialNumber_Description")]
        [LocalizedDisplayName(typeof(ActionSwitchableMultiSocket), "SerialNumber")]
        public virtual long SerialNumber {
            get {
                return m_SerialNumber;
            }
            set {
                m_SerialNumber = value;
                m_Device = null;
            }
        }
        [Property]
        [LocalizedDisplayName(typeof(ActionSwitchableMultiSocket), "ContactPort")]
        [LocalizedDescription(typeof(ActionSwitchableMultiSocket), "ContactPort_Description")]
        public virtual int Socket { get; set; }
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [Property(TypeType = typeof(SwitchPowerOperations))]
        [LocalizedDisplayName(typeof(ActionSwitchableMultiSocket), "State")]
        [LocalizedDescription(typeof(ActionSwitchableMultiSocket), "State_Description")]
        public virtual SwitchPowerOperations AdvancedState {
            get {
                return m_AdvancedState;
            }
            set {
                m_AdvancedState = value;
            }
        }
        [LocalizedDescription(typeof(ActionSwitchableMultiSocket), "InterruptDelay_Description")]
        [LocalizedDisplayName(typeof(ActionSwitchableMultiSocket), "InterruptDelay")]
        [Property]
        public virtual int InterruptDelay {
            get {
                return m_InterruptDelay;
            }
            set {
                m_InterruptDelay = value;
            }
        }
        public override ActionResult Execute(Sensor pSensor, Condition pCondition) {
            base.Execute(pSensor, pCondition);
            try {
                // A state matching none of the three cases switches nothing and still reaches the
                // successful result.
                switch (AdvancedState) {
                    case SwitchPowerOperations.On:
                        Device.SwitchOn(Socket);
                        break;
                    case SwitchPowerOperations.Off:
                        Device.SwitchOff(Socket);
                        break;
                    case SwitchPowerOperations.Interrupt:
                        Device.SwitchOff(Socket);
                        // Blocks the executing thread for the whole pause: with the default delay
                        // of 1 this is 1000 ms, with 30 it is 30000 ms.
                        Thread.Sleep(InterruptDelay * 1000);
                        Device.SwitchOn(Socket);
                        break;
                }
            } catch (ClewareException e) {
                return ActionResult.Failed(e.Message, e);
            }
            return ActionResult.Successful();
        }
    }
}
