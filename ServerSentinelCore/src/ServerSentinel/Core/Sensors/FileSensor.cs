/*
 * Checks one file: it reads the file's metadata, computes an MD5 checksum and, when needed, reads
 * its text and tries to parse it as a number. All results go into the FileSensorData object that
 * CreateSensorData supplies. The constructor hooks two events: AfterCheck marks each result for
 * persisting, and BeforePersist clears the content when running as a service without
 * PersistContent. Check maps missing files, memory and IO failures to status results, probing
 * file-sharing ports for UNC paths. SettingsInvalid validates ScanPath, merges its hints with the
 * base class's hints and caches them for SettingsHints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.sensorcontrols;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.TemplateEngine;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
	[Key(1, Column = "SizeSensor_Id")]
	[JoinedSubclass(0, ExtendsType = typeof (SizeSensor))]
	[SensorEditor(typeof (EditSensorFile))]
	[SentinelObject(Group = SensorGroupEnum.Harddisk, HelpUrl = "Sensors_FileSensor.html")]
	public class FileSensor : SizeSensor, IProvideInitialSetup, INotifyPropertyChanged
	{
		#region Fields

		private const string cPropertyPersistContent = "PersistContent";
		private bool m_PersistContent;

		#endregion

		#region Construction

		public FileSensor()
		{
			// Every check result is marked for persisting, whatever its status.
			AfterCheck += OnFileSensorAfterCheck;
			BeforePersist += OnFileSensorBeforePersist;
		}

		#endregion

		private void OnFileSensorAfterCheck(object pSender, CheckEventArgs pArgs)
		{
			pArgs.PersistResult = true;
		}

		private void OnFileSensorBeforePersist(object pSender, CheckEventArgs pArgs)
		{
			// ContentNumeric is cleared along with Content, so no parsed value from unsaved
			// content is stored.
			if (WatchConfig.IsService && PersistContent == false)
			{
				FileSensorData.Content = string.Empty;
				FileSensorData.ContentNumeric = null;
			}
		}

		#region Methods

		/// <summary>
		/// All derived IntervalSensors must implement
		/// a method for creating the specific SensorData object.
		/// </summary>
		/// <returns></returns>
		public override SensorData CreateSensorData()
		{
			// The FileSensorData property casts SensorData to this type, so this override must
			// keep returning FileSensorData.
			return new FileSensorData();
		}

		public override Condition CreateDefaultCondition()
		{
			var condition = new ConditionRelation();

			condition.Name = Properties.Resources.FileSensorDefaultCondition;
			condition.Description = String.Format(CultureInfo.CurrentCulture, Properties.Resources.CommonDefaultConditionFor, Name, GetType().Name);

			//arbitrary default value: send mail if size is greater than 100 MB
			condition.PropertyName = "Size";
			condition.Operator = ConditionOperator.GREATER;
			// 1024 * 1024 * 100 gives 104857600 bytes (100 MiB), stored as text formatted in the
			// current culture.
			var cond = 1024 * 1024 * 100.0d;
			condition.Value = cond.ToString(CultureInfo.CurrentCulture);
			condition.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);

			return condition;
		}

		/// <summary>
		/// Gets the file information of <paramref name="pFilePath"/> and
		/// saves these information in the FileSensorData
		/// </summary>
		/// <param name="pFilePath"></param>
		private void GetFileInformation(string pFilePath)
		{
			// FileInfo.Length throws FileNotFoundException for a missing file, which Check turns
			// into an ERROR result.
			var fileInfo = new FileInfo(pFilePath);
			FileSensorData.FullPath = fileInfo.FullName;
			FileSensorData.Extension = fileInfo.Extension;
			FileSensorData.Size = fileInfo.Length;
			FileSensorData.CreationTime = fileInfo.CreationTime;
			FileSensorData.LastWrite = fileInfo.LastWriteTime;
			FileSensorData.LastAccess = fileInfo.LastAccessTime;
		}

		public override CheckResult Check()
		{
			// An empty UncPath yields WARNING before any file access is attempted.
			var filePath = UncPath;
			if (String.IsNullOrEmpty(filePath))
				return new CheckResult(Properties.Resources.InvalidMachineName, SensorStatus.WARNING);

			try
			{
				GetFileInformation(filePath);
				// BitConverter yields "AB-CD-…"; removing the dashes leaves 32 uppercase hex
				// characters.
				using (var fileStream = File.OpenRead(filePath))
				using (var md5Hasher = MD5.Create())
					FileSensorData.MD5Checksum = BitConverter.ToString(md5Hasher.ComputeHash(fileStream)).Replace("-", String.Empty);

				// The file is read as text only when content is persisted or some condition uses
				// ContentBytes.
				if (m_PersistContent || IsPropertyUsed((FileSensorData fsd) => fsd.ContentBytes))
				{
					// The true argument lets the reader detect the encoding from a byte order
					// mark.
					using (var content = new StreamReader(filePath, true))
					{
						FileSensorData.Content = content.ReadToEnd();
						if (!String.IsNullOrEmpty(FileSensorData.Content))
						{
							var parsed = 0.0d;
							// TryParse uses the current culture: "42" gives 42.0, while "abc"
							// leaves ContentNumeric unchanged.
							if (Double.TryParse(FileSensorData.Content, out parsed))
								FileSensorData.ContentNumeric = parsed;
						}
					}
				}
			}
			catch (FileNotFoundException fileNotFound)
			{
				// This catch must stay ahead of the IOException catch, because
				// FileNotFoundException derives from IOException.
				return new CheckResult(Properties.Resources.FileNotFound, fileNotFound, SensorStatus.ERROR);
			}
			catch (OutOfMemoryException outOfMemoryEx)
			{
				return new CheckResult(outOfMemoryEx.Message, SensorStatus.ERROR);
			}
			catch (IOException ioException)
			{
				if (filePath.StartsWith(@"\\", StringComparison.Ordinal))
				{
					// For "\\srv\share\f.txt", the first non-empty segment is "srv".
					var machineName = filePath.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries)[0];

					// The check probes the SMB (445), NetBIOS session (139), NFS (2049) and
					// portmapper (111) ports in turn. It returns WARNING only when none of them
					// answers.
					if (!IsServiceAvailable(machineName, 445))
					{
						if (!IsServiceAvailable(machineName, 139))
						{
							if (!IsServiceAvailable(machineName, 2049))
							{
								if (!IsServiceAvailable(machineName, 111))
								{
									return new CheckResult(ioException.Message, ioException, SensorStatus.WARNING);
								}
							}
						}
					}
				}

				//we have no access to the file and have 
				//therefor some information about the file missing. Thus
				//its not null. Persistent information is not available.
				FileSensorData.Content = ioException.Message;
				// ERROR is returned only when content or the checksum is needed. Otherwise the
				// check ends OK with the metadata gathered before the failure.
				FileSensorData.MD5Checksum = String.Empty;
				if (m_PersistContent
					|| IsPropertyUsed((FileSensorData fsd) => fsd.ContentBytes)
					|| IsPropertyUsed((FileSensorData fsd) => fsd.MD5Checksum))
				{
					logger.WarnFormat(Properties.Resources.Sensor_UnableToOpenFileForReading, filePath);
					return new CheckResult(ioException.Message, SensorStatus.ERROR);
				}
			}

			return new CheckResult(SensorStatus.OK);
		}

		[Description("Migrates the database schema to the most current version")]
		public static void MigrateSchema(IConfigureNHibernate pIConfigureNHibernate, NHibernate.ISession pSession)
		{
			// This ensures a binary column exists in the table named by the lowercased
			// "filesensordata".
			pIConfigureNHibernate.CreateIfNotExists(pSession, nameof(FileSensorData).ToLowerInvariant(), Properties.Resources.FileSensorPropertyContentBytes, new NHibernate.SqlTypes.SqlType(System.Data.DbType.Binary));
			pIConfigureNHibernate.CreateIfNotExists(pSession, typeof(ActionNotificationNetSend).Name, Properties.Resources.CommandButtonOk, new NHibernate.SqlTypes.SqlType(System.Data.DbType.Boolean));
		}

		[Browsable(false)]
		public override IEnumerable<string> SettingsHints
		{
			get
			{
				// Returns the hints from the last SettingsInvalid evaluation, which is an empty
				// array until that property is first read.
				return m_SettingsHints;
			}
		}

		private string[] m_SettingsHints = new string[] { };

		public override SettingsStatus SettingsInvalid
		{
			get
			{
				if (String.IsNullOrEmpty(ScanPath))
				{
					SettingsValidDeactivateTest = true;
					return SettingsStatus.Invalid;
				}

				if (ScanPath.Equals(@"http://"))
				{
					SettingsValidDeactivateTest = true;
					return SettingsStatus.Invalid;
				}
				SettingsValidDeactivateTest = false;

				// The base status is read first so that its hints can be copied. Its status is
				// returned only if this class finds the path valid.
				var base_SettingsInvalid = base.SettingsInvalid;
				var new_SettingsHints = new List<string>();
				foreach (var hint in base.SettingsHints)
					new_SettingsHints.Add(hint);

				var status = SettingsStatus.Valid;
				if (ScanPath == null)
				{
					status = SettingsStatus.Invalid;
					new_SettingsHints.Add(Properties.Resources.FileSensorInvalidPath);
				}

				Uri uri;
				// "C:\f.txt" and "\\srv\share" parse as absolute file URIs, while a relative path
				// such as "data\f.txt" fails.
				if (!Uri.TryCreate(ScanPath, UriKind.Absolute, out uri))
				{
					status = SettingsStatus.Invalid;
					new_SettingsHints.Add(Properties.Resources.FileSensorInvalidPath);
				}
				m_SettingsHints = new_SettingsHints.ToArray();
				if (status == SettingsStatus.Valid)
					return base_SettingsInvalid;

				return status;
			}
		}

		#endregion

		/// <summary>
		/// Stores the content of the file temporarily
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public virtual FileSensorData FileSensorData
		{
			get
			{
				// Valid only because CreateSensorData returns FileSensorData.
				return (FileSensorData)SensorData;
			}
		}

		/// <summary>
		/// Should only be true if you want the file content persisted.
		/// Persisting the file content allows you to compare the file content
		/// based on information the file sensor provides.
		/// </summary>
		[Browsable(false)]
		[NHibernate.Mapping.Attributes.Property]
		[Visibility(Visibility.None)]
		public virtual bool PersistContent
		{
			get { return m_PersistContent; }
			set
			{
				// The change notification is raised even when the value is unchanged.
				m_PersistContent = value;
				OnPropertyChanged(cPropertyPersistContent);
			}
		}

		#region IProvideSetup Members

		[TemplateEngineSource("Information", "Sensor")]
		public override string Information
		{
			get
			{
				// When no ScanPath is set, the resource text for an unspecified value is shown.
				return string.Format(CultureInfo.CurrentCulture, Properties.Resources.FileSensorInformation,
					ScanPath ?? Properties.Resources.CommonUnspecifiedValue);
			}
		}

		#endregion
	}
}
