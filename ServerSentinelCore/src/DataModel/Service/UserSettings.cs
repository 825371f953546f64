/*
 * Persists one mail and filter settings record per profile through NHibernate, and propagates mail
 * changes to the configured notification actions. Properties map columns through attributes and
 * pass strings through Truncate with each column length. Save writes under the shared WatchConfig
 * session lock and retries once after a version conflict, then calls UpdateMailActions. That
 * method compares the new values with the LastSettings snapshot and rewrites matching
 * ActionNotificationEmail objects. The static loaders read the row whose ProfileName equals
 * cDefaultProfile; the three-argument LoadUserSettings also repairs old or empty values, and
 * creates the row when none exists.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using System.Globalization;
using System.Data;


using System.ComponentModel;

using System.Collections.ObjectModel;

using System.Windows.Forms;

using System.Linq;
using System.Xml.Serialization;
using System.Data.SQLite;

using NHibernate.Mapping.Attributes;
using Enum = System.Enum;

using IList = System.Collections.IList;
using ListSortDirection = System.ComponentModel.ListSortDirection;

using Cysaren.DataModel.Database;


using NHibernate.Dialect;
using NHibernate.Driver;
using Cysaren.ServerSentinel.Core.Properties;


using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Actions;

using Cysaren.ServerSentinel.Core.Utils;

using Cysaren.ServerSentinel.Model;

using NHibernate;

using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Settings;

using Cysaren.DataModel.Management;

#endregion

namespace Cysaren.DataModel.Service
{
    #region Using Directives
    using NHibernate.Linq;
    #endregion

    /// <summary>
    /// USer settings are persistent settings for the configuration of the notification
    /// and communication data for ServerSentinel.
    /// In addition to the settings, some technical data is kept too: Settings are
    /// identified by a name and a version.
    /// All settings may be stored in a set of different profiles. The profile is identified
    /// by the name. Therefore an overall number of realted settings may be stored
    /// and loaded to reflect the users wishes. This is useful e.g. for fixed workstaions and
    /// mobile users. In this case profiles relating to the work environment may be coonfigured.
    /// </summary>
    [Class()]
    public class UserSettings
    {

        #region Constants

        /// <summary>
        /// The only profile name the loaders query for, and the name given to a newly created
        /// settings row.
        /// </summary>
        public const string cDefaultProfile = "Default";

        #region Mail Settings
        /// <summary>
        /// Written by LoadUserSettings when a stored MailServer is null or empty; new instances
        /// start from the resource default instead.
        /// </summary>
        private const string cDefaultMailServer = "mail";
        /// <summary>
        /// Field default for new instances, and written by LoadUserSettings when a stored
        /// MailServerPort is 0.
        /// </summary>
        private const int cDefaultMailServerPort = 25;
        #endregion

        #region Filter Settings
        /// <summary>
        /// Field defaults for new instances; LoadUserSettings also writes the three string values
        /// back when a stored filter string is null or empty.
        /// </summary>
        private const bool cDefaultFilterActive = false;
        private const string cDefaultFilterValue = "Error";
        private const string cDefaultFilterOperator = "Equals";
        private const string cDefaultFilterProperty = "StatusFlag";
        private const int cDefaultLimitResultSet = 100;
        private const int cDefaultActualizeDB = 0;
        /// <summary>
        /// Also returned by the RefreshAvailability getter whenever the stored value is 0.
        /// </summary>
        private const int cDefaultRefreshAvailability = 60;
        #endregion

        #endregion

        #region Members

        /// <summary>
        /// Logs library assembly replacement and creation of a missing default profile row.
        /// </summary>
        internal static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(UserSettings));

        /// <summary>
        /// Backing fields; the mapping attributes sit on the properties, so the fields are read and
        /// written through the virtual accessors.
        /// </summary>
        private int m_Id;
        private int m_Version;

        private string m_ProfileName;
        /// <summary>
        /// Branding logic in LoadUserSettings compares this value against the plain and branded
        /// sender defaults.
        /// </summary>
        private string m_SenderEmail = Resources.UserSettingsDefaultSenderEmail;
        private string m_Recipient;

        /// <summary>
        /// Snapshot of the values before an edit; UpdateMailActions only rewrites actions whose
        /// values still equal it, and does nothing while it is null.
        /// </summary>
        private UserSettings m_LastSettings;

        // mail fields
        private string m_MailServer = Resources.UserSettingsDefaultMailServer;
        private int m_MailServerPort = cDefaultMailServerPort;
        private bool m_UseSSL;
        private bool m_UseTLS;
        private string m_Username;
        /// <summary>
        /// Holds the encrypted form; PasswordPlain decrypts and encrypts around it.
        /// </summary>
        private string m_Passwort;

        // "personalization"
        private string m_DefaultTemplateNotificationMessage = Resources.UserSettingsDefaultNotificationBody;
        private string m_DefaultTemplateNotificationSubject = Resources.UserSettingsDefaultNotificationSubject;

        /// <summary>
        /// Kept equal to the DefaultValue attribute on UserInterfaceDatabaseRefresh.
        /// </summary>
        private int m_UserInterfaceDatabaseRefresh = 5000;

        /// <summary>
        /// Starts as an empty ObservableCollection; when the entity is loaded, the protected setter
        /// receives the collection type declared in the mapping.
        /// </summary>
        private IList<LibraryAssembly> m_LibraryAssemblies = new ObservableCollection<LibraryAssembly>();

        // filter
        private bool m_FilterActive = cDefaultFilterActive;
        private string m_FilterValue = cDefaultFilterValue;
        private string m_FilterOperator = cDefaultFilterOperator;
        private string m_FilterProperty = cDefaultFilterProperty;
        private int m_LimitResultSet = cDefaultLimitResultSet;

        private int m_ActualizeDB = cDefaultActualizeDB;
        private int m_RefreshAvailability = cDefaultRefreshAvailability;

        #endregion

        #region Properties

        /// <summary>
        /// When true, Save returns at once: nothing is written, mail actions are not updated and
        /// SettingsHasChanged keeps its value.
        /// </summary>
        public virtual bool SuppressSettingsSaved { get; set; }

        /// <summary>
        /// Primary key from the native generator; the sequence parameter names uid_sequence for
        /// dialects that use sequences.
        /// </summary>
        [Id(0, Name = "Id", Column = "Id", Length = 10, Type = "int")]
        [Generator(1, Class = "native")]
        [Param(2, Name = "sequence", Content = "uid_sequence")]
        public virtual int Id { get { return this.m_Id; } set { this.m_Id = value; } }

        /// <summary>
        /// Optimistic concurrency column. An instance whose Version is 0 counts as unsaved, so
        /// SaveOrUpdate inserts it. The loaders also compare it to detect a newer row.
        /// </summary>
        [Version(UnsavedValue = "0")]
        [Browsable(false)]
        public virtual int Version { get { return this.m_Version; } set { this.m_Version = value; } }

        /// <summary>
        /// Declared unique, so the ProfileName queries in the loaders return at most one row.
        /// </summary>
        [Property(Length = 255, Unique = true)]
        public virtual string ProfileName { get { return this.m_ProfileName ; } set { this.m_ProfileName = value.Truncate(255); } }

        /// <summary>
        /// Copied into an action's MailFrom by UpdateMailActions when the action still uses the
        /// previous sender.
        /// </summary>
        [Property(Length = 320)]
        public virtual string DefaultSenderEmail
        {
            get
            {
                return this.m_SenderEmail;
            }

            set
            {
                this.m_SenderEmail = value.Truncate(320);
            }
        }

        /// <summary>
        /// Copied into an action's Recipients when the action has none, or still has the previous
        /// recipient.
        /// </summary>
        [Property(Length = 320)]
        public virtual string Recipient { get { return this.m_Recipient; } set { this.m_Recipient = value.Truncate(320); } }

        /// <summary>
        /// Carries no mapping attribute, so it is not stored with the row.
        /// </summary>
        public virtual UserSettings LastSettings { get { return this.m_LastSettings; } set { this.m_LastSettings = value; } }

        /// <summary>
        /// An empty value here stops UpdateMailActions from copying any server data into actions.
        /// </summary>
        [Property(Length=1024)]
        public virtual string MailServer { get { return this.m_MailServer; } set { this.m_MailServer = value.Truncate(1024); } }

        [Property]
        public virtual int MailServerPort { get { return this.m_MailServerPort; } set { this.m_MailServerPort = value; } }

        [Property()]
        public virtual bool UseSSL { get { return this.m_UseSSL; } set { this.m_UseSSL = value; } }

        [Property]
        public virtual bool UseTLS { get { return this.m_UseTLS; } set { this.m_UseTLS = value; } }

        [Property(Length = 1024)]
        public virtual string SMTPUsername { get { return this.m_Username; } set { this.m_Username = value.Truncate(1024); } }

        /// <summary>
        /// Unmapped view of SMTPPassword through the TripleDES extension methods. The getter
        /// returns an empty string when nothing is stored. The setter ignores null or empty input,
        /// so assigning "" keeps the previous encrypted password.
        /// </summary>
        public virtual string PasswordPlain
        {
            get
            {
                if (String.IsNullOrEmpty(this.SMTPPassword))
                {
                    return string.Empty;
                }

                return this.SMTPPassword.DecryptTripleDES();
            }

            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    this.SMTPPassword = value.EncryptTripleDES();
                }
            }
        }

        /// <summary>
        /// Excluded from XML serialization and shown masked in property grids; only the encrypted
        /// text reaches the database column.
        /// </summary>
        [XmlIgnore]
        [Property(Length = 1024)]
        [PasswordPropertyText(true)]
        public virtual string SMTPPassword { get { return this.m_Passwort; } set { this.m_Passwort = value.Truncate(1024); } }


        /// <summary>
        /// Unlike the subject, the message setter applies no Truncate, although the column is
        /// mapped with length 3999.
        /// </summary>
        [Property(Length = 3999, Column = "TemplateNotificationMessage")]
        public virtual string DefaultTemplateNotificationMessage { get { return this.m_DefaultTemplateNotificationMessage; } set { this.m_DefaultTemplateNotificationMessage = value; } }

        [Property(Length = 255, Column = "TemplateNotificationSubject")]
        public virtual string DefaultTemplateNotificationSubject { get { return this.m_DefaultTemplateNotificationSubject; } set { this.m_DefaultTemplateNotificationSubject = value.Truncate(255); } }

        /// <summary>
        /// The attribute states 5000 as the designer default, matching the field initializer.
        /// </summary>
        [Property]
        [DefaultValue(5000)]
        public virtual int UserInterfaceDatabaseRefresh { get { return this.m_UserInterfaceDatabaseRefresh; } set { this.m_UserInterfaceDatabaseRefresh = value; } }

        /// <summary>
        /// Many-to-many list kept in a join table, ordered by Order_Index. Extra-lazy loading lets
        /// count and index access query without loading the whole list. The save-update cascade
        /// stores new LibraryAssembly rows when the settings are saved.
        /// </summary>
        [List(0, Name = "LibraryAssemblies",
          Lazy = CollectionLazy.Extra,
            Table = "MM_UserSettings_LibraryAssembly",
            Cascade = "save-update, replicate",
            CollectionTypeType = typeof(NHibernate.Collection.Observable.ObservableListType<Cysaren.DataModel.Service.LibraryAssembly>))]

        [Key(1, Column = "Id_UserSettings")]
        [Index(2, Column = "Order_Index")]
        [ManyToMany(3, Column = "Id_LibraryAssembly", ClassType = typeof(LibraryAssembly))]
        public virtual IList<LibraryAssembly> LibraryAssemblies { get { return this.m_LibraryAssemblies; } protected set { this.m_LibraryAssemblies = value; } }

        /// <summary>
        /// Filter settings; the setters apply no Truncate, although the columns are mapped with
        /// length 1024.
        /// </summary>
        [Property]
        public virtual bool FilterActive { get { return this.m_FilterActive; } set { this.m_FilterActive = value; } }
        [Property(Length=1024)]
        public virtual string FilterValue { get { return this.m_FilterValue; } set { this.m_FilterValue = value; } }
        [Property(Length=1024)]
        public virtual string FilterOperator { get { return this.m_FilterOperator; } set { this.m_FilterOperator = value; } }
        [Property(Length=1024)]
        public virtual string FilterProperty { get { return this.m_FilterProperty; } set { this.m_FilterProperty = value; } }
        /// <summary>
        /// Initialized to 100 for new instances.
        /// </summary>
        [Property]
        public virtual int LimitResultSet { get { return this.m_LimitResultSet; } set { this.m_LimitResultSet = value; } }

        [Property]
        public virtual int ActualizeDB { get { return this.m_ActualizeDB; } set { this.m_ActualizeDB = value; } }

        /// <summary>
        /// Stored value 0 reads back as cDefaultRefreshAvailability and is written into the field.
        /// For example, a migrated row holding 0 reads as 60, and the next Save stores 60.
        /// </summary>
        [Property]
        public virtual int RefreshAvailability
        {
            get
            {
                if (m_RefreshAvailability == 0)
                {
                    m_RefreshAvailability = cDefaultRefreshAvailability;
                }

                return this.m_RefreshAvailability;
            }

            set
            {
                this.m_RefreshAvailability = value;
            }
        }

        /// <summary>
        /// Unmapped flag; Save clears it after a successful write, and nothing else here sets it.
        /// </summary>
        public virtual bool SettingsHasChanged { get; set; }
        #endregion

        #region Events
        /// <summary>
        /// Delegate behind the custom SettingsChanged accessors; OnSettingsChanged invokes it.
        /// </summary>
        private EventHandler SettingsChangedImplementation;

        /// <summary>
        /// An event that clients can use to be notified whenever the
        /// elements of the list change.
        /// </summary>
        public virtual event EventHandler SettingsChanged
        {
            // Lock-free update: the combined delegate is stored only if the field still equals the
            // value read. If another thread changed it in between, CompareExchange returns that
            // newer value and the loop retries on it, so concurrent subscriptions are not lost.
            add
            {
                EventHandler original = this.SettingsChangedImplementation;
                EventHandler comparand;

                do
                {
                    comparand = original;
                    original = System.Threading.Interlocked.CompareExchange<EventHandler>(ref
                        this.SettingsChangedImplementation, comparand + value, comparand);
                }
                while (original != comparand);
            }

            // Same compare-and-retry loop as add, removing the handler from the current delegate.
            remove
            {
                EventHandler original = this.SettingsChangedImplementation;
                EventHandler comparand;

                do
                {
                    comparand = original;
                    original = System.Threading.Interlocked.CompareExchange<EventHandler>(ref
                        this.SettingsChangedImplementation, comparand - value, comparand);
                }
                while (original != comparand);
            }
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Raises SettingsChanged with this instance as sender; does nothing when there are no
        /// subscribers.
        /// </summary>
        public virtual void OnSettingsChanged()
        {
            if (this.SettingsChangedImplementation != null)
            {
                this.SettingsChangedImplementation(this, new EventArgs());
            }
        }

        /// <summary>
        /// Convenience overload that always saves after adding.
        /// </summary>
        public virtual void AddUserdefinedAssembly(string pAssemblyFilename)
        {
            this.AddUserdefinedAssembly(pAssemblyFilename, true);
        }

        /// <summary>
        /// Replaces an entry whose Name matches the new assembly rather than adding a duplicate.
        /// The match is removed only after the loop, because removing inside foreach would
        /// invalidate the enumerator. The new entry is appended, so a replaced library moves to the
        /// end: [A v1, B] plus A v2 gives [B, A v2].
        /// </summary>
        public virtual void AddUserdefinedAssembly(string pAssemblyFilename, bool pSave)
        {
            if (pAssemblyFilename == null) 
                throw new ArgumentNullException("pAssemblyFilename");
            
            LibraryAssembly newAssembly = new LibraryAssembly(pAssemblyFilename);
            LibraryAssembly removeAssembly = null;

            foreach (LibraryAssembly assembly in this.LibraryAssemblies)
            {
                if (assembly.Name.Equals(newAssembly.Name))
                {
                    // Parsed with System.Version only to format the replaced version in the log
                    // message.
                    Version orgAssemblyVersion = new Version(assembly.Version);
                    logger.Info(String.Format(CultureInfo.InvariantCulture, Resources.UserSettingsAddUserdefinedAssemblyUpdateLibrary, assembly.Name, orgAssemblyVersion.ToString()));
                    removeAssembly = assembly;
                    break;
                }
            }

            if (removeAssembly != null)
            {
                this.LibraryAssemblies.Remove(removeAssembly);
            }

            // finally when everything is fine - add the new assembly
            this.LibraryAssemblies.Add(newAssembly);
            logger.Info(String.Format(CultureInfo.InvariantCulture, Resources.UserSettingsAddUserdefinedAssemblyAdded, newAssembly.Name, newAssembly.Version));

            // Callers adding several assemblies can pass false and call Save once at the end.
            if (pSave)
            {
                this.Save();
            }
        }

        /// <summary>
        /// Overwrites this instance's fields from its database row while holding the shared session
        /// lock. The row is found by Id, so the instance must already have been saved.
        /// </summary>
        public virtual void Refresh()
        {
            using (ISynchronizeSession currentLock = WatchConfig.Instance.SessionAccess.Lock)
            {
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                    {
                        session.Refresh(this);
                        session.Transaction.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Writes this instance under the shared session lock. A StaleStateException means the
        /// row's Version no longer matches. The retry then copies the current row's Version onto
        /// this instance and updates again, so these values win. For example, local Version 4
        /// against stored 5 fails; after copying 5, Update succeeds and the row moves to 6.
        /// </summary>
        public virtual void Save()
        {
            if (SuppressSettingsSaved)
            {
                return;
            }

            using (ISynchronizeSession currentLock = WatchConfig.Instance.SessionAccess.Lock)
            {
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                    {
                        try
                        {
                            session.SaveOrUpdate(this);
                            session.Transaction.Commit();
                        }
                        catch (NHibernate.StaleStateException)
                        {
                            // the failed update still holds the database lock: release it before the retry
                            transaction.Rollback();
                            // Detaches this instance from the failed session so the retry session
                            // can take it.
                            session.Evict(this);
                            using (var retrySession = WatchConfig.Instance.SessionFactory.OpenSession())
                            {
                                using (var retryTransaction = retrySession.BeginTransaction(IsolationLevel.ReadCommitted))
                                {
                                    // Loads the row only to read its current Version.
                                    UserSettings current = retrySession.Get<UserSettings>(this.Id);
                                    this.Version = current.Version;
                                    // The loaded copy has the same Id; without evicting it,
                                    // Update(this) would meet a second instance for one row in the
                                    // same session.
                                    retrySession.Evict(current);
                                    retrySession.Update(this);
                                    retryTransaction.Commit();
                                }
                            }
                        }
                    }
                }
            }

            // Runs only after the write has committed or been retried; an exception from the retry
            // skips this and leaves SettingsHasChanged set.
            this.UpdateMailActions();
            this.SettingsHasChanged = false;
        }

        /// <summary>
        /// Pushes changed mail settings into email notification actions that still carry the old
        /// values from LastSettings. Actions that were configured differently are left alone. Each
        /// changed action is saved in its own session; afterwards every sensor gets a new version.
        /// </summary>
        private void UpdateMailActions()
        {
            if (this.LastSettings == null)
            {
                return;
            }

            if (ConfiguredObjects.Instance == null)
            {
                return;
            }

            // isSensorUpdateNeeded stays true once any action changes; isUpdatedAction is reset
            // for each action.
            bool isSensorUpdateNeeded = false;
            bool isUpdatedAction = false;
            foreach (var action in ConfiguredObjects.Instance.Actions)
            {
                var currentAction = action as ActionNotificationEmail;

                // check for mail settings changes
                isUpdatedAction = false;
                if (currentAction == null)
                {
                    continue;
                }

                // Server, port, SSL, TLS, user name and password are copied only when the action's
                // server equals the previous server. The password is handed over in plain form
                // from PasswordPlain.
                if (currentAction.SMTPServer.Equals(this.LastSettings.MailServer))
                {
                    if (!String.IsNullOrEmpty(this.MailServer))
                    {
                        currentAction.SMTPServer = this.MailServer;
                        currentAction.SMTPPort = this.MailServerPort;
                        currentAction.UseSSL = this.UseSSL;
                        currentAction.UseTLS = this.UseTLS;
                        currentAction.SMTPUsername = this.SMTPUsername;
                        currentAction.SMTPPassword = this.PasswordPlain;
                        isUpdatedAction = true;
                    }
                }

                // An action without recipients always takes the current recipient, even when it
                // differs from the previous one.
                if (currentAction.Recipients == null)
                {
                    currentAction.Recipients = this.Recipient;
                    isUpdatedAction = true;
                }
                // check for recepients changes
                else if (currentAction.Recipients.Equals(this.LastSettings.Recipient))
                {
                    currentAction.Recipients = this.Recipient;
                    isUpdatedAction = true;
                }

                // check for from changes
                if (currentAction.MailFrom.Equals(this.LastSettings.DefaultSenderEmail))
                {
                    currentAction.MailFrom = this.DefaultSenderEmail;
                    isUpdatedAction = true;
                }

                // Each changed action is written with DatabaseOperationSaveAction in a fresh
                // session, outside the lock Save holds.
                if (isUpdatedAction)
                {
                    isSensorUpdateNeeded = true;
                    DatabaseOperationSaveAction savingMailActionOperation = new DatabaseOperationSaveAction(currentAction);
                    using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                    {
                        savingMailActionOperation.PerformOperation(session);
                    }
                }
            }

            // Every configured sensor is bumped and persisted, not only the sensors using a
            // changed action; raising Version marks each one as changed.
            if (isSensorUpdateNeeded)
            {
                using (var enumerator = ConfiguredObjects.Instance.Sensors.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        Sensor currentSensor = enumerator.Current;
                        currentSensor.Version += 1;
                        ConfiguredObjects.Instance.PersistSensor(currentSensor);
                    }
                }
            }
        }

        /// <summary>
        /// Brings an older UserSettings table up to the current columns before the mapping is used.
        /// The dialect is taken from the configuration properties only when none is set.
        /// </summary>
        internal static void MigrateUserSettings(ISessionFactory pSessionFactory, ExtendedConfiguration pCfg)
        {
            
            if (WatchConfig.Dialect == null)
            {
                WatchConfig.Dialect = NHibernate.Dialect.Dialect.GetDialect(pCfg.Properties);
            }

            try
            {
                // If this first AddColumn returns false, none of the later column changes run.
                bool columnFound = WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "RefreshAvailability", DbType.Int32);

                if (!columnFound)
                {
                    return;
                }

                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "FilterActive", DbType.Boolean);
                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "FilterValue", DbType.String);
                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "FilterOperator", DbType.String);
                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "FilterProperty", DbType.String);
                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "LimitResultSet", DbType.Int32);
                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "ActualizeDB", DbType.Int32);
                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "Version", DbType.Int32);
                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "ProfileName", DbType.String);
                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "Recipient", DbType.String);

                // Removes columns that the current mapping no longer declares.
                WatchConfig.DropColumn(pSessionFactory, typeof(UserSettings), "FlagLoadLastSensor");
                WatchConfig.DropColumn(pSessionFactory, typeof(UserSettings), "LastSensorIndex");
                WatchConfig.DropColumn(pSessionFactory, typeof(UserSettings), "RemindForConfiguration");

                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "MailServerPort", DbType.Int32);
                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "UseSSL", DbType.Boolean);

                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "UserInterfaceDatabaseRefresh", DbType.Int32);

                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "DefaultTemplateNotificationMessage", DbType.String);
                WatchConfig.AddColumn(pSessionFactory, typeof(UserSettings), "DefaultTemplateNotificationSubject", DbType.String);

            }
            catch (SQLiteException)
            {
                Cysaren.ServerSentinel.GUI.HelperForms.SplashScreenHelper.Close(0);
                var result = MessageBox.Show(Resources.DatabaseConnectionError, Resources.DatabaseConfigurationException, MessageBoxButtons.OK);
                if (result == DialogResult.OK)
                {
                    Environment.Exit(-1);
                }
            }
        }

        /// <summary>
        /// Plain read of the default-profile row. It makes no repairs and creates nothing, and
        /// returns null when no row exists. The transaction only scopes the query and is never
        /// committed.
        /// </summary>
        public static UserSettings ReloadUserSettings(ISessionFactory pSessionFactory)
        {
            List<UserSettings> result = new List<UserSettings>();
            UserSettings ret;
            using (var session = pSessionFactory.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    result = session.Query<UserSettings>()
                        .Where(m => m.ProfileName == cDefaultProfile)
                        .ToList();
                }
            }

            if (result.Count > 0)
            {
                ret = result[0];
            }
            else
            {
                ret = null;
            }

            return ret;
        }

        /// <summary>
        /// Loads the default-profile row, repairs old or empty values, and creates the row when
        /// none exists. With pCheckForChangedSettings true, only a row newer than
        /// pLastUserSettings.Version counts, and that argument must not be null. For example, with
        /// last Version 3, a stored Version 4 is returned, while a stored Version 3 returns
        /// pLastUserSettings unchanged.
        /// </summary>
        public static UserSettings LoadUserSettings(ISessionFactory pSessionFactory, bool pCheckForChangedSettings, UserSettings pLastUserSettings)
        {
            List<UserSettings> result = new List<UserSettings>();
            UserSettings retValue;

            using (var session = pSessionFactory.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    if (pCheckForChangedSettings)
                    {
                        // get setting from database, that changed
                        result = session.Query<UserSettings>()
                            .Where(m => m.ProfileName == cDefaultProfile && m.Version > pLastUserSettings.Version)
                            .ToList();
                    }
                    else
                    {
                        result = session.Query<UserSettings>()
                            .Where(m => m.ProfileName == cDefaultProfile)
                            .ToList();
                    }
                }

                if (result.Count > 0)
                {
                    // The row stays attached to this session, so each repair below runs its own
                    // SaveOrUpdate and Commit on it.
                    retValue = result[0];

                    // Replaces the older default message body with the current default.
                    if (retValue.DefaultTemplateNotificationMessage == Resources.UserSettingsDefaultNotificationBodyOld)
                    {
                        using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            retValue.DefaultTemplateNotificationMessage = Resources.UserSettingsDefaultNotificationBody;
                            session.SaveOrUpdate(retValue);

                            transaction.Commit();
                        }
                    }

                    // Both subject checks run in order, so an older subject is first moved to the
                    // current default and then tested again by the branding checks below.
                    if (retValue.DefaultTemplateNotificationSubject == Resources.UserSettingsDefaultNotificationSubjectOld)
                    {
                        using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            retValue.DefaultTemplateNotificationSubject = Resources.UserSettingsDefaultNotificationSubject;
                            session.SaveOrUpdate(retValue);

                            transaction.Commit();
                        }
                    }

                    if (retValue.DefaultTemplateNotificationSubject == Resources.UserSettingsDefaultNotificationSubjectBrandingOld)
                    {
                        using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            retValue.DefaultTemplateNotificationSubject = Resources.UserSettingsDefaultNotificationSubjectBranding;
                            session.SaveOrUpdate(retValue);

                            transaction.Commit();
                        }
                    }

                    // Switches sender and subject together to the branded defaults when either one
                    // still holds the plain default and this is a branding version. The else
                    // branch reverses this otherwise, so a user-edited sender is replaced when
                    // only the subject matched.
                    if ((retValue.DefaultSenderEmail == Resources.UserSettingsDefaultSenderEmail || retValue.DefaultTemplateNotificationSubject == Resources.UserSettingsDefaultNotificationSubject) && ApplicationSettings.IsBrandingVersion)
                    {
                        using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            retValue.DefaultTemplateNotificationSubject = Resources.UserSettingsDefaultNotificationSubjectBranding;
                            retValue.DefaultSenderEmail = Resources.UserSettingsDefaultSenderEmailBranding;
                            session.SaveOrUpdate(retValue);
                            transaction.Commit();
                        }
                    }
                    else if ((retValue.DefaultSenderEmail == Resources.UserSettingsDefaultSenderEmailBranding || retValue.DefaultTemplateNotificationSubject == Resources.UserSettingsDefaultNotificationSubjectBranding) && !ApplicationSettings.IsBrandingVersion)
                    {
                        using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            retValue.DefaultTemplateNotificationSubject = Resources.UserSettingsDefaultNotificationSubject;
                            retValue.DefaultSenderEmail = Resources.UserSettingsDefaultSenderEmail;
                            session.SaveOrUpdate(retValue);
                            transaction.Commit();
                        }
                    }

                    // version 1 upgrade stage 3:
                    // in this upgrade the required property MailServerPort in class controller UserSettings
                    // is set to 0 from previous code. This must be corrected to the default
                    // value (25)

                    if (retValue.MailServerPort == 0)
                    {
                        using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            retValue.MailServerPort = cDefaultMailServerPort;
                            session.SaveOrUpdate(retValue);

                            transaction.Commit();
                        }
                    }

                    // exchange empty mail server identification with default
                    if (String.IsNullOrEmpty(retValue.MailServer))
                    {
                        using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            retValue.MailServer = cDefaultMailServer;
                            session.SaveOrUpdate(retValue);

                            transaction.Commit();
                        }
                    }

                    // exchange empty filters
                    if (String.IsNullOrEmpty(retValue.FilterOperator))
                    {
                        using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            retValue.FilterOperator = cDefaultFilterOperator;
                            session.SaveOrUpdate(retValue);

                            transaction.Commit();
                        }
                    }

                    if (String.IsNullOrEmpty(retValue.FilterValue))
                    {
                        using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            retValue.FilterValue = cDefaultFilterValue;
                            session.SaveOrUpdate(retValue);

                            transaction.Commit();
                        }
                    }

                    if (String.IsNullOrEmpty(retValue.FilterProperty))
                    {
                        using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            retValue.FilterProperty = cDefaultFilterProperty;
                            session.SaveOrUpdate(retValue);

                            transaction.Commit();
                        }
                    }
                }
                else if (pCheckForChangedSettings)
                {
                    retValue = pLastUserSettings;
                }
                else
                {
                    // No default row exists: a new instance with field defaults and Version 0 is
                    // inserted under cDefaultProfile.
                    logger.Info(Resources.UserSettingsNoConfigurationFoundTryCreate);

                    retValue = new UserSettings();
                    retValue.ProfileName = UserSettings.cDefaultProfile;

                    using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                    {
                        session.SaveOrUpdate(retValue);
                        transaction.Commit();
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Change check only, through the global WatchConfig session factory. It makes no repairs
        /// and creates nothing, and returns pLastUserSettings when no newer row exists; that
        /// argument must not be null.
        /// </summary>
        public static UserSettings LoadUserSettings(UserSettings pLastUserSettings)
        {
            List<UserSettings> result = new List<UserSettings>();

            using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    // get setting from database, that changed
                    result = session.Query<UserSettings>()
                        .Where(m => m.ProfileName == cDefaultProfile && m.Version > pLastUserSettings.Version)
                        .ToList();
                }
            }

            UserSettings retValue;
            if (result.Count > 0)
            {
                retValue = result[0];
            }
            else
            {
                retValue = pLastUserSettings;
            }

            return retValue;
        }
        #endregion
    }
}
