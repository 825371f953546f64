/*
 * Persists application settings as name/value rows through NHibernate and exposes each one as a
 * typed static property backed by an in-memory cache. GetValue and SetValue do all of this
 * database work: each opens its own session from WatchConfig.Instance and looks a row up by Name.
 * Both give up quietly, returning an empty string or skipping the write, when the session factory
 * is null or WatchConfig cannot be created. Most getters return a cached field once it differs
 * from a not-loaded marker; otherwise they parse the stored text, and on empty or unparsable text
 * they write the default back and cache it. Because a missing database also yields an empty
 * string, a cached property read before the database is reachable keeps its default until it is
 * assigned. The schema version is handled separately, through a session supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Threading;
using NHibernate;
using NHibernate.Exceptions;
using log4net;
using System.Globalization;
using NHibernate.Linq;
using System.Data;
using System.Drawing;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.Utils;
using Cysaren.DataModel.Settings;
using Cysaren.DataModel;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using Cysaren.IO;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Settings
{
    /// <summary>
    /// The mapping attributes on this class and its virtual instance properties let NHibernate load
    /// and save setting rows. The static members create and query instances of this same type
    /// whenever a setting row is read or written.
    /// </summary>
    [ClassAttribute]
    public class ApplicationSettings : IIdentifiable
    {
        #region const strings

        private const string cVersionPrefix = "Version";
        public const string PublisherName = "Selvibex UG";
        public const string ApplicationName = "SelvibexAdmin";
        public const string ApplicationDisplayName = "selvibex Admin";
        public const string HostGUIExeName = "Wcf32BitHostGUI.exe";
        public const string HostServiceExeName = "Wcf32BitHostService.exe";
        public const string ImpersonationServiceExeName = "WcfImpersonationService.exe";
        public const string ImpersonationServiceExeNameHardDiskHealth = "WcfImpersonationServiceHardDiskHealth.exe";

        /// <summary>
        /// Built by constant concatenation from the publisher, the application name and
        /// cVersionnumber, so each version number reads and writes its own registry subtree. The
        /// list-view, error and data-option keys below all hang under it.
        /// </summary>
        private const string cRegistryNamespace = @"Software\" + PublisherName + @"\" + ApplicationName + @"\" + cVersionnumber;

        #endregion const strings

        #region versioning
        
        /// <summary>
        /// The full four-part build number parsed by CurrentVersion. cVersionnumber is the
        /// three-part form used in the registry path and as the fallback text in
        /// SetDatabaseVersion, so changing one without the other lets the two disagree.
        /// </summary>
        public const string cBuildnumber = "3.0.3.255";
        public const string cVersionnumber = "3.0.3";

        #endregion versioning

        #region const settings

        /// <summary>
        /// Each pair below holds the Name under which a setting row is stored and the default
        /// written back when that row is missing or unparsable. Renaming a key string makes
        /// existing rows unreachable, and the next read then writes the default under the new name.
        /// </summary>
        private const string cUseAuthentication = "UseAuthentication";
        private const bool cDefaultUseAuthentication = false;

        private const string cFormatterMode = "FormatterMode";
        private const int cDefaultFormatterMode = 1;

        private const string cFormatterModeChartView = "FormatterModeChartView";
        private const int cDefaultFormatterModeChartView = 1;

        private const string cNumberOfDecimals = "NumberOfDecimals";
        private const int cDefaultNumberOfDecimals = 2;

        private const string cFormattedTimeLimit = "FormattedTimeLimit";
        private const int cDefaultFormattedTimeLimit = 10000;

        private const string cFormattedSizeLimit = "FormattedSizeLimit";
        private const int cDefaultFormattedSizeLimit = 10000;

        private const int cDefaultTargetTimeUnit = 0;
        private const string cTargetTimeUnit = "TargetTimeUnit";

        private const string cTargetSizeUnit = "TargetSizeUnit";
        private const int cDefaultTargetSizeUnit = 2;

        private const string cMIBParserInterval = "MIBParserInterval";
        private const int cDefaultMIBParserInterval = 1800000;

        /// <summary>
        /// This key holds the bool read and written by ShowBalloonTipsOnWarningsOrErrors. That
        /// getter writes the literal false as its default, not the constant declared beside it.
        /// </summary>
        private const string cShowBalloonTipDuration = "ShowBalloonTipDuration";
        private const bool cDefaultShowBalloonTipsOnWarningsOrErrors = false;
        private const int cDefaultMaximumWaitTime = 60000;
        private const string cMaximumWaitTime = "MaximumWaitTime";

        private const string cExpertMode = "ExpertMode";
        private const bool cDefaultExpertMode = false;

        /// <summary>
        /// Name of the row that holds the schema version. Only GetDatabaseVersion and
        /// SetDatabaseVersion read or write it, both through the caller's session and never through
        /// GetValue or SetValue.
        /// </summary>
        private const string cVersion = "Version";
        /// <summary>
        /// Credit and Price are decimals stored with the invariant culture, so their text does not
        /// depend on the user's locale, unlike the int settings, which are written with the current
        /// culture.
        /// </summary>
        private const decimal cDefaultCredit = 0;
        private const string cCredit = "Credit";

        private const decimal cDefaultPrice = 0.01m;
        private const string cPrice = "Price";

        private const int cDefaultServiceRestart = 900;
        private const string cServiceRestart = "ServiceRestart";
        
        /// <summary>
        /// Stored under the key text "UseSOS". The UseSOS getter writes the literal true as its
        /// default rather than this constant.
        /// </summary>
        private const string cUseSOS = "UseSOS";
        private const bool cDefaultUseSpaceObServer = true;

        /// <summary>
        /// The property is LastSeenLibraryDirectory, but the stored key text is "LastLibraryDir";
        /// the default is the relative path ".".
        /// </summary>
        private const string cLastSeenDir = "LastLibraryDir";
        private const string cDefaultLastSeenDir = ".";

        private const string cZoomDirection = "ZoomDirection";
        private const int cDefaultZoomDirection = 0;

        /// <summary>
        /// The two purge groups keep an interval in one row and the time of the last purge in
        /// another. The last-time rows have no declared default because their getters fall back to
        /// DateTime.MinValue.
        /// </summary>
        private const int cDefaultPurgeDatabaseInterval = 30;
        private const string cPurgeDatabaseInterval = "PurgeDatabaseInterval";
        private const string cLastTimePurgeDatabase = "LastTimePurgeDatabase";

        private const int cDefaultActionLogPurgeInterval = 60;
        private const string cActionLogPurgeInterval = "ActionLogPurgeInterval";
        private const string cLastTimeActionLogPurge = "LastTimeActionLogPurge";

        /// <summary>
        /// Because the default is true, a database with no DisableHibernation row reports
        /// hibernation as disabled until the setting is changed.
        /// </summary>
        private const bool cDefaultDisableHibernate = true;
        private const string cDisableHibernation = "DisableHibernation";

        private const int cDefaultServiceTaskTimeout = 5000;
        private const string cServiceTaskTimeout = "ServiceTaskTimeout";

        private const int cDefaultServiceLatency = 2000;
        private const string cServiceLatency = "ServiceLatency";

        /// <summary>
        /// CloseOperation.Ask is the fallback the getter writes directly, while
        /// CloseOperation.Undefined is kept free as the not-loaded marker for the cache.
        /// </summary>
        private const CloseOperation cDefaultCloseOperations = CloseOperation.Ask;
        private const string cCloseOperations = "CloseOperations";

        private const bool cDefaultSplittedPages = false;
        private const string cSplittedPages = "SplittedPages";

        private const bool cDefaultShowActionLog = true;
        private const string cShowActionLog = "ShowActionLog";

        private const bool cDefaultSensorMouseBehaviour = true;
        private const string cOpenEditorOnDoubleClick = "OpenEditorOnDoubleClick";

        private const bool cDefaultNoProcessHeader = false;
        private const string cNoProcessHeader = "NoProcessHeader";

        private const bool cDefaultNoBackupHeader = true;
        private const string cNoBackupHeader = "NoBackupHeader";

        private const bool cDefaultGeneratorHeader = true;
        private const string cGeneratorHeader = "GeneratorHeader";

        /// <summary>
        /// ActionLogLimit defaults to 1000 and, unlike the other int settings, uses int.MinValue
        /// rather than -1 as its not-loaded marker.
        /// </summary>
        private const string cActionLogLimit = "ActionLogLimit";
        private const int cDefaultActionLogLimit = 1000;

        private const string cActionLogFilterFrom = "ActionLogFilterFrom";
        private const string cUseActionLogFilterFrom = "UseActionLogFilterFrom";
        private const bool cDefaultUseActionLogFilterFrom = false;

        private const string cActionLogFilterTo = "ActionLogFilterTo";
        private const string cUseActionLogFilterTo = "UseActionLogFilterTo";
        private const bool cDefaultUseActionLogFilterTo = false;

        /// <summary>
        /// There is no const default next to this key because a TimeSpan cannot be const. The
        /// default is the readonly field cDefaultImpersonationServiceTimeout declared beside the
        /// property.
        /// </summary>
        private const string cImpersonationServiceTimeout = "ImpersonationServiceTimeout";

        private const string cPowerShellPath = "PowerShellPath";
        /// <summary>
        /// Both defaults are absolute paths under C:\Windows\System32; a stored non-empty value
        /// takes their place.
        /// </summary>
        private const string cDefaultPowerShellPath = @"C:\Windows\System32\WindowsPowerShell\v1.0\powershell.exe";

        private const string cVBScriptPath = "VBScriptPath";
        private const string cDefaultVBScriptPath = @"C:\Windows\System32\cscript";

        #endregion const settings

        /// <summary>
        /// Shared log4net logger. SetValue warns through it when a failed write cannot be handled,
        /// and GetDatabaseVersion logs its read failures through it.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(ApplicationSettings));

        #region properties

        public static string PublisherUrl
        {
            get
            {
                CultureInfo culture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name);
                return "http://www.publisher.example/";
            }
        }

        public static string ApplicationUrl
        {
            get
            {
                CultureInfo culture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name);
                return "http://www.publisher.example/admin/";
            }
        }

        public static string RegistryNamespace
        {
            get
            {
                return cRegistryNamespace;
            }
        }

        /// <summary>
        /// The list-view column layouts, error records and data options each get a subkey under
        /// RegistryNamespace, so they move with the version number contained in that path.
        /// </summary>
        public static string RegistryListViewNamespace
        {
            get
            {
                return RegistryNamespace + @"\ListViewColumns";
            }
        }

        public static string ErrorRegistryKey
        {
            get
            {
                return cRegistryNamespace + @"\Errors";
            }
        }

        public static string RegistryDataOptions
        {
            get
            {
                return RegistryNamespace + @"\DataOptions";
            }
        }

        /// <summary>
        /// Picks one of two fixed support addresses based on IsBrandingVersion; ApplicationIcon
        /// makes the same choice between two icon resources.
        /// </summary>
        public static string EMailAddress
        {
            get
            {
                if (IsBrandingVersion)
                    return "support@branding.example";
                else
                    return "support@publisher.example";
            }
        }

        public static string ServiceDisplayName
        {
            get
            {
                return ApplicationDisplayName + " Service";
            }
        }

        public static string ServiceExe
        {
            get
            {
                return "ServerSentinelService.exe";
            }
        }

        public static string AppExe
        {
            get
            {
                return "ServerSentinel.exe";
            }
        }

        /// <summary>
        /// ServiceProcessName and ServiceName return the same text as each other, which is
        /// ServiceExe without its .exe extension.
        /// </summary>
        public static string ServiceProcessName
        {
            get
            {
                return "ServerSentinelService";
            }
        }

        public static string ServiceName
        {
            get
            {
                return "ServerSentinelService";
            }
        }

        public static Icon ApplicationIcon
        {
            get
            {
                if (IsBrandingVersion)
                    return Cysaren.ServerSentinel.Core.Properties.Resources.SelvibexUG;
                else
                    return Cysaren.ServerSentinel.Core.Properties.Resources.Server_Sentinel;
            }
        }

        /// <summary>
        /// Hard-coded to true. EMailAddress and ApplicationIcon branch on it.
        /// </summary>
        public static bool IsBrandingVersion
        {
            get { return true; }
        }

        /// <summary>
        /// An in-memory flag only. It is never passed to SetValue, so it starts as false in every
        /// new process.
        /// </summary>
        public static bool NeedMigration { get; set; }

        /// <summary>
        /// Returns the directory of the assembly containing this class, taken from
        /// Assembly.GetExecutingAssembly().Location, not the process's working directory.
        /// </summary>
        public static string ApplicationBasePath
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }

        /// <summary>
        /// A per-user folder built by Paths.GetProductPath. Every read checks Directory.Exists and
        /// creates the folder if it is missing, so each access of this property touches the file
        /// system.
        /// </summary>
        public static string ApplicationDataPath
        {
            get
            {
                string appDateFolder = Paths.GetProductPath(Environment.SpecialFolder.ApplicationData,
                    ApplicationName);
                if (!Directory.Exists(appDateFolder))
                    Directory.CreateDirectory(appDateFolder);
                return appDateFolder;
            }
        }

        /// <summary>
        /// Same as ApplicationDataPath but rooted in the machine-wide CommonApplicationData folder.
        /// The returned folder exists at the moment of the call because it is created when missing.
        /// </summary>
        public static string CommonApplicationDataPath
        {
            get
            {
                string appDateFolder = Paths.GetProductPath(Environment.SpecialFolder.CommonApplicationData,
                    ApplicationName);
                if (!Directory.Exists(appDateFolder))
                    Directory.CreateDirectory(appDateFolder);
                return appDateFolder;
            }
        }

        #endregion properties
        #region methods

        /// <summary>
        /// Fills JamUtilsCore.CoreObject with this product's icon, names, version, article data and
        /// trial component. JamUtilsCore.Initialize is called last, after every one of those fields
        /// has been assigned.
        /// </summary>
        public static void InitializeJamUtils()
        {
            JamUtilsCore.CoreObject.Image = Cysaren.ServerSentinel.Core.Properties.Resources.icon_32;
            JamUtilsCore.CoreObject.Product = ApplicationDisplayName;
            JamUtilsCore.CoreObject.ProductVarName = ApplicationName;
            JamUtilsCore.CoreObject.Version = WatchConfig.ApplicationVersion;
            JamUtilsCore.CoreObject.ExtendedVersionInfo = WatchConfig.GetExtendedVersionInformation;
            JamUtilsCore.CoreObject.ArticleNumber = WatchConfig.ApplicationArticleNumber;
            JamUtilsCore.CoreObject.ArticleGroupId = WatchConfig.ApplicationArticleGroupId;
            JamUtilsCore.CoreObject.TrialComponent = Evaluation.Trial;
            JamUtilsCore.Initialize();
        }

        /// <summary>
        /// Reads fifteen properties once and discards the results. Each read fills that property's
        /// cache, or for Credit and Price re-reads the row, and any missing or unparsable row gets
        /// its default written. Call it only after WatchConfig has a session factory: before that,
        /// GetValue returns empty and SetValue does nothing, so the cached properties would hold
        /// their defaults until assigned.
        /// </summary>
        public static void InitializeApplicationSettings()
        {
#pragma warning disable
    // FormattingMode is read through FormattingModeIndex, so this line loads the index cache.
    // Properties not listed here, such as the chart-view mode or the purge settings, load on their
    // first access instead.
    _ = FormattingMode;
    _ = NumberOfDecimal;
    _ = FormattedTimeLimit;
    _ = FormattedSizeLimit;
    _ = TargetTimeUnit;
    _ = TargetSizeUnit;
    _ = MIBParserInterval;
    _ = ShowBalloonTipsOnWarningsOrErrors;
    _ = MaximumWaitTime;
    _ = ExpertMode;
    // Credit and Price keep no cache, so these two reads only ensure their rows exist and hold
    // parsable text.
    _ = Credit;
    _ = Price;
    _ = ServiceRestart;
    _ = UseSOS;
    _ = LastSeenLibraryDirectory;
#pragma warning restore
        }

        #endregion methods
        #region IIdentifiable members and ctors

        /// <summary>
        /// The initial -1 matches UnsavedValue in the Id mapping, so SaveOrUpdate treats a newly
        /// constructed setting as transient and inserts it. The native generator then supplies the
        /// real key.
        /// </summary>
        private long m_Id = -1;
        [IdAttribute(0,
            Name = "Id",
            Column = "Id",
            Type = "Int64",
            UnsavedValue = "-1",
            Length = 10)]
        [GeneratorAttribute(1,
            Class = "native")]
        public virtual long Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        /// Name is the lookup key for every query in this class. The mapping shown sets no
        /// uniqueness, and all lookups here take the first row returned when several rows share a
        /// Name.
        /// </summary>
        private string m_Name = String.Empty;
        [PropertyAttribute(Length = 1024)]
        public virtual string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Value is always text. Each typed property converts it with its own culture and parse
        /// rules, and both Name and Value are mapped with a length of 1024.
        /// </summary>
        private string m_Value = String.Empty;
        [PropertyAttribute(Length = 1024)]
        public virtual string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// This class assigns LastChanged only in its constructor. SetValue and SetDatabaseVersion
        /// change Value on an existing row without touching it, so it keeps the time at which the
        /// row object was first constructed.
        /// </summary>
        private DateTime? m_LastChanged = null;
        [PropertyAttribute]
        public virtual DateTime? LastChanged
        {
            get { return m_LastChanged; }
            set { m_LastChanged = value; }
        }

        /// <summary>
        /// NHibernate needs the public parameterless constructor and virtual members to materialize
        /// rows. LastChanged is taken from local time via DateTime.Now.
        /// </summary>
        public ApplicationSettings()
        {
            LastChanged = DateTime.Now;
        }

        /// <summary>
        /// Used when a key has no row yet: SetValue and SetDatabaseVersion build the new row with
        /// it and pass it to SaveOrUpdate.
        /// </summary>
        public ApplicationSettings(string pKey, string pValue)
            : this()
        {
            Name = pKey;
            Value = pValue;
        }

        /// <summary>
        /// Returns the Value of the first row whose Name equals pSettingsKey. It returns an empty
        /// string when no row exists, when the session factory is null, or when
        /// WatchConfig.Instance throws WatchConfigCreationException. Callers therefore cannot tell
        /// a missing row from an unavailable database, and every typed getter treats both as a
        /// reason to write its default. Unlike SetValue, it does not take the SessionAccess lock.
        /// </summary>
        public static string GetValue(string pSettingsKey)
        {
#pragma warning disable
            // Probes WatchConfig first so that a missing or failing configuration ends in an empty
            // result rather than an exception. Only WatchConfigCreationException is caught; any
            // other exception from Instance reaches the caller.
            try {
                var context1 = WatchConfig.Instance;
                if (context1.SessionFactory == null)
                {
                    return string.Empty;
                }
            }
            catch (WatchConfigCreationException)
            {
                return string.Empty;
            }

            // A new session is opened on every call and disposed at the end of the using block.
            // Exceptions from opening it, starting the transaction or running the query are not
            // caught and reach the caller.
            var context2 = WatchConfig.Instance.SessionFactory.OpenSession();
            using (var session = context2)
            {
                // The transaction serves only this read and is never committed; disposing it ends
                // it without changes.
                using (ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    // LINQ to NHibernate turns the Name comparison into SQL, so matching follows
                    // the database's own string comparison rules, such as its case sensitivity.
                    List<ApplicationSettings> settings =
                        (from set in session.Query<ApplicationSettings>()
                         where set.Name == pSettingsKey
                         select set).ToList();

                    // ToList returns a list, possibly empty. With two or more matching rows, the
                    // first one returned wins, and because the query has no ordering, which row
                    // that is depends on the database.
                    if ((settings != null) &&
                        (settings.Count > 0))
                    {
                        ApplicationSettings setting = settings[0];
                        return setting.Value;
                    }

                    return string.Empty;
                }
            }
#pragma warning restore
        }

        /// <summary>
        /// Upserts a single setting: it updates the Value of the first row whose Name equals
        /// pSettingsKey, or inserts a new row, then commits. Like GetValue, it returns silently
        /// without writing when the session factory is null or WatchConfig cannot be created, so a
        /// property setter called at that point changes only the in-memory cache.
        /// </summary>
        public static void SetValue(string pSettingsKey, string pValue)
        {
#pragma warning disable
            try {
                var context1 = WatchConfig.Instance;
                if (context1.SessionFactory == null)
                {
                    return;
                }
            }
            catch (WatchConfigCreationException)
            {
                return;
            }

            // The whole read-modify-write runs inside a using block over the object returned by
            // SessionAccess.Lock. GetValue does not take it, so nothing in a read waits for this
            // write.
            var context2 = WatchConfig.Instance.SessionAccess;
            using (var lockObject = context2.Lock)
            {
                var context3 = WatchConfig.Instance.SessionFactory;
                using (var session = context3.OpenSession())
                {
                    using (ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                    {
                        List<ApplicationSettings> settingsList =
                            (from set in session.Query<ApplicationSettings>()
                              where set.Name == pSettingsKey
                              select set).ToList();

                        ApplicationSettings settings = null;

                        try
                        {
                            // New key: the row is built with the constructor, which stamps
                            // LastChanged, then saved and committed. The method returns before
                            // reaching the update path.
                            if ((settingsList == null) ||
                                (settingsList.Count == 0))
                            {
                                settings = new ApplicationSettings(pSettingsKey, pValue);
                                session.SaveOrUpdate(settings);
                                transaction.Commit();
                                return;
                            } // if ((settingsList == null) ||

                            // Existing key: only the first matching row is changed, and any other
                            // rows with the same Name keep their old Value.
                            settings = settingsList[0];
                            settings.Value = pValue;

                            session.SaveOrUpdate(settings);
                            transaction.Commit();
                        } // try
                        catch (Exception ex)
                        {
                            // A failure while saving or committing is passed to
                            // ExceptionHandler.HandleDatabaseLockedException together with the
                            // entity being saved. If that handler throws as well, the error is
                            // logged as a warning and swallowed, so no exception from this try
                            // block leaves SetValue.
                            try
                            {
                                ExceptionHandler.HandleDatabaseLockedException(ex, settings);
                            }
                            catch (Exception ex2)
                            {
                                // Formatted with the invariant culture, so the message layout does
                                // not vary with the user's locale.
                                logger.Warn(string.Format(CultureInfo.InvariantCulture, "Could not save setting '{0}' with value '{1}'.", pSettingsKey, pValue), ex2);
                            }
                        } // catch
                    } // using (ITransaction transaction =
                } // using (var session = context3.OpenSession())
            } // using (var lockObject = context2.Lock)
#pragma warning restore
        }

        #endregion IIdentifiable members and ctors
        #region UseAuthentication

        /// <summary>
        /// Unlike the other cached settings, this getter never returns m_UseAuthentication without
        /// querying first. Every read calls GetValue, and a missing or unparsable row is rewritten
        /// with the default on each such read.
        /// </summary>
        public static bool UseAuthentication
        {
            get
            {
                string settingsValue = GetValue(cUseAuthentication);
                bool boolValue = false;
                // bool.TryParse ignores case and surrounding whitespace, so "TRUE" reads as true,
                // while bool.ToString writes "True" or "False".
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (bool.TryParse(settingsValue, out boolValue))
                    {
                        m_UseAuthentication = boolValue;
                        return m_UseAuthentication;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                // else (re-)write the default value
                SetValue(cUseAuthentication, cDefaultUseAuthentication.ToString());
                m_UseAuthentication = cDefaultUseAuthentication;
                return m_UseAuthentication;
            }
            set
            {
                m_UseAuthentication = value;
                SetValue(cUseAuthentication, m_UseAuthentication.ToString());
            }
        } // public static bool UseAuthentication
        private static bool m_UseAuthentication;

        #endregion UseAuthentication
        #region FormattingModeIndex

        /// <summary>
        /// The model for the cached int settings, where -1 means not loaded. On the first read, a
        /// stored "3" parses to 3, is cached and returned, and later reads return 3 without a
        /// query. Empty or non-numeric text such as "abc" writes "1" and caches 1. A stored -1
        /// cannot be told apart from the marker, so it is re-read on every access.
        /// </summary>
        public static int FormattingModeIndex
        {
            get
            {
                if (m_FormattingModeIndex != -1)
                    return m_FormattingModeIndex;

                // The value is written with CurrentCulture and read with int.TryParse, which also
                // uses the current culture by default. Integers are written without group
                // separators, so 10000 is stored as "10000".
                string settingsValue = GetValue(cFormatterMode);
                int parsedValue = -1;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_FormattingModeIndex = parsedValue;
                        return m_FormattingModeIndex;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cFormatterMode, cDefaultFormatterMode.ToString(CultureInfo.CurrentCulture));
                m_FormattingModeIndex = cDefaultFormatterMode;
                return m_FormattingModeIndex;
            } // get
            set
            {
                m_FormattingModeIndex = value;
                SetValue(cFormatterMode, m_FormattingModeIndex.ToString(CultureInfo.CurrentCulture));
            } // set
        } // public static int FormattingModeIndex
        private static int m_FormattingModeIndex = -1;

        /// <summary>
        /// Casts the stored index to the enum without checking Enum.IsDefined, so any integer in
        /// the row becomes a FormattingMode value, named or not. The setter stores the enum's
        /// underlying int.
        /// </summary>
        public static FormattingMode FormattingMode
        {
            get
            {
                return (FormattingMode)FormattingModeIndex;
            }
            set
            {
                FormattingModeIndex = (int)value;
            }
        } // public static FormattingMode FormattingMode

        #endregion FormattingModeIndex
        #region FormattingModeIndexChartView

        /// <summary>
        /// Same pattern as FormattingModeIndex, with its own key and cache, so the chart view's
        /// mode can differ from the main formatting mode; its default is also 1.
        /// </summary>
        public static int FormattingModeIndexChartView
        {
            get
            {
                if (m_FormattingModeChartViewIndex != -1)
                    return m_FormattingModeChartViewIndex;

                string settingsValue = GetValue(cFormatterModeChartView);
                int parsedValue = -1;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_FormattingModeChartViewIndex = parsedValue;
                        return m_FormattingModeChartViewIndex;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cFormatterModeChartView, cDefaultFormatterModeChartView.ToString(CultureInfo.CurrentCulture));
                m_FormattingModeChartViewIndex = cDefaultFormatterModeChartView;
                return m_FormattingModeChartViewIndex;
            } // get
            set
            {
                m_FormattingModeChartViewIndex = value;
                SetValue(cFormatterModeChartView, m_FormattingModeChartViewIndex.ToString(CultureInfo.CurrentCulture));
            } // set
        } // public static int FormattingModeIndexChartView
        private static int m_FormattingModeChartViewIndex = -1;

        /// <summary>
        /// An enum view over FormattingModeIndexChartView, with the same unchecked cast as
        /// FormattingMode.
        /// </summary>
        public static FormattingMode FormattingModeChartView
        {
            get
            {
                return (FormattingMode)FormattingModeIndexChartView;
            }
            set
            {
                FormattingModeIndexChartView = (int)value;
            }
        } // public static FormattingMode FormattingModeChartView

        #endregion FormattingModeIndexChartView
        #region NumberOfDecimal

        /// <summary>
        /// Cached with -1 as the marker and a default of 2. No range check is applied, so a stored
        /// negative other than -1, such as -3, is returned and cached as it is.
        /// </summary>
        public static int NumberOfDecimal
        {
            get
            {
                if (m_NumberOfDecimal != -1)
                    return m_NumberOfDecimal;

                string settingsValue = GetValue(cNumberOfDecimals);
                int parsedValue = -1;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_NumberOfDecimal = parsedValue;
                        return m_NumberOfDecimal;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cNumberOfDecimals, cDefaultNumberOfDecimals.ToString(CultureInfo.CurrentCulture));
                m_NumberOfDecimal = cDefaultNumberOfDecimals;
                return m_NumberOfDecimal;
            }
            set
            {
                m_NumberOfDecimal = value;
                SetValue(cNumberOfDecimals, m_NumberOfDecimal.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int NumberOfDecimal
        private static int m_NumberOfDecimal = -1;

        #endregion NumberOfDecimal
        #region FormattedTimeLimit

        /// <summary>
        /// Defaults to 10000. Once cached, the value changes only through this setter or a process
        /// restart, so an edit made to the row by another process is not seen.
        /// </summary>
        public static int FormattedTimeLimit
        {
            get
            {
                if (m_FormattedTimeLimit != -1)
                    return m_FormattedTimeLimit;

                string settingsValue = GetValue(cFormattedTimeLimit);
                int parsedValue = -1;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_FormattedTimeLimit = parsedValue;
                        return m_FormattedTimeLimit;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cFormattedTimeLimit, cDefaultFormattedTimeLimit.ToString(CultureInfo.CurrentCulture));
                m_FormattedTimeLimit = cDefaultFormattedTimeLimit;
                return m_FormattedTimeLimit;
            }
            set
            {
                m_FormattedTimeLimit = value;
                SetValue(cFormattedTimeLimit, m_FormattedTimeLimit.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int FormattedTimeLimit
        private static int m_FormattedTimeLimit = -1;

        #endregion FormattedTimeLimit
        #region FormattedSizeLimit

        /// <summary>
        /// Same pattern and the same default of 10000 as FormattedTimeLimit, kept under its own
        /// key.
        /// </summary>
        public static int FormattedSizeLimit
        {
            get
            {
                if (m_FormattedSizeLimit != -1)
                    return m_FormattedSizeLimit;

                string settingsValue = GetValue(cFormattedSizeLimit);
                int parsedValue = -1;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_FormattedSizeLimit = parsedValue;
                        return m_FormattedSizeLimit;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cFormattedSizeLimit, cDefaultFormattedSizeLimit.ToString(CultureInfo.CurrentCulture));
                m_FormattedSizeLimit = cDefaultFormattedSizeLimit;
                return m_FormattedSizeLimit;
            }
            set
            {
                m_FormattedSizeLimit = value;
                SetValue(cFormattedSizeLimit, m_FormattedSizeLimit.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int FormattedSizeLimit
        private static int m_FormattedSizeLimit = -1;

        #endregion FormattedSizeLimit
        #region TargetTimeUnit

         /// <summary>
         /// Defaults to 0. The int is stored and returned as it is; no mapping to a unit type
         /// happens here.
         /// </summary>
         public static int TargetTimeUnit
        {
            get
            {
                if (m_TargetTimeUnit != -1)
                    return m_TargetTimeUnit;

                string settingsValue = GetValue(cTargetTimeUnit);
                int parsedValue = -1;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_TargetTimeUnit = parsedValue;
                        return m_TargetTimeUnit;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cTargetTimeUnit, cDefaultTargetTimeUnit.ToString(CultureInfo.CurrentCulture));
                m_TargetTimeUnit = cDefaultTargetTimeUnit;
                return m_TargetTimeUnit;
            }
            set
            {
                m_TargetTimeUnit = value;
                SetValue(cTargetTimeUnit, m_TargetTimeUnit.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int TargetTimeUnit
        private static int m_TargetTimeUnit = -1;

        #endregion TargetTimeUnit
        #region TargetSizeUnit
        
        /// <summary>
        /// Defaults to 2. Like TargetTimeUnit, the stored int is returned unchanged.
        /// </summary>
        public static int TargetSizeUnit
        {
            get
            {
                if (m_TargetSizeUnit != -1)
                    return m_TargetSizeUnit;

                string settingsValue = GetValue(cTargetSizeUnit);
                int parsedValue = -1;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_TargetSizeUnit = parsedValue;
                        return m_TargetSizeUnit;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cTargetSizeUnit, cDefaultTargetSizeUnit.ToString(CultureInfo.CurrentCulture));
                m_TargetSizeUnit = cDefaultTargetSizeUnit;
                return m_TargetSizeUnit;
            }
            set
            {
                m_TargetSizeUnit = value;
                SetValue(cTargetSizeUnit, m_TargetSizeUnit.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int TargetSizeUnit
        private static int m_TargetSizeUnit = -1;

        #endregion TargetSizeUnit
        #region MIBParserInterval

        /// <summary>
        /// A cached int with cDefaultMIBParserInterval as its default. Zero is a valid cached value
        /// because only -1 marks the cache as not loaded.
        /// </summary>
        public static int MIBParserInterval
        {
            get
            {
                if (m_MIBParserInterval != -1)
                    return m_MIBParserInterval;

                string settingsValue = GetValue(cMIBParserInterval);
                int parsedValue = -1;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_MIBParserInterval = parsedValue;
                        return m_MIBParserInterval;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cMIBParserInterval, cDefaultMIBParserInterval.ToString(CultureInfo.CurrentCulture));
                m_MIBParserInterval = cDefaultMIBParserInterval;
                return m_MIBParserInterval;
            }
            set
            {
                m_MIBParserInterval = value;
                SetValue(cMIBParserInterval, m_MIBParserInterval.ToString(CultureInfo.CurrentCulture));
            }
        } // MIBParserInterval
        private static int m_MIBParserInterval = -1;

        #endregion MIBParserInterval
        #region ShowBalloonTipsOnWarningsOrErrors

        /// <summary>
        /// The nullable bool cache uses null to mean not loaded. Both true and false are therefore
        /// cached after the first read, unlike the int settings, where one value doubles as the
        /// marker.
        /// </summary>
        [Obsolete("Use Settings.Default.ShowBalloonTips in GUI assembly instead. To be removed with 4.0.0. (Berger)")]
        public static bool ShowBalloonTipsOnWarningsOrErrors
        {
            get
            {
                if (m_ShowBalloonTipsOnWarningsOrErrors != null)
                    return m_ShowBalloonTipsOnWarningsOrErrors.Value;
                string settingsValue = GetValue(cShowBalloonTipDuration);
                bool boolValue = false;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (bool.TryParse(settingsValue, out boolValue))
                    {
                        m_ShowBalloonTipsOnWarningsOrErrors = boolValue;
                        return m_ShowBalloonTipsOnWarningsOrErrors.Value;
                    } // if (bool.TryParse(settingsValue, out boolValue))
                } //  if (!String.IsNullOrEmpty(settingsValue))

                // else (re-)write the default value
                m_ShowBalloonTipsOnWarningsOrErrors = false;
                // Nullable<bool>.ToString on a present value gives the same "True" or "False" text
                // as bool.ToString.
                SetValue(cShowBalloonTipDuration, m_ShowBalloonTipsOnWarningsOrErrors.ToString());
                return m_ShowBalloonTipsOnWarningsOrErrors.Value;
            }
            set
            {
                m_ShowBalloonTipsOnWarningsOrErrors = value;
                SetValue(cShowBalloonTipDuration, m_ShowBalloonTipsOnWarningsOrErrors.ToString());
            }
        } // public static bool ShowBalloonTipsOnWarningsOrErrors
        private static bool? m_ShowBalloonTipsOnWarningsOrErrors = null;

        #endregion ShowBalloonTipsOnWarningsOrErrors
        #region MaximumWaitTime

        /// <summary>
        /// A cached int with -1 as the marker and a default of 60000, written and parsed in the
        /// current culture.
        /// </summary>
        public static int MaximumWaitTime
        {
            get
            {
                if (m_MaximumWaitTime != -1)
                    return m_MaximumWaitTime;

                string settingsValue = GetValue(cMaximumWaitTime);
                int parsedValue = -1;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_MaximumWaitTime = parsedValue;
                        return m_MaximumWaitTime;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cMaximumWaitTime, cDefaultMaximumWaitTime.ToString(CultureInfo.CurrentCulture));
                m_MaximumWaitTime = cDefaultMaximumWaitTime;
                return m_MaximumWaitTime;
            }
            set
            {
                m_MaximumWaitTime = value;
                SetValue(cMaximumWaitTime, m_MaximumWaitTime.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int MaximumWaitTime
        private static int m_MaximumWaitTime = -1;

        #endregion MaximumWaitTime
        #region ExpertMode

        /// <summary>
        /// A nullable-bool cached setting that defaults to false. Each assignment persists
        /// immediately through SetValue.
        /// </summary>
        public static bool ExpertMode
        {
            get
            {
                if (m_ExpertMode != null)
                    return m_ExpertMode.Value;

                string settingsValue = GetValue(cExpertMode);
                bool boolValue = false;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (bool.TryParse(settingsValue, out boolValue))
                    {
                        m_ExpertMode = boolValue;
                        return m_ExpertMode.Value;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                // else (re-)write the default value
                m_ExpertMode = false;
                SetValue(cExpertMode, m_ExpertMode.ToString());
                return m_ExpertMode.Value;
            }
            set
            {
                m_ExpertMode = value;
                SetValue(cExpertMode, m_ExpertMode.ToString());
            }
        } // public static bool ExpertMode
        private static bool? m_ExpertMode = null;

        #endregion ExpertMode
        #region CurrentVersion

        public static Version CurrentVersion
        {
            get
            {
                if (m_CurrentVersion == null)
                {
                    m_CurrentVersion = new Version(cBuildnumber);
                }
                return m_CurrentVersion;
            }
        }
        private static Version m_CurrentVersion = null;

        #endregion CurrentVersion
        #region DatabaseVersion

        /// <summary>
        /// Cache for the schema version. GetDatabaseVersion fills it only when the Version row
        /// exists, and SetDatabaseVersion fills it after each commit. Once it is set,
        /// GetDatabaseVersion returns it without touching the session passed in.
        /// </summary>
        private static Version m_DatabaseVersion = null;

        /// <summary>
        /// Reads the schema version through the caller's session in up to three stages. First it
        /// tries this entity's Version row. If that row is absent, it reads a raw integer from
        /// tbKeyValues where Name is DatabaseVersion. If either query fails with
        /// GenericADOException, it runs a bare probe of tbKeyValues. Only the first stage's result
        /// is cached.
        /// </summary>
        public static Version GetDatabaseVersion(ISession pSession)
        {
#pragma warning disable
            if (m_DatabaseVersion != null)
                return m_DatabaseVersion;

            // The transaction is never committed; this method only reads, and the using block ends
            // the transaction on every return and every throw.
            using (ITransaction transaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                List<ApplicationSettings> resultList = null;
                try
                {
                    IEnumerable<ApplicationSettings> res = from settings in pSession.Query<ApplicationSettings>()
                                                           where settings.Name == cVersion
                                                           select settings;
                    resultList = res.ToList();

                    // A stored "3.0.3" becomes Version 3.0.3 and is cached. Text that Version
                    // cannot parse throws one of the exceptions that are rethrown below.
                    if (resultList.Count > 0)
                        return m_DatabaseVersion = new Version(resultList[0].Value);
                    // else:
                    // Work around: Persist V208 stores DatabaseVersion as string in tbKeyValues - not as an integer
                    // therefor a simple select of typeof(int) fails
                    int databaseVersionAsInteger = int.Parse(pSession.CreateSQLQuery("SELECT Value FROM tbKeyValues WHERE Name = 'DatabaseVersion'").List()[0].ToString(), CultureInfo.InvariantCulture);
                    // Worked case: the raw query returns "5", which becomes int 5 and, being
                    // greater than 0, yields Version 0.0.0.0. That result is not cached, so the
                    // next call queries again. A value of 0 or below yields null, and an empty
                    // result makes List()[0] throw ArgumentOutOfRangeException, which is rethrown
                    // below.
                    if (databaseVersionAsInteger > 0)
                        return new Version(0, 0, 0, 0);
                    else
                        return null;
                } // try
                catch (Exception ex)
                {
                    // These exact-type checks log and rethrow the argument, range, format and
                    // overflow errors that Version and int.Parse raise on bad data. Derived
                    // exception types do not match GetType(), so they fall to the
                    // GenericADOException test below and are rethrown there without logging.
                    if (ex.GetType() == typeof(ArgumentException))
                    {
                        logger.Error("Error reading the database version.", ex);
                        throw; // if it is data error - rethrow it
                    }
                    if (ex.GetType() == typeof(ArgumentNullException))
                    {
                        logger.Error("Error reading the database version.", ex);
                        throw; // if it is data error - rethrow it
                    }
                    if (ex.GetType() == typeof(ArgumentOutOfRangeException))
                    {
                        logger.Error("Error reading the database version.", ex);
                        throw; // if it is data error - rethrow it
                    }
                    if (ex.GetType() == typeof(FormatException))
                    {
                        logger.Error("Error reading the database version.", ex);
                        throw; // if it is data error - rethrow it
                    }
                    if (ex.GetType() == typeof(OverflowException))
                    {
                        logger.Error("Error reading the database version.", ex);
                        throw; // if it is data error - rethrow it
                    }
                    // Any exception other than GenericADOException is rethrown. Only a failing
                    // NHibernate query moves on to the tbKeyValues probe.
                    if (ex.GetType() != typeof(GenericADOException))
                        throw;

                    logger.Info("Database version could not be read, checking for an older database format.");
                    logger.Debug(String.Empty, ex);

                    // Quick and dirty read, because of work-around for V208
                    try
                    {
                        // if it is other exception, it is V208
                        // Work around: Persist V208 stores DatabaseVersion as string in tbKeyValues - not as an integer
                        // therefor a simple select of typeof(int) fails
                        object databaseVersion = pSession.CreateSQLQuery("SELECT Value FROM tbKeyValues").List();

                        // The probe's rows are never inspected: a query that runs without error is
                        // enough to report 2.0.2, and this result is not cached.
                        return new Version(2, 0, 2);
                    }
                    catch (GenericADOException ex2)
                    {
                        logger.Info("Database version could not be read, no known database format found.");
                        logger.Debug(String.Empty, ex2);
                        return null;
                    }
                } // catch (Exception ex)
            } // using (ITransaction transaction =
#pragma warning restore
        }

        /// <summary>
        /// Writes the Version row through the caller's session and commits, then caches the parsed
        /// version so GetDatabaseVersion returns it without querying. The text is normalized
        /// through Version before storing. Input that Version rejects is handled differently
        /// depending on whether the row is new or already exists.
        /// </summary>
        public static void SetDatabaseVersion(ISession pSession, string pValue)
        {
#pragma warning disable
            using (ITransaction transaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                IEnumerable<ApplicationSettings> res = from setting in pSession.Query<ApplicationSettings>()
                                                       where setting.Name == cVersion
                                                       select setting;
                List<ApplicationSettings> resultList = res.ToList();

                ApplicationSettings settings = null;
                Version version = null;

                // With no Version row yet, an unparsable pValue falls back to cVersionnumber, so a
                // row is always created; for example, pValue "abc" stores "3.0.3".
                if ((resultList == null) ||
                    (resultList.Count == 0))
                {
                    try
                    {
                        version = new Version(pValue);
                    } // try
                    catch (Exception ex)
                    {
                        version = new Version(cVersionnumber);
                    } // catch

                    settings = new ApplicationSettings(cVersion, version.ToString());
                    pSession.SaveOrUpdate(settings);
                    transaction.Commit();
                    m_DatabaseVersion = version;
                    return;
                }

                // With an existing row, an unparsable pValue returns at once without error or
                // logging. The row and the cache stay unchanged, and the transaction is disposed
                // uncommitted.
                version = null;
                try
                {
                    version = new Version(pValue);
                } // try
                catch (Exception ex)
                {
                    return;
                } // catch

                settings = resultList[0];
                // Only the first Version row is updated, and it receives the normalized text, so
                // "04.2" is stored as "4.2".
                settings.Value = version.ToString();

                pSession.SaveOrUpdate(settings);
                transaction.Commit();
                m_DatabaseVersion = version;
            } // using (ITransaction transaction =
#pragma warning restore
        }

        #endregion DatabaseVersion
        #region Credit

        /// <summary>
        /// Not cached: every read calls GetValue, and m_Credit only mirrors the last value read or
        /// written. Parsing uses NumberStyles.Currency with the invariant culture, so "1,234.50"
        /// reads as 1234.50, while "12,5" reads as 125 because the comma is taken as a group
        /// separator. Empty or unparsable text is overwritten with "0".
        /// </summary>
        public static decimal Credit
        {
            get
            {
                string creditStr = GetValue(cCredit);

                if (String.IsNullOrEmpty(creditStr))
                {
                    // The default is written from the literal 0 rather than cDefaultCredit; both
                    // produce "0" in the invariant culture.
                    SetValue(cCredit, 0.ToString(CultureInfo.InvariantCulture));
                    m_Credit = cDefaultCredit;
                    return m_Credit;
                }

                decimal credit;
                if (!decimal.TryParse(creditStr, NumberStyles.Currency, CultureInfo.InvariantCulture, out credit))
                {
                    SetValue(cCredit, 0.ToString(CultureInfo.InvariantCulture));
                    m_Credit = cDefaultCredit;
                    return m_Credit;
                }

                m_Credit = credit;
                return m_Credit;
            }
            set
            {
                m_Credit = value;
                // Written with the invariant culture to match the getter's invariant parse, so
                // 12.5m round-trips as "12.5".
                SetValue(cCredit, m_Credit.ToString(CultureInfo.InvariantCulture));
            }
        } // public static decimal Credit
        private static decimal m_Credit = -1;

        /// <summary>
        /// A staging copy of Credit for an edit in progress, with -1 meaning not loaded, so the
        /// first read copies Credit from the database. Assignments stay in memory until
        /// SaveSMSSettings persists them or RevertTempSetting replaces them. Assigning -1 makes the
        /// next read reload from Credit.
        /// </summary>
        public static decimal TempCredit
        {
            get
            {
                if (m_TempCredit == -1)
                    m_TempCredit = Credit;
                return m_TempCredit;
            }
            set { m_TempCredit = value; }
        } // public static decimal TempCredit
        private static decimal m_TempCredit = -1;

        #endregion Credit
        #region Price

        /// <summary>
        /// Same uncached scheme as Credit, but both a missing row and unparsable text are replaced
        /// with cDefaultPrice, written as "0.01".
        /// </summary>
        public static decimal Price
        {
            get
            {
                string priceStr = GetValue(cPrice);

                if (String.IsNullOrEmpty(priceStr))
                {
                    SetValue(cPrice, cDefaultPrice.ToString(CultureInfo.InvariantCulture));
                    m_Price = cDefaultPrice;
                    return m_Price;
                }

                decimal price;
                if (!decimal.TryParse(priceStr, NumberStyles.Currency, CultureInfo.InvariantCulture, out price))
                {
                    SetValue(cPrice, cDefaultPrice.ToString(CultureInfo.InvariantCulture));
                    m_Price = cDefaultPrice;
                    return m_Price;
                }

                m_Price = price;
                return m_Price;
            } // get
            set
            {
                m_Price = value;
                SetValue(cPrice, m_Price.ToString(CultureInfo.InvariantCulture));
            }
        } // public static decimal Price
        private static decimal m_Price = -1;

        /// <summary>
        /// A staging copy of Price with the same -1 marker and lifecycle as TempCredit; a staged
        /// price of exactly -1 reads as not loaded and is replaced by Price.
        /// </summary>
        public static decimal TempPrice
        {
            get
            {
                if (m_TempPrice == -1)
                    m_TempPrice = Price;
                return m_TempPrice;
            }
            set { m_TempPrice = value; }
        } // public static decimal TempPrice
        private static decimal m_TempPrice = -1;

        #endregion Price
        #region SMSSettingsChanged

        /// <summary>
        /// An in-memory flag that is not persisted. Within this class, only SaveSMSSettings assigns
        /// it, and it sets it to false.
        /// </summary>
        public static bool SMSSettingsChanged { get; set; }

        #endregion SMSSettingsChanged
        #region SaveSMSSettings

        /// <summary>
        /// Persists the staged values, Price before Credit, each through its own SetValue call and
        /// transaction, so the two writes are not atomic together. Reading TempPrice and TempCredit
        /// here first loads them from the database if they were never staged.
        /// </summary>
        public static void SaveSMSSettings()
        {
            Price = TempPrice;
            Credit = TempCredit;
            SMSSettingsChanged = false;
        }

        #endregion SaveSMSSettings
        #region RevertTempSetting

        /// <summary>
        /// Discards staged edits by copying the persisted values back. Both Price and Credit are
        /// read from the database because neither keeps a cache, and SMSSettingsChanged is left as
        /// it is.
        /// </summary>
        public static void RevertTempSetting()
        {
            TempPrice = Price;
            TempCredit = Credit;
        }

        #endregion RevertTempSetting
        #region ServiceRestart

        /// <summary>
        /// A cached int with -1 as the marker and a default of 900, written and parsed in the
        /// current culture.
        /// </summary>
        public static int ServiceRestart
        {
            get
            {
                if (m_ServiceRestart != -1)
                    return m_ServiceRestart;

                string settingsValue = GetValue(cServiceRestart);
                int parsedValue = -1;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_ServiceRestart = parsedValue;
                        return m_ServiceRestart;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cServiceRestart, cDefaultServiceRestart.ToString(CultureInfo.CurrentCulture));
                m_ServiceRestart = cDefaultServiceRestart;
                return m_ServiceRestart;
            }
            set
            {
                m_ServiceRestart = value;
                SetValue(cServiceRestart, m_ServiceRestart.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int ServiceRestart
        private static int m_ServiceRestart = -1;

        #endregion ServiceRestart
        #region UseSOS

        /// <summary>
        /// A nullable-bool cached setting whose default is true; the getter writes that literal
        /// true for a missing or unparsable row.
        /// </summary>
        public static bool UseSOS
        {
            get
            {
                if (m_UseSOS != null)
                    return m_UseSOS.Value;

                string settingsValue = GetValue(cUseSOS);
                bool boolValue = false;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (bool.TryParse(settingsValue, out boolValue))
                    {
                        m_UseSOS = boolValue;
                        return m_UseSOS.Value;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                // else (re-)write the default value
                m_UseSOS = true;
                SetValue(cUseSOS, m_UseSOS.Value.ToString());
                return m_UseSOS.Value;
            }
            set
            {
                m_UseSOS = value;
                SetValue(cUseSOS, m_UseSOS.Value.ToString());
            }
        } // public static bool UseSOS
        private static bool? m_UseSOS = null;

        #endregion UseSOS
        #region LastSeenLibraryDirectory

        /// <summary>
        /// A cached string where null or empty counts as not loaded. Assigning an empty string
        /// therefore sends the next read back to the database, where an empty row is replaced by
        /// ".". The setter calls ToString on the value, so assigning null clears the cache and then
        /// throws NullReferenceException before anything is persisted.
        /// </summary>
        public static string LastSeenLibraryDirectory
        {
            get
            {
                if (!String.IsNullOrEmpty(m_LastSeenLibraryDirectory))
                    return m_LastSeenLibraryDirectory;

                string dir = GetValue(cLastSeenDir);
                if (String.IsNullOrEmpty(dir))
                {
                    SetValue(cLastSeenDir, cDefaultLastSeenDir.ToString());
                    m_LastSeenLibraryDirectory = cDefaultLastSeenDir;
                    return m_LastSeenLibraryDirectory;
                }

                m_LastSeenLibraryDirectory = dir;
                return m_LastSeenLibraryDirectory;
            }
            set
            {
                m_LastSeenLibraryDirectory = value;
                SetValue(cLastSeenDir, m_LastSeenLibraryDirectory.ToString());
            }
        } // public static string LastSeenLibraryDirectory
        private static string m_LastSeenLibraryDirectory = null;

        #endregion LastSeenLibraryDirectory
        #region ZoomDirection

        /// <summary>
        /// A cached int with -1 as the marker and a default of 0, so a stored 0 is cached like any
        /// other value.
        /// </summary>
        public static int ZoomDirection
        {
            get
            {
                if (m_ZoomDirection != -1)
                    return m_ZoomDirection;

                string settingsValue = GetValue(cZoomDirection);
                int parsedValue = 0;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_ZoomDirection = parsedValue;
                        return m_ZoomDirection;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cZoomDirection, cDefaultZoomDirection.ToString(CultureInfo.CurrentCulture));
                m_ZoomDirection = cDefaultZoomDirection;
                return m_ZoomDirection;
            }
            set
            {
                m_ZoomDirection = value;
                SetValue(cZoomDirection, m_ZoomDirection.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int ZoomDirection
        private static int m_ZoomDirection = -1;


        #endregion ZoomDirection
        #region PurgeDatabaseInterval

        /// <summary>
        /// A cached int with -1 as the marker and a default of 30. It is paired with
        /// LastTimePurgeDatabase, which keeps its own row.
        /// </summary>
        public static int PurgeDatabaseInterval
        {
            get
            {
                if (m_PurgeDatabaseInterval != -1)
                    return m_PurgeDatabaseInterval;

                string settingsValue = GetValue(cPurgeDatabaseInterval);
                int parsedValue = 0;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_PurgeDatabaseInterval = parsedValue;
                        return m_PurgeDatabaseInterval;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cPurgeDatabaseInterval, cDefaultPurgeDatabaseInterval.ToString(CultureInfo.CurrentCulture));
                m_PurgeDatabaseInterval = cDefaultPurgeDatabaseInterval;
                return m_PurgeDatabaseInterval;
            }
            set
            {
                m_PurgeDatabaseInterval = value;
                SetValue(cPurgeDatabaseInterval, m_PurgeDatabaseInterval.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int PurgeDatabaseInterval
        private static int m_PurgeDatabaseInterval = -1;

        #endregion PurgeDatabaseInterval
        #region LastTimePurgeDatabase

        public static DateTime? LastTimePurgeDatabase
        {
            get
            {
                if (m_LastTimePurgeDatabase != null)
                    return m_LastTimePurgeDatabase;

                string settingsValue = GetValue(cLastTimePurgeDatabase);
                double doubleValue = 0;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    // double.TryParse uses the current culture, as does the text written below.
                    // Read under a dot-decimal culture, a row such as "45123,5" has its comma
                    // ignored as a group separator and parses as 451235.
                    if (double.TryParse(settingsValue, out doubleValue))
                    {
                        try
                        {
                            // FromOADate throws ArgumentException for values outside the OLE
                            // Automation date range. The catch below ignores it, so execution
                            // continues to the default branch.
                            m_LastTimePurgeDatabase = DateTime.FromOADate(doubleValue);
                            return m_LastTimePurgeDatabase;
                        }
                        catch (Exception ex)
                        {
                            ;
                        }
                    } // if (double.TryParse(settingsValue, out doubleValue))
                }

                SetValue(cLastTimePurgeDatabase, DateTime.MinValue.ToDouble().ToString(CultureInfo.CurrentCulture));
                m_LastTimePurgeDatabase = DateTime.MinValue;
                return m_LastTimePurgeDatabase;
            }
            set
            {
                m_LastTimePurgeDatabase = value;
                SetValue(cLastTimePurgeDatabase, m_LastTimePurgeDatabase.ToDouble().ToString(CultureInfo.CurrentCulture));
            }
        } // public static DateTime LastTimePurgeDatabase
        private static DateTime? m_LastTimePurgeDatabase = null;

        #endregion LastTimePurgeDatabase
        #region ActionLogPurgeInterval

        /// <summary>
        /// A cached int with -1 as the marker and a default of 60, paired with
        /// LastTimeActionLogPurge.
        /// </summary>
        public static int ActionLogPurgeInterval
        {
            get
            {
                if (m_ActionLogPurgeInterval != -1)
                    return m_ActionLogPurgeInterval;

                string settingsValue = GetValue(cActionLogPurgeInterval);
                int parsedValue = 0;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_ActionLogPurgeInterval = parsedValue;
                        return m_ActionLogPurgeInterval;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cActionLogPurgeInterval, cDefaultActionLogPurgeInterval.ToString(CultureInfo.CurrentCulture));
                m_ActionLogPurgeInterval = cDefaultActionLogPurgeInterval;
                return m_ActionLogPurgeInterval;
            }
            set
            {
                m_ActionLogPurgeInterval = value;
                SetValue(cActionLogPurgeInterval, m_ActionLogPurgeInterval.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int ActionLogPurgeInterval
        private static int m_ActionLogPurgeInterval = -1;

        #endregion
        #region LastTimeActionLogPurge

        /// <summary>
        /// Same storage, parsing and fallback as LastTimePurgeDatabase under its own key, so the
        /// two purge times are tracked independently.
        /// </summary>
        public static DateTime? LastTimeActionLogPurge
        {
            get
            {
                if (m_LastTimeActionLogPurge != null)
                    return m_LastTimeActionLogPurge;

                double doubleValue = 0;

                string settingsValue = GetValue(cLastTimeActionLogPurge);
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (double.TryParse(settingsValue, out doubleValue))
                    {
                        try
                        {
                            m_LastTimeActionLogPurge = DateTime.FromOADate(doubleValue);
                            return m_LastTimeActionLogPurge;
                        }
                        catch (Exception ex)
                        {
                            ;
                        }
                    } // if (double.TryParse(settingsValue, out doubleValue))
                }

                SetValue(cLastTimeActionLogPurge, DateTime.MinValue.ToDouble().ToString(CultureInfo.CurrentCulture));
                m_LastTimeActionLogPurge = DateTime.MinValue;
                return m_LastTimeActionLogPurge;
            }
            set
            {
                m_LastTimeActionLogPurge = value;
                SetValue(cLastTimeActionLogPurge, m_LastTimeActionLogPurge.ToDouble().ToString(CultureInfo.CurrentCulture));
            }
        } // public static DateTime LastTimeActionLogPurge
        private static DateTime? m_LastTimeActionLogPurge = null;

        #endregion
        #region DisableHibernation

        /// <summary>
        /// A nullable-bool cached setting. Unlike most bool settings here, the default it writes
        /// comes from the constant cDefaultDisableHibernate, which is true.
        /// </summary>
        public static bool DisableHibernation
        {
            get
            {
                if (m_DisableHibernation != null)
                    return m_DisableHibernation.Value;

                bool boolValue = false;

                string settingsValue = GetValue(cDisableHibernation);
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (bool.TryParse(settingsValue, out boolValue))
                    {
                        m_DisableHibernation = boolValue;
                        return m_DisableHibernation.Value;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                //else re-write the default value and return it
                SetValue(cDisableHibernation, cDefaultDisableHibernate.ToString());
                m_DisableHibernation = cDefaultDisableHibernate;
                return m_DisableHibernation.Value;
            }
            set
            {
                m_DisableHibernation = value;
                SetValue(cDisableHibernation, m_DisableHibernation.ToString());
            }
        } // public static bool DisableHibernation
        private static bool? m_DisableHibernation = null;

        #endregion
        #region ServiceTaskTimeout

        /// <summary>
        /// A cached int with -1 as the marker and a default of 5000.
        /// </summary>
        public static int ServiceTaskTimeout
        {
            get
            {
                if (m_ServiceTaskTimeout != -1)
                    return m_ServiceTaskTimeout;

                string settingsValue = GetValue(cServiceTaskTimeout);
                int parsedValue = 0;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_ServiceTaskTimeout = parsedValue;
                        return m_ServiceTaskTimeout;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cServiceTaskTimeout, cDefaultServiceTaskTimeout.ToString(CultureInfo.CurrentCulture));
                m_ServiceTaskTimeout = cDefaultServiceTaskTimeout;
                return m_ServiceTaskTimeout;
            }
            set
            {
                m_ServiceTaskTimeout = value;
                SetValue(cServiceTaskTimeout, m_ServiceTaskTimeout.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int ServiceTaskTimeout
        private static int m_ServiceTaskTimeout = -1;

        #endregion ServiceTaskTimeout
        #region ServiceLatency

        /// <summary>
        /// A cached int with -1 as the marker and a default of 2000.
        /// </summary>
        public static int ServiceLatency
        {
            get
            {
                if (m_ServiceLatency != -1)
                    return m_ServiceLatency;

                string settingsValue = GetValue(cServiceLatency);
                int parsedValue = 0;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_ServiceLatency = parsedValue;
                        return m_ServiceLatency;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cServiceLatency, cDefaultServiceLatency.ToString(CultureInfo.CurrentCulture));
                m_ServiceLatency = cDefaultServiceLatency;
                return m_ServiceLatency;
            }
            set
            {
                m_ServiceLatency = value;
                SetValue(cServiceLatency, m_ServiceLatency.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int ServiceLatency
        private static int m_ServiceLatency = -1;

        #endregion ServiceLatency
        #region CloseOperation

        /// <summary>
        /// CloseOperation.Undefined marks the cache as not loaded. Enum.Parse is case-sensitive and
        /// also accepts numeric text, so "2" becomes the member with value 2, named or not. A name
        /// it cannot match throws, and the row is reset to "Ask". Assigning Undefined stores
        /// "Undefined", which parses back to the marker, so every later read queries again.
        /// </summary>
        [Obsolete("Use Settings.Default.CloseOperation in GUI assembly instead. To be removed with 4.0.0. (Berger)")]
        public static CloseOperation CloseOperation
        {
            get
            {
                if (m_CloseOperation != CloseOperation.Undefined)
                    return m_CloseOperation;

                string settingsValue = GetValue(cCloseOperations);
                if (String.IsNullOrEmpty(settingsValue))
                {
                    SetValue(cCloseOperations, CloseOperation.Ask.ToString());
                    m_CloseOperation = CloseOperation.Ask;
                    return m_CloseOperation;
                } // if (String.IsNullOrEmpty(settingsValue))

                CloseOperation retVal;
                try
                {
                    retVal = (CloseOperation)Enum.Parse(typeof(CloseOperation), settingsValue);
                    m_CloseOperation = retVal;
                } // try
                catch (Exception ex)
                {
                    SetValue(cCloseOperations, CloseOperation.Ask.ToString());
                    m_CloseOperation = CloseOperation.Ask;
                    return m_CloseOperation;
                } // catch

                return retVal;
            }
            set
            {
                m_CloseOperation = value;
                SetValue(cCloseOperations, m_CloseOperation.ToString());
            }
        } // public static CloseOperation CloseOperation
        private static CloseOperation m_CloseOperation = CloseOperation.Undefined;

        #endregion CloseOperation
        #region SplittedPages

        /// <summary>
        /// A nullable-bool cached setting defaulting to false. Empty text and unparsable text take
        /// separate branches that both write "False".
        /// </summary>
        public static bool SplittedPages
        {
            get
            {
                if (m_SplittedPages != null)
                    return m_SplittedPages.Value;

                string settingsValue = GetValue(cSplittedPages);
                if (String.IsNullOrEmpty(settingsValue))
                {
                    // else (re-)write the default value
                    m_SplittedPages = false;
                    SetValue(cSplittedPages, m_SplittedPages.Value.ToString());
                    return m_SplittedPages.Value;
                } // if (String.IsNullOrEmpty(settingsValue))

                bool boolValue = false;
                if (bool.TryParse(settingsValue, out boolValue))
                {
                    m_SplittedPages = boolValue;
                    return m_SplittedPages.Value;
                }

                m_SplittedPages = false;
                SetValue(cSplittedPages, m_SplittedPages.Value.ToString());
                return m_SplittedPages.Value;
            } // get
            set
            {
                m_SplittedPages = value;
                SetValue(cSplittedPages, m_SplittedPages.Value.ToString());
            }
        } // public static bool SplittedPages
        private static bool? m_SplittedPages = null;

        #endregion SplittedPages
        #region ShowActionLog

        /// <summary>
        /// A nullable-bool cached setting defaulting to true. Both the empty and the unparsable
        /// branch write "True" and cache true.
        /// </summary>
        public static bool ShowActionLog
        {
            get
            {
                if (m_ShowActionLog != null)
                    return m_ShowActionLog.Value;

                string settingsValue = GetValue(cShowActionLog);
                if (String.IsNullOrEmpty(settingsValue))
                {
                    // else (re-)write the default value
                    m_ShowActionLog = true;
                    SetValue(cShowActionLog, m_ShowActionLog.ToString());
                    return m_ShowActionLog.Value;
                } // if (String.IsNullOrEmpty(settingsValue))

                bool boolValue = false;
                if (bool.TryParse(settingsValue, out boolValue))
                {
                    m_ShowActionLog = boolValue;
                    return m_ShowActionLog.Value;
                }

                m_ShowActionLog = true;
                SetValue(cShowActionLog, m_ShowActionLog.ToString());
                return m_ShowActionLog.Value;
            } // get
            set
            {
                m_ShowActionLog = value;
                SetValue(cShowActionLog, m_ShowActionLog.ToString());
            }
        } // public static bool ShowActionLog
        private static bool? m_ShowActionLog = null;

        #endregion ShowActionLog
        #region OpenEditorOnDoubleClick

        /// <summary>
        /// A nullable-bool cached setting defaulting to true. The getter writes the literal true
        /// rather than cDefaultSensorMouseBehaviour, which has the same value.
        /// </summary>
        public static bool OpenEditorOnDoubleClick
        {
            get
            {
                if (m_OpenEditorOnDoubleClick != null)
                    return m_OpenEditorOnDoubleClick.Value;

                string settingsValue = GetValue(cOpenEditorOnDoubleClick);
                if (String.IsNullOrEmpty(settingsValue))
                {
                    // else (re-)write the default value
                    m_OpenEditorOnDoubleClick = true;
                    SetValue(cOpenEditorOnDoubleClick, m_OpenEditorOnDoubleClick.ToString());
                    return m_OpenEditorOnDoubleClick.Value;
                } // if (String.IsNullOrEmpty(settingsValue))

                bool boolValue = false;
                if (bool.TryParse(settingsValue, out boolValue))
                {
                    m_OpenEditorOnDoubleClick = boolValue;
                    return m_OpenEditorOnDoubleClick.Value;
                }

                m_OpenEditorOnDoubleClick = true;
                SetValue(cOpenEditorOnDoubleClick, m_OpenEditorOnDoubleClick.ToString());
                return m_OpenEditorOnDoubleClick.Value;
            } // get
            set
            {
                m_OpenEditorOnDoubleClick = value;
                SetValue(cOpenEditorOnDoubleClick, m_OpenEditorOnDoubleClick.ToString());
            }
        } // public static bool OpenEditorOnDoubleClick
        private static bool? m_OpenEditorOnDoubleClick = null;

        #endregion OpenEditorOnDoubleClick
        #region NoProcessHeader

        /// <summary>
        /// A nullable-bool cached setting defaulting to false for a missing or unparsable row.
        /// </summary>
        public static bool NoProcessHeader
        {
            get
            {
                if (m_NoProcessHeader != null)
                    return m_NoProcessHeader.Value;

                string settingsValue = GetValue(cNoProcessHeader);
                bool boolValue = false;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (bool.TryParse(settingsValue, out boolValue))
                    {
                        m_NoProcessHeader = boolValue;
                        return m_NoProcessHeader.Value;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                // else (re-)write the default value
                m_NoProcessHeader = false;
                SetValue(cNoProcessHeader, m_NoProcessHeader.ToString());
                return m_NoProcessHeader.Value;
            }
            set
            {
                m_NoProcessHeader = value;
                SetValue(cNoProcessHeader, m_NoProcessHeader.ToString());
            }
        } // public static bool NoProcessHeader
        private static bool? m_NoProcessHeader = null;

        #endregion NoProcessHeader
        #region NoBackupHeader

        /// <summary>
        /// A nullable-bool cached setting defaulting to true for a missing or unparsable row.
        /// </summary>
        public static bool NoBackupHeader
        {
            get
            {
                if (m_NoBackupHeader != null)
                    return m_NoBackupHeader.Value;

                string settingsValue = GetValue(cNoBackupHeader);
                bool boolValue = false;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (bool.TryParse(settingsValue, out boolValue))
                    {
                        m_NoBackupHeader = boolValue;
                        return m_NoBackupHeader.Value;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                // else (re-)write the default value
                m_NoBackupHeader = true;
                SetValue(cNoBackupHeader, m_NoBackupHeader.ToString());
                return m_NoBackupHeader.Value;
            }
            set
            {
                m_NoBackupHeader = value;
                SetValue(cNoBackupHeader, m_NoBackupHeader.ToString());
            }
        } // public static bool NoBackupHeader
        private static bool? m_NoBackupHeader = null;

        #endregion NoBackupHeader
        #region GeneratorHeader

        /// <summary>
        /// A nullable-bool cached setting defaulting to true for a missing or unparsable row.
        /// </summary>
        public static bool GeneratorHeader
        {
            get
            {
                if (m_GeneratorHeader != null)
                    return m_GeneratorHeader.Value;

                string settingsValue = GetValue(cGeneratorHeader);
                bool boolValue = false;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (bool.TryParse(settingsValue, out boolValue))
                    {
                        m_GeneratorHeader = boolValue;
                        return m_GeneratorHeader.Value;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                // else (re-)write the default value
                m_GeneratorHeader = true;
                SetValue(cGeneratorHeader, m_GeneratorHeader.ToString());
                return m_GeneratorHeader.Value;
            }
            set
            {
                m_GeneratorHeader = value;
                SetValue(cGeneratorHeader, m_GeneratorHeader.ToString());
            }
        } // public static bool GeneratorHeader
        private static bool? m_GeneratorHeader = null;

        #endregion GeneratorHeader
        #region ActionLogLimit

        /// <summary>
        /// Because int.MinValue is the not-loaded marker, -1 and 0 are cached like any other stored
        /// value; the default is 1000.
        /// </summary>
        public static int ActionLogLimit
        {
            get
            {
                if (m_ActionLogLimit != int.MinValue)
                    return m_ActionLogLimit;

                string settingsValue = GetValue(cActionLogLimit);
                int parsedValue = -1;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (int.TryParse(settingsValue, out parsedValue))
                    {
                        m_ActionLogLimit = parsedValue;
                        return m_ActionLogLimit;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                SetValue(cActionLogLimit, cDefaultActionLogLimit.ToString(CultureInfo.CurrentCulture));
                m_ActionLogLimit = cDefaultActionLogLimit;
                return m_ActionLogLimit;
            }
            set
            {
                m_ActionLogLimit = value;
                SetValue(cActionLogLimit, m_ActionLogLimit.ToString(CultureInfo.CurrentCulture));
            }
        } // public static int ActionLogLimit
        private static int m_ActionLogLimit = int.MinValue;

        #endregion ActionLogLimit
        #region ActionLogFilterFrom

        /// <summary>
        /// The lower bound applied by both the ActionLogFilterFrom and ActionLogFilterTo setters,
        /// and the default for ActionLogFilterFrom. It is static readonly because a DateTime cannot
        /// be const.
        /// </summary>
        public static DateTime DatabaseDateTimeMinValue { get { return cDatabaseDateTimeMinValue; } }
        private static readonly DateTime cDatabaseDateTimeMinValue = new DateTime(1970, 1, 1);

        /// <summary>
        /// Stored with DateTime.ToString in the current culture, which uses the general date and
        /// long time pattern, and read back with DateTime.TryParse in the current culture.
        /// Fractions of a second are lost on the round trip. A row written under another culture
        /// may fail to parse and be reset to DatabaseDateTimeMinValue.
        /// </summary>
        public static DateTime ActionLogFilterFrom
        {
            get
            {
                if (m_ActionLogFilterFrom != null)
                    return m_ActionLogFilterFrom.Value;

                string settingsValue = GetValue(cActionLogFilterFrom);
                DateTime dateTimeValue = DateTime.MinValue;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (DateTime.TryParse(settingsValue, out dateTimeValue))
                    {
                        m_ActionLogFilterFrom = dateTimeValue;
                        return m_ActionLogFilterFrom.Value;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                // else (re-)write the default value

                dateTimeValue = DatabaseDateTimeMinValue;
                m_ActionLogFilterFrom = dateTimeValue;
                SetValue(cActionLogFilterFrom, dateTimeValue.ToString(CultureInfo.CurrentCulture));
                return m_ActionLogFilterFrom.Value;
            }
            set
            {
                DateTime value2;
                // A value earlier than the floor, such as DateTime.MinValue, is stored as
                // DatabaseDateTimeMinValue.
                if (value >= DatabaseDateTimeMinValue)
                    value2 = value;
                else
                    value2 = DatabaseDateTimeMinValue;

                m_ActionLogFilterFrom = value2;
                SetValue(cActionLogFilterFrom, m_ActionLogFilterFrom.Value.ToString(CultureInfo.CurrentCulture));
            }
        } // public static DateTime ActionLogFilterFrom
        private static DateTime? m_ActionLogFilterFrom = null;

        #endregion ActionLogFilterFrom
        #region UseActionLogFilterFrom

        public static bool UseActionLogFilterFrom
        {
            get
            {
                if (m_UseActionLogFilterFrom != null)
                    return m_UseActionLogFilterFrom.Value;

                string settingsValue = GetValue(cUseActionLogFilterFrom);
                bool boolValue = false;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (bool.TryParse(settingsValue, out boolValue))
                    {
                        m_UseActionLogFilterFrom = boolValue;
                        return m_UseActionLogFilterFrom.Value;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                // else (re-)write the default value
                m_UseActionLogFilterFrom = false;
                SetValue(cUseActionLogFilterFrom, m_UseActionLogFilterFrom.Value.ToString(CultureInfo.CurrentCulture));
                return m_UseActionLogFilterFrom.Value;
            }
            set
            {
                m_UseActionLogFilterFrom = value;
                SetValue(cUseActionLogFilterFrom, m_UseActionLogFilterFrom.Value.ToString(CultureInfo.CurrentCulture));
            }
        } // public static bool UseActionLogFilterFrom
        private static bool? m_UseActionLogFilterFrom = null;

        #endregion UseActionLogFilterFrom
        #region ActionLogFilterTo

        /// <summary>
        /// Defaults to DateTime.MaxValue, which is cached exactly. The stored text has no fraction
        /// of a second, so after a restart the parsed value is MaxValue truncated to the whole
        /// second, slightly earlier than DateTime.MaxValue.
        /// </summary>
        public static DateTime ActionLogFilterTo
        {
            get
            {
                if (m_ActionLogFilterTo != null)
                    return m_ActionLogFilterTo.Value;

                string settingsValue = GetValue(cActionLogFilterTo);
                DateTime dateTimeValue = DateTime.MaxValue;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (DateTime.TryParse(settingsValue, out dateTimeValue))
                    {
                        m_ActionLogFilterTo = dateTimeValue;
                        return m_ActionLogFilterTo.Value;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                // else (re-)write the default value
                dateTimeValue = DateTime.MaxValue;
                m_ActionLogFilterTo = dateTimeValue;
                SetValue(cActionLogFilterTo, dateTimeValue.ToString(CultureInfo.CurrentCulture));
                return m_ActionLogFilterTo.Value;
            }
            set
            {
                DateTime value2;
                // The setter applies the same lower floor as ActionLogFilterFrom and no upper
                // bound. A To value earlier than the From value is stored unchanged.
                if (value >= DatabaseDateTimeMinValue)
                    value2 = value;
                else
                    value2 = DatabaseDateTimeMinValue;

                m_ActionLogFilterTo = value2;
                SetValue(cActionLogFilterTo, m_ActionLogFilterTo.Value.ToString(CultureInfo.CurrentCulture));
            }
        } // public static DateTime ActionLogFilterTo
        private static DateTime? m_ActionLogFilterTo = null;

        #endregion ActionLogFilterTo
        #region UseActionLogFilterTo

        /// <summary>
        /// bool.ToString(IFormatProvider) ignores the culture, so this setting is written as "True"
        /// or "False" like the other bool settings.
        /// </summary>
        public static bool UseActionLogFilterTo
        {
            get
            {
                if (m_UseActionLogFilterTo != null)
                    return m_UseActionLogFilterTo.Value;

                string settingsValue = GetValue(cUseActionLogFilterTo);
                bool boolValue = false;
                if (!String.IsNullOrEmpty(settingsValue))
                {
                    if (bool.TryParse(settingsValue, out boolValue))
                    {
                        m_UseActionLogFilterTo = boolValue;
                        return m_UseActionLogFilterTo.Value;
                    }
                } // if (!String.IsNullOrEmpty(settingsValue))

                // else (re-)write the default value
                m_UseActionLogFilterTo = false;
                SetValue(cUseActionLogFilterTo, m_UseActionLogFilterTo.Value.ToString(CultureInfo.CurrentCulture));
                return m_UseActionLogFilterTo.Value;
            }
            set
            {
                m_UseActionLogFilterTo = value;
                SetValue(cUseActionLogFilterTo, m_UseActionLogFilterTo.Value.ToString(CultureInfo.CurrentCulture));
            }
        } // public static bool UseActionLogFilterTo
        private static bool? m_UseActionLogFilterTo = null;

        #endregion UseActionLogFilterTo
        #region ImpersonationServiceTimeout

        /// <summary>
        /// Six minutes. TimeSpan.ToString writes it in the constant format "00:06:00", which
        /// TimeSpan.TryParse reads back.
        /// </summary>
        private static readonly TimeSpan cDefaultImpersonationServiceTimeout = TimeSpan.FromMinutes(6.0);

        /// <summary>
        /// The cache counts as loaded only while it is positive. The initial -1 ms, and any stored
        /// zero or negative span such as "-00:00:01", send every read back to the database.
        /// </summary>
        public static TimeSpan ImpersonationServiceTimeout
        {
            get
            {
                if (m_ImpersonationServiceTimeout > TimeSpan.Zero)
                    return m_ImpersonationServiceTimeout;

                string settingsValue = GetValue(cImpersonationServiceTimeout);
                if (String.IsNullOrEmpty(settingsValue))
                {
                    SetValue(cImpersonationServiceTimeout, cDefaultImpersonationServiceTimeout.ToString());
                    m_ImpersonationServiceTimeout = cDefaultImpersonationServiceTimeout;
                    return m_ImpersonationServiceTimeout;
                }

                TimeSpan timeSpanValue;
                if (TimeSpan.TryParse(settingsValue, out timeSpanValue))
                {
                    m_ImpersonationServiceTimeout = timeSpanValue;
                    return m_ImpersonationServiceTimeout;
                }

                m_ImpersonationServiceTimeout = cDefaultImpersonationServiceTimeout;
                SetValue(cImpersonationServiceTimeout, cDefaultImpersonationServiceTimeout.ToString());
                return m_ImpersonationServiceTimeout;
            } // get
            set
            {
                m_ImpersonationServiceTimeout = value;
                SetValue(cImpersonationServiceTimeout, m_ImpersonationServiceTimeout.ToString());
            } // set
        } // public static TimeSpan ImpersonationServiceTimeout
        private static TimeSpan m_ImpersonationServiceTimeout = TimeSpan.FromMilliseconds(-1.0);

        #endregion ImpersonationServiceTimeout

        #region PowerShellPath

        /// <summary>
        /// Only null marks the cache as not loaded, so an assigned empty string is cached and
        /// returned as it is; VBScriptPath, by contrast, treats an empty cache as not loaded. An
        /// empty row is replaced by cDefaultPowerShellPath, and any non-empty row is returned
        /// without checking that the file exists.
        /// </summary>
        public static string PowerShellPath
        {
            get
            {
                if (m_PowerShellPath != null)
                    return m_PowerShellPath;

                string settingsValue = GetValue(cPowerShellPath);
                if (String.IsNullOrEmpty(settingsValue))
                {
                    SetValue(cPowerShellPath, cDefaultPowerShellPath);
                    m_PowerShellPath = cDefaultPowerShellPath;
                    return m_PowerShellPath;
                }

                m_PowerShellPath = settingsValue;
                return m_PowerShellPath;
            }
            set
            {
                m_PowerShellPath = value;
                SetValue(cPowerShellPath, m_PowerShellPath);
            }
        } // public static string PowerShellPath
        private static string m_PowerShellPath = null;

        #endregion PowerShellPath
        #region VBScriptPath

        /// <summary>
        /// Same lazy load as PowerShellPath, except that an empty cache also triggers a database
        /// read. A missing or empty row is replaced by cDefaultVBScriptPath.
        /// </summary>
        public static string VBScriptPath
        {
            get
            {
                if (!String.IsNullOrEmpty(m_VbScriptPath))
                    return m_VbScriptPath;

                string settingsValue = GetValue(cVBScriptPath);
                if (String.IsNullOrEmpty(settingsValue))
                {
                    SetValue(cVBScriptPath, cDefaultVBScriptPath);
                    m_VbScriptPath = cDefaultVBScriptPath;
                    return m_VbScriptPath;
                }

                m_VbScriptPath = settingsValue;
                return m_VbScriptPath;
            }
            set
            {
                m_VbScriptPath = value;
                SetValue(cVBScriptPath, m_VbScriptPath);
            }
        } // public static string VBScriptPath
        private static string m_VbScriptPath = null;

        #endregion VBScriptPath
    } // public class ApplicationSettings : IIdentifiable
} // namespace Jam.ServerSentinel.Core.Settings
