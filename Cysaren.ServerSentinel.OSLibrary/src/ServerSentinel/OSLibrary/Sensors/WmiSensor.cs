/*
 * Runs a WQL query against a host's WMI namespace and turns the returned rows into a text result
 * and, where possible, a numeric value. Connection settings are persisted through NHibernate as a
 * joined subclass of Sensor keyed by Sensor_Id. Credentials live in a separately mapped
 * NetworkCredentials entity, which the first credential setter called creates on demand. Check
 * resets the sensor data, opens a WmiSession with the host stripped of its leading backslashes,
 * runs Query on ManagementPath and formats the rows. SettingsInvalid validates the host and caches
 * the hints that SettingsHints later returns, so the hints reflect the last SettingsInvalid read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Net.Sockets;
using System.Text;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using NHibernate;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;
using Cysaren.SensorLibrary.SensorControls;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;

namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
	[SensorEditor(typeof(EditSensorWmi))]
	[SentinelObject(Group = Core.Group.SensorGroupEnum.Wmi, HelpUrl = "Sensors_WmiSensor.html")]
	[JoinedSubclass(0, ExtendsType = typeof (Sensor))]
	[NHibernate.Mapping.Attributes.Key(1, Column = "Sensor_Id")]
	public class WmiSensor : Sensor, IProvideInitialSetup
	{
		protected const string cWmiIcon = "sensor_wmi_16";
		protected const string cWmiLargeIcon = "sensor_wmi_32";
		private const string cManagementPath = "ManagementPath";
		private const string cQuery = "Query";
		private string m_UncHost;
		private string m_ManagementPath;
		private NetworkCredentials m_NetworkCredentials;
		private string m_Query;
		/// <summary>
		/// Starts empty and is only replaced when SettingsInvalid is read.
		/// </summary>
		private string[] m_SettingsHints = new string[0];

		[Category("3 WmiSensor")]
		[Description("The host the sensor operates on, as an UNC path, e.g. \\\\localhost")]
		[Property(Length = 255)]
		[ImportantProperty]
		[TemplateEngineSource("UncHost", "Sensor")]
		public virtual string UncHost
		{
			get { return m_UncHost; }
			set
			{
				m_UncHost = value;
				// Prepends two backslashes when missing, so "server01" is stored as "\\server01";
				// null stays null.
				if (m_UncHost != null && !m_UncHost.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase))
				{
					m_UncHost = @"\\" + m_UncHost;
				}
				// Among the setters in this class, only this one raises a property-changed
				// notification.
				OnPropertyChanged("UncHost");
			}
		}

		public override string Target
		{
			get
			{
				// Returns the bare host name, e.g. "\\srv" gives "srv"; null or empty gives an
				// empty string.
				string result = UncHost;
				if (string.IsNullOrEmpty(result))
				{
					return string.Empty;
				}
				if (result.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase))
				{
					result = result.Substring(2, result.Length - 2);
				}
				return result;
			}
		}

		public virtual string UncHostCleared
		{
			get
			{
				if (UncHost == null)
				{
					return string.Empty;
				}
				// Check uses this to pass the host without its UNC prefix to WmiSession.
				return UncHost.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase) ? UncHost.Substring(2) : UncHost;
			}
		}

		[Category("3 WmiSensor")]
		[Description("The management path relative to the host, e.g. \\root\\WMI")]
		[Property(Length = 255)]
		[TemplateEngineToolStripIcon(cWmiIcon)]
		[TemplateEngineSource("ManagementPath", "Sensor")]
		public virtual string ManagementPath
		{
			get { return m_ManagementPath; }
			// Truncating to 255 characters matches the mapped column length.
			set { m_ManagementPath = value.Truncate(255); }
		}

		[ManyToOne(0, Name = "NetworkCredentials", ClassType = typeof (NetworkCredentials), Lazy = Laziness.Proxy, Cascade = "all")]
		[Browsable(false)]
		[Visibility(Visibility.Never)]
		protected virtual NetworkCredentials NetworkCredentials
		{
			get { return m_NetworkCredentials; }
			set { m_NetworkCredentials = value; }
		}

		public virtual bool NetworkCredentialsAssigned
		{
			get
			{
				// Credentials only count as assigned when the entity exists and has a non-empty
				// username; a domain or password alone does not.
				return m_NetworkCredentials != null && !string.IsNullOrEmpty(NetworkCredentials.Username);
			}
		}

		[Category("3 WmiSensor")]
		[Description("The domain of a valid account on the machine. If not provided, the domain of the caller is used.")]
		public virtual string Domain
		{
			get { return NetworkCredentials == null ? string.Empty : NetworkCredentials.Domain; }
			set
			{
				// Each credential setter creates the entity if needed, while the getters return an
				// empty string when it is absent.
				if (NetworkCredentials == null)
				{
					NetworkCredentials = new NetworkCredentials();
				}
				NetworkCredentials.Domain = value;
			}
		}

		[Category("3 WmiSensor")]
		[Description("The username of a valid account on the machine")]
		public virtual string Username
		{
			get { return NetworkCredentials == null ? string.Empty : NetworkCredentials.Username; }
			set
			{
				if (NetworkCredentials == null)
				{
					NetworkCredentials = new NetworkCredentials();
				}
				NetworkCredentials.Username = value;
			}
		}

		[Browsable(false)]
		public virtual string Password
		{
			// Exposes the encrypted form and is hidden from the property grid; PasswordPlain
			// carries the plain text and is excluded from XML serialization.
			get { return NetworkCredentials == null ? string.Empty : NetworkCredentials.PasswordEncrypted; }
			set
			{
				if (NetworkCredentials == null)
				{
					NetworkCredentials = new NetworkCredentials();
				}
				NetworkCredentials.PasswordEncrypted = value;
			}
		}

		[Category("3 WmiSensor")]
		[Description("The password of a valid account on the machine")]
		[PasswordPropertyText(true)]
		[XmlIgnore]
		public virtual string PasswordPlain
		{
			get { return NetworkCredentials == null ? string.Empty : NetworkCredentials.Password; }
			set
			{
				if (NetworkCredentials == null)
				{
					NetworkCredentials = new NetworkCredentials();
				}
				NetworkCredentials.Password = value;
			}
		}

		[Category("3 WmiSensor")]
		[Description("The Wmi-Query the System is asked for (WQL). This is not neccessary to fill out for Sensors subclassing WmiSensor, as they create their own queries in most cases.")]
		[Property(Length = 255)]
		[TemplateEngineToolStripIcon(cWmiIcon)]
		[TemplateEngineSource("Query", "Sensor")]
		public virtual string Query
		{
			get { return m_Query; }
			set { m_Query = value.Truncate(255); }
		}

		public override SettingsStatus SettingsInvalid
		{
			get
			{
				// Hints are rebuilt on every read, starting from the base class hints and adding
				// this class's own.
				var result = base.SettingsInvalid;
				var hints = new List<string>();
				foreach (var hint in base.SettingsHints)
				{
					hints.Add(hint);
				}

				var status = SettingsStatus.Okay;
				// An empty host and a host with a path after it, such as "\\srv\share", both add
				// the same hint and give Warning.
				if (string.IsNullOrEmpty(UncHost))
				{
					hints.Add(Properties.Resources.EditSensorWmiInvalidUncHost);
					status = SettingsStatus.Warning;
				}
				else if (!IsUncHostName(UncHost))
				{
					hints.Add(Properties.Resources.EditSensorWmiInvalidUncHost);
					status = SettingsStatus.Warning;
				}
				m_SettingsHints = hints.ToArray();
				// This class's Warning takes precedence; otherwise the base class status is
				// returned unchanged.
				return status != SettingsStatus.Okay ? status : result;
			}
		}

		[Browsable(false)]
		public override IEnumerable<string> SettingsHints
		{
			get { return m_SettingsHints; }
		}

		public WmiSensor()
		{
		}

		public override SensorData CreateSensorData()
		{
			return new WmiSensorData();
		}

		public override Condition CreateDefaultCondition()
		{
			// The default condition fires when the exit-code property differs from the text of
			// SensorStatus.OK, and it sends the default mail action.
			var cr = new ConditionRelation
			{
				Name = Condition.DefaultConditionName,
				Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name),
				PropertyName = WmiProcessSensorData.C_PROCESS_EXIT_CODE,
				Operator = ConditionOperator.NotEqual,
				Value = SensorStatus.OK.ToString()
			};

			cr.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
			return cr;
		}

		public override void CopyTo(Sensor pDestinationSensor)
		{
			// Locks the source, then the destination, copies the base state and then gives the
			// destination its own credentials copy, or null when no username is set, so the two
			// sensors never share one entity.
			lock (this)
			{
				lock (pDestinationSensor)
				{
					base.CopyTo(pDestinationSensor);
					var destinationSensor = pDestinationSensor as WmiSensor;
					destinationSensor.NetworkCredentials = NetworkCredentialsAssigned ? new NetworkCredentials(NetworkCredentials) : null;
				}
			}
		}

		public virtual void SetupInitialValues()
		{
			// The setter turns this into "\\localhost".
			UncHost = "localhost";
			ManagementPath = "\\root\\WMI";
		}

		public override CheckResult Check()
		{
			// The data is reset before it is read and cast, so values from an earlier run are not
			// reused.
			ResetSensorData();
			var data = (WmiSensorData)SensorData;
			IList<GenericWmiWrapper> resultWmi;
			try
			{
				var wmiSession = new WmiSession(UncHostCleared, Username, PasswordPlain, Domain);

				resultWmi = wmiSession.ExecuteQuery(Query, ManagementPath, false).ToList();
			}
			catch (ManagementException e)
			{
				return new CheckResult(Properties.Resources.InvalidWQLStatement, e, SensorStatus.ERROR);
			}
			catch (UnauthorizedAccessException e)
			{
				return new CheckResult(e.Message, SensorStatus.ERROR);
			}
			catch (SocketException e)
			{
				return new CheckResult(e.Message, SensorStatus.ERROR);
			}
			var result = new StringBuilder();
			if (resultWmi.Any())
			{
				// The first row's property count decides the layout. With several properties, each
				// row is wrapped in braces with its values in square brackets, followed by "; "
				// and a line break. With one property, the values are joined by spaces, so three
				// rows holding 5, 7 and 9 give "5 7 9".
				if (resultWmi[0].Properties.Count > 1)
				{
					foreach (var wmiResult in resultWmi)
					{
						result.Append("{");
						result.Append(wmiResult.Properties.ToString(key => key.ToString(CultureInfo.InvariantCulture), value => "[{0}]".FormatStringInv(value != null ? value.ToString() : string.Empty), ", ", "}"));
						result.Append("; ");
						result.AppendLine();
					}
					data.Result = result.ToString();
				}
				else
				{
					data.Result = resultWmi.Select(x => x.Properties.First().Value).ToString(" ");
				}
			}
			// The parse uses the current culture and only succeeds for a single value, e.g. one
			// row holding "42" gives 42.0, while "5 7 9" fails and leaves ContentNumeric
			// untouched. An empty result set still returns OK.
			double numericResult = 0;
			if (double.TryParse(data.Result, out numericResult))
			{
				data.ContentNumeric = numericResult;
			}
			return new CheckResult(SensorStatus.OK);
		}

		public override void CleanUp()
		{
			base.CleanUp();
			// After the base clean-up, existing credentials get Id -1.
			if (m_NetworkCredentials != null)
			{
				NetworkCredentials.Id = -1L;
			}
		}

		public static bool IsUncHostName(string pUncPath)
		{
			// Strips a leading "\\" and rejects any remaining backslash, so "\\srv" passes and
			// "\\srv\share" fails. SettingsInvalid calls this only after ruling out an empty host.
			var hostName = pUncPath.Substring(pUncPath.ToUpperInvariant().StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase) ? 2 : 0);
			return !hostName.Contains(@"\");
		}

		[Description("Migrates the database schema to the most actual version")]
		public static void MigrateSchema(IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
		{
			// Alters the UncHost column of Sensors_WmiSensor_tbl to a string type with length
			// 1073741823.
			pIConfigureNHibernate.AlterTable(pSession, "Sensors_WmiSensor_tbl", "UncHost", new SqlType(DbType.String, 1073741823));
		}
	}
}
