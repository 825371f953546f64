/*
 * Provides a wizard step that edits a signal light action through two combo boxes: attached
 * ClewareAmpelDevice devices and a fixed set of light states. Setting EditObject copies the
 * action's serial number and state into the boxes, and ApplySettings copies the selections back.
 * Each status item is named by an enum value followed by a text. ParseStatus recovers the enum
 * value from that name, so both directions depend on the naming used in the constructor.
 */
using System;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.Components;
using Cysaren.ServerSentinel.UsbLibrary.Actions;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.ServerSentinel.UsbLibrary.Properties;
using Cysaren.Utils;
using Cysaren.Utils.Forms;
namespace Cysaren.ServerSentinel.UsbLibrary.ActionControls {
    public partial class AssistanceStepConfigureSignalLight : AssistanceStep {
        public override object EditObject {
            get {
                return base.EditObject;
            }
            // The base keeps the object even when it is not an ActionSignalLight. In that case the
            // controls are left unchanged.
            set {
                base.EditObject = value;
                var vAction = value as ActionSignalLight;
                if (vAction == null) {
                    return;
                }
                comboBoxClewareDevices.SelectSensorBySerial(vAction.SerialNumber);
                // Selects the first item whose parsed state equals SetStatus. With no match, the
                // earlier selection stays, which is index 0 after construction.
                foreach (LocalizableComboBoxItem item in comboBoxStatus.Items)
                    if (ParseStatus(item.Name) == vAction.SetStatus) { comboBoxStatus.SelectedItem = item; break; }
            }
        }
        public AssistanceStepConfigureSignalLight() {
            // The controls are created here, so this call has to come before any of them are used
            // below.
            InitializeComponent();
            remoteResourceStatus.AddResourceSource(GetType().Assembly);
            comboBoxClewareDevices.FillFunc = delegate { return ClewareApi.Instance.GetDevices<ClewareAmpelDevice>(); };
            comboBoxClewareDevices.UpdateComboBox();
            // Assigned before the items are added, replacing the null that the designer set.
            comboBoxStatus.RemoteResource = remoteResourceStatus;
            comboBoxStatus.AddItem(AmpelStates.Gelb.ToString().UnderscoreToDotSeparated() + " " + UsbLibrary.Resources.Sensors.ContactSensor.ClosedText);
            comboBoxStatus.AddItem(AmpelStates.Gruen.ToString().UnderscoreToDotSeparated() + " " + UsbLibrary.Resources.Sensors.ContactSensor.OpenedText);
            comboBoxStatus.AddItem(AmpelStates.Rot.ToString().UnderscoreToDotSeparated() + " " + UsbLibrary.Resources.Sensors.TemperatureSensor.TooHighText);
            comboBoxStatus.AddItem(AmpelStates.Rot_Blinkt.ToString().UnderscoreToDotSeparated() + " " + UsbLibrary.Resources.Sensors.TemperatureSensor.TooLowText);
            comboBoxStatus.SelectedIndex = 0;
        }
        private void OnComboBoxClewareDevicesClick(object pSender, EventArgs pArgs) {
            // Re-queries the device list on each click, so devices attached after the step opened
            // can be chosen.
            comboBoxClewareDevices.UpdateComboBox();
        }
        private void OnRemoteResourceStatusRemoteAssembly(object pSender, RemoteResource.RemoteAssemblyEventArgs pArgs) {
            pArgs.RemoteAssembly = GetType().Assembly;
        }
        public override string Title {
            get {
                return Properties.Resources.AssistanceStepSignalLightTitle;
            }
        }
        public override string SubTitle {
            get {
                return Properties.Resources.AssistanceStepSignalLightSubTitle;
            }
        }
        public override void ApplySettings(object pEditObject) {
            base.ApplySettings(pEditObject);
            ActionSignalLight vAction = pEditObject as ActionSignalLight;
            if (vAction == null) return;
            // Only non-null selections are written, so an empty selection keeps the action's
            // current values.
            if (comboBoxClewareDevices.SelectedDevice != null)
                vAction.SerialNumber = comboBoxClewareDevices.SelectedDevice.SerialNumber;
            if (comboBoxStatus.SelectedItem != null) {
                LocalizableComboBoxItem selectedStatus = comboBoxStatus.SelectedItem as LocalizableComboBoxItem;
                if (selectedStatus != null)
                    vAction.SetStatus = ParseStatus(selectedStatus.Name);
            }
        }
        // An item's name is the light's enum name (dot separated) followed by its text.
        private static AmpelStates ParseStatus(string pName) {
            // E.g. "Rot.Blinkt <text>" gives the token "Rot.Blinkt", which becomes "Rot_Blinkt".
            // Enum.Parse throws ArgumentException when the token is not a member name.
            return (AmpelStates)Enum.Parse(typeof(AmpelStates), pName.Split(' ')[0].Replace('.', '_'));
        }
    }
}
