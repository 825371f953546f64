using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.DataModel.Conditions
{
	public class ConditionEventArgs : System.EventArgs
	{
		private readonly Sensor m_Sensor;

		public Sensor Sensor
		{
			get { return m_Sensor; }
		}

		/// <summary>
		/// Determine if the sensor should evaluate all conditions. You can set this to false e.g. in the SensorInterceptor.
		/// </summary>
		[DefaultValue(true)]
		public bool ProcessConditions { get; set; }

		/// <summary>
		/// Determines if the sensor should process all its conditions, even if the result was known before.
		/// Setting this to true, can have a performance impact for faster sensors executing a lot of conditions. Since the previous
		/// results are overwritten with the new result in the background.
		/// </summary>
		[DefaultValue(false)]
		public bool AlwaysEvaluate { get; set; }

		/// <summary>
		/// Determines if the sensor should persist the result of the condition evaluation.
		/// </summary>
		[DefaultValue(true)]
		public bool PersistResult { get; set; }

		/// <summary>
		/// Determines if the sensor should actually perform the actions immediately, or wait until the next Sensor-ProcessRestore.
		/// </summary>
		[DefaultValue(true)]
		public bool PerformActionDirectly { get; set; }

		/// <summary>
		/// Gets a list of the exceptions that occured during conditions processing.
		/// </summary>
		public List<ConditionEvaluationException> EvaluationExceptions { get; set; }


		public ConditionEventArgs(Sensor pSensor)
		{
			m_Sensor = pSensor;
			this.ProcessConditions = true;
			this.PersistResult = true;
			this.PerformActionDirectly = true;
		}
	}
}
