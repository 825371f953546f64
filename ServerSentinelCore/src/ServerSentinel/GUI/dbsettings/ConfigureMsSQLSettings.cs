/*
 * A Windows Forms control that edits SQL Server connection settings (host, authentication mode,
 * catalog, username, password) for a ConfigurationMsSQL object. ShowDbSettingsOf copies a
 * configuration into the controls, SettingsChanged compares the controls with it, and
 * ApplyDbSettings writes them back. A connection test opens an OLE DB connection built from the
 * fields, asks the current configuration to check its schema, and may offer to lower a SQL Server
 * 2014 compatibility level; the outcome sets SettingsValid, which raises the valid or invalid
 * event when it flips. Opening the catalog drop-down queues a worker-thread enumeration that hands
 * results back through BeginInvoke, and every field edit clears the tested flag so the next
 * SettingsValid read tests again.
 */
extern alias OleDbStandIn;
using System;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Editors;
using System.Diagnostics;
using System.Data.SqlClient;
using Cysaren.DataModel.Interfaces;
using System.ComponentModel;
using Cysaren.Data;
using System.Resources;
using System.Globalization;
using System.Data;
using OleDbStandIn::System.Data.OleDb;
using System.Collections.Generic;
using System.Threading;
using log4net;

namespace Cysaren.ServerSentinel.GUI.dbsettings
{
    using Properties = Cysaren.ServerSentinel.Core.Properties;

    public class ConfigureMsSQLSettings : UserControl, IConfigureDbSettings, INotifyValidSettings
    {
        /// <summary>
        /// Receives debug traces of each connection string built, with the password masked, and of
        /// failed catalog enumerations.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(ConfigureMsSQLSettings));

        // Set a default port
        protected const int cDefaultPort = 1433;

        /// <summary>
        /// True while a connection test or a background catalog enumeration runs; both clear it in
        /// a finally block. While it is set, a new test returns false at once and a new enumeration
        /// returns without connecting.
        /// </summary>
        private bool IsDue = false;

        /// <summary>
        /// Subscribers are combined into m_OnSettingsChangedValid; the SettingsValid setter raises
        /// this event only when the value goes from false to true.
        /// </summary>
        public event SettingsChangedEventHandler SettingsChangedValid
        {
            add { m_OnSettingsChangedValid = (SettingsChangedEventHandler)Delegate.Combine(m_OnSettingsChangedValid, value); }
            remove { m_OnSettingsChangedValid = (SettingsChangedEventHandler)Delegate.Remove(m_OnSettingsChangedValid, value); }
        }

        /// <summary>
        /// Subscribers are combined into m_OnSettingsChangedInvalid; the SettingsValid setter
        /// raises this event only when the value goes from true to false.
        /// </summary>
        public event SettingsChangedEventHandler SettingsChangedInvalid
        {
            add { m_OnSettingsChangedInvalid = (SettingsChangedEventHandler)Delegate.Combine(m_OnSettingsChangedInvalid, value); }
            remove { m_OnSettingsChangedInvalid = (SettingsChangedEventHandler)Delegate.Remove(m_OnSettingsChangedInvalid, value); }
        }

        /// <summary>
        /// Holds null while nobody has subscribed, which is why the SettingsValid setter checks for
        /// null before invoking.
        /// </summary>
        private SettingsChangedEventHandler m_OnSettingsChangedValid;
        private SettingsChangedEventHandler m_OnSettingsChangedInvalid;

        /// <summary>
        /// Written only through UseWindowsAuthentication's private setter, from the authentication
        /// combo box handler.
        /// </summary>
        bool m_useWindowsAuthentication = false;
        /// <summary>
        /// Decides throughout the control whether a trusted connection string or a
        /// username/password string is built.
        /// </summary>
        public bool UseWindowsAuthentication
        {
            private set
            {
                m_useWindowsAuthentication = value;
            }
            get
            {
                return m_useWindowsAuthentication;
            }
        }

        /// <summary>
        /// Set at the end of every full test run, passed or failed, and cleared by any edit to
        /// host, catalog, credentials or authentication mode. The early returns for an empty host
        /// or catalog leave it unset.
        /// </summary>
        private bool m_ConnectionTested = false;
        private bool m_SettingsValid = false;

        /// <summary>
        /// The getter tests again, without result dialogs, whenever the settings are untested or
        /// currently invalid, so reading it can open a database connection on the calling thread
        /// and can still show the SQL Server 2014 compatibility prompt.
        /// </summary>
        public bool SettingsValid
        {
            get
            {
                if (!m_ConnectionTested || !m_SettingsValid)
                {
                    TestMsSQLDatabaseConnection(false);
                }

                return m_SettingsValid;
            }
            set
            {
                // Events fire only on a real change: false to true raises SettingsChangedValid,
                // true to false raises SettingsChangedInvalid, and assigning the current value
                // raises nothing.
                if (m_SettingsValid != value)
                {
                    bool previousValue = m_SettingsValid;

                    m_SettingsValid = value;

                    if (!previousValue)
                    {
                        if (m_OnSettingsChangedValid != null)
                        {
                            m_OnSettingsChangedValid(this, new SettingsChangedEventArgs());
                        }
                    }
                    else
                    {
                        if (m_OnSettingsChangedInvalid != null)
                        {
                            m_OnSettingsChangedInvalid(this, new SettingsChangedEventArgs());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes straight through to the Create button's Enabled state.
        /// </summary>
        public bool CreateEnabled
        {
            get
            {
                return createDatabaseButton.Enabled;
            }
            set
            {
                createDatabaseButton.Enabled = value;
            }
        }

        /// <summary>
        /// The control hosts itself, so callers embed the returned instance directly.
        /// </summary>
        public Control GetControl()
        {
            return this;
        }

        public string HintText
        {
            get
            {
                return Properties.Resources.ConfigureMsSQLSettingsHintText;
            }
        }

        /// <summary>
        /// Throws ArgumentException for anything other than ConfigurationMsSQL. Returns true at the
        /// first field that differs; the server name is compared case-insensitively and catalog,
        /// username and password exactly.
        /// </summary>
        public bool SettingsChanged(DataModel.DbSettings.Configuration pConfiguration)
        {
            ConfigurationMsSQL lConfiguration = pConfiguration as ConfigurationMsSQL;

            if (lConfiguration == null)
            {
                throw new ArgumentException(Properties.Resources.SettingsChangedNotIConfigurationMsSQL);
            }

            if (!lConfiguration.Server.Equals(serverComputerDatabaseHost.Text, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (!lConfiguration.Catalog.Equals(comboBoxDatabase.Text, StringComparison.Ordinal))
            {
                return true;
            }

            if (!lConfiguration.Username.Equals(textBoxUsername.Text, StringComparison.Ordinal))
            {
                return true;
            }

            if (!lConfiguration.Password.Equals(textBoxPassword.Text, StringComparison.Ordinal))
            {
                return true;
            }

            if (lConfiguration.UseSSPI != UseWindowsAuthentication)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Set by ShowDbSettingsOf; the connection test calls TestExistingSchema on it, so a
        /// configuration must have been shown before a test.
        /// </summary>
        protected ConfigurationMsSQL CurrentConfiguration
        {
            get
            {
                return m_Configuration;
            }
            set
            {
                m_Configuration = value;
            }
        }

        private ConfigurationMsSQL m_Configuration = null;

        /// <summary>
        /// Unlike the other configuration methods, a non-MsSQL configuration is ignored here
        /// instead of throwing.
        /// </summary>
        public void ShowDbSettingsOf(DataModel.DbSettings.Configuration pConfiguration)
        {
            ConfigurationMsSQL lConfiguration = pConfiguration as ConfigurationMsSQL;

            if (lConfiguration == null)
            {
                return;
            }

            CurrentConfiguration = lConfiguration;

            serverComputerDatabaseHost.Text = lConfiguration.Server;

            // Selecting the authentication item fires comboBoxAuthentication_SelectedIndexChanged,
            // which sets UseWindowsAuthentication and empties the credential boxes for Windows
            // authentication. The username and password are assigned after this step so that
            // clearing does not wipe the stored values.
            if (lConfiguration.UseSSPI)
            {
                comboBoxAuthentication.SelectedIndex = comboBoxAuthentication.FindStringExact(Properties.Resources.MsSQLWindowsAuthentication);
            }
            else
            {
                comboBoxAuthentication.SelectedIndex = comboBoxAuthentication.FindStringExact(Properties.Resources.MsSQLServerAuthentication);
            }

            comboBoxDatabase.Text = lConfiguration.Catalog;

            textBoxUsername.Text = lConfiguration.Username;
            textBoxPassword.Text = lConfiguration.Password;
        }

        /// <summary>
        /// Throws ArgumentException for a non-MsSQL configuration; otherwise overwrites all five
        /// fields from the controls, including the credentials emptied for Windows authentication.
        /// </summary>
        public void ApplyDbSettings(DataModel.DbSettings.Configuration pConfiguration)
        {
            ConfigurationMsSQL lConfiguration = pConfiguration as ConfigurationMsSQL;

            if (lConfiguration == null)
            {
                throw new ArgumentException(Properties.Resources.SettingsChangedNotIConfigurationMsSQL);
            }

            lConfiguration.Server = serverComputerDatabaseHost.Text;
            lConfiguration.UseSSPI = UseWindowsAuthentication;

            lConfiguration.Catalog = comboBoxDatabase.Text;

            lConfiguration.Username = textBoxUsername.Text;
            lConfiguration.Password = textBoxPassword.Text;
        }

        /// <summary>
        /// Only checks the configuration type and throws ArgumentException on a mismatch; it
        /// changes nothing in the configuration.
        /// </summary>
        public void ApplyDbSettingsFailed(DataModel.DbSettings.Configuration pConfiguration)
        {
            ConfigurationMsSQL lConfiguration = pConfiguration as ConfigurationMsSQL;

            if (lConfiguration == null)
            {
                throw new ArgumentException(Properties.Resources.CloneConfigurationUseError);
            }
        }

        /// <summary>
        /// Acts only on server version 12.0 (SQL Server 2014): "12.00.2000" parses to major 12,
        /// minor 0 and goes on, while "11.00.3000" returns. The prompt appears only when the
        /// database's level is 120 or higher, and level 110 is set only if the user answers Yes.
        /// The prompt is shown whatever pUiDialog the caller passed.
        /// </summary>
        public static void CheckCompatibilityLevelForSqlServer2014(DbConnection pConnection, string pDatabase)
        {
            Version lVersion = new Version(pConnection.ServerVersion);

            if (lVersion.Major != 12 || lVersion.Minor != 0)
            {
                return;
            }

            int lCompatibilityLevel = GetCompatibilityLevel(pConnection, pDatabase);

            if (lCompatibilityLevel < 120)
            {
                return;
            }

            DialogResult lResult = MessageBox.Show(
                Properties.Resources.ConfigureMsSQLSettings_SqlServer2014Message,
                Properties.Resources.ConfigureMsSQLSettings_SqlServer2014Caption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation);

            if (lResult != DialogResult.Yes)
            {
                return;
            }

            // Set compatibility level to SQL Server 2012

            SetCompatibilityLevel(pConnection, pDatabase, 110);

        }

        private static int GetCompatibilityLevel(IDbConnection pConnection, string pDatabase)
        {
            IDbCommand lCommand = pConnection.CreateCommand();

            try
            {
                if (lCommand is OleDbCommand)
                {
                    lCommand.CommandText = "select compatibility_level from sys.databases where name = ?";
                }

                if (lCommand is SqlCommand)
                {
                    lCommand.CommandText = "select compatibility_level from sys.databases where name = @database";
                }

                IDbDataParameter lParameter = lCommand.CreateParameter();

                lParameter.ParameterName = "@database";
                lParameter.Value = pDatabase;

                lCommand.Parameters.Add(lParameter);

                return int.Parse(lCommand.ExecuteScalar().ToString(), CultureInfo.InvariantCulture);

            }
            finally
            {
                // Disposes the command even when the query or the integer parse throws.
                if (lCommand != null)
                {
                    lCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds a trusted (Windows) connection string. A null database leaves out Database= so
        /// the server's default database is used, which catalog enumeration and database creation
        /// need because the target catalog may not exist yet.
        /// </summary>
        private static DbConnection GetConnection(string pDatabaseHost, string pDatabase)
        {
            String connectionString;

            if (pDatabase == null)
            {
                connectionString = String.Format(CultureInfo.CurrentCulture,
                    "Server={0};" + "Trusted_Connection=True;", pDatabaseHost);
            }
            else
            {
                connectionString = String.Format(CultureInfo.CurrentCulture,
                    "Server={0};" + "Database={1};" + "Trusted_Connection=True;", pDatabaseHost, pDatabase);
            }
            // Logs a copy of the string, with "(null)" standing in for a missing database.
            logger.DebugFormat(CultureInfo.CurrentCulture, "GetConnectionMsSQL - connecstring = {0}", string.Format(CultureInfo.CurrentCulture,
                    "Server={0};" + "Database={1};" + "Trusted_Connection=True;", pDatabaseHost, (pDatabase != null) ? pDatabase : "(null)"));
            return Cysaren.Data.Utils.GetDatabaseConnection(connectionString);
        }

        /// <summary>
        /// Builds a SQL Server login connection string. Username and password are quoted so that
        /// characters such as ';' or '=' cannot split the string; host and database are inserted
        /// unquoted. The logged copy shows the password as asterisks.
        /// </summary>
        private static DbConnection GetConnection(string pDatabaseHost, string pDatabase, string pUsername, string pPassword)
        {
            String connectionString;

            if (pDatabase == null)
            {
                connectionString = String.Format(CultureInfo.CurrentCulture,
                    "Server={0};" + "User={1};" + "Password={2};", pDatabaseHost, QuoteConnectionStringValue(pUsername), QuoteConnectionStringValue(pPassword));
            }
            else
            {
                connectionString = String.Format(CultureInfo.CurrentCulture,
                    "Server={0};" + "Database={1};" + "User={2};" + "Password={3};", pDatabaseHost, pDatabase, QuoteConnectionStringValue(pUsername), QuoteConnectionStringValue(pPassword));
            }
            logger.DebugFormat(CultureInfo.CurrentCulture, "GetConnectionMsSQL - connecstring = {0}", string.Format(CultureInfo.CurrentCulture,
                    "Server={0};" + "Database={1};" + "User={2};" + "Password={3};", pDatabaseHost, (pDatabase != null) ? pDatabase : "(null)", pUsername, "********"));
            return Cysaren.Data.Utils.GetDatabaseConnection(connectionString);
        }

        /// <summary>
        /// Uses the framework's connection-string quoting by appending "v=&lt;value&gt;" and then
        /// cutting the leading "v=". For example, a password p;w becomes v="p;w" in the builder,
        /// and "p;w" with its quotes is returned. Null is treated as empty.
        /// </summary>
        private static string QuoteConnectionStringValue(string pValue)
        {
            System.Text.StringBuilder lBuilder = new System.Text.StringBuilder();
            DbConnectionStringBuilder.AppendKeyValuePair(lBuilder, "v", pValue ?? string.Empty);
            return lBuilder.ToString().Substring(2);
        }

        /// <summary>
        /// The authentication items must exist before anything reads or sets the selection; filling
        /// them also fires the selection handler once.
        /// </summary>
        public ConfigureMsSQLSettings()
        {
            InitializeComponent();

            ShowAuthenticationOptions();
            labelInformationLine.Text = String.Empty;
        }

        /// <summary>
        /// Windows authentication passes null credentials, which routes the test to the trusted
        /// connection string.
        /// </summary>
        public bool TestMsSQLDatabaseConnection(bool pUiDialog)
        {
            if (UseWindowsAuthentication)
            {
                return TestMsSQLDatabaseConnection(serverComputerDatabaseHost.Text, comboBoxDatabase.Text, null, null, pUiDialog);
            }
            else
            {
                return TestMsSQLDatabaseConnection(serverComputerDatabaseHost.Text, comboBoxDatabase.Text, textBoxUsername.Text, textBoxPassword.Text, pUiDialog);
            }
        }

        /// <summary>
        /// Empty host or catalog marks the settings invalid without setting m_ConnectionTested, so
        /// the next SettingsValid read tries again. The return value is TestExistingSchema's
        /// result, not whether the connection opened: SettingsValid becomes true once the
        /// connection opens and the schema and compatibility steps finish without throwing, even if
        /// the schema check returned false.
        /// </summary>
        public bool TestMsSQLDatabaseConnection(string pDatabaseHost, string pDatabase, string pUsername, string pPassword, bool pUiDialog)
        {
            string messageText = Properties.Resources.ConfigTestConnectionCaptionMsSQL;
            bool connOpen = false;

            if (IsDue)
            {
                return connOpen;
            }

            if (String.IsNullOrEmpty(pDatabaseHost))
            {
                SettingsValid = false;
                return connOpen;
            }

            if (String.IsNullOrEmpty(pDatabase))
            {
                SettingsValid = false;
                return connOpen;
            }

            labelInformationLine.Text = String.Empty;

            try
            {
                IsDue = true;

                OleDbConnection conn;

                if (UseWindowsAuthentication)
                {
                    conn = GetConnection(pDatabaseHost, pDatabase) as OleDbConnection;
                }
                else
                {
                    conn = GetConnection(pDatabaseHost, pDatabase, pUsername, pPassword) as OleDbConnection;
                }

                using (conn)
                {
                    conn.Open();

                    connOpen = CurrentConfiguration.TestExistingSchema(conn);

                    // Runs on the open connection before closing, so a Yes to the prompt alters
                    // the database during the test itself.
                    CheckCompatibilityLevelForSqlServer2014(conn, pDatabase);

                    conn.Close();
                }

                SettingsValid = true;

                if (pUiDialog)
                {
                    MessageBox.Show(this, Properties.Resources.ConfigTestConnectionSuccess, 
                        messageText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception c)
            {
                SettingsValid = false;

                if (pUiDialog)
                {
                    MessageBox.Show(
                        String.Format(CultureInfo.CurrentCulture, Properties.Resources.ConfigTestConnectionError, c.Message),
                        messageText,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            finally
            {
                IsDue = false;
            }

            // Also set after a failure, but the SettingsValid getter tests again while the result
            // is invalid, so only a passing result is reused.
            m_ConnectionTested = true;

            return connOpen;
        }

        /// <summary>
        /// Runs on a worker thread. The state is the object array built by OnJamComboBoxDropDown,
        /// in the order host, username, password, Windows-authentication flag, because controls
        /// cannot be read off the UI thread. It connects without a database, lists the catalogs,
        /// and hands either the list or the exception to ShowDetectedValues on the UI thread.
        /// </summary>
        private void BackgroundDatabaseCatalogEnumerator(object state)
        {
            MethodInvoker displayDetectedValues = null;

            MethodInvoker displayExceptionMessage = null;

            DatabaseInfo databaseInfo = new DatabaseInfo();

            object[] lSettings = (object[])state;
            string lDatabaseHost = (string)lSettings[0];
            string lUsername = (string)lSettings[1];
            string lPassword = (string)lSettings[2];
            bool lUseWindowsAuthentication = (bool)lSettings[3];

            if (IsDue)
            {
                return;
            }

            IsDue = true;

            try
            {
                if (!lUseWindowsAuthentication)
                {
                    using (DbConnection conn = GetConnection(lDatabaseHost, null, lUsername, lPassword))
                    {
                        conn.Open();

                        databaseInfo.Catalogs = Cysaren.Data.Utils.GetDatabaseCatalogsMsSQL(conn);

                        conn.Close();
                    }
                }
                else
                {
                    using (DbConnection conn = GetConnection(lDatabaseHost, null))
                    {
                        conn.Open();

                        databaseInfo.Catalogs = Cysaren.Data.Utils.GetDatabaseCatalogsMsSQL(conn);
                        conn.Close();
                    }
                }

                // BeginInvoke needs a window handle, so results are dropped if the control has no
                // handle.
                if (IsHandleCreated)
                {
                    if (displayDetectedValues == null)
                    {
                        displayDetectedValues = delegate()
                        {
                            ShowDetectedValues(databaseInfo);
                        };
                    }
                    BeginInvoke(displayDetectedValues);
                }
            }
            catch (Exception e)
            {
                // The failure goes to the debug log, and its message reaches the information label
                // through ShowDetectedValues.
                logger.DebugFormat("BackgroundDatabaseCatalogEnumerator - detecting database catalogs failed: {0}", e.Message);

                if (IsHandleCreated)
                {
                    if (displayExceptionMessage == null)
                    {
                        displayExceptionMessage = delegate()
                        {
                            ShowDetectedValues(e);
                        };
                    }
                    BeginInvoke(displayExceptionMessage);
                }
            }
            finally
            {
                // Restores the wait cursor set by the drop-down handler, again only when a handle
                // exists to marshal to.
                IsDue = false;

                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(delegate()
                    {
                        Cursor = Cursors.Default;
                    }));
                }

            }
        }

        /// <summary>
        /// The database name is bracketed with every ']' doubled, so my]db becomes [my]]db]; the
        /// level is formatted with the invariant culture and executed as ALTER DATABASE on the
        /// given connection.
        /// </summary>
        private static void SetCompatibilityLevel(IDbConnection pConnection, string pDatabase, int pCompatibilityLevel)
        {
            IDbCommand lCommand = pConnection.CreateCommand();

            try
            {
                lCommand.CommandText = string.Format(CultureInfo.InvariantCulture,
                    "alter database [{0}] set compatibility_level = {1}", (pDatabase ?? string.Empty).Replace("]", "]]"), pCompatibilityLevel);

                lCommand.ExecuteNonQuery();

            }
            finally
            {
                if (lCommand != null)
                {
                    lCommand.Dispose();
                }
            }
        }

        // Detection of database catalogs

        private sealed class DatabaseInfo
        {
            /// <summary>
            /// Filled on the worker thread and read on the UI thread only after BeginInvoke has
            /// marshalled the call.
            /// </summary>
            public List<String> Catalogs = new List<string>();
        }

        /// <summary>
        /// Accepts either an Exception, whose message goes to the information label, or a
        /// DatabaseInfo, whose catalogs replace the drop-down items. The drop-down height is
        /// clamped to 1 to 14 rows of font height plus 2 pixels: with a 13-pixel font and 20
        /// catalogs it is (13 + 2) * 14 = 210 pixels, and with no catalogs 15 pixels. The list is
        /// then opened.
        /// </summary>
        private void ShowDetectedValues(object pState)
        {
            pictureBoxActivityIndicator.Visible = false;

            Exception pException = pState as System.Exception;

            if (pException != null)
            {
                labelInformationLine.Text = pException.Message;
                return;
            }

            comboBoxDatabase.Items.Clear();

            DatabaseInfo pDatabaseInfo = pState as DatabaseInfo;

            if (pDatabaseInfo != null)
            {
                comboBoxDatabase.Items.AddRange(pDatabaseInfo.Catalogs.ToArray());
            }

            int elements = pDatabaseInfo.Catalogs.Count;

            if (elements < 1)
            {
                elements = 1;
            }
            else if (elements > 14)
            {
                elements = 14;
            }

            int heightDropDown = (comboBoxDatabase.Font.Height + 2) * elements;

            comboBoxDatabase.DropDownHeight = heightDropDown;

            comboBoxDatabase.DroppedDown = true;
        }

        // Miscellaneous

        private void ShowAuthenticationOptions()
        {
            // Item order matters: index 0 is server authentication and index 1 Windows
            // authentication, as the selection below relies on. Setting the selection fires
            // comboBoxAuthentication_SelectedIndexChanged.
            comboBoxAuthentication.Items.Clear();

            comboBoxAuthentication.Items.Add(Properties.Resources.MsSQLServerAuthentication);
            comboBoxAuthentication.Items.Add(Properties.Resources.MsSQLWindowsAuthentication);

            comboBoxAuthentication.SelectedItem = UseWindowsAuthentication ? comboBoxAuthentication.Items[1] : comboBoxAuthentication.Items[0];
        }

        private void OnButtonVisitVendorSiteClick(object pSender, EventArgs pArgs)
        {
            Process.Start(@"http://www.microsoft.com/sqlserver/");
        }

        /// <summary>
        /// Asks for a catalog first instead of testing, because the test silently marks an empty
        /// catalog invalid; otherwise it runs the full test with result dialogs.
        /// </summary>
        private void OnButtonTestConnectionClick(object pSender, EventArgs pArgs)
        {
            if (String.IsNullOrEmpty(comboBoxDatabase.Text))
            {
                labelInformationLine.Text = Properties.Resources.DatabaseConfigurationMsSQLSelectACatalogFirst;
                comboBoxDatabase.Focus();
                return;
            }

            TestMsSQLDatabaseConnection(true);
        }

        /// <summary>
        /// Connects without a database, refuses to create a catalog already listed (exact,
        /// case-sensitive match), and creates the catalog with its name bracketed and ']' doubled.
        /// On a 12.0 server it sets level 110 without asking, unlike the test path. The label
        /// starts red so an error reads red, and turns green on success. Only OleDbException is
        /// turned into a label message.
        /// </summary>
        private void OnCreateDatabaseButtonClick(object sender, EventArgs e)
        {
            labelInformationLine.Text = string.Empty;
            labelInformationLine.ForeColor = Color.Red;

            if (String.IsNullOrEmpty(comboBoxDatabase.Text))
            {
                MessageBox.Show(Properties.Resources.YouMustEnterADatabaseName, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                OleDbConnection dbConnection;

                if (UseWindowsAuthentication)
                {
                    dbConnection = GetConnection(serverComputerDatabaseHost.Text, null) as OleDbConnection;
                }
                else
                {
                    dbConnection = GetConnection(serverComputerDatabaseHost.Text, null, textBoxUsername.Text, textBoxPassword.Text) as OleDbConnection;
                }

                using (dbConnection)
                {
                    dbConnection.Open();

                    List<String> catalogs = Cysaren.Data.Utils.GetDatabaseCatalogsMsSQL(dbConnection);

                    if (catalogs.Contains(comboBoxDatabase.Text))
                    {
                        MessageBox.Show(Properties.Resources.DatabaseWillNotBeCreatedSinceItAlreadyExists, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    using (OleDbCommand dbCommand = new OleDbCommand(string.Format(CultureInfo.InvariantCulture,
                        "create database [{0}]", comboBoxDatabase.Text.Replace("]", "]]")), dbConnection))
                    {
                        dbCommand.ExecuteNonQuery();
                    }

                    // Change compatibility level if the server is SQL Server 2014

                    Version lVersion = new Version(dbConnection.ServerVersion);

                    if (lVersion.Major == 12 && lVersion.Minor == 0)
                    {
                        SetCompatibilityLevel(dbConnection, comboBoxDatabase.Text, 110);
                    }

                    labelInformationLine.ForeColor = Color.Green;
                    labelInformationLine.Text = Properties.Resources.DatabaseSuccessfullyCreated;
                }
            }
            catch (OleDbException oleDbException)
            {
                labelInformationLine.Text = oleDbException.Message;
            }
        }

        /// <summary>
        /// Captures the field values on the UI thread into the array the enumerator unpacks, shows
        /// the wait cursor and activity indicator, and queues the enumeration on the worker pool.
        /// The enumerator resets the cursor, and ShowDetectedValues hides the indicator.
        /// </summary>
        private void OnJamComboBoxDropDown(object pSender, EventArgs pArgs)
        {
            this.Cursor = Cursors.WaitCursor;

            pictureBoxActivityIndicator.Visible = true;
            labelInformationLine.Text = string.Empty;
            object[] lSettings = new object[] { serverComputerDatabaseHost.Text, textBoxUsername.Text, textBoxPassword.Text, UseWindowsAuthentication };
            Cysaren.Shell.WorkerThreadPool.Instance.QueueUserWorkItem(new WaitCallback(delegate(object state)
            {
                BackgroundDatabaseCatalogEnumerator(lSettings);
            }));
        }

        private void OnComboBoxDatabaseTextChanged(object pSender, EventArgs pArgs)
        {
            // Any catalog edit makes the last test result stale.
            m_ConnectionTested = false;
        }

        private void OnCredentialsTextChanged(object pSender, EventArgs pArgs)
        {
            // Shared by the username and password boxes; a credential edit makes the last test
            // result stale.
            m_ConnectionTested = false;
        }

        private void OnServerComputerDatabaseHostTextChanged(object pSender, EventArgs pArgs)
        {
            // The listed catalogs belong to the previous server, so they are dropped along with
            // the test result.
            m_ConnectionTested = false;
            comboBoxDatabase.Items.Clear();
        }

        /// <summary>
        /// Windows authentication is chosen when the selected index equals the index of the Windows
        /// item. The credential boxes are disabled and emptied in that mode, so ApplyDbSettings
        /// then stores empty username and password.
        /// </summary>
        private void comboBoxAuthentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            int lselectedIndex = comboBoxAuthentication.SelectedIndex;

            UseWindowsAuthentication = lselectedIndex.Equals(
                comboBoxAuthentication.FindStringExact(Properties.Resources.MsSQLWindowsAuthentication));

            m_ConnectionTested = false;

            textBoxPassword.Enabled = !UseWindowsAuthentication;
            textBoxUsername.Enabled = !UseWindowsAuthentication;

            if (UseWindowsAuthentication)
            {
                textBoxUsername.Text = string.Empty;
                textBoxPassword.Text = string.Empty;
            }
        }

        /// <summary>
        /// Owns the tooltip component and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelCatalog;
        private Cysaren.DataModel.UserControls.ServerComputerComboBox serverComputerDatabaseHost;
        private System.Windows.Forms.Label labelHost;
        private System.Windows.Forms.Button buttonTestConnection;
        private System.Windows.Forms.ToolTip toolTips;
        private Cysaren.Forms.CysarenComboBox comboBoxDatabase;
        private System.Windows.Forms.Label labelInformationLine;
        private System.Windows.Forms.PictureBox pictureBoxActivityIndicator;
        private System.Windows.Forms.Label labelAuthentication;
        private System.Windows.Forms.ComboBox comboBoxAuthentication;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Button createDatabaseButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelButtons;

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base class
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the six-row layout: host, authentication, username, password, catalog, then the
        /// button panel, with the information line below. Localized text and positions come from
        /// the resources. It wires the Click handlers, the TextChanged handlers that clear the
        /// tested flag, and the catalog DropDown that starts enumeration.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureMsSQLSettings));
            this.labelCatalog = new System.Windows.Forms.Label();
            this.labelHost = new System.Windows.Forms.Label();
            this.buttonTestConnection = new System.Windows.Forms.Button();
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.serverComputerDatabaseHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.comboBoxDatabase = new Cysaren.Forms.CysarenComboBox();
            this.labelInformationLine = new System.Windows.Forms.Label();
            this.pictureBoxActivityIndicator = new System.Windows.Forms.PictureBox();
            this.labelAuthentication = new System.Windows.Forms.Label();
            this.comboBoxAuthentication = new System.Windows.Forms.ComboBox();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.createDatabaseButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelButtons = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.serverComputerDatabaseHost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivityIndicator)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelCatalog
            // 
            resources.ApplyResources(this.labelCatalog, "labelCatalog");
            this.labelCatalog.Name = "labelCatalog";
            // 
            // labelHost
            // 
            resources.ApplyResources(this.labelHost, "labelHost");
            this.labelHost.Name = "labelHost";
            // 
            // buttonTestConnection
            // 
            resources.ApplyResources(this.buttonTestConnection, "buttonTestConnection");
            this.buttonTestConnection.Image = Properties.Resources.connector16;
            this.buttonTestConnection.Name = "buttonTestConnection";
            this.buttonTestConnection.UseVisualStyleBackColor = true;
            this.buttonTestConnection.Click += new System.EventHandler(this.OnButtonTestConnectionClick);
            // 
            // serverComputerDatabaseHost
            // 
            resources.ApplyResources(this.serverComputerDatabaseHost, "serverComputerDatabaseHost");
            this.serverComputerDatabaseHost.DropDownWidthAutoAdjust = false;
            this.serverComputerDatabaseHost.FormattingEnabled = true;
            this.serverComputerDatabaseHost.LowerCase = true;
            this.serverComputerDatabaseHost.Name = "serverComputerDatabaseHost";
            this.serverComputerDatabaseHost.Sorted = true;
            this.toolTips.SetToolTip(this.serverComputerDatabaseHost, resources.GetString("serverComputerDatabaseHost.ToolTip"));
            this.serverComputerDatabaseHost.TextChanged += new System.EventHandler(this.OnServerComputerDatabaseHostTextChanged);
            // 
            // comboBoxDatabase
            // 
            resources.ApplyResources(this.comboBoxDatabase, "comboBoxDatabase");
            this.comboBoxDatabase.DropDownWidthAutoAdjust = false;
            this.comboBoxDatabase.FormattingEnabled = true;
            this.comboBoxDatabase.Name = "comboBoxDatabase";
            this.comboBoxDatabase.DropDown += new System.EventHandler(this.OnJamComboBoxDropDown);
            this.comboBoxDatabase.TextChanged += new System.EventHandler(this.OnComboBoxDatabaseTextChanged);
            // 
            // labelInformationLine
            // 
            resources.ApplyResources(this.labelInformationLine, "labelInformationLine");
            this.tableLayoutPanel1.SetColumnSpan(this.labelInformationLine, 2);
            this.labelInformationLine.ForeColor = System.Drawing.Color.Red;
            this.labelInformationLine.Name = "labelInformationLine";
            // 
            // pictureBoxActivityIndicator
            // 
            resources.ApplyResources(this.pictureBoxActivityIndicator, "pictureBoxActivityIndicator");
            this.pictureBoxActivityIndicator.Image = Properties.Resources.activity16;
            this.pictureBoxActivityIndicator.Name = "pictureBoxActivityIndicator";
            this.pictureBoxActivityIndicator.TabStop = false;
            // 
            // labelAuthentication
            // 
            resources.ApplyResources(this.labelAuthentication, "labelAuthentication");
            this.labelAuthentication.Name = "labelAuthentication";
            // 
            // comboBoxAuthentication
            // 
            resources.ApplyResources(this.comboBoxAuthentication, "comboBoxAuthentication");
            this.comboBoxAuthentication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAuthentication.FormattingEnabled = true;
            this.comboBoxAuthentication.Name = "comboBoxAuthentication";
            this.comboBoxAuthentication.SelectedIndexChanged += new System.EventHandler(this.comboBoxAuthentication_SelectedIndexChanged);
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.TextChanged += new System.EventHandler(this.OnCredentialsTextChanged);
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.TextChanged += new System.EventHandler(this.OnCredentialsTextChanged);
            // 
            // createDatabaseButton
            // 
            resources.ApplyResources(this.createDatabaseButton, "createDatabaseButton");
            this.createDatabaseButton.Image = Properties.Resources.database_create_16;
            this.createDatabaseButton.Name = "createDatabaseButton";
            this.createDatabaseButton.UseVisualStyleBackColor = true;
            this.createDatabaseButton.Click += new System.EventHandler(this.OnCreateDatabaseButtonClick);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelHost, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelInformationLine, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.serverComputerDatabaseHost, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelAuthentication, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPassword, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxAuthentication, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxDatabase, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelCatalog, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelUsername, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.textBoxUsername, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.textBoxPassword, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.panelButtons, 0, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelButtons
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panelButtons, 2);
            this.panelButtons.Controls.Add(this.buttonTestConnection);
            this.panelButtons.Controls.Add(this.createDatabaseButton);
            this.panelButtons.Controls.Add(this.pictureBoxActivityIndicator);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // ConfigureMsSQLSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ConfigureMsSQLSettings";
            ((System.ComponentModel.ISupportInitialize)(this.serverComputerDatabaseHost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivityIndicator)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
