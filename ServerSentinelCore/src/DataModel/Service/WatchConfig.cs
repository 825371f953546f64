namespace Cysaren.DataModel.Service {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Reflection;
    using System.ServiceProcess;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using Cysaren.Context;
    using Cysaren.Data;
    using Cysaren.DataModel.Conditions;
    using Cysaren.DataModel.Database;
    using Cysaren.DataModel.DbSettings;
    using Cysaren.DataModel.Management;
    using Cysaren.DataModel.Sensors;
    using Cysaren.DataModel.Utils;
    using Cysaren.ServerSentinel.Core;
    using Cysaren.ServerSentinel.Core.Actions;
    using Cysaren.ServerSentinel.Core.Configuration;
    using Cysaren.ServerSentinel.Core.Converter;
    using Cysaren.ServerSentinel.Core.Libraries;
    using Cysaren.ServerSentinel.Core.Logging;
    using Cysaren.ServerSentinel.Core.Management;
    using Cysaren.ServerSentinel.Core.Properties;
    using Cysaren.ServerSentinel.Core.Resources;
    using Cysaren.ServerSentinel.Core.Sensors;
    using Cysaren.ServerSentinel.GUI.HelperForms;
    using Cysaren.ServerSentinel.Model;
    using NHibernate;
    using NHibernate.Cfg;
    using NHibernate.Connection;
    using NHibernate.Dialect;
    using NHibernate.Event;
    using NHibernate.Linq;
    using NHibernate.Mapping.Attributes;
    using NHibernate.Tool.hbm2ddl;
    using log4net;

    /// <summary>
    /// Contains all objects, lists and loaded assemblies used in ServerSentinel software.
    /// </summary>
    public class WatchConfig
    {
        #region Public Constants


        /// <summary>
        /// Generic database connection error at ServerSentinel startup.
        /// </summary>
        public const string cUnableToInitiallyConnect = "Unable to initially connect to the database (E01346776)";

        /// <summary>
        /// Generic error at ServerSentinel startup when it is unable to load an ADO.Net database driver.
        /// </summary>
        public const string cUnableToLoadAdoNetDbDriver = "Unable to load the ADO.Net database driver (E01346777)";

        /// <summary>
        /// H2 database Clob size used for creating Execution.ResultText
        /// </summary>
        public const int cClobValue = 0x3fffffff;

        #endregion Public Constants

        #region Internal Constants and Fields

        /// <summary>
        /// The ServerSentinel configuration file.
        /// </summary>
        private const String cConfigurationFile = "configuration.xml";

        /// <summary>
        /// Gets an additional logger.
        /// </summary>
        internal static readonly ILog logger = LogManager.GetLogger(typeof(WatchConfig));

        #endregion Internal Constants and Fields

        #region Private Fields

        /// <summary>
        /// The session factory.
        /// </summary>
        private ISessionFactory m_SessionFactory;

        /// <summary>
        /// Synchronization lock used for singleton creation of the WatchConfig instance in the thread safe singleton pattern.
        /// </summary>
        private static readonly object m_WatchConfigLock = new object();

        /// <summary>
        /// A value indicating whether the WatchConfig test environment is used.
        /// </summary>
        private static bool m_WatchConfigTestEnvironment = false;

        /// <summary>
        /// The ServerSentinel configuration.
        /// </summary>
        private static WatchConfig m_Configuration = null;

        /// <summary>
        /// The stage of the application startup (initialization stages).
        /// </summary>
        private StartupStage m_StartupStage;

        /// <summary>
        /// The Sentinel service controller.
        /// </summary>
        private ServiceController m_SentinelServiceController;

        private static NHibernate.Dialect.Dialect _Dialect;

        /// <summary>
        /// The sensor factory instance.
        /// </summary>
        private static InstanceFactory m_SensorFactory;

        /// <summary>
        /// A value indicating whether this instance is a unit test.
        /// </summary>
        private bool m_IsUnitTest = false;

        /// <summary>
        /// A value indicating whether a test environment is used.
        /// </summary>
        private static bool m_TestEnvironment = false;

        /// <summary>
        /// Returns additional runtime informations.
        /// </summary>
        private static string m_AdditionalRuntimeInformation = string.Empty;

        /// <summary>
        /// A dictionary that holds references (and their location path) to all loaded assemblies.
        /// </summary>
        private static Dictionary<string, CachedUserAssembly> m_CachedUserAssemblies = null;

        /// <summary>
        /// The NHibernate configuration.
        /// </summary>
        private Cysaren.DataModel.DbSettings.Configuration m_NHibernateConfiguration;

        /// <summary>
        /// The application base path.
        /// </summary>
        private String m_ApplicationBasePath;

        /// <summary>
        /// The location of the ServerSentinel help file.
        /// </summary>
        private static string m_ApplicationHelpFile;

        /// <summary>
        /// The current configuration.
        /// </summary>
        private ExtendedConfiguration m_CurrentConfiguriation;

        /// <summary>
        /// The global <see cref="Jam.DataModel.DbSettings.DatabaseLostException"/> instance that might be thrown
        /// by any data operation caused by a lost database connection.
        /// </summary>
        private static DatabaseLostException m_DatabaseConnectionLost = null;

        /// <summary>
        /// The worker thread.
        /// </summary>
        private static System.Threading.Thread WorkerThread;

        #endregion Private Fields

        #region Events

        /// <summary>
        /// The event raised when another startup stage was reached.
        /// </summary>
        public static event EventHandler<StartupEventArgs> StartupStageChanged;

        /// <summary>
        /// The event raised when an instance was created.
        /// </summary>
        public static event EventHandler<System.EventArgs> InstanceCreated;

        /// <summary>
        /// The event raised when the first initialization is done.
        /// </summary>
        public event EventHandler InitializationDone;

        /// <summary>
        /// The event raised when the GUI initialization is finished.
        /// </summary>
        public event EventHandler GUIInitializationFinished;

        /// <summary>
        /// The event raised when new <see cref="Jam.ServerSentinel.Core.Sensors.SensorData"/> is created and
        /// should be stored.
        /// </summary>
        public event EventHandler<DataEventArgs<SensorData>> SaveSensorData;

        /// <summary>
        /// The event raised when a <see cref="Jam.DataModel.Database.DatabaseOperation"/> is requested.
        /// </summary>
        public event EventHandler<DataEventArgs<DatabaseOperation>> PerformDatabaseOperation;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the WatchConfig test environment is used.
        /// </summary>
        public static bool WatchConfigTestEnvironment
        {
            get { return WatchConfig.m_WatchConfigTestEnvironment; }
            set { WatchConfig.m_WatchConfigTestEnvironment = value; }
        }

        /// <summary>
        /// Gets or sets the global instance of ServerSentinel.
        /// </summary>
        public static WatchConfig Instance
        {
            get
            {
                lock (WatchConfig.m_WatchConfigLock)
                {
                    if (WatchConfig.m_Configuration != null)
                    {
                        return WatchConfig.m_Configuration;
                    }
                    else
                    {
                        throw new WatchConfigCreationException("Trying to implicitly create WatchConfig instance. E1766781");
                    }
                }
            }
            set
            {
                WatchConfig.m_Configuration = value;
            }
        }

        public static bool InstanceAvailable
        {
            get
            {
                return !((WatchConfig.m_Configuration == null));
            }
        }

        /// <summary>
        /// Gets or sets the actual startup stage.
        /// </summary>
        public StartupStage InitializationStage
        {
            get { return this.m_StartupStage; }

            protected set
            {
                if (this.m_StartupStage != value)
                {
                    this.m_StartupStage = value;
                    if (WatchConfig.StartupStageChanged != null)
                    {
                        WatchConfig.StartupStageChanged(null, new StartupEventArgs(this.m_StartupStage));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the sentinel service controller.
        /// </summary>
        public ServiceController SentinelServiceController
        {
            get
            {
                if (this.m_SentinelServiceController == null)
                {
                    this.m_SentinelServiceController = new ServiceController();
                    this.m_SentinelServiceController.ServiceName = RegistrySettings.SentinelServiceName;
                }

                this.m_SentinelServiceController.MachineName = WatchConfig.Instance.CurrentConfiguration.ServiceMachineName;

                return this.m_SentinelServiceController;
            }
        }

        /// <summary>
        /// Gets or sets the dialect.
        /// </summary>
        public static NHibernate.Dialect.Dialect Dialect
        {
            get
            {
                return _Dialect;
            }

            set
            {
                _Dialect = value;
            }
        }

        /// <summary>
        /// Gets or sets the sensor factory that is used to create <see cref="Jam.ServerSentinel.Core.Sensors.Sensor"/> objects.
        /// </summary>
        public static InstanceFactory InstanceFactory
        {
            get
            {
                if (WatchConfig.m_SensorFactory == null)
                {
                    WatchConfig.m_SensorFactory = new InstanceFactory();
                }

                return WatchConfig.m_SensorFactory;
            }

            set
            {
                WatchConfig.m_SensorFactory = value;
            }
        }

        /// <summary>
        /// Gets or sets the override application path.
        /// </summary>
        public String OverrideAppPath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="WatchConfig"/> instance represents a unit test.
        /// </summary>
        public bool IsUnitTest
        {
            get { return this.m_IsUnitTest; }

            set { this.m_IsUnitTest = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a test environment is used.
        /// </summary>
        public static bool TestEnvironment
        {
            get { return WatchConfig.m_TestEnvironment; }

            set { WatchConfig.m_TestEnvironment = value; }
        }

        /// <summary>
        /// Gets or sets additional runtime informations.
        /// </summary>
        public static string AdditionalRuntimeInformation
        {
            get { return WatchConfig.m_AdditionalRuntimeInformation; }

            set { WatchConfig.m_AdditionalRuntimeInformation = value; }
        }

        /// <summary>
        /// Gets the cached user assemblies.
        /// </summary>
        public static Dictionary<string, CachedUserAssembly> CachedUserAssemblies
        {
            get
            {
                if (WatchConfig.m_CachedUserAssemblies == null)
                {
                    WatchConfig.m_CachedUserAssemblies = new Dictionary<string, CachedUserAssembly>();
                }

                return WatchConfig.m_CachedUserAssemblies;
            }
        }

        /// <summary>
        /// Gets the database data path.
        /// </summary>
        public string DataPath
        {
            get { return Path.Combine(this.ApplicationBasePath, "Data"); }
        }

        /// <summary>
        /// Gets the plugin path.
        /// </summary>
        public string ExtensionsPath
        {
            get { return Path.Combine(this.ApplicationBasePath, "Plugins"); }
        }

        /// <summary>
        /// Gets the NHibernate configurator used to set the database settings.
        /// </summary>
        public Cysaren.DataModel.DbSettings.IConfigureNHibernate HibernateConfigurator
        {
            get
            {
                if (this.m_NHibernateConfiguration == null)
                {
                    this.m_NHibernateConfiguration = ConfigurationFactory.CreateConfigurator(Path.Combine(NHibernateUtils.ConfigurationPath, "hibernate.cfg.xml"));
                    
                    WatchConfig.AdditionalRuntimeInformation += this.m_NHibernateConfiguration.ToString() + "\r\n";
                }
                return this.m_NHibernateConfiguration;
            }
        }

        /// <summary>
        /// Gets the application base path.
        /// </summary>
        public string ApplicationBasePath
        {
            get
            {
                if (this.OverrideAppPath != null)
                {
                    return this.OverrideAppPath;
                }

                if (this.m_ApplicationBasePath == null)
                {
                    this.m_ApplicationBasePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"sentinel\");
                }

                return this.m_ApplicationBasePath;
            }
        }

        public bool InitializationFinished
        {
            get
            {
                if (!Cysaren.ServerSentinel.Core.Configuration.EvaluationHelper.Expired)
                {
                    if (this.InitializationDone != null)
                    {
                        this.InitializationDone.Invoke(this, new EventArgs());
                    }
                }

                return Cysaren.ServerSentinel.Core.Configuration.EvaluationHelper.Expired;
            }
        }

        public static String LibraryPathOfExternalAssemblies
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }

        #region Framework Framework Properties

        public static bool IsService
        {
            get
            {
                if (WatchConfigTestEnvironment)
                {
                    return true;
                }

                string assemblyName = string.Empty;
                try
                {
                    assemblyName = Assembly.GetEntryAssembly().GetName().Name;
                }
                catch (Exception)
                {
                    return false;
                }

                return (assemblyName.ToUpper(CultureInfo.CurrentCulture).Contains(Resources.ApplicationName.ToUpper(CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Gets the help file.
        /// </summary>
        public static string ApplicationHelpFile
        {
            get
            {
                if (WatchConfig.m_ApplicationHelpFile == null)
                {
                    string appPath = RegistrySettings.ApplicationPath;

                    if (appPath == null)
                    {
                        appPath = "Z:\\PRODUCTIVE-sc\\";
                    }

                    WatchConfig.m_ApplicationHelpFile = Path.Combine(appPath, @"output\_Release\Help\SentinelHelp.chm");
                }

                return WatchConfig.m_ApplicationHelpFile;
            }
        }

        /// <summary>
        /// Gets the application two letter ISO code.
        /// </summary>
        public static string ApplicationTwoLetterIsoCode
        {
            get
            {
                string code;
                code = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper(CultureInfo.CurrentCulture);
                WatchConfig.logger.Info("ApplicationTwoLetterIsoCode: " + code);

                switch (code)
                {
                    case "DE":
                    case "EN":
                        break;
                    default:
                        code = RegistrySettings.DefaultCulture;
                        break;
                }

                return code;
            }
        }

        #endregion Framework Framework Properties

        /// <summary>
        /// Gets the NHibernate session factory.
        /// </summary>
        public ISessionFactory SessionFactory
        {
            get
            {
                return this.m_SessionFactory;
            }
        }

        /// <summary>
        /// Gets the user settings stored in the database (loaded on first use).
        /// </summary>
        public UserSettings UserSettings
        {
            get
            {
                if (this.m_UserSettings == null)
                {
                    this.m_UserSettings = UserSettings.LoadUserSettings(this.SessionFactory, false, null);
                }

                return this.m_UserSettings;
            }
        }

        private UserSettings m_UserSettings;

        /// <summary>The version, extended version text and article of the application (from the core's application settings).</summary>
        public static Version ApplicationVersion
        {
            get { return Cysaren.ServerSentinel.Core.Configuration.ApplicationSettings.ApplicationVersion; }
        }

        public static string GetExtendedVersionInformation
        {
            get { return Cysaren.ServerSentinel.Core.Configuration.Evaluation.GetExtendedVersionInformation; }
        }

        public static int ApplicationArticleNumber
        {
            get { return Cysaren.ServerSentinel.Core.Configuration.ApplicationSettings.cApplicationArticleNumber; }
        }

        public static int ApplicationArticleGroupId
        {
            get { return Cysaren.ServerSentinel.Core.Configuration.ApplicationSettings.cApplicationArticleGroupId; }
        }

        public ISynchronizeSession SessionAccess
        {
            get
            {
                return this.HibernateConfigurator.SessionAccess;
            }
        }

        /// <summary>
        /// Gets the available (found) sensors.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<Cysaren.ServerSentinel.Core.Sensors.Sensor> AvailableSensors
        {
            get
            {
                return ConfiguredObjects.Instance.Sensors;
            }
        }

        /// <summary>
        /// Gets the available (found) conditions.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<Cysaren.DataModel.Conditions.Condition> AvailableConditions
        {
            get
            {
                return ConfiguredObjects.Instance.Conditions;
            }
        }

        /// <summary>
        /// Gets the available (found) actions.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<Cysaren.ServerSentinel.Core.Actions.Action> AvailableActions
        {
            get
            {
                return ConfiguredObjects.Instance.Actions;
            }
        }

        /// <summary>
        /// Gets or sets the current configuration.
        /// </summary>
        public ExtendedConfiguration CurrentConfiguration
        {
            get { return this.m_CurrentConfiguriation; }

            set { this.m_CurrentConfiguriation = value; }
        }

        #endregion Properties

        #region Static Functions

        /// <summary>
        /// Creates a new <see cref="WatchConfig"/> object after checking the configuration.
        /// </summary>
        /// <param name="pOverrideApplicationPath">The override application path.</param>
        /// <returns>A new <see cref="WatchConfig"/> object.</returns>
        /// <exception cref="WatchConfigCreationException">
        /// Thrown when exceptions during creation occur which are unrelated to database connection failure or loss.
        /// </exception>
        /// <exception cref="UserSettingsException">
        /// Thrown when the database tables in ServerSentinel are not operational, cannot be built new or their requirements are not satisfied.
        /// </exception>
        /// <exception cref="System.Data.SqlClient.SqlException">Thrown when the test database operations fail.</exception>
        public static WatchConfig CreateInstance(String pOverrideApplicationPath)
        {
            return WatchConfig.CreateInstance(pOverrideApplicationPath, SchemaOperation.None, 1, false);
        }

        /// <summary>
        /// Creates a new <see cref="WatchConfig"/> object after checking the configuration.
        /// </summary>
        /// <param name="pSchemaOperation">The schema operation.</param>
        /// <returns>A new <see cref="WatchConfig"/> object.</returns>
        /// <exception cref="WatchConfigCreationException">
        /// Thrown when exceptions during creation occur which are unrelated to database connection failure or loss.
        /// </exception>
        /// <exception cref="UserSettingsException">
        /// Thrown when the database tables in ServerSentinel are not operational, cannot be built new or their requirements are not satisfied.
        /// </exception>
        /// <exception cref="System.Data.SqlClient.SqlException">Thrown when the test database operations fail.</exception>
        public static WatchConfig CreateInstance(SchemaOperation pSchemaOperation)
        {
            return WatchConfig.CreateInstance(null, pSchemaOperation, 1, false);
        }

        /// <summary>
        /// Creates a new <see cref="WatchConfig"/> object after checking the configuration by a additional check for DB connection if DB connection fails.
        /// </summary>
        /// <param name="pOverrideApplicationPath">The override application path. Set to <i>null</i> if app path.</param>
        /// <param name="pSchemaOperation">The schema operation. Properties decide which database operations should be performed after checking whether the database tables in ServerSentinel are operational. See <see cref="SchemaOperation"/> for details.</param>
        /// <param name="pDbConnectRetries">The db connect retries. Provide <i>0</i> or less to retry without limit.</param>
        /// <param name="pSkipSecondStage">if set to <c>true</c> skip the second stage completely.</param>
        /// <returns>
        /// A new <see cref="WatchConfig"/> object.
        /// </returns>
        /// <exception cref="WatchConfigCreationException">
        /// Thrown when exceptions during creation occur which are unrelated to database connection failure or loss.
        /// </exception>
        /// <exception cref="UserSettingsException">
        /// Thrown when the database tables in ServerSentinel are not operational, cannot be built new or their requirements are not satisfied.
        /// </exception>
        /// <exception cref="System.Data.SqlClient.SqlException">Thrown when the test database operations fail.</exception>
        public static WatchConfig CreateInstance(String pOverrideApplicationPath, SchemaOperation pSchemaOperation, int pDbConnectRetries, bool pSkipSecondStage)
        {
            WatchConfig newConfiguration = null;
            ExtendedConfiguration cfg = null;
            UserSettingsException dbException = null;
            int retry = 0;

            do
            {
                retry++;

                try
                {
                    dbException = null;
                    newConfiguration = new WatchConfig(pOverrideApplicationPath);
                    cfg = newConfiguration.InitializeFirstStage(pSchemaOperation);
                    Dialect = Dialect.GetDialect(cfg.Properties);
                    ExtendedConfiguration cfgForFinish = pSkipSecondStage ? null : newConfiguration.InitializeSecondStage();
                    if (cfgForFinish != null)
                    {
                        cfg = cfgForFinish;
                        Dialect = Dialect.GetDialect(cfg.Properties);
                    }

                    cfg.BuildSessionFactory().Dispose(); // done here: Exceptions are caught one level above => Retry possible for DB-Server is resharted
                    newConfiguration.InitializeFinish(cfg);
                    break;
                }
                catch (UserSettingsException e)
                {
                    if (retry < 3)
                    {
                        WatchConfig.logger.Warn(Resources.ContinuingInitialisation);

                        if ((pDbConnectRetries <= 0) || (retry < pDbConnectRetries))
                        {
                            Thread.Sleep(5000);
                        }
                    }
                    else if (retry < 10)
                    {
                        ErrorReport.WriteErrorToRegistry(RegistrySettings.E1610455059, e);
                        WatchConfig.logger.ErrorFormat(RegistrySettings.E1610455060, e.InnerException.Message);

                        WatchConfig.logger.Debug(string.Empty, e);

                        if ((pDbConnectRetries <= 0) || (retry < pDbConnectRetries))
                        {
                            Thread.Sleep(60000);
                        }
                    }
                    else
                    {
                        ErrorReport.WriteErrorToRegistry(WatchConfig.cUnableToInitiallyConnect, e);
                        WatchConfig.logger.ErrorFormat("Unable to connect to the database: {0}", e.InnerException);

                        WatchConfig.logger.Debug(string.Empty, e);

                        if ((pDbConnectRetries <= 0) || (retry < pDbConnectRetries))
                        {
                            Thread.Sleep(600000);
                        }
                    }

                    dbException = e;
                }
            }
            while ((pDbConnectRetries <= 0) || (retry < pDbConnectRetries));

            if (dbException != null)
            {
                WatchConfig.logger.Fatal(WatchConfig.cUnableToInitiallyConnect);
                throw dbException;
            }

            WatchConfig oldConfig;

            lock (WatchConfig.m_WatchConfigLock)
            {
                oldConfig = WatchConfig.m_Configuration;
                WatchConfig.m_Configuration = newConfiguration;
            }

            if ((oldConfig != null) && (oldConfig.SessionFactory != null))
            {
                // IMPORTANT: NHIBERNATE-BUG nhibernate222 Otherwise we are effected by http://nhibernate.jira.com/browse/NH-2117
                // AND http://nhibernate.jira.com/browse/NH-2421                        
                oldConfig.SessionFactory.OpenSession().Dispose();
                oldConfig.SessionFactory.EvictQueries();
                oldConfig.SessionFactory.Dispose();
            }

            ApplicationSettings.InitializeApplicationSettings();

            newConfiguration.CurrentConfiguration = cfg;

            return WatchConfig.m_Configuration;
        }

        /// <summary>
        /// Creates a new <see cref="WatchConfig"/> object without checking the configuration.
        /// Only use if creation fails due to configuration errors.
        /// </summary>
        /// <returns>A new <see cref="WatchConfig"/> object.</returns>
        public static WatchConfig CreateEmergencyInstance()
        {
            lock (WatchConfig.m_WatchConfigLock)
            {
                WatchConfig.m_Configuration = new WatchConfig(null);
            }

            return WatchConfig.m_Configuration;
        }

        /// <summary>
        /// Creates the mapping for assembly.
        /// </summary>
        /// <param name="pAssembly">The assembly.</param>
        /// <returns>The absolute file location of the mappings.</returns>
        public static String CreateMappingForAssembly(Assembly pAssembly)
        {
            String assemblyName;

            assemblyName = NHibernateUtils.GetMappingsFullPathFor(pAssembly);

            if (File.Exists(assemblyName))
            {
                // mapping already defined
                return assemblyName;
            }

            using (FileStream s = new FileStream(assemblyName, FileMode.Create))
            {
                HbmSerializer.Default.Serialize(s, pAssembly);
                WatchConfig.logger.InfoFormat("Created HBM Mapping : {0}", assemblyName);
            }

            return assemblyName;
        }

        private static void DeleteOrRenameExistingFile(string pFilename)
        {
            String basename;
            int retry;

            try
            {
                File.Delete(pFilename);
            }
            catch (Exception)
            {
                retry = 0;

                basename = pFilename + string.Format(CultureInfo.InvariantCulture, ".bak{0}", retry);
                while (File.Exists(basename))
                {
                    retry++;
                    basename = pFilename + string.Format(CultureInfo.InvariantCulture, ".bak{0}", retry);
                }

                File.Move(pFilename, basename);
            }
        }

        /// <summary>
        /// Adds the assembly to mappings.
        /// </summary>
        /// <param name="pAssemblyPath">The assembly path.</param>
        /// <param name="pAssemblyFilename">The assembly filename.</param>
        /// <param name="pRelevantTypes">The relevant types.</param>
        /// <exception cref="System.ArgumentNullException"></exception><exception cref="System.IO.FileLoadException"></exception><exception cref="System.Exception"></exception>
        protected static void AddAssemblyToMappings(string pAssemblyPath, string pAssemblyFilename, ref List<Type> pRelevantTypes)
        {
            string sourceFile;
            string destinationFile;

            if (pAssemblyPath == null)
            {
                throw new ArgumentNullException("pAssemblyPath");
            }

            if (pAssemblyFilename == null)
            {
                throw new ArgumentNullException("pAssemblyFilename");
            }

            destinationFile = Path.Combine(LibraryPathOfExternalAssemblies, pAssemblyFilename);
            if (!LibraryPathOfExternalAssemblies.Equals(pAssemblyPath))
            {
                WatchConfig.logger.InfoFormat("Copying {0} from {1} to {2}.", pAssemblyFilename, pAssemblyPath, LibraryPathOfExternalAssemblies);
                if (File.Exists(destinationFile))
                {
                    WatchConfig.logger.InfoFormat(Cysaren.ServerSentinel.Core.Resources.ActionExecute.ExistingFile, pAssemblyFilename, LibraryPathOfExternalAssemblies);
                    DeleteOrRenameExistingFile(destinationFile);
                }

                try
                {
                    sourceFile = Path.Combine(pAssemblyPath, pAssemblyFilename);
                    File.Copy(sourceFile, destinationFile);
                }
                catch (Exception e)
                {
                    WatchConfig.logger.FatalFormat("Unable to copy the assembly to the sentinel libraries subdirectory: {0}.", e.Message);
                    throw;
                }
            }

            AddAssemblyToMappings(pAssemblyFilename, ref pRelevantTypes);
        }

        public static void AddAssemblyToMappings(string pAssemblyFilename, ref List<Type> pRelevantTypes)
        {
            try
            {
                Assembly relevantAssembly;

                relevantAssembly = Assembly.LoadFile(Path.Combine(LibraryPathOfExternalAssemblies, pAssemblyFilename));
                AddAssemblyToMappings(relevantAssembly, pRelevantTypes);

                // Everything's fine, assembly is picked up into visible libraries! Extend the default TreeView with new items!
                TemplateEngineWrapper.AddAssembly(relevantAssembly);
            }
            catch (FileLoadException e)
            {
                WatchConfig.logger.FatalFormat(e, Cysaren.ServerSentinel.Core.Resources.ActionExecute.Fatal2, pAssemblyFilename);

                throw;
            }
            catch (Exception e)
            {
                WatchConfig.logger.Fatal(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Fatal1, e);

                throw;
            }
        }

        /// <summary>
        /// Adds the assembly to mappings.
        /// </summary>
        /// <param name="pAssembly">The assembly.</param>
        /// <param name="pRelevantTypes">The relevant types.</param>
        public static void AddAssemblyToMappings(Assembly pAssembly, List<Type> pRelevantTypes)
        {
            List<Type> pluginLibraryTypes = AddAssemblyToMappings(pAssembly);
            foreach (var item in pluginLibraryTypes)
            {
                pRelevantTypes.Add(item);
            }
        }

        internal static List<Type> AddAssemblyToMappings(Assembly pAssembly)
        {
            List<Type> pluginLibraryTypes;

            pluginLibraryTypes = WatchConfig.InstanceFactory.AnalyzeAssembly(pAssembly);
            WatchConfig.CreateMappingForAssembly(pAssembly);

            return pluginLibraryTypes;
        }
        #endregion Static Functions

        #region Functions

        private ExtendedConfiguration RecreateSessionFactory(List<Type> pSchemaTypes) {
            return RecreateSessionFactory(pSchemaTypes, false);
        }

        /// <summary>
        /// Gets or sets the <see cref="Jam.DataModel.DbSettings.DatabaseLostException"/> instance
        /// that might be thrown by any data operation caused by a lost database connection.
        /// Property always returns a valid object. In the getter it is instanciated if
        /// <i>null</i>.
        /// </summary>
        public static DatabaseLostException DatabaseConnectionLostObject
        {
            get {
                if (m_DatabaseConnectionLost == null) {
                    m_DatabaseConnectionLost = new DatabaseLostException();
                }

                return m_DatabaseConnectionLost;
            }
            set { m_DatabaseConnectionLost = value; }
        }


        public bool CheckConnection() {
            try {
                var connectionProperties = this.CurrentConfiguration.DetermineConnectionProperties();
                var connProvider = NHibernate.Connection.ConnectionProviderFactory.NewConnectionProvider(connectionProperties);
                // If database goes away here => Handled argument exception "Broken Database"
                using (IDbConnection conn = connProvider.GetConnection()) {

                    using (IDbCommand cmd = conn.CreateCommand()) {
                        if (connProvider.Driver.ToString().Contains("Firebird")) {
                            cmd.CommandText = "SELECT FIRST 1 1 FROM RDB$DATABASE";
                            cmd.ExecuteScalar();
                        }

                        WatchConfig.logger.Info("CheckConnection: " + conn.Database);
                    }
                }

                return true;
            } catch (Exception) {
                if (WatchConfig.Instance.HibernateConfigurator is ConfigurationSQLite) {
                    WatchConfig.CreateInstance(SchemaOperation.Recreate);
                    WatchConfig.OnInstanceCreated();

                    // Connection regained => Reset Timeoutexception
                    DatabaseConnectionLostObject.ConnectionLost = false;
                }

                return false;
            }
        }

        private ExtendedConfiguration RecreateSessionFactory(List<Type> pSchemaTypes, bool pCheckConnection)
        {
            ExtendedConfiguration cfg;
            IDictionary<String, String> connectionProperties;

            if (pSchemaTypes == null)
            {
                throw new ArgumentNullException("pSchemaTypes");
            }

            cfg = new ExtendedConfiguration();
            cfg.Configure(this.HibernateConfigurator.XmlTextReader);

            if (pCheckConnection)
            {
                connectionProperties = cfg.DetermineConnectionProperties();

                var connProvider = NHibernate.Connection.ConnectionProviderFactory.NewConnectionProvider(connectionProperties);

                // Test connection
                try {
                    using (IDbConnection conn = connProvider.GetConnection()) {
                        WatchConfig.logger.Info("Database: " + conn.Database);
                    }
                } catch (Exception e) {
                    throw new UserSettingsException("Unable to create database connection.", e);
                }
            }

            foreach ( KeyValuePair<String, CachedUserAssembly> assembly in  WatchConfig.CachedUserAssemblies )
            {
                if (assembly.Value == null)
                {
                    continue;
                }

                string fileName = CreateMappingForAssembly(assembly.Value.CachedAssembly);

                InstanceFactory.AnalyzeAssembly(assembly.Value.CachedAssembly);

                cfg.AddFile(fileName, 20);
            }

            cfg.CreateIndexes();
            cfg.ExportSchema( pSchemaTypes, true );

            BuildSessionFactory(cfg);

            return cfg;
        }

        /// <summary>
        /// Builds the session factory.
        /// </summary>
        /// <param name="cfg">The CFG.</param>
        private void BuildSessionFactory(ExtendedConfiguration cfg)
        {
            cfg.EventListeners.PreUpdateEventListeners = new IPreUpdateEventListener[] { new DateTimeGuard() };
            cfg.EventListeners.PreInsertEventListeners = new IPreInsertEventListener[] { new DateTimeGuard() };

            try
            {
                SchemaMetadataUpdater.QuoteTableAndColumns(cfg);

                var oldSessionFactory = this.m_SessionFactory;
                this.m_SessionFactory = cfg.BuildSessionFactory();
                if (oldSessionFactory != null)
                {
                    oldSessionFactory.Dispose();
                }

                var su = new SchemaUpdate(cfg);
                su.Execute(false, true);
            }
            catch (Exception)
            {
                InstanceFactory.ClearTypeCaches();

                throw;
            }
        }

        /// <summary>
        /// Stops the service.
        /// </summary>
        public static void StopService()
        {
            if (WatchConfig.WorkerThread != null)
            {
                if (WatchConfig.WorkerThread.ThreadState == System.Threading.ThreadState.Running)
                {
                    return;
                }
            }

            if (WatchConfig.m_StopServiceThreadStart == null)
            {
                WatchConfig.m_StopServiceThreadStart = new System.Threading.ThreadStart(() => {
                    try {
                        Cysaren.ServiceProcess.Service.SimpleStopService(
                            WatchConfig.Instance.SentinelServiceController.ServiceName,
                            WatchConfig.Instance.SentinelServiceController.MachineName
                        );
                    } catch (Win32Exception e) {
                        WatchConfig.logger.InfoFormat("Failed to stop the service. ({0})", e.Message);
                        WatchConfig.logger.Debug(e);
                    } catch (InvalidOperationException e) {
                        WatchConfig.logger.ErrorFormat("Failed to stop the service. ({0})", e.Message);
                        WatchConfig.logger.Debug(e);
                    } 
                });
            }

            WatchConfig.WorkerThread = new Thread(WatchConfig.m_StopServiceThreadStart);
            WatchConfig.WorkerThread.Start();

            if (WatchConfig.WorkerThread != null)
            {
                WatchConfig.WorkerThread.Join(60000);
            }
        }

        public static void StopsService()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WatchConfig"/> class.
        /// </summary>
        /// <param name="pOverrideApplicationPath">The attempted override application path.</param>
        private WatchConfig(String pOverrideApplicationPath)
        {
            if (pOverrideApplicationPath != null)
            {
                this.OverrideAppPath = pOverrideApplicationPath;
            }

            this.InitializationStage = StartupStage.SettingUpLogger;
            WatchConfig.logger.InfoFormat("Architecture {0} bit.", System.IntPtr.Size * 8);
            WatchConfig.logger.InfoFormat("Set Current Directory {0}", System.Environment.CurrentDirectory);
            
            this.HibernateConfigurator.CheckPreconditions(!WatchConfig.IsService);
        }

        public void SaveHibernateConfigurator(Cysaren.DataModel.DbSettings.Configuration pConfiguration)
        {
            string oldFileName;
            string uniqueFileName;

            uniqueFileName = Path.Combine(NHibernateUtils.ConfigurationPath, "hibernate.cfg.xml");

            try {
                if (File.Exists(uniqueFileName)) {
                    oldFileName = uniqueFileName + ".OLD0";
                    if (File.Exists(oldFileName)) {
                        File.Delete(oldFileName);
                    }

                    File.Move(uniqueFileName, oldFileName);
                }
            }
            catch (Exception) {
            }

            try {
            ConfigurationFactory.Save(uniqueFileName, pConfiguration);
                this.m_NHibernateConfiguration = pConfiguration;
            }
            catch (Exception) {
                throw;
            }
        }

        public static IList<Sensor> GetAllSensors()
        {
            IList<Sensor> result;

            using (ISession s = WatchConfig.Instance.SessionFactory.OpenSession()) {
                using (var t = s.BeginTransaction(IsolationLevel.ReadCommitted)) {
                        var sensors = from sens in s.Query<Sensor>()
                                      where sens.Active == true
                                      select sens;

                        result = sensors.ToList();

                        // The sensors are checked after this session is closed: their conditions and actions (with what these
                        // refer to), and their own collections and references (patterns, XPaths, parsers, credentials), are loaded now.
                        foreach (Sensor sens in result) {
                            foreach (Condition rule in sens.Rules) {
                                NHibernateUtil.Initialize(rule.AssociatedActions);
                                foreach (var action in rule.AssociatedActions)
                                    foreach (object value in s.SessionFactory.GetClassMetadata(NHibernateUtil.GetClass(action)).GetPropertyValues(action))
                                        NHibernateUtil.Initialize(value);
                            }
                            foreach (object value in s.SessionFactory.GetClassMetadata(sens.GetType()).GetPropertyValues(sens))
                                NHibernateUtil.Initialize(value);
                        }
                }
            }

            foreach (Sensor item in result) {
                using (ISession s = WatchConfig.Instance.SessionFactory.OpenSession()) {
                    using (var t = s.BeginTransaction(IsolationLevel.ReadCommitted)) {
                        var sensorData = from data in s.Query<SensorData>()
                                         where data.DataOrigin.Id == item.Id
                                         orderby data.CheckTime descending
                                         select data;

                        try {
                            item.SensorData = sensorData.First();
                        } catch (Exception) {
                        }
                    }
                }
            }

            return result;
        }

        private static void VerifyLicenses()
        {
            Assembly assembly;
            assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.FullName.Contains("Jam.ServerSentinel.Core.Configuration.EvaluationHelper"));
            if (assembly != null)
            {
                Type type = assembly.GetType("Jam.ServerSentinel.Core.Configuration.EvaluationHelper");
                MethodInfo mi = type.GetMethod("InstanceCreated", BindingFlags.Static | BindingFlags.Public);
                bool tmp = (bool)mi.Invoke(null, null);
                if (tmp == false)
                {
                    assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.FullName.Contains("DataModel"));
                    Type licenser = assembly.GetType("Jam.DataModel.License.LicenseChecker");

                    throw new LicenseException(licenser);
                }
            }
        }

        private static bool AdditionalTypeMissing(ExtendedConfiguration pConfig)
        {
            return false;
        }


        /// <summary>
        /// Do the first part of creating a working <see cref="WatchConfig"/> object, which is:
        /// <list type="bullet">
        ///     <listheader>it loads defaults;</listheader>
        ///     <item>it checks the database;</item>
        ///     <item>it builds an <see cref="ExtendedConfiguration"/> instance.</item>
        /// </list>
        /// </summary>
        /// 
        /// <param name="pSchemaOperation">The schema operation.</param>
        /// <returns>
        /// The new <see cref="ExtendedConfiguration"/> instance.
        /// </returns>
        /// <exception cref="WatchConfigCreationException">
        /// Thrown when exceptions during creation occur which are unrelated to database connection failure or loss.
        /// </exception>
        /// <exception cref="UserSettingsException">
        /// Thrown when the database tables in ServerSentinel are not operational, cannot be built new or their requirements are not satisfied.
        /// </exception>
        /// <exception cref="HibernateException">
        /// Thrown when the database tables could not be updated correctly. For example if the database has not enough access rights.
        /// </exception>
        protected ExtendedConfiguration InitializeFirstStage(SchemaOperation pSchemaOperation)
        {
            ExtendedConfiguration retVal = null;
            Assembly executingAssembly;

            WatchConfig.CachedUserAssemblies.Clear();

            InstanceFactory.ClearTypeCaches();

            this.InitializationStage = StartupStage.EnteringFirstInitializationStage;

            executingAssembly = Assembly.GetExecutingAssembly();
            WatchConfig.CachedUserAssemblies.Add(executingAssembly.FullName, new CachedUserAssembly(executingAssembly, false));
            TemplateEngineWrapper.Initialize();

            List<Type> pluginLibraryTypes = new List<Type>();
            retVal = this.RecreateSessionFactory(pluginLibraryTypes, true);
            var sessionFactory = retVal.BuildSessionFactory();

            if (AdditionalTypeMissing(retVal))
            {
                if ((pSchemaOperation & SchemaOperation.HasDropOrRecreate) != SchemaOperation.HasDropOrRecreate)
                {
                    pSchemaOperation = SchemaOperation.Create;
                }
            }

            if ((pSchemaOperation & (SchemaOperation.Create | SchemaOperation.HasDropOrRecreate)) != 0)
            {
                var schema = new SentinelSchemaExport(retVal);

                WatchConfig.Dialect = NHibernate.Dialect.Dialect.GetDialect(retVal.Properties);

                using (var session = sessionFactory.OpenStatelessSession())
                {
                    if ((pSchemaOperation & SchemaOperation.HasDropOrRecreate) == SchemaOperation.HasDropOrRecreate)
                    {
                        this.InitializationStage = StartupStage.PerformingDropSchema;
                        try
                        {
                            this.HibernateConfigurator.PrepareRecreateSchema();
                            this.HibernateConfigurator.DropSchema(schema, session);
                        }
                        catch (Exception e)
                        {
                            WatchConfig.logger.Error("Schema Migration: " + e.Message);
                        }
                    }

                    if ((pSchemaOperation & SchemaOperation.Create) == SchemaOperation.Create)
                    {
                        this.InitializationStage = StartupStage.PerformingCreateSchema;
                        try
                        {
                            this.HibernateConfigurator.CreateSchema(schema, session, false);
                        }
                        catch (HibernateException e)
                        {
                            if (e.Message.Contains("-902") || e.Message.Contains("already exists"))
                            {
                                WatchConfig.logger.Debug(e.Message);
                            }
                            else
                            {
                                if (e.InnerException != null)
                                {
                                    if (!WatchConfig.IsService)
                                    {
                                        MessageBox.Show(e.InnerException.Message, Resources.AccessDenied);
                                    }

                                    WatchConfig.logger.ErrorFormat(CultureInfo.CurrentCulture, e.InnerException.Message);
                                }

                                if ((pSchemaOperation & SchemaOperation.SilentSchemaChecking) == 0)
                                {
                                    throw;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            WatchConfig.logger.Error("Create Schema: " + e.Message);

                            if ((pSchemaOperation & SchemaOperation.SilentSchemaChecking) == 0)
                            {
                                throw;
                            }
                        }
                    }
                }
            }

            if ((pSchemaOperation & SchemaOperation.Create) == SchemaOperation.Create)
            {
                this.HibernateConfigurator.CompleteCreateSchema(sessionFactory);
            }

            sessionFactory.Dispose();

            this.InitializationStage = StartupStage.MigrateDatabase;
            SchemaMigration.MigrateCoreDatabase(this.SessionFactory, retVal);

            this.InitializationStage = StartupStage.LoadingLibraries;
            LibraryManager.LoadLibraries();

            VerifyLicenses();

            WatchConfig.logger.Info(Resources.ImportPluginLibraries);

            return retVal;
        }

        /// <summary>
        /// Do the second part of creating a working <see cref="WatchConfig"/> object, which is:
        /// <list type="bullet">
        ///     <listheader>it loads all externaly provied assembly libraries;</listheader>
        ///     <item>it matches those libraries with the previously built <see cref="ExtendedConfiguration"/> instance.</item>
        /// </list>
        /// </summary>
        /// 
        /// <returns>
        /// The new <see cref="ExtendedConfiguration"/> instance.
        /// </returns>
        /// <exception cref="WatchConfigCreationException">
        /// Thrown when exceptions during creation occur which are unrelated to database connection failure or loss.
        /// </exception>
        /// <exception cref="UserSettingsException">
        /// Thrown when the database tables in ServerSentinel are not operational, cannot be built new or their requirements are not satisfied.
        /// </exception>
        protected ExtendedConfiguration InitializeSecondStage()
        {
            this.InitializationStage = StartupStage.EnteringSecondInitializationStage;

            if (!LibraryManager.LoadedLibraries.Any())
            {
                WatchConfig.logger.Info("No libraries were loaded.");
                return null;
            }

            // Otherwise we need a session factory again:
            ExtendedConfiguration retVal = null;

            List<Type> pluginLibraryTypes = new List<Type>();
            foreach (Assembly assembly in LibraryManager.LoadedLibraries)
            {
                WatchConfig.AddAssemblyToMappings(assembly, pluginLibraryTypes);

                // Everything's fine, assembly is picked up into visible libraries! Extend the default TreeView with new items!
                TemplateEngineWrapper.AddAssembly(assembly);
            }

            retVal = RecreateSessionFactory(pluginLibraryTypes);

            WatchConfig.logger.Info(Resources.WatchConfigInstanceInitializationFinishedSuccessfully);

            var sb = NHibernate.Mapping.Attributes.HbmSerializer.Default.Error;
            if (sb.Length > 0)
            {
                logger.Error("Schema(?) Error: " + System.Environment.NewLine + sb);
            }
            
            return retVal;
        }

        protected void InitializeFinish(ExtendedConfiguration pCfg)
        {
            this.InitializationStage = StartupStage.MigrateDatabaseAdditional;
            SchemaMigration.MigrateAdditionalDatabase(this.SessionFactory, this.HibernateConfigurator, pCfg);

            this.InitializationStage = StartupStage.InitializationDone;

            SplashScreenHelper.ProgressBarValue = SplashScreenHelper.ProgressBarMaxValue;
        }

        /// <summary>
        /// Determines whether the given name is a plain SQL identifier that can be used in a DDL statement.
        /// </summary>
        /// <param name="pName">The name.</param>
        /// <returns><c>true</c> if the name only consists of identifier characters.</returns>
        private static bool IsPlainIdentifier(String pName)
        {
            return !String.IsNullOrEmpty(pName) && Regex.IsMatch(pName, @"^[A-Za-z_][A-Za-z0-9_$.]*$");
        }

        /// <summary>
        /// Adds the column to the table of the mapped type.
        /// </summary>
        public static bool AddColumn(ISessionFactory pSessionFactory, Type pMappedType, String pColumn, DbType pDbType)
        {
            return AddColumn(pSessionFactory, pColumn, WatchConfig.Instance.CurrentConfiguration.GetClassMapping(pMappedType).Table.Name, pDbType);
        }

        public static bool DropColumn(ISessionFactory pSessionFactory, Type pMappedType, String pColumn)
        {
            return DropColumn(pSessionFactory, pColumn, WatchConfig.Instance.CurrentConfiguration.GetClassMapping(pMappedType).Table.Name);
        }

        /// <summary>
        /// Adds the column.
        /// </summary>
        /// <param name="pSessionFactory">The session factory.</param>
        /// <param name="pColumn">The column.</param>
        /// <param name="pTablename">The tablename.</param>
        /// <param name="pDbType">Type of the p db.</param>
        /// <returns></returns>
        public static bool AddColumn(ISessionFactory pSessionFactory, String pColumn, String pTablename, DbType pDbType)
        {
            if (!IsPlainIdentifier(pTablename) || !IsPlainIdentifier(pColumn))
            {
                return false;
            }

            using (ISession session = pSessionFactory.OpenSession())
            {
                using (IDbTransaction trans = session.Connection.BeginTransaction())
                {
                    using (IDbCommand cmd = session.Connection.CreateCommand())
                    {
                        try
                        {
                            cmd.Transaction = trans;
                            cmd.CommandText = String.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} ADD {1} {2}", pTablename, pColumn, Dialect.GetTypeName(new NHibernate.SqlTypes.SqlType(pDbType)));
                            cmd.ExecuteNonQuery();
                            trans.Commit();
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Drops the column.
        /// </summary>
        /// <param name="pSessionFactory">The session factory.</param>
        /// <param name="pColumn">The column.</param>
        /// <param name="pTablename">The tablename.</param>
        /// <returns></returns>
        public static bool DropColumn(ISessionFactory pSessionFactory, String pColumn, String pTablename)
        {
            if (!IsPlainIdentifier(pTablename) || !IsPlainIdentifier(pColumn))
            {
                return false;
            }

            using (ISession session = pSessionFactory.OpenSession())
            {
                using (IDbTransaction trans = session.Connection.BeginTransaction())
                {
                    using (IDbCommand cmd = session.Connection.CreateCommand())
                    {
                        try
                        {
                            cmd.Transaction = trans;
                            cmd.CommandText = String.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} DROP {1}", pTablename, pColumn);
                            cmd.ExecuteNonQuery();
                            trans.Commit();
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Adds the plugin.
        /// </summary>
        /// <param name="pAssemblyPath">The assembly path.</param>
        /// <param name="pAssemblyFilename">The assembly filename.</param>
        /// <returns></returns>
        public static WatchConfig AddPlugin(String pAssemblyPath, String pAssemblyFilename)
        {
            Assembly pluginAssembly;
            ExtendedConfiguration cfg;

            String assemblyFullFilename;

            lock (WatchConfig.m_WatchConfigLock)
            {
                if (WatchConfig.m_Configuration == null)
                {
                    WatchConfig.m_Configuration = new WatchConfig(null);
                }
            }

            assemblyFullFilename = Path.Combine(pAssemblyPath, pAssemblyFilename);
            pluginAssembly = Assembly.LoadFrom(assemblyFullFilename);

            cfg = m_Configuration.InitializeFirstStage(SchemaOperation.None); // All dependent tables are build correctly now - at least for the core solution

            ExtendedConfiguration configuration = WatchConfig.Instance.AddPluginLibrary(pAssemblyPath, pAssemblyFilename);

            ApplicationSettings.NeedMigration = true;

            if (Dialect == null)
            {
                WatchConfig.Dialect = NHibernate.Dialect.Dialect.GetDialect(cfg.Properties);
            }

            // To have been updated before settings are accessed...
            SchemaMigration.MigrateTypes(WatchConfig.Instance.SessionFactory, WatchConfig.Instance.HibernateConfigurator, configuration, pluginAssembly);
            ApplicationSettings.NeedMigration = false;

            return m_Configuration;
        }

        private static byte[] LoadRawAssembly(String pAssemblyFilename)
        {
            byte[] result;
            int c;
            int offset;

            using (FileStream fs = File.OpenRead(pAssemblyFilename))
            {
                result = new byte[fs.Length];
                c = 0;
                offset = 0;

                while ((offset < fs.Length) && ((c = fs.Read(result, offset, (int)fs.Length - offset)) > 0))
                {
                    offset += c;
                }
            }

            return result;
        }

        /// <summary>
        /// Adds the plugin.
        /// </summary>
        /// <param name="pAssemblyPath">The assembly path.</param>
        /// <param name="pAssemblyFilename">The assembly filename.</param>
        /// <returns></returns>
        public ExtendedConfiguration AddPluginLibrary(String pAssemblyPath, String pAssemblyFilename)
        {
            ExtendedConfiguration retVal = new ExtendedConfiguration();
            
            Assembly assembly;

            String sourceFileName = Path.Combine(pAssemblyPath, pAssemblyFilename);
            WatchConfig.logger.InfoFormat("Load library from {0}", sourceFileName);
            
            // Ensure that the assembly will not be locked at the pAssemblyPath!
            var data = WatchConfig.LoadRawAssembly(sourceFileName);
            assembly = Assembly.Load(data);

            Version newPluginVersion = assembly.GetName().Version;
            String pluginLibraryName = assembly.GetName().Name;

            Dictionary<Type, int> typesToTest = new Dictionary<Type, int>();
            typesToTest.Add(typeof(Sensor), 0);
            typesToTest.Add(typeof(Cysaren.DataModel.Conditions.Condition), 0);
            typesToTest.Add(typeof(Cysaren.ServerSentinel.Core.Actions.Action), 0);

            foreach( var loadedLibrary in LibraryManager.LoadedLibraries )
            {
                if (loadedLibrary.GetName().Name.Equals(pluginLibraryName))
                {
                    Version installedPluginVersion = loadedLibrary.GetName().Version;
                    int compare = installedPluginVersion.CompareTo(newPluginVersion);

                    if (compare == 0)
                    {
                        WatchConfig.logger.InfoFormat("Plugin '{0}' is already installed. See if migration should be performed.", loadedLibrary.GetName());

                        String destinationFileName = Path.Combine(LibraryPathOfExternalAssemblies, pAssemblyFilename);
                        if (!File.Exists(destinationFileName))
                        {
                            try
                            {
                                File.Copy(Path.Combine(pAssemblyPath, pAssemblyFilename), destinationFileName);
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show(e.Message);
                            }
                        }

                        return retVal;
                    }
                    else if (0 > compare)
                    {
                        throw new NotImplementedException("Later versions of plugins are not yet supported.");
                    }
                    else if (0 < compare)
                    {
                        WatchConfig.logger.ErrorFormat("Plugin '{0}' has been regestered in an earlier version ({1}). The installed version of '{0}' is ({2}).", loadedLibrary.GetName().Name, installedPluginVersion, newPluginVersion);
                        throw new PluginVersionException(string.Format(CultureInfo.CurrentCulture, Resources.PluginVersionExceptionInstalledLibraryIsNewer, loadedLibrary.GetName().Name, installedPluginVersion, newPluginVersion));
                    }
                }
            }

            // pluginLibraryTypes is a list of all types relevant for the assembly
            // Types are registered in Mappings (NHibernate)
            var pluginLibraryTypes = new List<Type>();
            WatchConfig.AddAssemblyToMappings(pAssemblyPath, pAssemblyFilename, ref pluginLibraryTypes);

            // This plugin library had not yet been registered by the same name and version - so otherwise we would have migrated it by now
            RecreateSessionFactory(pluginLibraryTypes);

            WatchConfig.logger.Info(Resources.PluginLibraryInitializationFinishedSuccessfully);

            return retVal;
        }

        protected static void MigratePluginLibrary(Assembly pPluginLibrary, byte[] pPluginLibraryData, Version pInstalledVersion)
        {
            if (pPluginLibrary == null)
            {
                throw new ArgumentNullException("pPluginLibrary");
            }

            if (pPluginLibraryData == null)
            {
                throw new ArgumentNullException(Cysaren.ServerSentinel.Core.Resources.ActionExecute.AssemblyInFile);
            }

            if (pInstalledVersion == null)
            {
                throw new ArgumentNullException("pInstalledVersion");
            }

            List<Type> pluginLibraryTypes = InstanceFactory.AnalyzeAssembly(pPluginLibrary, pInstalledVersion);

            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (var item in pluginLibraryTypes)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(',');
                }
                sb.Append(item.Name);
            }
            logger.InfoFormat("Detected new items in plugin library:\n{0}", sb.ToString());
        }
        #endregion

        #region Event Raisers

        /// <summary>
        /// Raises the <see cref="InstanceCreated"/> event.
        /// </summary>
        public static void OnInstanceCreated()
        {
            if (WatchConfig.InstanceCreated != null)
            {
                WatchConfig.InstanceCreated(null, null);
            }
        }

        /// <summary>
        /// Raises the <see cref="GUIInitializationFinished"/> event.
        /// </summary>
        public void OnGUIInitializationFinished()
        {
            if (this.GUIInitializationFinished != null)
            {
                this.GUIInitializationFinished(this, new Cysaren.Data.EventArgs<SensorData>());
            }
        }

        /// <summary>
        /// Raises the <see cref="SaveSensorData"/> event.
        /// </summary>
        /// <param name="pSensorData">The sensor data to be saved.</param>
        public void OnSaveSensorData(SensorData pSensorData)
        {
            if (this.SaveSensorData != null)
            {
                this.SaveSensorData(this, new DataEventArgs<SensorData>(pSensorData));
            }
        }

        /// <summary>
        /// Raises the <see cref="PerformDatabaseOperation"/> event.
        /// </summary>
        /// <param name="pDatabaseOperation">The database operation to be performed.</param>
        public void OnPerformDatabaseOperation(DatabaseOperation pDatabaseOperation)
        {
            if (this.PerformDatabaseOperation != null)
            {
                this.PerformDatabaseOperation(this, new DataEventArgs<DatabaseOperation>(pDatabaseOperation));
            }
        }

        #endregion Event Raisers

        #region Delegates

        /// <summary>
        /// Stops the Sentinel service process.
        /// </summary>
        private static System.Threading.ThreadStart m_StopServiceThreadStart = null;

        #endregion Delegates
    }
}
