/*
 * Exercises the USB plug-in's sensors, actions, signal-light notification and assistant steps
 * against devices described in a plain-text state file, one line per device. The ClewareDevices
 * fixture points CLEWARE_STATE at that file, writes the initial devices and enumerates them once
 * before any test runs. Tests then either rewrite the file with Write and call Check, or execute
 * an action and read the device back through ClewareApi or Line. The static
 * Settings.Service.General.SignalLightNotification is shared by all tests, so tests that turn it
 * on set it back to false in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Notification;
using Cysaren.ServerSentinel.UsbLibrary;
using Cysaren.ServerSentinel.UsbLibrary.Actions;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.ServerSentinel.UsbLibrary.Sensors;
using Cysaren.DataModel.Utils.Enums;
using Xunit;

namespace Cysaren.Tests.Usb
{
    /// <summary>
    /// The Cleware stand-in's devices (stubs/Cleware): a state file of its own, set before ClewareApi first enumerates.
    /// </summary>
    public sealed class ClewareDevices
    {
        /// <summary>
        /// Putting the user name in the file name keeps test runs of different users on one machine
        /// from sharing a state file.
        /// </summary>
        public static readonly string StateFile = Path.Combine(Path.GetTempPath(), "sentinel-usb-tests-" + Environment.UserName + ".state");

        public ClewareDevices()
        {
            Environment.SetEnvironmentVariable("CLEWARE_STATE", StateFile);
            // Fills the file before the enumeration below, so all seven devices are found, with
            // 2001 plugged at 21.5.
            Write(true, 21.5, 0);
            // ToList forces the enumeration to run here, inside the fixture's constructor.
            ClewareApi.Instance.GetDevices<ClewareDevice>().ToList();
        }

        /// <summary>
        /// Plugs the devices (the temperature device 2001 as asked) with the reading and the contact inputs given.
        /// </summary>
        public static void Write(bool pTemperaturePlugged, double pTemperature, int pContacts)
        {
            // Each line holds a serial, a kind, a plugged flag (1 or 0) and three value fields.
            // The invariant culture keeps 21.5 as "21.5" on any locale. Contacts are written in
            // hex: 2003 gets only bit 0 (0x5 & 1 = 1), while 2007 gets every bit.
            File.WriteAllText(StateFile, string.Join("\n",
                "2001 temperature " + (pTemperaturePlugged ? 1 : 0) + " " + pTemperature.ToString(System.Globalization.CultureInfo.InvariantCulture) + " 0 0",
                "2002 humidity 1 23.5 61.25 0",
                "2003 contact 1 0 0 " + (pContacts & 1).ToString("x"),
                "2004 switch 1 0 0 0",
                "2005 multiswitch 1 0 0 0",
                "2006 ampel 1 0 0 0",
                "2007 io16 1 0 0 " + pContacts.ToString("x")) + "\n");
        }

        public static string Line(long pSerial)
        {
            // The trailing space keeps serial 2001 from matching a line such as "20010 …". First
            // throws if the serial has no line.
            return File.ReadAllLines(StateFile).First(x => x.StartsWith(pSerial + " "));
        }
    }

    public class UsbPluginTests : IClassFixture<ClewareDevices>
    {
        // the sensor and condition that fire an action
        private readonly TemperatureSensor vSensor = new TemperatureSensor { SerialNumber = 2001 };
        /// <summary>
        /// This field and vSensor above are passed to the actions' Execute. The temperature tests
        /// declare locals of the same names instead.
        /// </summary>
        private readonly ConditionRelation vCondition = new ConditionRelation { PropertyName = "Temperature", Operator = ConditionOperator.GreaterThan, Value = "65" };

        [Fact]
        public void TemperatureSensorReadsTheDeviceAgainstTheConditionLimit()
        {
            var vSensor = new TemperatureSensor { SerialNumber = 2001 };
            var vCondition = new ConditionRelation { PropertyName = "Temperature", Operator = ConditionOperator.GreaterThan, Value = "65" };
            // 70.25 is above the condition's limit of 65, so an action is required. After
            // rewriting the reading to 21.5 and checking again, it is not.
            ClewareDevices.Write(true, 70.25, 0);
            Assert.Equal(SensorStatus.OK, vSensor.Check().Status);
            // Compared to 2 decimal places, because the reading is a double.
            Assert.Equal(70.25, ((ClewareTemperatureData)vSensor.SensorData).Temperature, 2);
            Assert.True(vCondition.ActionRequired(vSensor, vSensor.SensorData));
            ClewareDevices.Write(true, 21.5, 0);
            vSensor.Check();
            Assert.False(vCondition.ActionRequired(vSensor, vSensor.SensorData));
        }

        [Fact]
        public void TemperatureSensorFailsWhenTheDeviceIsUnplugged()
        {
            var vSensor = new TemperatureSensor { SerialNumber = 2001 };
            // A plugged flag of 0 must give ERROR with a message. The finally block plugs the
            // device back in for the other tests.
            ClewareDevices.Write(false, 21.5, 0);
            try
            {
                CheckResult vResult = vSensor.Check();
                Assert.Equal(SensorStatus.ERROR, vResult.Status);
                Assert.False(string.IsNullOrEmpty(vResult.Message));
            }
            finally
            {
                ClewareDevices.Write(true, 21.5, 0);
            }
        }

        [Fact]
        public void HumiditySensorReadsHumidityAndTemperature()
        {
            var vSensor = new HumiditySensor { SerialNumber = 2002 };
            Assert.Equal(SensorStatus.OK, vSensor.Check().Status);
            var vData = (HardwareHumidityData)vSensor.SensorData;
            Assert.Equal(61.25, vData.Humidity, 2);
            Assert.Equal(23.5, vData.Temperature, 2);
        }

        [Fact]
        public void ContactSensorReadsOneInputOrAggregatesAll()
        {
            // 0x0005 sets bits 0 and 2. Device 2003 gets 5 & 1 = 1, so its contact reads True.
            ClewareDevices.Write(true, 21.5, 0x0005);
            var vContact = new ContactSensor { SerialNumber = 2003 };
            Assert.Equal(SensorStatus.OK, vContact.Check().Status);
            Assert.Equal(ContactStatusEnumeration.True, ((ContactSensorData)vContact.SensorData).ContactStatus);

            // The assertions imply bit numbering from 0: port 1 reads bit 1 (clear, False) and
            // port 2 reads bit 2 (set, True).
            var vIo16 = new ContactSensor { SerialNumber = 2007, ContactPort = 1 };
            vIo16.Check();
            Assert.Equal(ContactStatusEnumeration.False, ((ContactSensorData)vIo16.SensorData).ContactStatus);
            vIo16.ContactPort = 2;
            vIo16.Check();
            Assert.Equal(ContactStatusEnumeration.True, ((ContactSensorData)vIo16.SensorData).ContactStatus);
            // With OR, any set input gives True. With AND, not all inputs are set under 0x5, so
            // the result is False.
            vIo16.AggregationMode = AggregationMode.OR;
            vIo16.Check();
            Assert.Equal(ContactStatusEnumeration.True, ((ContactSensorData)vIo16.SensorData).ContactStatus);
            vIo16.AggregationMode = AggregationMode.AND;
            vIo16.Check();
            Assert.Equal(ContactStatusEnumeration.False, ((ContactSensorData)vIo16.SensorData).ContactStatus);
        }

        [Fact]
        public void SwitchableSocketIsSwitchedOnAndOffAndReadBack()
        {
            var vAction = new ActionSwitchableSocket { SerialNumber = 2004, AdvancedState = SwitchPowerOperations.On };
            Assert.Equal(ActionResultTypes.Successful, vAction.Execute(vSensor, vCondition).Type);
            Assert.Equal(SwitchState.On, ClewareApi.Instance.GetDevice<ClewareSwitchDevice>(2004).State);
            // The switch writes its new state back into the state file as the last field of its
            // line.
            Assert.EndsWith(" 1", ClewareDevices.Line(2004));
            vAction.AdvancedState = SwitchPowerOperations.Off;
            vAction.Execute(vSensor, vCondition);
            Assert.Equal(SwitchState.Off, ClewareApi.Instance.GetDevice<ClewareSwitchDevice>(2004).State);
        }

        [Fact]
        public void SwitchableMultiSocketSwitchesOneSocket()
        {
            var vAction = new ActionSwitchableMultiSocket { SerialNumber = 2005, Socket = 2, AdvancedState = SwitchPowerOperations.On };
            Assert.Equal(ActionResultTypes.Successful, vAction.Execute(vSensor, vCondition).Type);
            var vDevice = ClewareApi.Instance.GetDevice<ClewareMultiSwitchDevice>(2005);
            Assert.Equal(SwitchState.On, vDevice.GetSwitchState(2));
            // Only socket 2 changes; socket 0 keeps its Off state.
            Assert.Equal(SwitchState.Off, vDevice.GetSwitchState(0));
            // Serial 2004 is a single switch, not a multiswitch, so the multi-socket action fails.
            Assert.Equal(ActionResultTypes.Failed, new ActionSwitchableMultiSocket { SerialNumber = 2004 }.Execute(vSensor, vCondition).Type);
        }

        [Fact]
        public void SignalLightActionSetsTheLightsUnlessTheyFollowTheSensors()
        {
            // With notification off, the action sets the light. With it on, the light follows the
            // sensors, so the action is Aborted and Red stays.
            Settings.Service.General.SignalLightNotification = false;
            var vAction = new ActionSignalLight { SerialNumber = 2006, SetStatus = AmpelStates.Red };
            Assert.Equal(ActionResultTypes.Successful, vAction.Execute(vSensor, vCondition).Type);
            Assert.Equal(AmpelStates.Red, ClewareApi.Instance.GetDevice<ClewareAmpelDevice>(2006).State);
            Settings.Service.General.SignalLightNotification = true;
            try
            {
                vAction.SetStatus = AmpelStates.Green;
                Assert.Equal(ActionResultTypes.Aborted, vAction.Execute(vSensor, vCondition).Type);
                Assert.Equal(AmpelStates.Red, ClewareApi.Instance.GetDevice<ClewareAmpelDevice>(2006).State);
            }
            finally
            {
                Settings.Service.General.SignalLightNotification = false;
            }
        }

        [Fact]
        public void SignalLightFollowsTheSensorStatus()
        {
            ((INotifyStatus)new SignalLightSensorStatusChangedHandler()).Register();
            Settings.Service.General.SignalLightNotification = true;
            Settings.Service.General.SignalLightNotificationMode = Cysaren.DataModel.GlobalNotificationMode.AllSensors;
            try
            {
                var vSensor = new TemperatureSensor { SerialNumber = 2001 };
                var vLight = ClewareApi.Instance.GetDevice<ClewareAmpelDevice>(2006);
                // The new status decides the colour: ERROR gives Red, WARNING gives Yellow and OK
                // gives Green.
                StatusChangedNotifier.Notify(vSensor, SensorStatus.OK, SensorStatus.ERROR);
                Assert.Equal(AmpelStates.Red, vLight.State);
                StatusChangedNotifier.Notify(vSensor, SensorStatus.ERROR, SensorStatus.WARNING);
                Assert.Equal(AmpelStates.Yellow, vLight.State);
                StatusChangedNotifier.Notify(vSensor, SensorStatus.WARNING, SensorStatus.OK);
                Assert.Equal(AmpelStates.Green, vLight.State);
                // a change while the light does not follow the sensors still counts once it does
                Settings.Service.General.SignalLightNotification = false;
                StatusChangedNotifier.Notify(vSensor, SensorStatus.OK, SensorStatus.ERROR);
                Settings.Service.General.SignalLightNotification = true;
                StatusChangedNotifier.Notify(new TemperatureSensor { SerialNumber = 2001 }, null, SensorStatus.OK);
                // Red here means the ERROR noted for vSensor while notification was off still
                // counts, although the sensor notified last reports OK.
                Assert.Equal(AmpelStates.Red, vLight.State);
                // Puts vSensor back to OK, so no sensor is left in ERROR for later tests.
                StatusChangedNotifier.Notify(vSensor, SensorStatus.ERROR, SensorStatus.OK);
            }
            finally
            {
                Settings.Service.General.SignalLightNotification = false;
            }
        }

        [Fact]
        public void SwitchableSocketAssistantShowsTheActionAndWritesTheChoiceBack()
        {
            using (var vForm = new Cysaren.ServerSentinel.UsbLibrary.ActionControls.AssistanceFormSwitchableSocket())
            {
                var vStep = vForm.AssistanceSteps[0];
                // InterruptDelay is set to 3 so the test can check that ApplySettings keeps it.
                var vAction = new ActionSwitchableSocket { SerialNumber = 2004, AdvancedState = SwitchPowerOperations.Off, InterruptDelay = 3 };
                vStep.EditObject = vAction;
                Assert.Equal(2004, ((ComboBoxClewareDevices)vStep.Controls.Find("comboBoxClewareDevices", true)[0]).SelectedDevice.SerialNumber);
                Assert.True(((System.Windows.Forms.RadioButton)vStep.Controls.Find("radioButtonOff", true)[0]).Checked);
                ((System.Windows.Forms.RadioButton)vStep.Controls.Find("radioButtonInterrupt", true)[0]).Checked = true;
                // Zeroing the serial makes the 2004 asserted below come from the step's combo box,
                // not from the action object.
                vAction.SerialNumber = 0;
                vStep.ApplySettings(vAction);
                Assert.Equal(2004, vAction.SerialNumber);
                Assert.Equal(SwitchPowerOperations.Interrupt, vAction.AdvancedState);
                Assert.Equal(3, vAction.InterruptDelay);
            }
        }

        [Fact]
        public void SignalLightAssistantShowsTheActionAndWritesTheChoiceBack()
        {
            using (var vForm = new Cysaren.ServerSentinel.UsbLibrary.ActionControls.AssistanceFormSignalLight())
            {
                var vStep = vForm.AssistanceSteps[0];
                var vAction = new ActionSignalLight { SerialNumber = 2006, SetStatus = AmpelStates.Red };
                vStep.EditObject = vAction;
                var vStatus = (System.Windows.Forms.ComboBox)vStep.Controls.Find("comboBoxStatus", true)[0];
                // The combo box text starts with the name of the action's current state.
                Assert.StartsWith("Red", vStatus.Text);
                // Index 0 stands for Yellow, as the assertion after ApplySettings shows.
                vStatus.SelectedIndex = 0;
                vAction.SerialNumber = 0;
                vStep.ApplySettings(vAction);
                Assert.Equal(2006, vAction.SerialNumber);
                Assert.Equal(AmpelStates.Yellow, vAction.SetStatus);
            }
        }
    }
}
