using System;
using System.Collections.Generic;

using Cysaren.Utils;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Sensors;

using NHibernate.Mapping.Attributes;
using System.ComponentModel;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.TemplateEngine;

namespace Cysaren.ServerSentinel.UsbLibrary.Sensors
{
    [JoinedSubclass(0, ExtendsType = typeof(Sensor))]
    [Key(1, Column = "Sensor_Id")]
    [SentinelObject(Group = SensorGroupEnum.USBSensors, HelpUrl = "Sensors_USBTemperatureSensor.html")]
    [SensorEditor(typeof(SensorControls.EditSensorHardwareTemperature))]
    public class TemperatureSensor : Sensor
    {
		private const string cSerialNumber = "SerialNumber";
		private ClewareTemperatureDevice m_Device;  // device which is handled by this sensor

		/// <summary>
		/// Device driver responsible for the Cleware sensor.
		/// </summary>
		private ClewareTemperatureDevice Device
		{
			get { return m_Device ?? (m_Device = ClewareApi.Instance.GetDevice<ClewareTemperatureDevice>(m_SerialNumber)); }
		}

		#region Properties

		/// <summary>
		/// Serial number of the Cleware device. This concerns sensors only.
		/// </summary>
		[Property(Type = "Int64", Length = 10)]
		[System.ComponentModel.ReadOnly(true)]
		[LocalizedDescription(typeof(TemperatureSensor), "SerialNumber_Description")]
		[LocalizedDisplayName(typeof(TemperatureSensor), cSerialNumber)]
		[TemplateEngineSource(typeof(TemperatureSensor), cSerialNumber, "Sensor")]
		[ImportantProperty]
		public virtual long SerialNumber
		{
			get
			{
                return m_SerialNumber;
			}
			set
			{
                m_SerialNumber = value;
			}
		}
		private long m_SerialNumber;
		#endregion

		#region SentinelObject
		[System.ComponentModel.Browsable(false)]
		public override IEnumerable<string> SettingsHints
		{
			get
			{
				return m_SettingsHints;
			}
		}
		private string[] m_SettingsHints = new string[0];
		#endregion

		#region Checking and status
		/// <summary>
		/// Main method to check a sensor. This method is called by the scheduling methods of the base class and should perform a single check without considering status and repeats.
		/// </summary>
		/// <returns>CheckResult containing result of check and perhaps additional informations.</returns>
		public override CheckResult Check()
		{
			base.Check();

			if (SerialNumber == 0)
				return new CheckResult(Properties.Resources.NoDeviceDefined, SensorStatus.ERROR);
			else
				SensorData.StatusFlag = SensorStatus.OK;

			ResetSensorData();
			var sensorData = SensorData as ClewareTemperatureData;
			try
			{
				sensorData.Temperature = Device.Temperature;
				return new CheckResult(SensorStatus.OK);
			}
			catch (ClewareException ex)
			{
				return new CheckResult(ex.Message, ex, SensorStatus.ERROR);
			}
		}
		#endregion

		#region SensorData Methods
		/// <summary>
		/// Create the SensorData instance for this task. This instance has to be used to write the check results back to.
		/// </summary>
		/// <returns>A new instance of ClewareTemperatureData</returns>
		public override SensorData CreateSensorData()
		{
			return new ClewareTemperatureData();
		}
		#endregion

		#region Condition Methods
		public override Condition CreateDefaultCondition()
		{
			ConditionRelation condition = new ConditionRelation()
			{
				Name = Condition.DefaultConditionName,
				Description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, this.Name, this.GetType().Name),
			};
			condition.PropertyName = "Temperature";
			condition.Operator = ConditionOperator.GreaterThan;
			condition.Value = "65";
			condition.AssociatedActions.Add(Core.Configuration.DefaultConfiguration.DefaultMailAction);
			return condition;
		}
		#endregion
    }
}
