/*
 * Edits the connection settings of a MySQL database configuration in a Windows Forms panel: host,
 * port, database name, user and password. ShowDbSettingsOf loads a ConfigurationMySQL into the
 * controls and keeps it; SettingsChanged compares the controls with a configuration;
 * ApplyDbSettings writes the controls back. Connection tests, the database drop-down and the
 * create button each build a connection string through GetConnection from the current control
 * values. The test outcome is held in SettingsValid, whose transitions raise the valid and invalid
 * events, and the IsDue flag stops a test or drop-down load from starting while one is already
 * running.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Cysaren.Data;
using Cysaren.DataModel;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Editors.Grid;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.UserControls;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.GUI.HelperForms;
using MySql.Data.MySqlClient;
using log4net;
using ConfigurationMySQL = Cysaren.DataModel.DbSettings.ConfigurationMySQL;
using Resources = Cysaren.ServerSentinel.Core.Properties.Resources;

#endregion

namespace Cysaren.ServerSentinel.GUI.dbsettings
{
    public class ConfigureMySQLSettings : UserControl, IConfigureDbSettings, INotifyValidSettings
    {
        public event SettingsChangedEventHandler SettingsChangedInvalid;

        public event SettingsChangedEventHandler SettingsChangedValid;

        /// <summary>
        /// Used by ShowDbSettingsOf when the stored port text can't be parsed; the spin box also
        /// starts at this value.
        /// </summary>
        protected const int cDefaultPort = 3306;

        private static readonly ILog logger = LogManager.GetLogger(typeof(ConfigureMySQLSettings));

        /// <summary>
        /// Set once a test has run through its try block. While it is false, reading SettingsValid
        /// runs a silent test first. Early returns for an empty host, an empty database or a busy
        /// guard leave it false, so the next read tries again.
        /// </summary>
        private bool m_ConnectionTested;

        private bool m_SettingsValid;

        /// <summary>
        /// Guard shared by TestMySQLDatabaseConnection and the drop-down handler. It is set before
        /// a connection is opened and cleared in finally, so a second entry while one is running
        /// returns at once.
        /// </summary>
        private bool IsDue;

        private IContainer components;

        private Label labelUsername;

        private Label labelPassword;

        private TextBox textBoxUsername;

        private Label labelHost;

        private TextBox textBoxPassword;

        private ServerComputerComboBox serverComputerDatabaseHost;

        private Label labelDatabase;

        private Label labelPort;

        private NumericUpDown numericUpDownDatabasePort;

        private CysarenComboBox comboBoxDatabase;

        private Label labelInformationLine;

        private TableLayoutPanel tableLayoutPanel1;

        private Panel panelButtons;

        private Button buttonTestConnection;

        private Button createDatabaseButton;

        /// <summary>
        /// Set by ShowDbSettingsOf. TestMySQLDatabaseConnection calls TestExistingSchema on it, so
        /// a test made before any configuration was shown throws inside its try and marks the
        /// settings invalid.
        /// </summary>
        protected ConfigurationMySQL CurrentConfiguration { get; set; }

        public bool SettingsValid
        {
            // The first read triggers a connection test without dialogs. That test may itself set
            // the value and raise an event; later reads return the cached flag.
            get
            {
                if (!m_ConnectionTested)
                {
                    TestMySQLDatabaseConnection(false);
                }
                return m_SettingsValid;
            }
            set
            {
                // Events fire only on a real change: false to true raises SettingsChangedValid,
                // and true to false raises SettingsChangedInvalid. Assigning the current value
                // raises nothing.
                if (m_SettingsValid != value)
                {
                    bool wasValid = m_SettingsValid;
                    m_SettingsValid = value;
                    if (!wasValid)
                    {
                        this.SettingsChangedValid?.Invoke(this, new SettingsChangedEventArgs());
                    }
                    if (wasValid)
                    {
                        this.SettingsChangedInvalid?.Invoke(this, new SettingsChangedEventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Lets the hosting code enable or disable the create-database button.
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
        /// Returns the panel itself so a host can place it in its own layout.
        /// </summary>
        public Control GetControl()
        {
            return this;
        }

        public string HintText
        {
            get
            {
                return Resources.ConfigureMySQLSettingsHintText;
            }
        }

        /// <summary>
        /// Returns true as soon as one field differs from the controls. The host is compared
        /// ignoring case; port, database, user and password are compared ordinally. The port is
        /// compared by formatting the spin box value with the current culture, so a stored "3306"
        /// matches a value of 3306.
        /// </summary>
        public bool SettingsChanged(DataModel.DbSettings.Configuration pConfiguration)
        {
            var configurationMySQL = pConfiguration as ConfigurationMySQL;
            if (configurationMySQL == null)
            {
                throw new ArgumentException(@"Parameter must be of type ConfigurationMySQL");
            }
            if (!configurationMySQL.Server.Equals(serverComputerDatabaseHost.Text, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            decimal value = numericUpDownDatabasePort.Value;
            if (!configurationMySQL.ServerPort.Equals(value.ToString(NumberFormatInfo.CurrentInfo), StringComparison.Ordinal))
            {
                return true;
            }
            if (!configurationMySQL.Database.Equals(comboBoxDatabase.Text, StringComparison.Ordinal))
            {
                return true;
            }
            if (!configurationMySQL.Username.Equals(textBoxUsername.Text, StringComparison.Ordinal))
            {
                return true;
            }
            return !configurationMySQL.Password.Equals(textBoxPassword.Text, StringComparison.Ordinal);
        }

        public void ShowDbSettingsOf(DataModel.DbSettings.Configuration pConfiguration)
        {
            // A configuration of another type is ignored here, while SettingsChanged and
            // ApplyDbSettings throw ArgumentException for it.
            ConfigurationMySQL configuration = pConfiguration as ConfigurationMySQL;
            if (configuration == null)
            {
                return;
            }
            CurrentConfiguration = configuration;
            serverComputerDatabaseHost.Text = configuration.Server;
            // Falls back to 3306 when the stored port text is missing or not a number, e.g. "" or
            // "abc". The parse exception is swallowed so the remaining fields still load.
            int port = cDefaultPort;
            try
            {
                port = int.Parse(configuration.ServerPort, NumberFormatInfo.CurrentInfo);
            }
            catch (Exception)
            {
            }
            numericUpDownDatabasePort.Value = port;
            comboBoxDatabase.Text = configuration.Database;
            textBoxUsername.Text = configuration.Username;
            textBoxPassword.Text = configuration.Password;
        }

        public void ApplyDbSettings(DataModel.DbSettings.Configuration pConfiguration)
        {
            ConfigurationMySQL configurationMySQL = pConfiguration as ConfigurationMySQL;
            if (configurationMySQL == null)
            {
                throw new ArgumentException(@"Parameter must be of type ConfigurationMySQL");
            }
            configurationMySQL.Server = serverComputerDatabaseHost.Text;
            // The port is stored as text formatted with the current culture, the same form
            // SettingsChanged compares against.
            configurationMySQL.ServerPort = numericUpDownDatabasePort.Value.ToString(NumberFormatInfo.CurrentInfo);
            configurationMySQL.Database = comboBoxDatabase.Text;
            configurationMySQL.Username = textBoxUsername.Text;
            configurationMySQL.Password = textBoxPassword.Text;
        }

        /// <summary>
        /// Only checks the argument type; no setting or control is altered.
        /// </summary>
        public void ApplyDbSettingsFailed(DataModel.DbSettings.Configuration pConfiguration)
        {
            ConfigurationMySQL configurationMySQL = pConfiguration as ConfigurationMySQL;
            if (configurationMySQL == null)
            {
                throw new ArgumentException(@"Parameter must be of type ConfigurationMySQL");
            }
        }

        public ConfigureMySQLSettings()
        {
            InitializeComponent();
            // Clears the designer text of the information line so it starts empty.
            labelInformationLine.Text = string.Empty;
        }

        private static void VisitVendorSite()
        {
            Process.Start(@"http://www.mysql.com");
        }

        /// <summary>
        /// With a null database the Database part is left out, giving a server-level connection
        /// used to list or create databases. Example: host "db1", port 3306, database "app" and
        /// user "u" give "Server=db1;Port=3306;Database=app;Uid=u;Password=" followed by the
        /// password.
        /// </summary>
        private static DbConnection GetConnection(string pDatabaseHost, int pDatabasePort, string pDatabase, string pUsername, string pPassword)
        {
            string connectionStringFormat = (pDatabase == null) ? "Server={0};Port={1};Uid={3};Password={4}" : "Server={0};Port={1};Database={2};Uid={3};Password={4}";
            string connectionString = string.Format(CultureInfo.CurrentCulture, connectionStringFormat, new object[5]
            {
                pDatabaseHost,
                pDatabasePort,
                pDatabase,
                pUsername,
                pPassword
            });
            // The logged copy formats the same pattern but writes "-password-" in place of the
            // password and "-null-" for a missing database, so the debug line does not contain the
            // password.
            logger.DebugFormat(CultureInfo.CurrentCulture, "Configure MySQL: Give back connection to ({0})", new object[1]
            {
                string.Format(CultureInfo.CurrentCulture, connectionStringFormat, new object[5]
                {
                    pDatabaseHost,
                    pDatabasePort,
                    pDatabase ?? "-null-",
                    pUsername,
                    "-password-"
                })
            });
            return Data.Utils.GetDatabaseConnection(connectionString);
        }

        /// <summary>
        /// Tests with the values currently shown in the controls.
        /// </summary>
        private bool TestMySQLDatabaseConnection(bool pUiDialog)
        {
            return TestMySQLDatabaseConnection(serverComputerDatabaseHost.Text, (int)numericUpDownDatabasePort.Value, comboBoxDatabase.Text, textBoxUsername.Text, textBoxPassword.Text, pUiDialog);
        }

        /// <summary>
        /// Returns the TestExistingSchema result, while SettingsValid becomes true whenever the
        /// connection opened without an exception, so the two can differ. An empty host or database
        /// marks the settings invalid without connecting. A call during another connection attempt
        /// returns false and changes nothing. Any exception, including a failed open, marks the
        /// settings invalid and, when pUiDialog is set, shows its message.
        /// </summary>
        public bool TestMySQLDatabaseConnection(string pDatabaseHost, int pDatabasePort, string pDatabase, string pUsername, string pPassword, bool pUiDialog)
        {
            bool result = false;
            if (IsDue)
            {
                return false;
            }
            if (string.IsNullOrEmpty(pDatabaseHost))
            {
                SettingsValid = false;
                return result;
            }
            if (string.IsNullOrEmpty(pDatabase))
            {
                SettingsValid = false;
                return result;
            }
            string caption = Resources.ConfigTestConnectionCaptionMySQL;
            // Clears the information line so a message from an earlier action doesn't stay next to
            // the new result.
            labelInformationLine.Text = string.Empty;
            try
            {
                IsDue = true;
                using (DbConnection databaseConnection = GetConnection(pDatabaseHost, pDatabasePort, pDatabase, pUsername, pPassword))
                {
                    databaseConnection.Open();
                    result = CurrentConfiguration.TestExistingSchema(databaseConnection);
                    databaseConnection.Close();
                }
                if (pUiDialog)
                {
                    MessageBox.Show(this, Resources.ConfigTestConnectionSuccess, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                SettingsValid = true;
            }
            catch (Exception ex)
            {
                SettingsValid = false;
                if (pUiDialog)
                {
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.ConfigTestConnectionError, ex.Message), caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                IsDue = false;
            }
            // Reached after both success and a caught failure, so once any attempt completes, the
            // SettingsValid getter stops testing on read.
            m_ConnectionTested = true;
            return result;
        }

        private void OnButtonVisitVendorSiteClick(object pSender, EventArgs pArgs)
        {
            VisitVendorSite();
        }

        private void OnButtonTestConnectionClick(object pSender, EventArgs pArgs)
        {
            // Without a database name the test would only mark the settings invalid, so the user
            // is sent to the database box instead.
            if (string.IsNullOrEmpty(comboBoxDatabase.Text))
            {
                labelInformationLine.Text = Resources.DatabaseConfigurationMySQLSelectADatabaseFirst;
                comboBoxDatabase.Focus();
            }
            else
            {
                TestMySQLDatabaseConnection(true);
            }
        }

        /// <summary>
        /// Connects without a database so the new one can be created, and refuses a name the server
        /// already lists. Success turns the information line green. MySqlException messages appear
        /// there in red; other exceptions are not caught here.
        /// </summary>
        private void OnCreateDatabaseButtonClick(object sender, EventArgs e)
        {
            labelInformationLine.Text = string.Empty;
            labelInformationLine.ForeColor = Color.Red;
            if (string.IsNullOrEmpty(comboBoxDatabase.Text))
            {
                MessageBox.Show(Resources.YouMustEnterADatabaseName, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            try
            {
                using (MySqlConnection mySqlConnection = GetConnection(serverComputerDatabaseHost.Text, (int)numericUpDownDatabasePort.Value, null, textBoxUsername.Text, textBoxPassword.Text) as MySqlConnection)
                {
                    mySqlConnection.Open();
                    List<string> databaseCatalogsMySQL = Data.Utils.GetDatabaseCatalogsMySQL(mySqlConnection);
                    // The match against the catalog list is case-sensitive, because
                    // List<string>.Contains uses the default ordinal string equality.
                    if (databaseCatalogsMySQL.Contains(comboBoxDatabase.Text))
                    {
                        MessageBox.Show(Resources.DatabaseWillNotBeCreatedSinceItAlreadyExists, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // Backticks in the name are doubled so it stays one quoted identifier,
                        // e.g. my`db becomes `my``db`.
                        string cmdText = string.Format(CultureInfo.InvariantCulture, "CREATE DATABASE `{0}`", comboBoxDatabase.Text.Replace("`", "``"));
                        using (MySqlCommand mySqlCommand = new MySqlCommand(cmdText, mySqlConnection))
                        {
                            mySqlCommand.ExecuteNonQuery();
                            labelInformationLine.ForeColor = Color.Green;
                            labelInformationLine.Text = Resources.DatabaseSuccessfullyCreated;
                        }
                    }
                }
            }
            catch (MySqlException ex)
            {
                labelInformationLine.Text = ex.Message;
            }
        }

        /// <summary>
        /// Reloads the database list from the server each time the list opens, connecting without a
        /// database. An empty result keeps the previous items. Errors go to the information line
        /// and the debug log instead of a dialog, and the IsDue guard skips the load while a test
        /// or another load is running.
        /// </summary>
        private void OnCysarenComboBoxDropDown(object pSender, EventArgs pArgs)
        {
            using (new CursorSwitch())
            {
                if (IsDue)
                {
                    return;
                }
                IsDue = true;
                try
                {
                    using (DbConnection cn = GetConnection(serverComputerDatabaseHost.Text, (int)numericUpDownDatabasePort.Value, null, textBoxUsername.Text, textBoxPassword.Text))
                    {
                        cn.Open();
                        List<string> names = Data.Utils.GetDatabaseCatalogsMySQL(cn);
                        if (names.Count > 0)
                        {
                            // BeginUpdate and EndUpdate stop the list from repainting once for
                            // each added name.
                            comboBoxDatabase.BeginUpdate();
                            comboBoxDatabase.Items.Clear();
                            comboBoxDatabase.Items.AddRange(names.ToArray());
                            comboBoxDatabase.EndUpdate();
                        }
                        cn.Close();
                    }
                }
                catch (Exception ex)
                {
                    labelInformationLine.Text = ex.Message;
                    logger.DebugFormat("Error while filling combobox with database names  (Msg:'{0}')", ex.Message);
                }
                finally
                {
                    IsDue = false;
                }
            }
        }

        private void OnComboBoxDatabaseTextChanged(object pSender, EventArgs pArgs)
        {
        }

        private void OnComboBoxDatabaseTextLeave(object pSender, EventArgs pArgs)
        {
        }

        /// <summary>
        /// Names listed for the previous host no longer apply, so the list is emptied; the next
        /// drop-down fills it again.
        /// </summary>
        private void OnServerComputerDatabaseHostTextChanged(object pSender, EventArgs pArgs)
        {
            comboBoxDatabase.Items.Clear();
        }

        /// <summary>
        /// Disposes the designer component container together with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid layout: host and port on the first row, then user, password and
        /// database, with the buttons and the red information line last. The port spin box is
        /// limited to 1..65535 and starts at 3306. The handlers for the drop-down, text changes,
        /// buttons and host edits are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ConfigureMySQLSettings));
            labelUsername = new Label();
            labelPassword = new Label();
            textBoxUsername = new TextBox();
            labelHost = new Label();
            textBoxPassword = new TextBox();
            labelDatabase = new Label();
            labelPort = new Label();
            numericUpDownDatabasePort = new NumericUpDown();
            labelInformationLine = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            comboBoxDatabase = new CysarenComboBox();
            panelButtons = new Panel();
            buttonTestConnection = new Button();
            createDatabaseButton = new Button();
            serverComputerDatabaseHost = new ServerComputerComboBox();
            ((ISupportInitialize)numericUpDownDatabasePort).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            panelButtons.SuspendLayout();
            ((ISupportInitialize)serverComputerDatabaseHost).BeginInit();
            SuspendLayout();
            componentResourceManager.ApplyResources(labelUsername, "labelUsername");
            labelUsername.Name = "labelUsername";
            componentResourceManager.ApplyResources(labelPassword, "labelPassword");
            labelPassword.Name = "labelPassword";
            componentResourceManager.ApplyResources(textBoxUsername, "textBoxUsername");
            tableLayoutPanel1.SetColumnSpan(textBoxUsername, 3);
            textBoxUsername.Name = "textBoxUsername";
            componentResourceManager.ApplyResources(labelHost, "labelHost");
            labelHost.Name = "labelHost";
            componentResourceManager.ApplyResources(textBoxPassword, "textBoxPassword");
            tableLayoutPanel1.SetColumnSpan(textBoxPassword, 3);
            textBoxPassword.Name = "textBoxPassword";
            componentResourceManager.ApplyResources(labelDatabase, "labelDatabase");
            labelDatabase.Name = "labelDatabase";
            componentResourceManager.ApplyResources(labelPort, "labelPort");
            labelPort.Name = "labelPort";
            componentResourceManager.ApplyResources(numericUpDownDatabasePort, "numericUpDownDatabasePort");
            numericUpDownDatabasePort.Maximum = new decimal(new int[4]
            {
                65535,
                0,
                0,
                0
            });
            numericUpDownDatabasePort.Minimum = new decimal(new int[4]
            {
                1,
                0,
                0,
                0
            });
            numericUpDownDatabasePort.Name = "numericUpDownDatabasePort";
            numericUpDownDatabasePort.Value = new decimal(new int[4]
            {
                3306,
                0,
                0,
                0
            });
            tableLayoutPanel1.SetColumnSpan(labelInformationLine, 4);
            componentResourceManager.ApplyResources(labelInformationLine, "labelInformationLine");
            labelInformationLine.ForeColor = Color.Red;
            labelInformationLine.Name = "labelInformationLine";
            componentResourceManager.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(labelHost, 0, 0);
            tableLayoutPanel1.Controls.Add(labelInformationLine, 0, 5);
            tableLayoutPanel1.Controls.Add(serverComputerDatabaseHost, 1, 0);
            tableLayoutPanel1.Controls.Add(labelPort, 2, 0);
            tableLayoutPanel1.Controls.Add(comboBoxDatabase, 1, 3);
            tableLayoutPanel1.Controls.Add(numericUpDownDatabasePort, 3, 0);
            tableLayoutPanel1.Controls.Add(labelUsername, 0, 1);
            tableLayoutPanel1.Controls.Add(labelDatabase, 0, 3);
            tableLayoutPanel1.Controls.Add(textBoxUsername, 1, 1);
            tableLayoutPanel1.Controls.Add(textBoxPassword, 1, 2);
            tableLayoutPanel1.Controls.Add(labelPassword, 0, 2);
            tableLayoutPanel1.Controls.Add(panelButtons, 0, 4);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            componentResourceManager.ApplyResources(comboBoxDatabase, "Database name");
            tableLayoutPanel1.SetColumnSpan(comboBoxDatabase, 3);
            comboBoxDatabase.DropDownWidthAutoAdjust = false;
            comboBoxDatabase.FormattingEnabled = true;
            comboBoxDatabase.Name = "Database name";
            comboBoxDatabase.DropDown += OnCysarenComboBoxDropDown;
            comboBoxDatabase.SelectedIndexChanged += OnComboBoxDatabaseTextLeave;
            comboBoxDatabase.TextChanged += OnComboBoxDatabaseTextChanged;
            comboBoxDatabase.Leave += OnComboBoxDatabaseTextLeave;
            tableLayoutPanel1.SetColumnSpan(panelButtons, 4);
            panelButtons.Controls.Add(buttonTestConnection);
            panelButtons.Controls.Add(createDatabaseButton);
            componentResourceManager.ApplyResources(panelButtons, "panelButtons");
            panelButtons.Name = "panelButtons";
            componentResourceManager.ApplyResources(buttonTestConnection, "buttonTestConnection");
            buttonTestConnection.Image = Resources.connector16;
            buttonTestConnection.Name = "buttonTestConnection";
            buttonTestConnection.UseVisualStyleBackColor = true;
            buttonTestConnection.Click += OnButtonTestConnectionClick;
            componentResourceManager.ApplyResources(createDatabaseButton, "createDatabaseButton");
            createDatabaseButton.Image = Resources.database_create_16;
            createDatabaseButton.Name = "createDatabaseButton";
            createDatabaseButton.UseVisualStyleBackColor = true;
            createDatabaseButton.Click += OnCreateDatabaseButtonClick;
            componentResourceManager.ApplyResources(serverComputerDatabaseHost, "serverComputerDatabaseHost");
            serverComputerDatabaseHost.DropDownWidthAutoAdjust = false;
            serverComputerDatabaseHost.FormattingEnabled = true;
            serverComputerDatabaseHost.LowerCase = true;
            serverComputerDatabaseHost.Name = "serverComputerDatabaseHost";
            serverComputerDatabaseHost.Sorted = true;
            serverComputerDatabaseHost.TextChanged += OnServerComputerDatabaseHostTextChanged;
            componentResourceManager.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "ConfigureMySQLSettings";
            ((ISupportInitialize)numericUpDownDatabasePort).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panelButtons.ResumeLayout(false);
            ((ISupportInitialize)serverComputerDatabaseHost).EndInit();
            ResumeLayout(false);
        }
    }
}
