/*
 * Implements an action stored through NHibernate as a joined subclass of Action. It drives the
 * Cleware switch device chosen by SerialNumber: on, off, or off and back on after InterruptDelay
 * seconds, depending on AdvancedState. Execute reaches the device through the lazily cached Device
 * property and turns device errors into a failed ActionResult. MigrateSchema adds missing columns;
 * when the State column is new, it converts each stored action's bool State into AdvancedState and
 * saves it. ShowAssistant opens the matching wizard form to edit the action.
 */
using System;
using System.ComponentModel;
using System.Threading;
using log4net;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Utils.Enums;
using Cysaren.DataModel.DbSettings;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.UsbLibrary.ActionControls;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.ServerSentinel.UsbLibrary.Properties;
using Cysaren.Utils;
using System.Windows.Forms;
namespace Cysaren.ServerSentinel.UsbLibrary.Actions {
    [JoinedSubclass(0, ExtendsType = typeof(Cysaren.ServerSentinel.Core.Actions.Action))]
    [Key(1, Column = "Action_Id")]
    [SentinelObject(HelpUrl = "Actions_UsbSwitchablePowerSocketControlling.html")]
    public class ActionSwitchableSocket : Cysaren.ServerSentinel.Core.Actions.Action, IProvideAssistance {
        private static readonly log4net.ILog cLogger = log4net.LogManager.GetLogger(typeof(ActionSwitchableSocket));
        private const string cPropertyInterruptDelay = "InterruptDelay";
        private const string cSerialNumber = "SerialNumber";
        private const string cState = "State";
        private SwitchPowerOperations m_AdvancedState;
        /// <summary>
        /// Pause in seconds between Off and On for SwitchPower; defaults to 1.
        /// </summary>
        private int m_InterruptDelay = 1;
        private ClewareSwitchDevice m_Device;
        private long m_SerialNumber;
        private ClewareSwitchDevice Device {
            get {
                // Looked up by serial number on first access and then cached. A null lookup result
                // is not cached, so the next access looks it up again.
                return m_Device ?? (m_Device = ClewareApi.Instance.GetDevice<ClewareSwitchDevice>(m_SerialNumber));
            }
        }
        public override string ExecuteDescription {
            get {
                return Properties.Resources.ActionSwitch_ExecuteDescription.FormatString(m_AdvancedState);
            }
        }
        [Property(Type = "Int64", Length = 10)]
        [ReadOnly(false)]
        [LocalizedDescription(typeof(ActionSwitchableSocket), "SerialNumber_Description")]
        [LocalizedDisplayName(typeof(ActionSwitchableSocket), "SerialNumber")]
        public virtual long SerialNumber {
            get {
                return m_SerialNumber;
            }
            set {
                m_SerialNumber = value;
            }
        }
        [Browsable(false)]
        [Property]
        public virtual bool State {
            // Plain flag read only by MigrateState, which maps true to On and false to Off.
            get; set;
        }
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [ReadOnly(true)]
        [Property(TypeType = typeof(SwitchPowerOperations))]
        [LocalizedDisplayName(typeof(ActionSwitchableSocket), "State")]
        [LocalizedDescription(typeof(ActionSwitchableSocket), "State_Description")]
        public virtual SwitchPowerOperations AdvancedState {
            get {
                return m_AdvancedState;
            }
            set {
                m_AdvancedState = value;
            }
        }
        [LocalizedDescription(typeof(ActionSwitchableSocket), "InterruptDelay_Description")]
        [LocalizedDisplayName(typeof(ActionSwitchableSocket), "InterruptDelay")]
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
            ActionResult vResult = null;
            try {
                // Any value other than the three listed does nothing and still returns Successful.
                switch (AdvancedState) {
                    case SwitchPowerOperations.On:
                        Device.State = SwitchState.On;
                        break;
                    case SwitchPowerOperations.Off:
                        Device.State = SwitchState.Off;
                        break;
                    case SwitchPowerOperations.SwitchPower:
                        // Logs at debug level when the socket is already off before the cycle; the
                        // cycle runs either way.
                        if (Device.State == SwitchState.Off)
                            cLogger.DebugFormat(System.Globalization.CultureInfo.CurrentCulture, UsbLibrary.Resources.Sensors.ContactSensor.InterruptPowerText, new object[0]);
                        Device.State = SwitchState.Off;
                        // Blocks the calling thread. E.g. an InterruptDelay of 1 sleeps 1000 ms,
                        // and 0 skips the pause. A negative value makes Thread.Sleep throw
                        // ArgumentOutOfRangeException, which is not caught here.
                        Thread.Sleep(InterruptDelay * 1000);
                        Device.State = SwitchState.On;
                        break;
                }
            } catch (ClewareException e) {
                // Only ClewareException becomes a failed result, and other exceptions propagate.
                // If Off fails during SwitchPower, the sleep and the On step are skipped.
                vResult = ActionResult.Failed(e.Message, e);
            }
            // vResult stays null when no ClewareException occurred, so the successful result is
            // created here.
            return vResult ?? ActionResult.Successful();
        }
        public virtual void MigrateState(NHibernate.ISession pSession) {
            if (State) {
                AdvancedState = SwitchPowerOperations.On;
            } else {
                AdvancedState = SwitchPowerOperations.Off;
            }
            // Each migrated action is saved at once through the given session.
            DatabaseOperationSaveAction vOperation = new DatabaseOperationSaveAction(this);
            vOperation.PerformOperation(pSession);
        }
        [Description("Migrates the database schema to the most current version")]
        public static void MigrateSchema(IConfigureNHibernate pIConfigureNHibernate, NHibernate.ISession pSession) {
            // Ensures both columns exist. Whether the State column had to be created decides if
            // data migration runs.
            pIConfigureNHibernate.CreateIfNotExists(pSession, "SerialNumber", "ActionSwitchableSocket", new NHibernate.SqlTypes.SqlType(System.Data.DbType.Int32));
            var vStateColumnCreated = pIConfigureNHibernate.CreateIfNotExists(pSession, "State", "ActionSwitchableSocket", new NHibernate.SqlTypes.SqlType(System.Data.DbType.Int32));
            // When the State column already existed, stored actions are not touched.
            if (vStateColumnCreated == false)
                return;
            var vActions = pIConfigureNHibernate.GetAllInstances<ActionSwitchableSocket>(pSession);
            // Every stored action gets AdvancedState from its State flag and is saved on its own.
            foreach (var vAction in vActions)
                vAction.MigrateState(pSession);
        }
        public virtual DialogResult ShowAssistant(IWin32Window pOwner) {
            // This action is passed as the object to edit, and the form is disposed once the modal
            // dialog returns.
            using (Cysaren.ServerSentinel.UsbLibrary.ActionControls.AssistanceFormSwitchableSocket frm = new Cysaren.ServerSentinel.UsbLibrary.ActionControls.AssistanceFormSwitchableSocket()) {
                return frm.ShowDialog(pOwner, this);
            }
        }
    }
}
