/*
 * Measures free, used and total space of one disk, either on the local machine through the Win32
 * GetDiskFreeSpaceEx call or on a remote host through a WMI query of Win32_LogicalDisk. Check
 * picks the route from Host. Both routes write their byte counts into the DiskSensorData held in
 * SensorData and return a CheckResult. Host, Path and optional network credentials are persisted
 * by NHibernate as a joined subclass of Sensor, and MigrateSchema adds the columns and foreign key
 * they need. SettingsInvalid validates Path and fills the hints that SettingsHints later returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Sensors;
using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.Model;
using Cysaren.TemplateEngine;
using NHibernate;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
	[SensorEditor(typeof (EditSensorDisk))]
	[SentinelObject(Group = SensorGroupEnum.Harddisk, HelpUrl = "Sensors_DiskspaceSensor.html")]
	[NHibernate.Mapping.Attributes.Key(1, Column = "Sensor_Id")]
	[JoinedSubclass(0, ExtendsType = typeof (Sensor))]
	public class DiskSensor : Sensor, IProvideInitialSetup
	{
		private const string cPropertyHost = "Host";
		private const string cPath = "Path";
		private const string cDiskUncPath = "DiskUncPath";
		/// <summary>
		/// Built once in the static constructor, which runs before any instance exists.
		/// </summary>
		private static readonly Regex pathRegex;
		private static readonly Regex invalidPathCharsRegex;
		/// <summary>
		/// Starts empty, so SettingsHints yields nothing until SettingsInvalid has been read.
		/// </summary>
		private string[] m_SettingsHints = new string[0];
		private string m_UncHost;
		private NetworkCredentials m_NetworkCredentials;
		private bool m_ConsiderAllocatedSpace;

		[TemplateEngineSource(cPropertyHost, "Sensor")]
		[ImportantProperty]
		[Property(Length = 255)]
		public virtual string Host
		{
			get { return m_UncHost; }
			set
			{
				// A null assignment is ignored, so the previous host stays in place.
				if (value == null)
				{
					return;
				}
				m_UncHost = value;
				// Always stores the host with a leading double backslash, so "srv" becomes
				// "\\srv"; a value that already starts with it is kept unchanged.
				if (!m_UncHost.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase))
				{
					m_UncHost = @"\\" + m_UncHost;
				}
				OnPropertyChanged("Host");
			}
		}

		/// <summary>
		/// Loaded lazily through a proxy, and saved or deleted together with the sensor because of
		/// the cascade.
		/// </summary>
		[ManyToOne(0, Name = "NetworkCredentials", ClassType = typeof (NetworkCredentials), Lazy = Laziness.Proxy,
			Cascade = "all")]
		[Visibility(Visibility.None)]
		[Browsable(false)]
		protected virtual NetworkCredentials NetworkCredentials
		{
			get { return m_NetworkCredentials; }
			set { m_NetworkCredentials = value; }
		}

		public virtual bool NetworkCredentialsAssigned
		{
			// Counts as assigned only when a credentials object exists and its user name is not
			// empty.
			get { return m_NetworkCredentials != null && String.IsNullOrEmpty(NetworkCredentials.Username) == false; }
		}

		public virtual string Username
		{
			get { return NetworkCredentials == null ? String.Empty : NetworkCredentials.Username; }
			// Each credential setter creates the credentials object on its first write, while the
			// getters return an empty string when there is none.
			set { (NetworkCredentials ?? (NetworkCredentials = new NetworkCredentials())).Username = value; }
		}

		[Browsable(false)]
		public virtual string Password
		{
			get { return NetworkCredentials == null ? String.Empty : NetworkCredentials.PasswordEncrypted; }
			set { (NetworkCredentials ?? (NetworkCredentials = new NetworkCredentials())).PasswordEncrypted = value; }
		}

		/// <summary>
		/// Plain-text counterpart of Password, kept out of XML serialization; Password carries the
		/// encrypted form.
		/// </summary>
		[XmlIgnore]
		[PasswordPropertyText(true)]
		public virtual string PasswordPlain
		{
			get { return NetworkCredentials == null ? String.Empty : NetworkCredentials.Password; }
			set { (NetworkCredentials ?? (NetworkCredentials = new NetworkCredentials())).Password = value; }
		}

		[Browsable(false)]
		public virtual bool ConsiderAllocatedSpace
		{
			get { return m_ConsiderAllocatedSpace; }
			set { m_ConsiderAllocatedSpace = value; }
		}

		[TemplateEngineSource(cPath, "Sensor")]
		[ImportantProperty]
		[Property(Length = 260)]
		public virtual string Path { get; set; }

		[XmlIgnore]
		public virtual string DiskUncPath
		{
			// A UNC Path is returned unchanged; a local path is rewritten as an administrative
			// share on this machine, so "C:\" on host SRV gives "\\SRV\C$\".
			get
			{
				if (Cysaren.Shell.PathCollection.IsUNCPath(Path))
				{
					return Path;
				}
				string host = System.Net.Dns.GetHostName();
				return string.Format(@"{0}\\{1}\{2}", string.Empty, host, Path.Replace(':', '$'));
			}
		}

		[TemplateEngineSource("Information", "Sensor")]
		public override string Information
		{
			get
			{
				return String.Format(CultureInfo.CurrentCulture, Properties.Resources.DiskSensorInformation, Path ?? Properties.Resources.CommonUnspecifiedValue);
			}
		}

		public override SettingsStatus SettingsInvalid
		{
			get
			{
				// Path errors take precedence over the base status, but the base hints are always
				// kept ahead of the path hint.
				SettingsStatus settingsStatus = base.SettingsInvalid;
				var lHints = new List<String> ();
				foreach(String setting in base.SettingsHints)
				{
					lHints.Add (setting);
				}
				SettingsStatus pathStatus = SettingsStatus.Valid;
				if (Path == null || !pathRegex.IsMatch(Path))
				{
					pathStatus = SettingsStatus.Invalid;
					lHints.Add (Properties.Resources.DiskSensorSettingsInvalidPath);
				} else if (invalidPathCharsRegex.IsMatch (Path))
				{
					pathStatus = SettingsStatus.Invalid;
					lHints.Add (Properties.Resources.DiskSensorSettingsInvalidPath);
				}
				// Side effect: SettingsHints returns what this getter last computed, so read
				// SettingsInvalid first.
				m_SettingsHints = lHints.ToArray ();
				if (pathStatus == SettingsStatus.Valid)
				{
					return settingsStatus;
				}
				return pathStatus;
			}
		}

		[Browsable(false)]
		public override IEnumerable<string> SettingsHints
		{
			get { return m_SettingsHints; }
		}

		public override long CheckIntervalDefaultMillis
		{
			get
			{
				// One hour.
				return 3600000L;
			}
		}

		static DiskSensor()
		{
			pathRegex = new Regex(XPathExtensionMethods.Ⴀ(null, 281417956, 0, null), RegexOptions.Compiled);
			// Builds a character class from the platform's invalid path characters, escaped so
			// none of them acts as regex syntax.
			invalidPathCharsRegex = new Regex(@"[" + Regex.Escape(new String(System.IO.Path.GetInvalidPathChars())) + @"]");
		}

		public override string Target
		{
			get
			{
				var lHostname = Host;
				if (string.IsNullOrEmpty(lHostname))
				{
					return string.Empty;
				}
				// When the host starts with this prefix, the first two characters are dropped so
				// Target shows the bare host name.
				if (lHostname.StartsWith(EditSensorHttp.Ⴀ(1321253410, 16, 1), System.StringComparison.CurrentCultureIgnoreCase))
				{
					lHostname = lHostname.Substring(2, lHostname.Length - 2);
				}
				return lHostname;
			}
		}

		public DiskSensor()
		{
			// Every new sensor starts with the default host and the system disk as its path.
			SetupInitialValues();
		}

		public override Condition CreateDefaultCondition()
		{
			var conditionRelation = new ConditionRelation();

			conditionRelation.Name = Properties.Resources.DiskSensorDefaultConditionName;
			conditionRelation.Description = String.Format(CultureInfo.CurrentCulture, Properties.Resources.CommonDefaultConditionFor, Name, GetType().Name);
			conditionRelation.PropertyName = Resources.ActionNotificationNetSend.Ⴈ(1675988372, 8, 3);
			// The condition fires when the monitored property falls below the configured value,
			// and it notifies through the default mail action.
			conditionRelation.Operator = ConditionOperator.LESSER;
			conditionRelation.Value = XPathExtensionMethods.Ⴀ(null, 281417909, 4, null);
			conditionRelation.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);

			return conditionRelation;
		}

		public override SensorData CreateSensorData()
		{
			return new DiskSensorData();
		}

		public override void CleanUp()
		{
			base.CleanUp();
			// After the base clean-up, the linked credentials get Id -1.
			if (m_NetworkCredentials != null)
			{
				NetworkCredentials.Id = -1;
			}
		}

		public virtual void SetupInitialValues()
		{
			Host = ReceiveBufferSizeDefinition.Ⴓ(9, 0, 109651431, null);
			// Where there is no system folder (Mono on Linux), the disk of the program is the system disk.
			Path = Directory.GetDirectoryRoot(Environment.GetFolderPath(Environment.SpecialFolder.System) is string lSystem && lSystem.Length > 0 ? lSystem : AppDomain.CurrentDomain.BaseDirectory);
		}

		/// <summary>
		/// Used by Check for hosts that are not local.
		/// </summary>
		CheckResult WMIQuery()
		{
			var data = this.SensorData as DiskSensorData;
			// When Path ends with this suffix, only its first two characters are kept, which is
			// the form compared against Win32_LogicalDisk.Name.
			string disk = Path.EndsWith(ReceiveBufferSizeDefinition.Ⴓ(26, 7, 109651781, null), StringComparison.CurrentCultureIgnoreCase)
				? Path.Substring(0, 2)
				: Path;
			var session = new WmiSession(Host.Replace(EditSensorHttp.Ⴀ(1321253409, 7, 2), string.Empty), Username, PasswordPlain);
			try
			{
				var selectQuery = session.Query<Win32_LogicalDisk>().Select(
					logicalDisk => logicalDisk.FreeSpace,
					logicalDisk => logicalDisk.Size).Where(logicalDisk => logicalDisk.Name == disk).FirstOrDefault();
				// No logical disk with that name on the host is reported as ERROR and leaves the
				// data untouched.
				if (selectQuery == null)
				{
					return new CheckResult(Properties.Resources.ConfiguredDiskWasNotFoundOnTheHost, SensorStatus.ERROR);
				}
				data.FreeBytes = Convert.ToInt64(selectQuery.FreeSpace);
				data.TotalBytes = Convert.ToInt64(selectQuery.Size);
				// Used space is derived as total minus free, so 500 GB total with 120 GB free
				// gives 380 GB used.
				data.UsedBytes = data.TotalBytes - data.FreeBytes;
				return new CheckResult(SensorStatus.OK);
			}
			catch (COMException exception)
			{
				return new CheckResult(Properties.Resources.HostIsNotReachable, exception, SensorStatus.WARNING);
			}
			catch (UnauthorizedAccessException exception)
			{
				return new CheckResult(Properties.Resources.UnableToLoginOnTheHost, exception, SensorStatus.ERROR);
			}
			catch (ManagementException exception)
			{
				// The WMI error code is stored as the status text, and the exception is kept on
				// the data.
				data.Status = exception.ErrorCode.ToString();
				data.SevereException = exception;
				return new CheckResult(Properties.Resources.ErrorWmiDiskSensorCheck, exception, SensorStatus.WARNING);
			}
		}

		/// <summary>
		/// Used by Check for the local host.
		/// </summary>
		CheckResult APIQuery()
		{
			long freeBytesAvailable;
			long totalNumberOfBytes;
			long totalNumberOfFreeBytes;
			var data = this.SensorData as DiskSensorData;
			string lDisk = Path;
			// A single-character path, such as a bare drive letter, gets a suffix appended before
			// the separator check.
			if (lDisk.Length == 1)
			{
				lDisk = lDisk + Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(8, 181012488, 8, typeof(NetworkSensorData));
			}
			// Ensures the path ends with a directory separator before it is passed to
			// GetDiskFreeSpaceEx.
			if (!lDisk.EndsWith(string.Concat(System.IO.Path.DirectorySeparatorChar, string.Empty), StringComparison.CurrentCulture))
			{
				lDisk = string.Concat(lDisk, System.IO.Path.DirectorySeparatorChar);
			}
			bool succeeded = Cysaren.DataModel.NativeMethods.GetDiskFreeSpaceEx(lDisk, out freeBytesAvailable, out totalNumberOfBytes, out totalNumberOfFreeBytes);
			if (!succeeded)
			{
				// Read at once after the failed call, so that no later call can overwrite the
				// error code.
				var lastWin32Error = Marshal.GetLastWin32Error();
				var lException = new System.ComponentModel.Win32Exception(lastWin32Error);
				data.Status = string.Format(CultureInfo.CurrentCulture, Resources.ActionExecute.Ⴅ(null, 494605203, 6), Path);
				return new CheckResult(string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToGetDiskInformationForPath0Error1Code2, Path, lException.Message, lastWin32Error), lException, SensorStatus.ERROR);
			}
			// Free space is the amount available to the calling user, which under disk quotas can
			// be less than totalNumberOfFreeBytes, so used space includes anything the quota
			// withholds.
			data.FreeBytes = freeBytesAvailable;
			data.TotalBytes = totalNumberOfBytes;
			data.UsedBytes = totalNumberOfBytes - freeBytesAvailable;
			return new CheckResult(SensorStatus.OK);
		}

		public override CheckResult Check()
		{
			var okResult = new CheckResult(SensorStatus.OK);
			try
			{
				// Without a path nothing is queried and the result is a WARNING.
				if (string.IsNullOrEmpty(Path))
				{
					return new CheckResult(Properties.Resources.NoHardDiskSelected, null, SensorStatus.WARNING);
				}
				if (string.IsNullOrEmpty(Host))
				{
					// An empty host is filled in and stored on the sensor before the local or
					// remote route is chosen.
					Host = ReceiveBufferSizeDefinition.Ⴓ(22, 4, 109651427, null);
				}
				// Host resolution can throw SocketException, which the catch below turns into a
				// WARNING about the machine name.
				if (Network.IsLocalHost(Host))
				{
					okResult = APIQuery();
				}
				else
				{
					okResult = WMIQuery();
				}
			}
			catch (System.Net.Sockets.SocketException)
			{
				return new CheckResult(Properties.Resources.InvalidMachineName, SensorStatus.WARNING);
			}
			catch (UnauthorizedAccessException)
			{
				return new CheckResult(Properties.Resources.InvalidAuthentication, SensorStatus.ERROR);
			}
			catch (ManagementException exception)
			{
				// Management errors that escape the query methods become ERROR results carrying
				// the exception message.
				return new CheckResult(exception.Message, SensorStatus.ERROR);
			}
			return okResult;
		}

		[Description("Migrates the database schema to the most current version")]
		public static new void MigrateSchema(Cysaren.DataModel.DbSettings.IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
		{
			// Adds the sensor's Int64 and string columns and the credentials foreign key only when
			// they do not yet exist, so running it again changes nothing.
			pIConfigureNHibernate.CreateIfNotExists(pSession, Resources.ActionExecute.Ⴅ(null, 494605244, 6), Resources.ActionNotificationNetSend.Ⴈ(1675987701, 27, 2), new SqlType(System.Data.DbType.Int64));
			pIConfigureNHibernate.CreateIfNotExists(pSession, Resources.ActionNotificationNetSend.Ⴈ(1675987711, 18, 4), Resources.ActionExecute.Ⴅ(null, 494607794, 4), new SqlType(System.Data.DbType.String));
			pIConfigureNHibernate.CreateFKIfNotExists(pSession, Resources.ActionNotificationNetSend.Ⴈ(1675987706, 9, 1), Resources.ActionNotificationNetSend.Ⴈ(1675987727, 28, 7), Resources.ActionNotificationNetSend.Ⴈ(1675987712, 9, 8), new string[] { Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(0, 'x', 485225583, 8) });
		}
	}
}
