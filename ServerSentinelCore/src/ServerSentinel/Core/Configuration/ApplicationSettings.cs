/*
 * Stores application settings as name/value rows in the database through NHibernate and exposes
 * each setting as a static property with a typed value. Reads go through GetValue, which opens its
 * own session per call and returns an empty string when no row matches. Writes go through
 * SetValue, which updates or inserts the row while holding the shared session lock. Most typed
 * properties load once into a static field marked by a sentinel (-1, null or a non-positive span)
 * and write a default back when the stored text is missing or unparseable. Credit and Price are
 * reread on every get, while TempCredit and TempPrice hold edited values until SaveSMSSettings
 * stores them or RevertTempSetting reloads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using log4net;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Mapping.Attributes;
using NHibernate.Exceptions;
using Cysaren.DataModel;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Components;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.IO;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.Core.Configuration
{
	#region Class ApplicationSettings =============================================

	/// <summary>
	/// Database class for entity ApplicationSettings.
	/// </summary>
	[Class()]
	public class ApplicationSettings : IIdentifiable
	{
		#region Private variables ---------------------------------------------

		private static readonly ILog cLogger = LogManager.GetLogger(typeof(ApplicationSettings));

		public const string cApplicationName				= "ServerSentinel";
		public const string cApplicationDisplayName			= "ServerSentinel";
		public const string cPublisherName					= "Northwind Labs";
		public const string cCopyright						= "Copyright © Northwind Labs 2013";

		public const string cServiceName					= "ServerSentinelService";

		public const string cHostGuiExeName					= "Wcf32BitHostGUI.exe";
		public const string cHostServiceExeName				= "Wcf32BitHostService.exe";
		public const string cImpersonationServiceExeName	= "WcfImpersonationService.exe";
		public const string cImpersonationServiceExeNameHardDiskHealth = "WcfImpersonationServiceHardDiskHealth.exe";

		// The two constants below identify the product article
		internal const int cApplicationArticleGroupId		= 17;
		internal const int cApplicationArticleNumber			= 600;

		private const string cApplicationMajorVersion		= "3";
		private const string cApplicationMinorVersion		= "2";
		private const string cApplicationBugfixVersion		= "2";
		private const string cApplicationBuildVersion		= "339";

		public const string cApplicationVersionStringShort	= cApplicationMajorVersion + "." + cApplicationMinorVersion;
		public const string cApplicationVersionStringLong	= cApplicationVersionStringShort + "." + cApplicationBugfixVersion;
		public const string cApplicationVersionStringFull	= cApplicationVersionStringLong + "." + cApplicationBuildVersion;
		private static readonly Version cApplicationVersionFull = new Version(cApplicationVersionStringFull);

		#region Max Wait Time ---------------------------------------------

		private const int cDefaultMaximumWaitTime = 60 * 1000; // 60 Sekunden
		
		/// <summary>
		/// The c-prefixed strings in these regions are the Name values under which GetValue and
		/// SetValue find each setting's row.
		/// </summary>
		private const string cMaximumWaitTime = "MaximumWaitTime";
		/// <summary>
		/// -1 means not loaded yet; the getter reads the database only while the field holds -1.
		/// </summary>
		private static int m_MaximumWaitTime = -1;

		#endregion Max Wait Time ---------------------------------------------

		#region Version ---------------------------------------------------

		private const string cVersion		= "Version";
		/// <summary>
		/// Stays null until GetDatabaseVersion finds a version row or SetDatabaseVersion stores
		/// one; after that, GetDatabaseVersion returns it without querying.
		/// </summary>
		private static Version m_DatabaseVersion;
		#endregion Version ---------------------------------------------------

		#region Credit ---------------------------------------------------

		private static readonly decimal cDefaultCredit = 0;

		private const string cCredit		= "Credit";
		/// <summary>
		/// Credit reads the database on every get, so this field only holds the last parsed or
		/// assigned value. m_TempCredit uses -1 to mean it has not been copied from Credit yet.
		/// </summary>
		private static decimal m_Credit = -1;
		private static decimal m_TempCredit = -1;

		#endregion Credit ---------------------------------------------------

		#region Price ---------------------------------------------------

		/// <summary>
		/// Default price of one hundredth, stored as "0.01" because it is written with the
		/// invariant culture.
		/// </summary>
		private static readonly decimal cDefaultPrice = new decimal(.01);
		
		private const string cPrice		= "Price";
		private static decimal m_Price = -1;
		private static decimal m_TempPrice = -1;

		#endregion Price ---------------------------------------------------

		#region UseSOS ---------------------------------------------------
		
		private const string cUseSOS	= "UseSOS";
		private const bool cDefaultUseSpaceObServer = true;
		/// <summary>
		/// Null means not loaded; the getter fills it on first use.
		/// </summary>
		private static bool? m_UseSOS		= null;

		#endregion UseSOS ---------------------------------------------------

		#region ActionLogPurgeInterval ------------------------------------

		private const int cDefaultActionLogPurgeInterval = 60;

		private const string cActionLogPurgeInterval	= "ActionLogPurgeInterval";
		/// <summary>
		/// -1 means not loaded; once the getter has filled it, the database is not read again.
		/// </summary>
		private static int m_ActionLogPurgeInterval	= -1;

		#endregion ActionLogPurgeInterval ------------------------------------

		#region LastTimeActionLogPurge ------------------------------------

		private const string cLastTimeActionLogPurge	= "LastTimeActionLogPurge";

		private static DateTime? m_LastTimeActionLogPurge = null;
		private static readonly DateTime cDatabaseDateTimeMinValue;
		/// <summary>
		/// The static constructor sets the fixed lowest date that DatabaseDateTimeMinValue exposes.
		/// </summary>
		static ApplicationSettings()
		{
			cDatabaseDateTimeMinValue = new DateTime(1970, 1, 1);
		}

		#endregion LastTimeActionLogPurge ------------------------------------

		#region ImpersonationServiceTimeout ------------------------------

		private const string cImpersonationServiceTimeout = "ImpersonationServiceTimeout";
		private static readonly TimeSpan cDefaultImpersonationServiceTimeout = TimeSpan.FromMinutes(6);
		/// <summary>
		/// A negative span marks the value as not loaded. The getter reloads whenever the field is
		/// zero or negative, so a stored zero is read again on every get.
		/// </summary>
		private static TimeSpan m_ImpersonationServiceTimeout = TimeSpan.FromMilliseconds(-1);

		#endregion ImpersonationServiceTimeout ----------------------------

		#region Powershell -------------------------------------------------

		private const string cPowerShellPath = "PowerShellPath";
		private const string cDefaultPowerShellPath = @"C:\Windows\System32\WindowsPowerShell\v1.0\powershell.exe";
		/// <summary>
		/// Null means not loaded; the getter tests only for null, so an empty string assigned
		/// through the setter is returned as it is.
		/// </summary>
		private static string m_PowerShellPath = null;

		#endregion Powershell -------------------------------------------------

		#region VBScript -------------------------------------------------

		private const string cVBScriptPath = "VBScriptPath";
		private const string cDefaultVBScriptPath = @"C:\Windows\System32\cscript";
		/// <summary>
		/// The getter treats both null and empty as not loaded, so an empty path assigned here is
		/// replaced by the stored or default path on the next read.
		/// </summary>
		private static string m_VbScriptPath = null;

		#endregion VBScript -------------------------------------------------


		#region Database Object Id ------------------------------------------

		/// <summary>
		/// -1 matches the UnsavedValue declared on Id, which tells NHibernate that the row is new
		/// and has to be inserted.
		/// </summary>
		private long m_Id = -1;

		#endregion Database Object Id ---------------------------------------

		#region Database Name -----------------------------------------------

		private string m_Name = String.Empty;

		#endregion Database Name --------------------------------------------

		#region Database Value --------------------------------------------

		private string m_Value = String.Empty;

		#endregion Database Value ------------------------------------------

		#region Database LastChanged ------------------------------------------

		private DateTime? m_LastChanged = null;

		#endregion Database LastChanged ------------------------------------------

		#endregion Private variables ------------------------------------------

		#region Public properties ---------------------------------------------

		public static string ApplicationVersionString
		{
			get { return ApplicationVersion.ToString(); }
		}

		public static Version ApplicationVersion
		{
			get
			{
				return ApplicationSettings.cApplicationVersionFull;
			}
		}

		/// <summary>
		/// Url of the publisher homepage.
		/// </summary>
		public static string PublisherUrl
		{
			get
			{
				// The language comes from the current thread culture's two-letter code: German
				// cultures get the German page, and every other culture gets the English one.
				if (new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name).TwoLetterISOLanguageName.Equals("de", StringComparison.CurrentCultureIgnoreCase))
				{
					return Resources.ActionExecute.cPublisherUrlGerman;
				}
				else
				{
					return GridViewConfig.cPublisherUrlEnglish;
				}
			}
		}

		/// <summary>
		///  Url of the application page
		/// </summary>
		public static string ApplicationUrl
		{
			get
			{
				string lUrlFormat = Resources.ActionExecute.cApplicationUrl;
				string lLanguage;

				if (new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name).TwoLetterISOLanguageName.Equals("de", StringComparison.CurrentCultureIgnoreCase))
				{
					lLanguage = ReflectionDefinitions.cApplicationUrlGerman;
				}
				else
				{
					lLanguage = ExportableExtensionsFunctions.cApplicationUrlEnglish;
				}

				// The resource text is used as a format: {0} receives the language code and {1}
				// the lower-cased application name, for example "de" and "serversentinel".
				return String.Format(System.Globalization.CultureInfo.CurrentCulture, lUrlFormat,
									 lLanguage, cApplicationName.ToLower(System.Globalization.CultureInfo.CurrentCulture));
			}
		}

		public static string RegistryNamespace
		{
			get
			{
				return Resources.ActionExecute.cProductPath;
			}
		}

		public static string RegistryListViewNamespace
		{
			get
			{
				// Sub-keys are built by plain concatenation with the product path; no separator is
				// added here.
				return ApplicationSettings.RegistryNamespace + Resources.ActionExecute.cRegKeyListViews;
			}
		}

		public static string ErrorRegistryKey
		{
			get
			{
				return ApplicationSettings.RegistryNamespace + Resources.ActionExecute.cErrorLogKey;
			}
		}

		public static string RegistryDataOptions
		{
			get
			{
				return RegistryNamespace + Resources.ActionExecute.cRegistryKeyOptions;
			}
		}

		public static string EMailAddress
		{
			get
			{
				if (ApplicationSettings.IsBrandingVersion == true)
				{
					return ExportableExtension.cBrandingEMailHelp;
				}
				else
				{
					return ListViewHistory.cEMailHelp;
				}
			}
		}

		public static string ServiceDisplayName
		{
			get
			{
				return CodeGenerationException.cServiceDisplayName;
			}
		}

		public static string ServiceExe
		{
			get
			{
				return Entity.cServiceExe;
			}
		}

		public static string AppExe
		{
			get
			{
				return DatabaseAllocationMapException.cAppExe;
			}
		}

		public static string ServiceProcessName
		{
			get
			{
				// The process name is the exe name up to its first dot; for example,
				// "ServerSentinelService.exe" gives "ServerSentinelService".
				return ServiceExe.Split('.')[0];
			}
		}

		public static System.Drawing.Icon ApplicationIcon
		{
			get
			{
				if (ApplicationSettings.IsBrandingVersion == false)
				{
					return Cysaren.ServerSentinel.Core.Properties.Resources.Server_Sentinel;
				}
				else
				{
					return Cysaren.ServerSentinel.Core.Properties.Resources.Client_Sentinel;
				}
			}
		}

		public static bool IsBrandingVersion
		{
			get
			{
				// Fixed to false, so EMailAddress and ApplicationIcon always take their
				// non-branded branch.
				return false;
			}
		}

		public static bool NeedMigration
		{
			get;
			set;
		}
		#endregion

		#region Public methods ------------------------------------------------

		/// <summary>
		/// Path where the application is stored.
		/// Same as Application.ExecutablePath but without the exe name itself.
		/// </summary>
		public static string ApplicationBasePath
		{
			get
			{
				// Taken from the location of the assembly that contains this code, not from the
				// process that loaded it.
				return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			}
		}

		public static string ApplicationDataPath
		{
			get
			{
				// The product folder is created on first access, so callers can write into the
				// returned path at once.
				string result = Paths.GetProductPath(Environment.SpecialFolder.ApplicationData, Resources.ActionExecute.ApplicationRegistryFolder);

				if (Directory.Exists(result) == false)
				{
					Directory.CreateDirectory(result);
				}

				return result;
			}
		}

		public static string CommonApplicationDataPath
		{
			get
			{
				// Same as ApplicationDataPath, but under the machine-wide application data folder.
				string result = Paths.GetProductPath(Environment.SpecialFolder.CommonApplicationData, Resources.ActionExecute.ApplicationRegistryFolder);

				if (Directory.Exists(result) == false)
				{
					Directory.CreateDirectory(result);
				}

				return result;
			}
		}
		#endregion

		#region Constructors & Singleton interface methods --------------------

		/// <summary>
		/// Gives the shared core object its product name, version, article numbers and trial
		/// component, then initializes it with those values already set.
		/// </summary>
		public static void InitializeJamUtils()
		{
			JamUtilsCore.CoreObject.Image						= Cysaren.ServerSentinel.Core.Properties.Resources.icon_32;
			JamUtilsCore.CoreObject.Product						= ExportableExtension.cRootRegistryFolderDefinition;
			JamUtilsCore.CoreObject.ProductVarName				= Transaction.cRootRegistryFolderDefinition;
			JamUtilsCore.CoreObject.Version						= ApplicationSettings.ApplicationVersion;
			JamUtilsCore.CoreObject.ExtendedVersionInfo			= Evaluation.GetExtendedVersionInformation;

			JamUtilsCore.CoreObject.ArticleNumber				= ApplicationSettings.cApplicationArticleNumber;
			JamUtilsCore.CoreObject.ArticleGroupId				= ApplicationSettings.cApplicationArticleGroupId;

			JamUtilsCore.CoreObject.TrialComponent				= Evaluation.Trial;

			JamUtilsCore.Initialize(true);
		}

		public static void InitializeApplicationSettings()
		{
			// Trigger settings loading and cache
			Decimal ldDummy = MaximumWaitTime;
			ldDummy = Credit;
			ldDummy = Price;
			Boolean lbDummy = UseSOS;
		}

		#endregion Constructors & Singleton interface methods -----------------

		#region Property definitions ------------------------------------------

		#region Property Id -------------------------------------------------

		[Id(0, Name = "Id", UnsavedValue = "-1", Column = "Id", Type = "Int64", Length = 10)]
		[Generator(1, Class = "native")]
		public virtual long Id
		{
			get
			{
				return m_Id;
			}
			set
			{
				m_Id = value;
			}
		}

		#endregion

		#region Property Name -----------------------------------------

		/// <summary>
		/// Name is the key that every lookup below filters on; lookups take only the first matching
		/// row, so duplicate names are never merged.
		/// </summary>
		[Property(Length = 1024)]
		public virtual string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		#endregion Property Name -------------------------------------

		#region Property Value ------------------------------------------

		[Property(Length = 1024)]
		public virtual string Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}

		#endregion Property Value ------------------------------------------
		#region Property LastChanged ------------------------------------------

		[Property()]
		public virtual DateTime? LastChanged
		{
			get
			{
				return m_LastChanged;
			}
			set
			{
				m_LastChanged = value;
			}
		}


		#endregion Property LastChanged ------------------------------------------
		#endregion Property definitions ---------------------------------------

		#region Constructors -------------------------------------------------

		public ApplicationSettings()
		{
			// Only construction stamps LastChanged with local time; SetValue changing the Value of
			// an existing row leaves the earlier stamp.
			LastChanged = DateTime.Now;
		}

		#endregion Constructors ----------------------------------------------

		/// <summary>
		/// Constructor with parameters
		/// </summary>
		/// <param name="pKey"></param>
		/// <param name="pValue"></param>
		public ApplicationSettings(string pKey, string pValue)
			:
			this()
		{
			Name	= pKey;
			Value	= pValue;
		}

		#region Interface extensions ----------------------------------------

		#region Application Settings persistence handling -------------------

		/// <summary>
		/// Static function for accessing the settings
		/// </summary>
		/// <param name="pSettingsKey"></param>
		/// <returns></returns>
		public static string GetValue(string pSettingsKey)
		{
			// Returns empty when the session factory is null, when no row matches, or when
			// WatchConfigCreationException is raised; any other exception propagates to the
			// caller.
			string lResult = string.Empty;

			try
			{
				if (WatchConfig.Instance.SessionFactory != null)
				{
					using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
					{
						// The read runs in a read-committed transaction that is disposed without a
						// commit.
						using (ITransaction lObject = session.BeginTransaction(IsolationLevel.ReadCommitted))
						{
							var query = session.Query<ApplicationSettings>().Where(x => x.Name == pSettingsKey);

							List<ApplicationSettings> records = query.ToList();
							if ((records != null) &&
								(records.Count > 0))
							{
								// When several rows share the key, only the first one returned is
								// used.
								ApplicationSettings lSettings = records[0];

								lResult = lSettings.Value;
							}
						}
					}
				}
			}
			catch (WatchConfigCreationException)
			{
				return String.Empty;
			}
			return lResult;
		}

		/// <summary>
		/// Static function for handling the settings
		/// </summary>
		/// <param name="pSettingsKey"></param>
		/// <param name="pValue"></param>
		public static void SetValue(string pSettingsKey, string pValue)
		{
			try
			{
				if (WatchConfig.Instance.SessionFactory != null)
				{
					// The shared session lock is held for the whole read-modify-write, so writers
					// that take the same lock cannot interleave their lookups and saves.
					using (WatchConfig.Instance.SessionAccess.Lock)
					{
						using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
						{
							using (ITransaction lObject = session.BeginTransaction(IsolationLevel.ReadCommitted))
							{
								var query = session.Query<ApplicationSettings>().Where(x => x.Name == pSettingsKey);

								List<ApplicationSettings> records = query.ToList();

								ApplicationSettings lSettings = null;

								// Failures while saving or committing are passed to the
								// database-locked handler, and if that handler throws, only a
								// warning is logged. Such failures therefore never reach the
								// caller, while failures opening the session or querying do,
								// except WatchConfigCreationException.
								try
								{
									if ((records != null) &&
											(records.Count > 0))
									{
										lSettings = records[0];
									}
									else
									{
										// Entity doesn't exist, create
										lSettings = new ApplicationSettings(pSettingsKey, pValue);

										session.SaveOrUpdate(lSettings);
										lObject.Commit();
										return;
									}

									// An existing row gets the new text and is saved within the
									// same transaction that loaded it.
									lSettings.Value = pValue;

									session.SaveOrUpdate(lSettings);
									lObject.Commit();
								}
								catch (Exception lException2)
								{
									try
									{
										ExceptionHandler.HandleDatabaseLockedException<ApplicationSettings>(lException2, lSettings);
									}
									catch (Exception lException3)
									{
										ApplicationSettings.cLogger.Warn(
											String.Format(System.Globalization.CultureInfo.InvariantCulture,
																Cysaren.ServerSentinel.Core.Resources.ActionExecute.cExceptionApplicationSettingsNotSet,
																pSettingsKey, pValue), lException3);
									}
								}
							}
						}
					}
				}
			}
			catch (WatchConfigCreationException)
			{
				return;
			}				
		}
		#endregion



		#region MaximumWaitTime ------------------------------------------

		public static int MaximumWaitTime
		{
			get
			{
				// -1 means not loaded. Example: a stored "30000" gives 30000, while a missing row
				// or a text like "abc" writes "60000" back and returns 60000.
				if (m_MaximumWaitTime == -1)
				{
					String lValue = ApplicationSettings.GetValue(ApplicationSettings.cMaximumWaitTime);

					int lValueAsInt = -1;

					if ((String.IsNullOrEmpty(lValue)) ||
						(Int32.TryParse(lValue, out lValueAsInt) == false))
					{
						ApplicationSettings.SetValue(ApplicationSettings.cMaximumWaitTime, ApplicationSettings.cDefaultMaximumWaitTime.ToString(System.Globalization.CultureInfo.CurrentCulture));

						m_MaximumWaitTime = ApplicationSettings.cDefaultMaximumWaitTime;

						return m_MaximumWaitTime;
					}

					m_MaximumWaitTime = lValueAsInt;
				}

				return m_MaximumWaitTime;
			}
			set
			{
				// The cache is updated before persisting, so if the write is swallowed by
				// SetValue, this process still uses the new value.
				m_MaximumWaitTime = value;

				SetValue(cMaximumWaitTime, m_MaximumWaitTime.ToString(System.Globalization.CultureInfo.CurrentCulture));
			}
		}

		#endregion MaximumWaitTime ------------------------------------------
		#region Version ------------------------------------------

		public static Version GetDatabaseVersion(ISession pSession)
		{
			IQueryable<ApplicationSettings> queryApplicationSettings;
			List<ApplicationSettings> lAppSettingsList;

			if (m_DatabaseVersion != null)
			{
				return ApplicationSettings.m_DatabaseVersion;
			}

			Version lResult = null;

			using (ITransaction lObject = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
			{
				try
				{
					queryApplicationSettings = pSession.Query<ApplicationSettings>().Where(x => x.Name == ApplicationSettings.cVersion);


					lAppSettingsList = queryApplicationSettings.ToList();

					if ((lAppSettingsList != null) &&
						(lAppSettingsList.Count > 0))
					{
						// A row text such as "3.2.2" is parsed and cached. A text that Version
						// cannot parse raises one of the argument, format or overflow exceptions
						// handled below.
						lResult = m_DatabaseVersion = new Version(lAppSettingsList[0].Value);
					}
					else
					{
						Int32 li32 = Int32.Parse(pSession.CreateSQLQuery(ColumnDefinition.cProductVersionMaxLengthQuery).List()[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);

						if (li32 > 0)
						{
							lResult = new Version(0, 0, 0, 0);
						}
						else
						{
							lResult = null;
						}
					}
				}
				catch (Exception lException)
				{
					// The types are compared exactly, so a subclass of these exceptions is not
					// logged here and falls through to the checks below.
					if ((lException.GetType() == typeof(ArgumentException)) ||
						(lException.GetType() == typeof(ArgumentNullException)) ||
						(lException.GetType() == typeof(ArgumentOutOfRangeException))||
						(lException.GetType() == typeof(FormatException)) ||
						(lException.GetType() == typeof(OverflowException)))
					{
						cLogger.Error(Resources.ActionExecute.cExceptionApplicationSettingsVersionError, lException);
						throw;
					}

					// Only an exception of exactly the GenericADOException type goes on to the
					// fallback probe; everything else is rethrown.
					if (lException.GetType() != typeof(GenericADOException))
					{
						throw;
					}

					cLogger.Info(Resources.ActionExecute.cExceptionApplicationSettingsTableMissing);
					cLogger.Debug(String.Empty, lException);

					try
					{
						pSession.CreateSQLQuery(UsedKilobytesDefinition.cCreateParentColumnQuery).List();

						// If this probe query runs without error, the database is taken to be
						// version 2.0.2.
						lResult						= new Version(2, 0, 2);
					}
					catch (GenericADOException lADOException)
					{
						cLogger.Info(Resources.ActionExecute.cExceptionApplicationSettingsCreated);
						cLogger.Debug(String.Empty, lADOException);

						lResult					= null;
					}
				}
			}
			return lResult;
		}

		/// <summary>
		/// Stores the Version row and refreshes the cache. Without a row, an unparseable pValue
		/// falls back to the long application version, so "x" stores "3.2.2". With a row, an
		/// unparseable pValue returns early and leaves both the row and the cache unchanged.
		/// </summary>
		public static void SetDatabaseVersion(ISession pSession, string pValue)
		{
			using (ITransaction lObject = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
			{
				var query = pSession.Query<ApplicationSettings>().Where(x => x.Name == ApplicationSettings.cVersion);

				List<ApplicationSettings> records = query.ToList();

				ApplicationSettings lSettings = null;

				if ((records == null) ||
					(records.Count == 0))
				{
					Version lVersion = null;
					try
					{
						lVersion = new Version(pValue);
					}
					catch (Exception)
					{
						lVersion = new Version(cApplicationVersionStringLong);
					}

					lSettings = new ApplicationSettings(ApplicationSettings.cVersion, lVersion.ToString());

					pSession.SaveOrUpdate(lSettings);
					lObject.Commit();
					// The cache is set only after the commit returns, so a commit that throws
					// leaves the previous cached value.
					ApplicationSettings.m_DatabaseVersion = lVersion;
				}
				else
				{
					Version lVersion = null;
					try
					{
						lVersion = new Version(pValue);
					}
					catch (Exception)
					{
						return;
					}

					lSettings = records[0];

					lSettings.Value = lVersion.ToString();

					pSession.SaveOrUpdate(lSettings);

					lObject.Commit();

					m_DatabaseVersion = lVersion;
				}
			}
		}



		#endregion Version ------------------------------------------
		#region Credit ------------------------------------------

		public static decimal Credit
		{
			get
			{
				// Read from the database on every get. The text is parsed with the currency style
				// and the invariant culture, so "12.50" gives 12.50; a missing or unparseable text
				// writes "0" back and returns 0.
				String lValue = ApplicationSettings.GetValue(ApplicationSettings.cCredit);

				if ((String.IsNullOrEmpty(lValue)) ||
					(Decimal.TryParse(lValue, System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.InvariantCulture, out m_Credit) == false))
				{
					ApplicationSettings.SetValue(ApplicationSettings.cCredit, ApplicationSettings.cDefaultCredit.ToString(System.Globalization.CultureInfo.InvariantCulture));

					m_Credit = ApplicationSettings.cDefaultCredit;

					return m_Credit;
				}
				return m_Credit;
			}
			set
			{
				m_Credit = value;

				SetValue(ApplicationSettings.cCredit, m_Credit.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		public static decimal TempCredit
		{
			get
			{
				// While the field is -1, each get copies the current Credit; any other value,
				// including one assigned by an editor, is returned as it is until SaveSMSSettings
				// or RevertTempSetting runs.
				if (m_TempCredit == -1)
				{
					m_TempCredit = ApplicationSettings.Credit;
				}

				return m_TempCredit;
			}
			set
			{
				m_TempCredit = value;
			}
		}


		#endregion Credit ------------------------------------------
		#region Price ------------------------------------------

		public static decimal Price
		{
			get
			{
				// Works like Credit: it is read on every get, and a missing or unparseable text
				// writes "0.01" back and returns 0.01.
				String lValue = ApplicationSettings.GetValue(ApplicationSettings.cPrice);

				if ((String.IsNullOrEmpty(lValue)) ||
					(Decimal.TryParse(lValue, System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.InvariantCulture, out m_Price) == false))
				{
					ApplicationSettings.SetValue(ApplicationSettings.cPrice, ApplicationSettings.cDefaultPrice.ToString(System.Globalization.CultureInfo.InvariantCulture));

					m_Price = ApplicationSettings.cDefaultPrice;

					return m_Price;
				}

				return m_Price;
			}
			set
			{
				m_Price = value;

				SetValue(ApplicationSettings.cPrice, m_Price.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		public static decimal TempPrice
		{
			get
			{
				// Same rule as TempCredit: while the field is -1, each get copies Price, and other
				// values stay until they are saved or reverted.
				if (m_TempPrice == -1)
				{
					m_TempPrice = ApplicationSettings.Price;
				}

				return m_TempPrice;
			}
			set
			{
				m_TempPrice = value;
			}
		}

		public static bool SMSSettingsChanged
		{
			get;
			set;
		}

		public static void SaveSMSSettings()
		{
			// The edited values are persisted through the Price and Credit setters, so each causes
			// its own SetValue write. The changed flag is cleared only after both calls return,
			// and failures that SetValue swallows leave no trace here.
			ApplicationSettings.Price = ApplicationSettings.TempPrice;

			ApplicationSettings.Credit = ApplicationSettings.TempCredit;

			ApplicationSettings.SMSSettingsChanged = false;
		}

		public static void RevertTempSetting()
		{
			// Reloads both temporary values from the database, discarding unsaved edits.
			ApplicationSettings.TempPrice = ApplicationSettings.Price;

			ApplicationSettings.TempCredit = ApplicationSettings.Credit;
		}

		#endregion Price ------------------------------------------

		#region UseSOS ------------------------------------------

		public static bool UseSOS
		{
			get
			{
				if (m_UseSOS.HasValue == false)
				{
					String lValue = ApplicationSettings.GetValue(ApplicationSettings.cUseSOS);

					Boolean lUseSOS = false;

					// Boolean.TryParse accepts "true" or "false" in any letter case. A missing or
					// other text stores "True" and caches true.
					if ((String.IsNullOrEmpty(lValue)) ||
						(Boolean.TryParse(lValue, out lUseSOS) == false))
					{
						ApplicationSettings.SetValue(ApplicationSettings.cUseSOS, ApplicationSettings.cDefaultUseSpaceObServer.ToString());

						m_UseSOS = true;

						return m_UseSOS.Value;
					}

					m_UseSOS = lUseSOS;
				}

				return m_UseSOS.Value;
			}
			set
			{
				m_UseSOS = value;

				SetValue(cUseSOS, m_UseSOS.Value.ToString());
			}
		}


		#endregion UseSOS ------------------------------------------

		#region ActionLogPurgeInterval ------------------------------------------

		public static int ActionLogPurgeInterval
		{
			get
			{
				if (m_ActionLogPurgeInterval == -1)
				{
					String lValue = ApplicationSettings.GetValue(ApplicationSettings.cActionLogPurgeInterval);

					int lValueAsInt = 0;

					// A missing or non-integer text stores "60" and returns 60; any parsed value,
					// even 0 or a negative one other than -1, is cached as it is.
					if ((String.IsNullOrEmpty(lValue)) ||
						(Int32.TryParse(lValue, out lValueAsInt) == false))
					{
						ApplicationSettings.SetValue(ApplicationSettings.cActionLogPurgeInterval, ApplicationSettings.cDefaultActionLogPurgeInterval.ToString(System.Globalization.CultureInfo.CurrentCulture));

						m_ActionLogPurgeInterval = cDefaultActionLogPurgeInterval;

						return cDefaultActionLogPurgeInterval;
					}

					m_ActionLogPurgeInterval = lValueAsInt;
				}

				return m_ActionLogPurgeInterval;
			}
			set
			{
				m_ActionLogPurgeInterval = value;

				SetValue(cActionLogPurgeInterval, m_ActionLogPurgeInterval.ToString(System.Globalization.CultureInfo.CurrentCulture));
			}
		}


		#endregion ActionLogPurgeInterval ------------------------------------------

		#region LastTimeActionLogPurge ------------------------------------------

		public static DateTime? LastTimeActionLogPurge
		{
			get
			{
				String lValue = null;

				if (m_LastTimeActionLogPurge.HasValue == false)
				{
					lValue = ApplicationSettings.GetValue(ApplicationSettings.cLastTimeActionLogPurge);

					Double lLastChangeAsDouble = 0.0;


					if ((String.IsNullOrEmpty(lValue)) ||
						(Double.TryParse(lValue, out lLastChangeAsDouble) == false))
					{
						ApplicationSettings.SetValue(ApplicationSettings.cLastTimeActionLogPurge, DateTime.MinValue.ToDouble().ToString(System.Globalization.CultureInfo.CurrentCulture));

						m_LastTimeActionLogPurge = DateTime.MinValue;

						return m_LastTimeActionLogPurge;
					}

					try
					{
						// FromOADate throws for numbers outside its valid range; that case resets
						// the stored value in the same way as a missing text.
						m_LastTimeActionLogPurge = DateTime.FromOADate(lLastChangeAsDouble);
					}
					catch (Exception)
					{
						ApplicationSettings.SetValue(ApplicationSettings.cLastTimeActionLogPurge, DateTime.MinValue.ToDouble().ToString(System.Globalization.CultureInfo.CurrentCulture));

						m_LastTimeActionLogPurge = DateTime.MinValue;

						return m_LastTimeActionLogPurge;
					}
				}

				return m_LastTimeActionLogPurge;
			}
			set
			{
				// Assigning null leaves the cache empty, so the next get reads the stored text
				// again.
				m_LastTimeActionLogPurge = value;

				SetValue(cLastTimeActionLogPurge, m_LastTimeActionLogPurge.ToDouble().ToString(System.Globalization.CultureInfo.CurrentCulture));
			}
		}
		#endregion LastTimeActionLogPurge ------------------------------------------
		
		#region ImpersonationServiceTimeout ------------------------------

		public static DateTime DatabaseDateTimeMinValue
		{
			get
			{
				return ApplicationSettings.cDatabaseDateTimeMinValue;
			}
		}
		
		public static TimeSpan ImpersonationServiceTimeout
		{
			get
			{
				// Zero or negative means not loaded. A text such as "00:06:00" parses into six
				// minutes; a missing or invalid one stores the six-minute default and returns it.
				if (m_ImpersonationServiceTimeout <= TimeSpan.Zero)
				{
					String lValue = ApplicationSettings.GetValue(ApplicationSettings.cImpersonationServiceTimeout);

					TimeSpan lValueAsTimeSpan = TimeSpan.Zero;

					if ((String.IsNullOrEmpty(lValue)) ||
						(TimeSpan.TryParse(lValue, out lValueAsTimeSpan) == false))
					{
						ApplicationSettings.SetValue(ApplicationSettings.cImpersonationServiceTimeout, ApplicationSettings.cDefaultImpersonationServiceTimeout.ToString());

						m_ImpersonationServiceTimeout = cDefaultImpersonationServiceTimeout;

						return m_ImpersonationServiceTimeout;
					}

					m_ImpersonationServiceTimeout = lValueAsTimeSpan;
				}

				return m_ImpersonationServiceTimeout;
			}

			set
			{
				m_ImpersonationServiceTimeout = value;

				SetValue(cImpersonationServiceTimeout, m_ImpersonationServiceTimeout.ToString());
			}
		}
		#endregion ImpersonationServiceTimeout ------------------------------
		#region Powershell -------------------------------------------------

		public static string PowerShellPath
		{
			get
			{
				if (m_PowerShellPath == null)
				{
					String lValue = ApplicationSettings.GetValue(ApplicationSettings.cPowerShellPath);

					// An empty stored text counts as missing and is replaced by the default path,
					// which is written back.
					if (String.IsNullOrEmpty(lValue))
					{
						ApplicationSettings.SetValue(ApplicationSettings.cPowerShellPath,
													 ApplicationSettings.cDefaultPowerShellPath);

						m_PowerShellPath = ApplicationSettings.cDefaultPowerShellPath;
					}
					else
					{
						m_PowerShellPath = lValue;
					}
				}
				return m_PowerShellPath;
			}
			set
			{
				m_PowerShellPath = value;

				SetValue(cPowerShellPath, m_PowerShellPath);
			}
		}
		#endregion Powershell -------------------------------------------------
		#region VBScript -------------------------------------------------

		public static string VBScriptPath
		{
			get
			{
				// Unlike PowerShellPath, an empty cached value also triggers a reload from the
				// database.
				if (String.IsNullOrEmpty(m_VbScriptPath))
				{
					String lValue = ApplicationSettings.GetValue(ApplicationSettings.cVBScriptPath);

					if (String.IsNullOrEmpty(lValue))
					{
						ApplicationSettings.SetValue(ApplicationSettings.cVBScriptPath,
													 ApplicationSettings.cDefaultVBScriptPath);

						m_VbScriptPath = ApplicationSettings.cDefaultVBScriptPath;

					}
					else
					{
						m_VbScriptPath = lValue;
					}
				}

				return m_VbScriptPath;
			}
			set
			{
				m_VbScriptPath = value;

				SetValue(cVBScriptPath, m_VbScriptPath);
			}
		}
		#endregion VBScript -------------------------------------------------

		#endregion Public methods ------------------------------------------------
	}
	#endregion ApplicationSettings ========================================================
}
