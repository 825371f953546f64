/*
 * Reads humidity and temperature from a Cleware USB device and stores both values in the sensor's
 * HardwareHumidityData record. The device is located by the persisted serial number and cached on
 * first use. Check rejects a zero serial number before touching hardware. After that, it marks the
 * data OK, clears it and fills it from the device, turning Cleware errors into an error result.
 * The default condition watches the Temperature value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.ServerSentinel.UsbLibrary.SensorControls;
using Cysaren.ServerSentinel.UsbLibrary.Properties;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.UsbLibrary.Sensors
{
    [JoinedSubclass(0, ExtendsType = typeof(Core.Sensors.Sensor)),  
    SentinelObject(Group = SensorGroupEnum.Hardware, HelpUrl = "Sensors_USBHumidityTemperatureSensor.html"),
    SensorEditor(typeof(EditSensorHardwareHumidity)),
    Key(1, Column = "Sensor_Id")]
    public class HumiditySensor : Cysaren.ServerSentinel.Core.Sensors.Sensor
    {
        /// <summary>
        /// Never filled, so SettingsHints always yields an empty sequence.
        /// </summary>
        private string[] m_SettingsHints = new string[0];

        private const string cSerialNumber = "SerialNumber";
        private ClewareHumidityDevice m_Device = null;
        private long m_SerialNumber;
        
        public HumiditySensor()
        {
        }

        /// <summary>
        /// Fetched lazily from the ClewareApi singleton using m_SerialNumber and then reused; a
        /// later SerialNumber change does not replace an already cached device.
        /// </summary>
        private ClewareHumidityDevice Device
        {
            get
            {
                if (m_Device == null)
                {
                    m_Device = ClewareApi.Instance.GetDevice<ClewareHumidityDevice>(m_SerialNumber);
                }
                return m_Device;
            }
        }

        // ReSharper disable InconsistentNaming

        [Property(Type="Int64", Length=10), TemplateEngineSource(typeof(TemperatureSensor),  cSerialNumber, "Sensor"),
        LocalizedDisplayName(typeof(TemperatureSensor), cSerialNumber),
        LocalizedDescription(typeof(TemperatureSensor), cSerialNumber + "_Description"),
        ImportantProperty, 
        ReadOnly(true)] 
        public virtual long SerialNumber
        {
            get { return m_SerialNumber; }
            set {
                m_SerialNumber = value;
            }
        }

        [Browsable(false)]
        public override IEnumerable<string> SettingsHints
        {
            get { return m_SettingsHints; }
        }

        public override CheckResult Check()
        {
            // The base result is discarded; only the outcome built below is returned.
            base.Check();
            // Zero counts as no device configured, so the check fails without ever contacting the
            // hardware.
            if (SerialNumber == 0)
            {
                return new CheckResult(Properties.Resources.NoDeviceDefined, SensorStatus.ERROR);
            }

            SensorData.StatusFlag = SensorStatus.OK;
            ResetSensorData();
            // The cast relies on CreateSensorData producing HardwareHumidityData for this sensor.
            HardwareHumidityData sensorData = SensorData as HardwareHumidityData;
            
            CheckResult result;
            try
            {
                // Humidity is read first; if it throws, Temperature is not read. Only
                // ClewareException is caught here, and other exceptions leave Check.
                sensorData.Humidity = Device.Humidity;
                sensorData.Temperature = Device.Temperature;
                result = new CheckResult(SensorStatus.OK);
            }
            catch (ClewareException ex)
            {
                // Keeps the exception in the result alongside its message so the error status
                // carries the cause.
                result = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }

            return result;
        }

        public override Condition CreateDefaultCondition()
        {
            ConditionRelation relation = new ConditionRelation();
            relation.Name = Condition.DefaultConditionName;
            // The description template is filled with the sensor's Name and its runtime type name.
            relation.Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name);

            relation.PropertyName = "Temperature";
            relation.Operator = ConditionOperator.GreaterThan;
            // The default rule triggers when Temperature exceeds 28 and sends the default mail
            // action; for example, a reading of 29 matches it.
            relation.Value = "28";

            relation.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
            return relation;

        }

        public override SensorData CreateSensorData()
        {
            return new HardwareHumidityData();
        }
    }
}
