/*
 * Checks a POP3 server with the LumiSoft POP3_Client and writes what it finds into the
 * Pop3SensorData that CreateSensorData supplies. Check connects, with SSL from the start if UseSSL
 * is set, then stores the greeting and queries capabilities. It upgrades with STLS when UseTLS is
 * set, logs in if a username is given, and reads the message count and total size. SslMode is a
 * single view over the two stored flags.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Net.Sockets;
using log4net;
using LumiSoft.Net;
using LumiSoft.Net.POP3.Client;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.MailLibrary.Properties;
using Cysaren.ServerSentinel.MailLibrary.SensorControls;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Utils;

namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
	[JoinedSubclass(0, ExtendsType = typeof(NetworkAuthenticateSensor))]
	[Key(1, Column = "NetworkAuthenticateSensor_Id")]
	[SensorEditor(typeof(EditSensorPop3))]
	[SentinelObject(Group = SensorGroupEnum.MailSingleServiceCheckSensors, HelpUrl = "Sensors_Pop3Sensor.html")]

	public class Pop3Sensor : NetworkAuthenticateSensor
	{
		private static readonly ILog cLogger = LogManager.GetLogger(typeof(Pop3Sensor));
		
		#region properties

		[Property(0)]
		public virtual bool UseTLS { get; set; }

		[DefaultValue(SslMode.None)]
		public virtual SslMode SslMode
		{
			get
			{


				// SSL is tested first, so if both flags were true the mode reads as SSL; the
				// setter writes both flags together, so setting TLS gives UseSSL false and UseTLS
				// true.
				if (UseSSL)
					return SslMode.SSL;

				if (UseTLS)
					return SslMode.TLS;

				return SslMode.None;
			}
			set
			{
				if (SslMode == value)
					return;

				UseSSL = value == SslMode.SSL;
				UseTLS = value == SslMode.TLS;
			}
		}

		#endregion
		public override long CheckIntervalDefaultMillis
		{
			// The 15L keeps the product in long: 15 × 60 × 1000 = 900000 ms, a fifteen-minute
			// default.
			get { return 15L * 60 * 1000; }
		}

		public Pop3Sensor()
		{
			RemoteHost = Properties.Resources.Pop3Sensor_RemoteHost;
			RemotePort = WellKnownPorts.POP3;
		}

		public override SensorData CreateSensorData()
		{
			return new Pop3SensorData();
		}

		/// <summary>
		/// Create a default <see cref="Cysaren.DataModel.Conditions.Condition"/>
		/// </summary>
		/// <returns>the default <see cref="Cysaren.DataModel.Conditions.Condition"/></returns>
		public override Condition CreateDefaultCondition()
		{
			var lReturn = new ConditionRelation
			{
				Name = Condition.DefaultConditionName,
				Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name),
				PropertyName = Properties.Resources.Pop3Sensor_MessageCount,
				Operator = ConditionOperator.GreaterThan,
				Value = "3"  

			};
			lReturn.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
			return lReturn;
		}

		public override CheckResult Check()
		{
			var lError = string.Empty;
			try
			{
				using (var lClient = new POP3_Client())
				{
					// SensorData must be a Pop3SensorData; otherwise lData is null and the first
					// assignment throws a NullReferenceException, which no catch here handles.
					var lData = SensorData as Pop3SensorData;

					lClient.ValidateCertificateCallback = CertificateValidationCallback;
					try
					{
						lClient.Connect(RemoteHost, RemotePort, UseSSL);
					}
					catch (SocketException)
					{
						return new CheckResult(Properties.Resources.Pop3Sensor_Error_IncomingMailServerIsNotReachable, null, SensorStatus.ERROR);
					}
					lData.GreetingsText = lClient.GreetingText;
					try
					{
						// A CAPA failure is not fatal: it is logged at debug level and kept in
						// lError, and the check goes on, ending as WARNING instead of OK.
						lClient.Capa();
						lData.ExtendedCapabilities = lClient.ExtendedCapabilities.Shrink(Environment.NewLine);
					}
					catch (POP3_ClientException lEx)
					{
						cLogger.Debug(Properties.Resources.MailFlowSensor_CheckPOP3_CapaFailedPrefix, lEx);
						lError = Resources.Pop3Sensor.Warning_CapaFailed;
					}
					if (UseTLS)
					{
						try
						{
							// STLS runs after CAPA and before Login, so with UseTLS the
							// credentials are sent only after the upgrade; a server that rejects
							// STLS fails the check with ERROR.
							lClient.Stls(null);
						}
						catch (POP3_ClientException)
						{
							return new CheckResult(Properties.Resources.Pop3SensorNoSupportOfTLS, null, SensorStatus.ERROR);
						}
					}
					// Login is skipped when Username is null or empty; a POP3_ClientException from
					// it reaches the outer catch, which reports ERROR with the server's response
					// text.
					if (!string.IsNullOrEmpty(Username))
						lClient.Login(Username, PasswordPlain);
                    lData.NumberOfMessagesTotal = lClient.Messages.Count;
                    lData.SizeMessagesTotal = lClient.Messages.TotalSize;
					// StatusFlag is written on the sensor data as well as returned, so the stored
					// record and the CheckResult agree.
					if (lError.IsNotNullOrEmpty())
					{
						SensorData.StatusFlag = SensorStatus.WARNING;
						return new CheckResult(lError, SensorStatus.WARNING);
					}

					SensorData.StatusFlag = SensorStatus.OK;
					return new CheckResult(SensorStatus.OK);
				}
			}
			catch (POP3_ClientException lEx)
			{
				return new CheckResult(string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToCheck0ServerServerReturnsError, Properties.Resources.Pop3Sensor_RefServer, lEx.ResponseText), lEx, SensorStatus.ERROR);
			}
		}

		[Description("Migrates the database schema to the most current version")]
		public static void MigrateSchema(Cysaren.DataModel.DbSettings.IConfigureNHibernate pIConfigureNHibernate, NHibernate.ISession pSession)
		{
			pIConfigureNHibernate.DropIfExists(pSession, Properties.Resources.Pop3Sensor_RefCheck, Properties.Resources.Pop3Sensor_RefAttempt);
		}
	}
}
