/*
 * Translates ServiceOperation values in two directions. OperationTypeType stores them in the
 * database as upper-case names and reads them back case-insensitively. The Extension methods turn
 * an operation into the Win32_Service WMI method to call and the State value the service should
 * reach. Restart has no WMI method of its own here: it maps to StopService, while its target state
 * is Running. Values outside the five known operations raise ArgumentException in every mapping.
 */
#region

using System;
using System.Globalization;
using Cysaren.DataModel.Sensors.Sys;
using Cysaren.DataModel.sensorcontrols;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.OSLibrary.Resources;
using NHibernate.Properties;
using NHibernate.Type;

#endregion

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
	public class OperationTypeType : EnumStringType
	{
		/// <summary>
		/// The length 7 fits the longest stored name, RESTART.
		/// </summary>
		public OperationTypeType() : base(typeof(ServiceOperation), 7)
		{
		}


		public override object GetInstance(object pDatabaseValue)
		{
			// Upper-casing first makes reading case-insensitive, so "stop" and "Stop" both give
			// ServiceOperation.Stop. The value must not be null, because ToString is called on it
			// before any check.
			pDatabaseValue = pDatabaseValue.ToString().ToUpperInvariant();

			if (ServiceOperation.Start.ToString().ToUpperInvariant().Equals(pDatabaseValue))
			{
				return ServiceOperation.Start;
			}

			if (ServiceOperation.Stop.ToString().ToUpperInvariant().Equals(pDatabaseValue))
			{
				return ServiceOperation.Stop;
			}

			if (ServiceOperation.Pause.ToString().ToUpperInvariant().Equals(pDatabaseValue))
			{
				return ServiceOperation.Pause;
			}

			if (ServiceOperation.Resume.ToString().ToUpperInvariant().Equals(pDatabaseValue))
			{
				return ServiceOperation.Resume;
			}

			if (ServiceOperation.Restart.ToString().ToUpperInvariant().Equals(pDatabaseValue))
			{
				return ServiceOperation.Restart;
			}

			throw new ArgumentException(
				string.Format(CultureInfo.CurrentCulture, Messages.Enum_Code_Unexpected_A,
				              pDatabaseValue), "pDatabaseValue");
		}


		public override object GetValue(object pEnumValue)
		{
			// A null value is written as an empty string rather than rejected.
			if (pEnumValue == null)
			{
				return string.Empty;
			}

			switch ((ServiceOperation) pEnumValue)
			{
				case ServiceOperation.Start:
					return ServiceOperation.Start.ToString().ToUpperInvariant();

				case ServiceOperation.Stop:
					return ServiceOperation.Stop.ToString().ToUpperInvariant();

				case ServiceOperation.Pause:
					return ServiceOperation.Pause.ToString().ToUpperInvariant();

				// Example: ServiceOperation.Resume is stored as "RESUME".
				case ServiceOperation.Resume:
					return ServiceOperation.Resume.ToString().ToUpperInvariant();

				case ServiceOperation.Restart:
					return ServiceOperation.Restart.ToString().ToUpperInvariant();

				default:
					throw new ArgumentException(
						string.Format(CultureInfo.CurrentCulture, Messages.Preserve_Unknown_Enum_Value_A, pEnumValue),
						"pEnumValue");
			}
		}
	}

	public static class Extension
	{
		private const string cMethodStart = "StartService";
		private const string cMethodStop = "StopService";
		private const string cMethodResume = "ResumeService";
		private const string cMethodPause = "PauseService";

		private const string cStateRunning = "Running";
		private const string cStateStopped = "Stopped";
		private const string cStatePaused = "Paused";


		/// <summary>
		/// Pause and Resume map to PauseService and ResumeService, the Win32_Service method names.
		/// </summary>
		public static string ToWmiMethod(this ServiceOperation pServiceOperation)
		{
			switch (pServiceOperation)
			{
				case ServiceOperation.Start:
					return cMethodStart;

				case ServiceOperation.Stop:
					return cMethodStop;

				case ServiceOperation.Pause:
					return cMethodPause;

				case ServiceOperation.Resume:
					return cMethodResume;

				// Restart begins with the stop method, yet ToTargetWmiState still gives Running
				// for it.
				case ServiceOperation.Restart:
					return cMethodStop;

				default:
					throw new ArgumentException(
						string.Format(CultureInfo.CurrentCulture, Messages.Provided_Value_Invalid_Parameter_A,
						              pServiceOperation), "pServiceOperation");
			}
		}

		/// <summary>
		/// Returns the Win32_Service State names; Start, Resume and Restart all end in Running.
		/// </summary>
		public static string ToTargetWmiState(this ServiceOperation pServiceOperation)
		{
			switch (pServiceOperation)
			{
				case ServiceOperation.Start:
					return cStateRunning;

				case ServiceOperation.Stop:
					return cStateStopped;

				case ServiceOperation.Pause:
					return cStatePaused;

				case ServiceOperation.Resume:
					return cStateRunning;

				case ServiceOperation.Restart:
					return cStateRunning;

				default:
					throw new ArgumentException(
						string.Format(CultureInfo.CurrentCulture, Messages.Provided_Value_Invalid_Parameter_A,
						              pServiceOperation), "pServiceOperation");
			}
		}
	}
}
