/*
 * Edits a temperature sensor by tying its SerialNumber to the device chosen in a combo box of
 * Cleware temperature devices. Changes to the sensor's properties push into the combo, and user
 * picks in the combo push back into the sensor. SuppressUiChangeEvents is raised around each
 * direction so that one update does not set off the other. The device list is filled at
 * construction and filled again on each click of the combo.
 */
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.Forms;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.ServerSentinel.UsbLibrary.Sensors;
using Cysaren.ServerSentinel.UsbLibrary.Properties;
using Cysaren.DataModel.Editors;

namespace Cysaren.ServerSentinel.UsbLibrary.SensorControls
{
    public partial class EditSensorHardwareTemperature : EditExtendedSensor
    {
        private Control[] m_SentinelControls;
        public override Control[] SentinelControls
        {
            get
            {
                // Built once and cached: the base controls are copied and the Cleware panel is
                // appended last. Later changes to base.SentinelControls do not show up here.
                if (m_SentinelControls == null)
                {
                    m_SentinelControls = new Control[base.SentinelControls.Length + 1];
                    System.Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
                    m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelClewareOptions;
                }
                return m_SentinelControls;
            }
        }

        protected override void OnSensorPropertyChanged(object pSender, System.ComponentModel.PropertyChangedEventArgs pEventArgs)
        {
            base.OnSensorPropertyChanged(pSender, pEventArgs);
            TemperatureSensor ts = SentinelObject as TemperatureSensor;
            if (ts == null)
                return;

            SuppressUiChangeEvents = true;

            // A sensor with no serial yet (zero or negative) takes the combo's current device, so
            // a new sensor with serial 0 and device 1234 selected gets 1234. Otherwise the combo
            // is moved to match the sensor's stored serial.
            if (ts.SerialNumber <= 0 && comboBoxClewareDevices.SelectedDevice != null)
            {
                ts.SerialNumber = comboBoxClewareDevices.SelectedDevice.SerialNumber;
            }
            else
            {
                comboBoxClewareDevices.SelectSensorBySerial(ts.SerialNumber);
            }
            
            SuppressUiChangeEvents = false;
        }
        
        protected override void OnUserChangeThroughUI(object pSender)
        {
            
            base.OnUserChangeThroughUI(pSender);
            TemperatureSensor ts = SentinelObject as TemperatureSensor;

            // Checked after the base call, so the base handler runs even while suppressed. This
            // stops the reselection in OnSensorPropertyChanged from writing back to the sensor.
            if (SuppressUiChangeEvents)
                return;

            if (ts == null)
                return;

            SuppressUiChangeEvents = true;

            // Only the combo is handled here, and a null selection leaves the sensor's serial
            // unchanged.
            if (pSender == comboBoxClewareDevices)
            {
                ClewareDevice device = comboBoxClewareDevices.SelectedDevice;
                if (device != null)
                {
                    ts.SerialNumber = device.SerialNumber;
                }
            }
            
            SuppressUiChangeEvents = false;
        }

        public EditSensorHardwareTemperature()
        {
            InitializeComponent();
            // FillFunc is stored as a query and only runs when UpdateComboBox is called. That lets
            // a later refresh pick up devices attached after the editor was created.
            comboBoxClewareDevices.FillFunc = () => ClewareApi.Instance.GetDevices<ClewareTemperatureDevice>();
            comboBoxClewareDevices.UpdateComboBox();
        }

        private void OnComboBoxClewareDevicesSelectedIndexChanged(object pSender, System.EventArgs pArgs)
        {
            OnUserChangeThroughUI(pSender);
        }

        private void OnComboBoxClewareDevicesClick(object pSender, System.EventArgs pArgs)
        {
            // Refreshes the list on each click so the drop-down reflects the devices present at
            // that moment.
            comboBoxClewareDevices.UpdateComboBox();
        }

    }
}
