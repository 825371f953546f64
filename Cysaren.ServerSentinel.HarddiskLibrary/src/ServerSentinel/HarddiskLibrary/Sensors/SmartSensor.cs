using System;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.VDS;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.HarddiskLibrary.Components;
using Cysaren.ServerSentinel.HarddiskLibrary.WMI;
using Cysaren.TemplateEngine;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Sensors;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Core.Group;
using log4net;

namespace Cysaren.ServerSentinel.HarddiskLibrary.Sensors
{
	/// <summary>
	/// Type representing a smart Harddisk sensor.
	/// </summary>
	[JoinedSubclass(ExtendsType = typeof(Sensor))]
	[Key(1, Column = "Sensor_Id")]
	[SensorEditor(typeof(EditSensorSmart))]
	[SentinelObject(Group = SensorGroupEnum.Hardware, HelpUrl = "Sensors_SmartSensor.html")]
	public class SmartSensor : Sensor, IListHarddisks
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(SmartSensor));
		/// <summary>
		/// Constant for the name of the Host property.
		/// This field is constant and value is <c>"UncHost"</c>.
		/// </summary>
		private const string cPropertyHost = "UncHost";

		/// <summary>
		/// Constant for the name of the DiskName property.
		/// This field is constant and value is <c>"DiskName"</c>.
		/// </summary>
		private const string cDiskName = "DiskName";

		/// <summary>
		/// Constant for the name of the StatusFlag property.
		/// This field is constant and value is <c>"StatusFlag"</c>.
		/// </summary>
		private const string cPropertyStatusFlag = "StatusFlag";

		/// <summary>
		/// The network credentials for the remote machine.
		/// </summary>
		private NetworkCredentials m_NetworkCredentials;

		/// <summary>
		/// The name of the Disk.
		/// </summary>
		private string m_DiskName;

		/// <summary>
		/// The Host to monitor.
		/// </summary>
		private string m_UncHost;

		#region Persistent Properties

		/// <summary>
		/// Name of the Disk to monitor.
		/// </summary>
		[TemplateEngineSource(cDiskName, "Sensor")]
		[Description(@"The name of the Disk to monitor")]
		[ImportantProperty, Property(Length = 255)]
		public virtual string DiskName
		{
			get { return m_DiskName; }
			set { m_DiskName = value.Truncate(255); }
		}

		/// <summary>
		/// Host to monitor.
		/// </summary>
		[TemplateEngineSource(cPropertyHost, "Sensor"), Property(Length = 255), ImportantProperty]
		public virtual string Host
		{
			get { return m_UncHost; }
			set
			{
				if (value != null)
				{
					m_UncHost = value;
					if (!m_UncHost.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase))
					{
						m_UncHost = @"\\" + m_UncHost;
					}
					OnPropertyChanged(EditSensorSmart.cProperty_Host);
				}
			}
		}


		#region Network Credentials

		/// <summary>
		/// The NetworkCredentials for the remote system.
		/// </summary>
		[ManyToOne(Name = "NetworkCredentials", ClassType = typeof(NetworkCredentials), Lazy = Laziness.False, Cascade = "all"), Browsable(false), Visibility(Visibility.Protected)]
		protected virtual NetworkCredentials NetworkCredentials
		{
			get { return m_NetworkCredentials; }
			set { m_NetworkCredentials = value; }
		}

        /// <summary>
        /// Returns true if NetworkCredentials are assigned
        /// </summary>
        public virtual bool NetworkCredentialsAssigned
        {
            get
            {
                if (m_NetworkCredentials == null)
                    return false;
                else if (string.IsNullOrEmpty(NetworkCredentials.Username))
                    return false;
                else
                    return true;
            }
        }

		/// <summary>
		/// Gets or sets the domain.
		/// </summary>
		/// <value>The domain.</value>
		[Category("3 WmiSensor")]
		[Description(@"The domain of a valid account on the machine")]
		public virtual string Domain
		{
			get
			{
				return NetworkCredentials == null ? string.Empty : NetworkCredentials.Domain;
			}
			set
			{
				if (NetworkCredentials == null)
					NetworkCredentials = new NetworkCredentials();

				NetworkCredentials.Domain = value;
			}
		}

		/// <summary>
		/// Gets or sets the username.
		/// </summary>
		/// <value>The username.</value>
		[Category("3 WmiSensor")]
		[Description(@"The username of a valid account on the machine")]
		public virtual string Username
		{
			get
			{
				return NetworkCredentials == null ? string.Empty : NetworkCredentials.Username;
			}
			set
			{
				if (NetworkCredentials == null)
					NetworkCredentials = new NetworkCredentials();

				NetworkCredentials.Username = value;
			}
		}

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		[Browsable(false)]
		public virtual string Password
		{
			set
			{
				if (NetworkCredentials == null)
					NetworkCredentials = new NetworkCredentials();

				NetworkCredentials.PasswordEncrypted = value;
			}
			get
			{
				return NetworkCredentials == null ? string.Empty : NetworkCredentials.PasswordEncrypted;
			}
		}

		/// <summary>
		/// Gets or sets the plain password. Do not serialize this property.
		/// </summary>
		/// <value>The plain password.</value>
		[XmlIgnore]
		[Category("3 WmiSensor")]
		[PasswordPropertyText(true)]
		[Description(@"The password of a valid account on the machine")]
		public virtual string PasswordPlain
		{
			set
			{
				if (NetworkCredentials == null)
					NetworkCredentials = new NetworkCredentials();

				NetworkCredentials.Password = value;
			}
			get
			{
				return NetworkCredentials == null ? string.Empty : NetworkCredentials.Password;
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Converts a byte[] into a value type.
		/// </summary>
		/// <param name="bytearray">The byte[] to convert.</param>
		/// <param name="offset">The offset where to search.</param>
		/// <param name="count">The count.</param>
		/// <typeparam name="T">The type of the value to return.</typeparam>
		/// <returns>Returns an value of the target T.</returns>
		private static T FromBytes<T>(byte[] bytearray, ref int offset, int count)
		{
			IntPtr buffer = IntPtr.Zero;

			try
			{
				// Allocate a buffer for the struct
				//
				buffer = Marshal.AllocHGlobal(count);

				// Copy from data to buffer
				//
				Marshal.Copy(bytearray, offset, buffer, count);

				// Translate from buffer to struct
				//
				offset += count;

				return (T)Marshal.PtrToStructure(buffer, typeof(T));
			}
			finally
			{

				if (buffer != IntPtr.Zero)
					Marshal.FreeHGlobal(buffer);
			}
		}

		private static Regex m_PropertyNameRegex;

		private static Regex PropertyNameRegex
		{
			get
			{
				if (m_PropertyNameRegex == null)
				{
					string propertyName = "(" + ObjectType.DISK + ")|(" + Volume.PROPERTY_DEVICEID + ")|(" + Volume.PROPERTY_DRIVELETTER + ")|(" + Volume.PROPERTY_FILESYSTEM + ")|(" + Volume.PROPERTY_VOLUMENAME + ")";
					m_PropertyNameRegex = new Regex(propertyName, RegexOptions.Compiled);
				}

				return m_PropertyNameRegex;
			}
		}

		/// <summary>
		/// Gets the target of this object.
		/// </summary>
		public override string Target
		{
			get
			{
				string host = Host;

				if (string.IsNullOrEmpty(host))
					return string.Empty;

				if (host.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase))
					host = host.Substring(2, host.Length - 2);

				return host;
			}
		}

		/// <summary>
		/// Prefix of the names of the generated SMART sensor data classes.
		/// </summary>
		public const string ClassspecifierSmartPrefix = "SmartSensorData_";

		/// <summary>
		/// Reads the SMART data, thresholds and failure prediction of the disk from WMI (root\wmi on the host)
		/// and reports the value and status of each attribute.
		/// </summary>
		public override CheckResult Check()
		{
			byte[] data, thresholds;
			bool predictFailure;
			try
			{
				var options = new ConnectionOptions();
				if (NetworkCredentialsAssigned)
				{
					options.Username = string.IsNullOrEmpty(Domain) ? Username : Domain + @"\" + Username;
					options.Password = PasswordPlain;
				}
				var scope = new ManagementScope((string.IsNullOrEmpty(Host) ? @"\\." : Host) + @"\root\wmi", options);
				data = ReadSmartObject(scope, "MSStorageDriver_ATAPISmartData")?["VendorSpecific"] as byte[];
				thresholds = ReadSmartObject(scope, "MSStorageDriver_FailurePredictThresholds")?["VendorSpecific"] as byte[];
				var status = ReadSmartObject(scope, "MSStorageDriver_FailurePredictStatus");
				predictFailure = status != null && Convert.ToBoolean(status["PredictFailure"], System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception ex) when (ex is ManagementException || ex is COMException || ex is UnauthorizedAccessException)
			{
				return new CheckResult(ex.Message, ex, SensorStatus.ERROR);
			}
			if (data == null || thresholds == null)
				return new CheckResult(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.SmartSensor.NoSmartData, DiskName, Target), SensorStatus.ERROR);
			return Evaluate(new SmartData(data, thresholds), predictFailure);
		}

		/// <summary>
		/// The SMART object of the disk in the given class (its instance name is the disk's PNP device id and an index).
		/// </summary>
		private ManagementBaseObject ReadSmartObject(ManagementScope pScope, string pClassName)
		{
			using (var searcher = new ManagementObjectSearcher(pScope, new ObjectQuery("SELECT * FROM " + pClassName)))
			{
				return searcher.Get().Cast<ManagementBaseObject>().FirstOrDefault(x => !string.IsNullOrEmpty(DiskName) &&
					Convert.ToString(x["InstanceName"], System.Globalization.CultureInfo.InvariantCulture).StartsWith(DiskName, StringComparison.OrdinalIgnoreCase));
			}
		}

		/// <summary>
		/// An attribute fails when its value has fallen to its threshold (a threshold of 0 never fails); the sensor is
		/// critical when an attribute fails or the drive predicts its failure (the check's status becomes the data's StatusFlag).
		/// The values and statuses of the attributes become the sensor data.
		/// </summary>
		internal virtual CheckResult Evaluate(SmartData pData, bool pPredictFailure)
		{
			var list = new GeneratedValueList();
			var failing = new System.Collections.Generic.List<string>();
			foreach (SmartValue value in pData.Attributes)
			{
				string name = Enum.IsDefined(typeof(SmartAttributeType), value.AttributeType) ? value.AttributeType.ToString() : "Attribute" + (int)value.AttributeType;
				bool fails = value.Threshold > 0 && value.Value <= value.Threshold;
				if (fails)
					failing.Add(name);
				list.Add(new GeneratedValue(name, value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), typeof(int).FullName));
				list.Add(new GeneratedValue(name + "Status", (fails ? SensorStatus.ERROR : SensorStatus.OK).ToString(), typeof(string).FullName));
			}
			SensorStatus result = failing.Count > 0 || pPredictFailure ? SensorStatus.ERROR : SensorStatus.OK;

			// the generated data class has a property per value; a plain one (code generation failed) keeps them in Result
			ClassSpecifierSmart classSpecifier = ClassSpecifierSmart.CreateClassSpecifier(list);
			var sensorData = CodeGenerator.Instance.CreateSensorDataInstance(classSpecifier, this) as SmartSensorData;
			if (sensorData != null)
				classSpecifier.ApplyData(sensorData, classSpecifier.PropertyDefinitionData);
			else
				sensorData = (SmartSensorData)CreateSensorData();
			sensorData.Result = list.ToString();
			SensorData = sensorData;
			if (result == SensorStatus.OK)
				return new CheckResult(result);
			return new CheckResult(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.SmartSensor.AttributesFailing, DiskName, Target,
				failing.Count > 0 ? string.Join(", ", failing) : "PredictFailure"), result);
		}

		/// <summary>
		/// Creates the default condition for Sensors.
		/// </summary>
		public override Condition CreateDefaultCondition()
		{
			ConditionRelation result = new ConditionRelation
			{
				Name = Condition.DefaultConditionName,
				Description = string.Format(System.Globalization.CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name),
				PropertyName = EditSensorSmart.cProperty_StatusFlag,
				Operator = ConditionOperator.Equal,
				Value = SensorStatus.OK.ToString()
			};

			result.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
			return result;
		}

		/// <summary>
		/// Creates a new SensorData.
		/// </summary>
		public override SensorData CreateSensorData()
		{
			return new SmartSensorData();
		}

		/// <summary>
		/// Cleanups this instance.
		/// </summary>
		public override void CleanUp()
		{
			base.CleanUp();

			if (m_NetworkCredentials != null)
				NetworkCredentials.Id = -1;
		}
	}
}
