/*
 * Watches a directory tree with a FileSystemWatcher and turns each event whose full path matches
 * the filter patterns into sensor data, which then runs through the linked conditions and may be
 * persisted. The lifetime methods drive it: LifetimeInitialize validates the settings through
 * SettingsInvalid, wires one shared handler to the events whose trigger flags are set, and starts
 * the watcher. LifetimeDestruct detaches those same handlers. A setup failure takes the same
 * ProcessSensorData path as real events, carrying an error status. The watcher is released only by
 * an explicit Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Resources;
using Cysaren.ServerSentinel.Core.Sensorcontrols;
using Cysaren.ServerSentinel.Core.Text.PatternMatching;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Service;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
	[SentinelObject(Group = SensorGroupEnum.Harddisk
		, TestButtonEnabled = false, HelpUrl = "Sensors_FileSystemSensor.html")]
	[JoinedSubclass(0, ExtendsType = typeof(Sensor))]
	[Key(1, Column = "Sensor_Id")]
	[SensorEditor(typeof(EditFileSystemSensor))]
	public class FileSystemSensor : Sensor, IEventbasedSensor, IDisposable
	{
		private FileSystemWatcher m_Watcher = new FileSystemWatcher();
		private const int cPathLength = 1024;
		private string m_Path;
		private ICollection<PatternBase> m_FilterPatterns = new HashSet<PatternBase>();
		private NotifyFilters m_NotifyFilters;
		/// <summary>
		/// Stays empty until SettingsInvalid is first read, because only that getter fills it.
		/// </summary>
		private string[] m_SettingsHints = new string[0];
		private static readonly log4net.ILog cLogger = log4net.LogManager.GetLogger(typeof (FileSystemSensor)); 
		private bool m_Disposed;

		public override LifetimeOperation LifetimeOperation
		{
			get { return LifetimeOperation.EventCollector; }
		}

		#region Settings

		[Property]
		public virtual bool TriggerOnCreate { get; set; }

		[Property]
		public virtual bool TriggerOnDelete { get; set; }

		[Property]
		public virtual bool TriggerOnRename { get; set; }

		[Property]
		public virtual bool TriggerOnChange { get; set; }

		[Property]
		public virtual NotifyFilters NotifyFilters {
			get { return m_NotifyFilters; }
			set { m_NotifyFilters = value; }
		}

		[Property]
		public virtual string Path
		{
			get { return m_Path; }
			set
			{
				// A null or empty value is ignored, so the earlier path is kept rather than
				// cleared.
				if (value.IsNullOrEmpty())
					return;

				// The limit is inclusive: a 1023-character path is accepted and a 1024-character
				// one throws.
				if (value.Length >= cPathLength)
					throw new ArgumentException(string.Format(
						System.Globalization.CultureInfo.CurrentCulture,
						Properties.Resources.PathLongerThanMAXPATH
						, cPathLength), "value");

				m_Path = value;
			}
		}

		[Set(
			Table = "FileSystemSensor_FilterPatterns"
			, Lazy = CollectionLazy.Extra
			, Access = "nosetter.pascalcase-m-underscore")]
		[Key(1)]
		[Element(2
			, TypeType = typeof(PatternUserType))]
		[Column(3
			, Name = "Pattern")]
		[Column(4
			, Name = "Type")]
		[Column(5
			, Name = "Active")]
		[Column(6
			, Name = "Discriminator")]
		[XmlIgnore]
		public virtual ICollection<PatternBase> FilterPatterns
		{
			get { return m_FilterPatterns; }
		}

		/// <summary>
		/// Array surrogate of FilterPatterns for XML serialization, since the mapped collection has
		/// no setter.
		/// </summary>
		[XmlArray(ElementName = "FilterPatterns")]
		public virtual PatternBase[] FilterPatternsDoNotUse
		{
			// Returns a snapshot array, so editing the array does not change the patterns.
			get { return m_FilterPatterns.ToArray(); }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				// Replaces all patterns rather than merging them; a null value throws before
				// anything is cleared.
				m_FilterPatterns.Clear();
				foreach (PatternBase e in value)
					m_FilterPatterns.Add(e);
			}
		}

		public override SettingsStatus SettingsInvalid
		{
			get
			{
				// Starts from the base class hints, and each failed check below adds its own hint,
				// so several problems are reported together.
				var hints = base.SettingsHints.ToList();
				var status = SettingsStatus.Valid;

				if (Path == null)
				{
					status = SettingsStatus.Invalid;
					hints.Add(Properties.Resources.FileSystemSensor_SettingsHintsDirectory);
				}
				else if ((!System.IO.Path.IsPathRooted(Path) | Path.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) & !Path.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
				{
					status = SettingsStatus.Invalid;
					hints.Add(Properties.Resources.FileSystemSensor_SettingsHintsRelativePath);
				}
				else if (Path.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
				{
					status = SettingsStatus.Invalid;
					hints.Add(Properties.Resources.FileSystemSensor_SettingsHintsDirectory);
				}
				else if (!Path.StartsWith(@"\)", StringComparison.OrdinalIgnoreCase)
					&& Directory.GetDirectoryRoot(Path).Contains(Path))
				{
					Path = Directory.GetDirectoryRoot(Path);
				}

				// At least one trigger flag is needed, since each flag decides whether a watcher
				// event gets a handler.
				if (!(TriggerOnChange | TriggerOnCreate | TriggerOnDelete | TriggerOnRename))
				{
					status = SettingsStatus.Invalid;
					hints.Add(Properties.Resources.FileSystemSensor_SettingsHintsTrigger);
				}

				// A zero NotifyFilters value selects no kinds of change to watch, so it counts as
				// invalid.
				if ((int) NotifyFilters == 0)
				{
					status = SettingsStatus.Invalid;
					hints.Add(Properties.Resources.FileSystemSensor_SettingsHintsNotifyFilter);
				}

				// Caches the hints for SettingsHints, which shows the result of the most recent
				// evaluation only.
				m_SettingsHints = hints.ToArray();

				return status;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public override IEnumerable<string> SettingsHints
		{
			get { return m_SettingsHints; }
		}

		#endregion

		public override SensorData CreateSensorData()
		{
			return new FileSystemSensorData();
		}

		public virtual void ClearRegexFilter()
		{
			m_FilterPatterns.Clear();
		}

		public override bool LifetimeInitialize()
		{
			if (!base.LifetimeInitialize())
				return false;

			// Setup is refused unless the settings evaluate as valid, which also refreshes
			// SettingsHints.
			if (SettingsInvalid != SettingsStatus.Valid)
				return false;

			SensorData sensorData;

			try
			{
				m_Watcher.Path = Path;
				// Subdirectories are always included, so events from the whole tree reach
				// OnChange.
				m_Watcher.IncludeSubdirectories = true;
				m_Watcher.NotifyFilter = NotifyFilters;

				if (TriggerOnCreate)
					m_Watcher.Created += OnChange;

				if (TriggerOnDelete)
					m_Watcher.Deleted += OnChange;

				if (TriggerOnRename)
					m_Watcher.Renamed += OnChange;

				if (TriggerOnChange)
					m_Watcher.Changed += OnChange;
				
				// Enabled only after the handlers are attached, so no event can arrive before
				// OnChange is wired.
				m_Watcher.EnableRaisingEvents = true;
			}
			catch (FileNotFoundException ex)
			{
				// The failure is logged and also sent through ProcessSensorData with an ERROR
				// status, so conditions see it just as they see a normal result.
				cLogger.InfoFormat(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DirectorySensorInvalidPath, ex.Message);
				sensorData = CreateSensorData();
				sensorData.CheckExceptionMessage = new SensorCheckExceptionMessage(ex);
				sensorData.SevereException = ex;
				sensorData.StatusFlag = SensorStatus.ERROR;
				ProcessSensorData(sensorData);
				return false;
			}
			catch (ArgumentException ex)
			{
				cLogger.InfoFormat(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DirectorySensorInvalidPath, ex.Message);
				sensorData = CreateSensorData();
				sensorData.CheckExceptionMessage = new SensorCheckExceptionMessage(ex);
				sensorData.SevereException = ex;
				sensorData.StatusFlag = SensorStatus.ERROR;
				ProcessSensorData(sensorData);
				return false;
			}

			return true;
		}

		public override void LifetimeDestruct()
		{
			base.LifetimeDestruct();

			m_Watcher.EnableRaisingEvents = false;

			// Each removal is guarded by the same flag as in LifetimeInitialize, so the trigger
			// flags must not change between the two calls or the handlers will not match.
			if (TriggerOnCreate)
				m_Watcher.Created -= OnChange;

			if (TriggerOnDelete)
				m_Watcher.Deleted -= OnChange;

			if (TriggerOnRename)
				m_Watcher.Renamed -= OnChange;

			if (TriggerOnChange)
				m_Watcher.Changed -= OnChange;
		}

		/// <summary>
		/// Runs on the watcher's own thread and is shared by all four event kinds.
		/// </summary>
		private void OnChange(
			object pSender
			, FileSystemEventArgs pEventArgs)
		{
			FileSystemSensorData sensorData;

			// Events whose full path matches no filter pattern are dropped without producing any
			// data.
			if (m_FilterPatterns.IsMatch(pEventArgs.FullPath))
			{
				sensorData = new FileSystemSensorData();
				// Stores the change type name, for example "Created" or "Renamed"; for renames
				// FullPath is the new path.
				sensorData.Event = pEventArgs.ChangeType.ToString();
				sensorData.Path = pEventArgs.FullPath;
			}
			else
			{
				return;
			}

			ProcessSensorData(sensorData);
		}

		/// <summary>
		/// Locks the instance, so concurrent watcher events and the setup error path never
		/// interleave while they replace SensorData.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void ProcessSensorData(SensorData pSensorData)
		{
			// SensorData is set before the check and condition handlers run because they read it
			// from this sensor.
			SensorData = pSensorData;
			SensorData.DataOrigin = this;

			var checkEventArgs = new CheckEventArgs(this);

			OnAfterCheck(checkEventArgs);

			var exceptions = new List<ConditionEvaluationException>();
			var conditionEventArgs = new ConditionEventArgs(this);

			bool foundNonSticky = ProcessConditions(exceptions, conditionEventArgs);

			// Persistence depends on the PersistResult flag that the after-check handlers may set.
			if (checkEventArgs.PersistResult)
				PersistCheckResult(pSensorData, true);

			ResetAvailability();

			// Condition errors are logged only when a non-sticky condition was found as well.
			if (foundNonSticky && exceptions.Count > 0)
			{
				cLogger.Error(ActionExecute.LogHasErrors);
				foreach (ConditionEvaluationException ex in exceptions)
				{
					cLogger.Error(ex.Message);
					cLogger.DebugFormat(RegistrySettings.LogExceptionStackTrace, ex.StackTrace);
				}
			}
		}

		#region Destructor - IDispose

		~FileSystemSensor()
		{
			// The finalizer passes false, so only an explicit Dispose releases the watcher.
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool pDisposing)
		{
			// The flag makes repeated Dispose calls do nothing.
			if (!m_Disposed)
			{
				if (pDisposing)
				{
					if (m_Watcher != null)
					{
						m_Watcher.Dispose();
						m_Watcher = null;
					}
				}

				m_Disposed = true;
			}
		}
		#endregion
	}
}
