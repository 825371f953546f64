/*
 * A settings panel for a SQLite database file that lets the user pick the file, test opening it
 * and create it, and reports validity to its host through two events. m_ConnectionTested records
 * whether the current path has been tried. A path edit, ShowDbSettingsOf, SettingsChanged or a
 * successful creation clears it, and the next read of SettingsValid then runs a silent connection
 * test. ApplyDbSettings copies the path into the ConfigurationSQLite.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.Shell;
using Resources = Cysaren.ServerSentinel.Core.Properties.Resources;

namespace Cysaren.ServerSentinel.GUI.dbsettings
{
    /// <summary>
    /// The settings control of a SQLite database file (<see cref="ConfigurationSQLite"/>): the file, a connection test and the creation of the file.
    /// </summary>
    public class ConfigureSqLiteSettings : UserControl, IConfigureDbSettings, INotifyValidSettings
    {
        public event SettingsChangedEventHandler SettingsChangedValid;

        public event SettingsChangedEventHandler SettingsChangedInvalid;

        private bool m_ConnectionTested;

        private bool m_SettingsValid;

        private Label labelFilename;

        private PathEdit pathEditDatabaseFile;

        private Button buttonTestConnection;

        private Button buttonCreateDatabase;

        private Label labelInformationLine;

        public ConfigureSqLiteSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reading may open the database once per path change; after that it returns the cached
        /// flag.
        /// </summary>
        public bool SettingsValid
        {
            get
            {
                if (!m_ConnectionTested)
                {
                    TestSQLiteDatabaseConnection(false);
                }
                return m_SettingsValid;
            }
            set
            {
                // Events fire only on a real change: since the flag starts false, a first failed
                // test raises neither event, while a later success raises SettingsChangedValid
                // once.
                if (m_SettingsValid != value)
                {
                    m_SettingsValid = value;
                    SettingsChangedEventHandler lHandler = value ? SettingsChangedValid : SettingsChangedInvalid;
                    if (lHandler != null)
                    {
                        lHandler(this, new SettingsChangedEventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// This also governs the connection test, because with creation allowed the test may open a
        /// file that does not exist yet.
        /// </summary>
        public bool CreateEnabled
        {
            get { return buttonCreateDatabase.Enabled; }
            set { buttonCreateDatabase.Enabled = value; }
        }

        public string HintText
        {
            get { return Resources.ConfigureSqLiteSettingsHintText; }
        }

        public Control GetControl()
        {
            return this;
        }

        public bool SettingsChanged(DataModel.DbSettings.Configuration pConfiguration)
        {
            ConfigurationSQLite lConfiguration = pConfiguration as ConfigurationSQLite;
            if (lConfiguration == null)
            {
                throw new ArgumentException(@"Parameter must be of type ConfigurationSQLite");
            }
            m_ConnectionTested = false;
            // The comparison ignores case, so C:\Data\a.db and c:\data\A.DB count as unchanged;
            // the test flag is cleared either way.
            return !string.Equals(lConfiguration.Filename, pathEditDatabaseFile.Text, StringComparison.OrdinalIgnoreCase);
        }

        public void ShowDbSettingsOf(DataModel.DbSettings.Configuration pConfiguration)
        {
            ConfigurationSQLite lConfiguration = pConfiguration as ConfigurationSQLite;
            // A configuration of another type is silently ignored here, while the other
            // configuration members throw ArgumentException for it.
            if (lConfiguration == null)
            {
                return;
            }
            pathEditDatabaseFile.Text = lConfiguration.Filename;
            m_ConnectionTested = false;
        }

        public void ApplyDbSettings(DataModel.DbSettings.Configuration pConfiguration)
        {
            ConfigurationSQLite lConfiguration = pConfiguration as ConfigurationSQLite;
            if (lConfiguration == null)
            {
                throw new ArgumentException(@"Parameter must be of type ConfigurationSQLite");
            }
            lConfiguration.Filename = pathEditDatabaseFile.Text;
        }

        public void ApplyDbSettingsFailed(DataModel.DbSettings.Configuration pConfiguration)
        {
            // Only the type is checked; no state of this control is changed.
            if (!(pConfiguration is ConfigurationSQLite))
            {
                throw new ArgumentException(@"Parameter must be of type ConfigurationSQLite");
            }
        }

        /// <summary>
        /// Opens the database file; unless the database may be created (<see cref="CreateEnabled"/>) the file must exist. True if it opens.
        /// </summary>
        private bool TestSQLiteDatabaseConnection(bool pUiDialog)
        {
            m_ConnectionTested = true;
            labelInformationLine.Text = string.Empty;
            // An empty path fails without touching the file system or showing a dialog, even when
            // pUiDialog is true.
            if (string.IsNullOrEmpty(pathEditDatabaseFile.Text))
            {
                SettingsValid = false;
                return false;
            }
            try
            {
                // With FailIfMissing false, System.Data.SQLite creates a missing file on Open, so
                // while CreateEnabled is true a test can create the database; otherwise a missing
                // file fails the test. The connection is closed again at once.
                SQLiteConnectionStringBuilder lBuilder = new SQLiteConnectionStringBuilder { DataSource = pathEditDatabaseFile.Text, FailIfMissing = !CreateEnabled };
                using (SQLiteConnection lConnection = new SQLiteConnection(lBuilder.ConnectionString))
                {
                    lConnection.Open();
                }
                SettingsValid = true;
                if (pUiDialog)
                {
                    MessageBox.Show(this, Resources.ConfigTestConnectionSuccess, Resources.DatabaseConfigurationNameSQLite, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception lException)
            {
                SettingsValid = false;
                if (pUiDialog)
                {
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.ConfigTestConnectionError, lException.Message), Resources.DatabaseConfigurationNameSQLite, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            // Returns the field rather than a local result, so the value always matches what
            // SettingsValid now reports.
            return m_SettingsValid;
        }

        private void OnButtonTestConnectionClick(object pSender, EventArgs pArgs)
        {
            TestSQLiteDatabaseConnection(true);
        }

        private void OnCreateDatabaseButtonClick(object pSender, EventArgs pArgs)
        {
            // Red is set first so that both an error and the already-exists message show in red;
            // only success turns the line green.
            labelInformationLine.ForeColor = Color.Red;
            string lFilename = pathEditDatabaseFile.Text;
            if (string.IsNullOrEmpty(lFilename))
            {
                MessageBox.Show(Resources.YouMustEnterADatabaseName, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // An existing file is left untouched; only the message is shown.
            if (File.Exists(lFilename))
            {
                labelInformationLine.Text = Resources.DatabaseWillNotBeCreatedSinceItAlreadyExists;
                return;
            }
            try
            {
                // GetFullPath resolves a bare name like a.db against the current directory, so
                // GetDirectoryName yields a folder rather than an empty string; CreateDirectory
                // then makes any missing folders and does nothing for existing ones.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(lFilename)));
                SQLiteConnection.CreateFile(lFilename);
                labelInformationLine.ForeColor = Color.Green;
                labelInformationLine.Text = Resources.DatabaseSuccessfullyCreated;
                // Clearing the flag makes the next SettingsValid read test the newly created file.
                m_ConnectionTested = false;
            }
            catch (Exception lException)
            {
                labelInformationLine.Text = lException.Message;
            }
        }

        private void OnPathEditDatabaseFileChange(object pSender, EventArgs pArgs)
        {
            m_ConnectionTested = false;
        }

        /// <summary>
        /// Docked controls are laid out from the last added to the first. Adding them in reverse
        /// puts the file label at the top, then the path editor, then the buttons, and lets the
        /// information label fill the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            labelFilename = new Label();
            pathEditDatabaseFile = new PathEdit();
            buttonTestConnection = new Button();
            buttonCreateDatabase = new Button();
            labelInformationLine = new Label();
            FlowLayoutPanel lPanelButtons = new FlowLayoutPanel();
            SuspendLayout();
            // 
            // labelFilename
            // 
            labelFilename.Dock = DockStyle.Top;
            labelFilename.Name = "labelFilename";
            labelFilename.Text = "Database file:";
            // 
            // pathEditDatabaseFile
            // 
            pathEditDatabaseFile.Dock = DockStyle.Top;
            pathEditDatabaseFile.Name = "pathEditDatabaseFile";
            pathEditDatabaseFile.FileFilter = "SQLite (*.db)|*.db|*.*|*.*";
            pathEditDatabaseFile.DefaultExt = "db";
            pathEditDatabaseFile.Change += OnPathEditDatabaseFileChange;
            // 
            // buttonTestConnection
            // 
            buttonTestConnection.AutoSize = true;
            buttonTestConnection.Image = Cysaren.ServerSentinel.Core.Properties.Resources.connector16;
            buttonTestConnection.ImageAlign = ContentAlignment.MiddleLeft;
            buttonTestConnection.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonTestConnection.Name = "buttonTestConnection";
            buttonTestConnection.Text = "Test connection";
            buttonTestConnection.Click += OnButtonTestConnectionClick;
            // 
            // buttonCreateDatabase
            // 
            buttonCreateDatabase.AutoSize = true;
            buttonCreateDatabase.Image = Cysaren.ServerSentinel.Core.Properties.Resources.database_create_16;
            buttonCreateDatabase.ImageAlign = ContentAlignment.MiddleLeft;
            buttonCreateDatabase.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonCreateDatabase.Name = "buttonCreateDatabase";
            buttonCreateDatabase.Text = "Create database";
            buttonCreateDatabase.Click += OnCreateDatabaseButtonClick;
            // 
            // lPanelButtons
            // 
            lPanelButtons.Dock = DockStyle.Top;
            lPanelButtons.AutoSize = true;
            lPanelButtons.Controls.Add(buttonTestConnection);
            lPanelButtons.Controls.Add(buttonCreateDatabase);
            // 
            // labelInformationLine
            // 
            labelInformationLine.Dock = DockStyle.Fill;
            labelInformationLine.ForeColor = Color.Red;
            labelInformationLine.Name = "labelInformationLine";
            // 
            // ConfigureSqLiteSettings
            // 
            Controls.Add(labelInformationLine);
            Controls.Add(lPanelButtons);
            Controls.Add(pathEditDatabaseFile);
            Controls.Add(labelFilename);
            Name = "ConfigureSqLiteSettings";
            ResumeLayout(false);
        }
    }
}
