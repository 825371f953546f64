/*
 * A WinForms user control for editing Firebird connection settings: host, port, embedded or server
 * mode, credentials and database file or alias. It copies these to and from a
 * ConfigurationFirebird and can test or create the database through FirebirdClient.
 * ShowDbSettingsOf fills the fields from a configuration, SettingsChanged compares the fields
 * against one, and ApplyDbSettings writes them back. Validity lives in m_SettingsValid, and
 * setting it raises SettingsChangedValid or SettingsChangedInvalid only when the value actually
 * changes. Reading SettingsValid runs a silent connection test whenever no test has run yet or the
 * last result was invalid.
 */
using System;
using System.Windows.Forms;
using Cysaren.ServerSentinel.GUI;
using System.IO;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Configuration;
using System.ComponentModel;
using System.Security;
using FirebirdSql.Data.FirebirdClient;
using Cysaren.DataModel.Editors;
using System.Text;
using System.Data.Common;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.DataModel.dbsettingscontrols {

  /// <summary>
  /// Implements IConfigureDbSettings for Firebird; the checkbox being checked means a server
  /// connection (FbServerType.Default) and unchecked means embedded.
  /// </summary>
  public class ConfigureFirebirdSettings : System.Windows.Forms.UserControl, IConfigureDbSettings, INotifyValidSettings {

    public event SettingsChangedEventHandler SettingsChangedValid;
    public event SettingsChangedEventHandler SettingsChangedInvalid;
    public bool SettingsValid
    {
      get
      {
        // While the settings are invalid, every read attempts a new connection, so callers polling
        // this property open a connection each time.
        if (!m_ConnectionTested || !m_SettingsValid) TestFirebirdDatabaseConnection(false);
        return m_SettingsValid;
      }
      set
      {
        // Assigning the current value raises no event, so listeners see only true transitions
        // between valid and invalid.
        if (m_SettingsValid != value)
        {
          m_SettingsValid = value;
          if (value)
          {
            if (SettingsChangedValid != null) SettingsChangedValid(this, new SettingsChangedEventArgs());
          }
          else
          {
            if (SettingsChangedInvalid != null) SettingsChangedInvalid(this, new SettingsChangedEventArgs());
          }
        }
      }
    }

    public bool CreateEnabled
    {
      get { return buttonCreateDatabase.Enabled; }
      set { buttonCreateDatabase.Enabled = value; }
    }

    public Control GetControl()
    {
      return this;
    }

    public string HintText
    {
      get { return Cysaren.ServerSentinel.Core.Properties.Resources.ConfigureFirebirdSettingsHintText; }
    }
    #region Member-Variables


    /// <summary>
    /// Only used as the spinner's initial value in InitializeComponent.
    /// </summary>
    protected const int cDefaultPort = 3050;
    /// <summary>
    /// Set by every test and cleared by SettingsChanged when a difference is found; this forces the
    /// next SettingsValid read to test again.
    /// </summary>
    private bool m_ConnectionTested = false;
    private bool m_SettingsValid = false;
    /// <summary>
    /// Re-entrancy guard for the core test: a nested call while a test is running returns false
    /// without connecting.
    /// </summary>
    private bool IsDue = false;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Label labelHost;
    private System.Windows.Forms.Label labelPort;
    private System.Windows.Forms.NumericUpDown numericUpDownDatabasePort;
    private System.Windows.Forms.Label labelInformationLine;
    private System.Windows.Forms.Panel panelButtons;
    private System.Windows.Forms.Button buttonTestConnection;
    private System.Windows.Forms.Button buttonCreateDatabase;
    private System.Windows.Forms.TextBox textBoxPassword;
    private System.Windows.Forms.Label labelPassword;
    private System.Windows.Forms.TextBox textBoxUsername;
    private System.Windows.Forms.Label labelUsername;
    private System.Windows.Forms.Label labelFilenameAlias;
    private System.Windows.Forms.CheckBox checkBoxUseServiceApp;
    private Cysaren.DataModel.UserControls.ServerComputerComboBox serverComputerDatabaseHost;
    private Cysaren.Shell.PathEdit pathEditDatabaseFile;
    #endregion

    #region Constructor


    public ConfigureFirebirdSettings()
    {

      InitializeComponent();
      labelInformationLine.Text = string.Empty;

    }

    /// <summary>
    /// Returns true at the first field that differs from the configuration. The host comparison
    /// ignores case and the others are ordinal, so config host "DBHOST" against the text "dbhost"
    /// counts as unchanged.
    /// </summary>
    public bool SettingsChanged(DbSettings.Configuration pConfigurartion)
    {

      ConfigurationFirebird config = pConfigurartion as ConfigurationFirebird;

      if (config == null) throw new ArgumentException(nameof(pConfigurartion));

      var connectionTestedBackup = m_ConnectionTested;

      // Cleared up front and restored only on the no-difference path, so any detected change
      // leaves the control marked as untested.
      m_ConnectionTested = false;

      if (!config.Host.Equals(serverComputerDatabaseHost.Text, StringComparison.OrdinalIgnoreCase)) return true;
      if (config.Port != (int)numericUpDownDatabasePort.Value) return true;
      // A mode switch counts as a change even when every other field matches.
      if (checkBoxUseServiceApp.Checked && config.ServerType == FbServerType.Embedded) return true; // switching always requires a check
      if (!checkBoxUseServiceApp.Checked && config.ServerType != FbServerType.Embedded) return true; // switching always requires a check
      if (!config.Username.Equals(textBoxUsername.Text, StringComparison.Ordinal)) return true;
      if (!config.Password.Equals(textBoxPassword.Text, StringComparison.Ordinal)) return true;
      if (!config.FilenameAlias.Equals(pathEditDatabaseFile.Text, StringComparison.Ordinal)) return true;

      m_ConnectionTested = connectionTestedBackup;

      return false;

    }
    #endregion

    #region IConfigureDbSettings

    /// <summary>
    /// Copies the fields into the configuration. In embedded mode the credentials flow the other
    /// way: the configuration keeps its own user name and password, the user box shows the stored
    /// name and the password box is emptied.
    /// </summary>
    public void ApplyDbSettings(DbSettings.Configuration pConfiguration)
    {

      ConfigurationFirebird config = pConfiguration as ConfigurationFirebird;

      if (config == null) throw new ArgumentException(ResLoc.GetString("MustBeTypeOf", typeof(ConfigurationFirebird).Name));

      config.Host = this.serverComputerDatabaseHost.Text;
      config.Port = (int)this.numericUpDownDatabasePort.Value;

      config.ServerType = checkBoxUseServiceApp.Checked ? FbServerType.Default : FbServerType.Embedded;

      if (config.ServerType != FbServerType.Embedded)
      {
        config.Username = this.textBoxUsername.Text;
        config.Password = this.textBoxPassword.Text;
      }
      else
      {
        textBoxUsername.Text = config.Username;
        textBoxPassword.Text = string.Empty;
      }

      config.FilenameAlias = this.pathEditDatabaseFile.Text;
    }

    /// <summary>
    /// Only checks the configuration type, throwing on a mismatch; nothing else is reverted or
    /// changed.
    /// </summary>
    public void ApplyDbSettingsFailed(DbSettings.Configuration pConfiguration)
    {

      ConfigurationFirebird config = pConfiguration as ConfigurationFirebird;

      if (config == null) throw new ArgumentException(ResLoc.GetString("MustBeTypeOf", typeof(ConfigurationFirebird).Name));

    }

    public void ShowDbSettingsOf(DbSettings.Configuration pConfiguration)
    {

      ConfigurationFirebird config = pConfiguration as ConfigurationFirebird;

      // A non-Firebird configuration is silently ignored here, unlike ApplyDbSettings which
      // throws.
      if (config == null) return; // dann nichts machen

      this.serverComputerDatabaseHost.Text = config.Host;
      // NumericUpDown throws ArgumentOutOfRangeException if the stored port lies outside 1 to
      // 65535.
      this.numericUpDownDatabasePort.Value = config.Port;

      // Changing Checked fires checkBoxUseServiceApp_CheckedChanged, which may write
      // EmbeddedUsername into the user box; the next line runs afterwards, so the stored user name
      // wins.
      this.checkBoxUseServiceApp.Checked = config.ServerType != FbServerType.Embedded;
      this.textBoxUsername.Text = config.Username;
      this.textBoxUsername.Enabled = config.ServerType != FbServerType.Embedded;
      this.textBoxPassword.Text = config.Password;
      this.textBoxPassword.Enabled = config.ServerType != FbServerType.Embedded;

      this.pathEditDatabaseFile.Text = config.FilenameAlias;

    }
    #endregion
    #region Datenbank testing

    /// <summary>
    /// Marks the control as tested before connecting, then picks the server or embedded overload
    /// according to the checkbox.
    /// </summary>
    private bool TestFirebirdDatabaseConnection(bool pUiDialog)
    {
      m_ConnectionTested = true;

      if (checkBoxUseServiceApp.Checked) return TestFirebirdDatabaseConnection(serverComputerDatabaseHost.Text, (int)numericUpDownDatabasePort.Value, pathEditDatabaseFile.Text, textBoxUsername.Text, textBoxPassword.Text, pUiDialog);
      return TestFirebirdDatabaseConnection(serverComputerDatabaseHost.Text, (int)numericUpDownDatabasePort.Value, pathEditDatabaseFile.Text, pUiDialog);
    }

    /// <summary>
    /// The embedded test always uses ConfigurationFirebird.EmbeddedUsername and sets no password.
    /// </summary>
    public bool TestFirebirdDatabaseConnection(string pDatabaseHost, int pDatabasePort, string pFilenameAlias, bool pUiDialog)
    {
      FbConnectionStringBuilder csb = new FbConnectionStringBuilder();
      csb.ServerType = FbServerType.Embedded;
      csb.DataSource = pDatabaseHost;
      csb.Port = pDatabasePort;
      csb.UserID = ConfigurationFirebird.EmbeddedUsername;
      csb.Database = pFilenameAlias;
      return TestFirebirdDatabaseConnection(csb.ToString(), pUiDialog);
    }

    /// <summary>
    /// ServerType is left at the builder's default, which is the server mode that ApplyDbSettings
    /// stores as FbServerType.Default.
    /// </summary>
    public bool TestFirebirdDatabaseConnection(string pDatabaseHost, int pDatabasePort, string pFilenameAlias, string pUsername, string pPassword, bool pUiDialog)
    {
      FbConnectionStringBuilder csb = new FbConnectionStringBuilder();
      csb.DataSource = pDatabaseHost;
      csb.Port = pDatabasePort;
      csb.UserID = pUsername;
      csb.Password = pPassword;
      csb.Database = pFilenameAlias;
      return TestFirebirdDatabaseConnection(csb.ToString(), pUiDialog);
    }

    /// <summary>
    /// Opens and immediately closes a connection. success becomes true only after Open returns, and
    /// any exception, including a malformed connection string in the constructor, ends in the catch
    /// with SettingsValid false.
    /// </summary>
    private bool TestFirebirdDatabaseConnection(string pConnectionString, bool pUiDialog)
    {

      // Setting SettingsValid to false raises SettingsChangedInvalid; a handler reading
      // SettingsValid would call back into this method, and this guard stops that recursion with a
      // false result.
      if (IsDue) return false;

      IsDue = true;

      bool success = false;

      string errorCaption = Cysaren.ServerSentinel.Core.Properties.Resources.ConfigTestConnectionCaptionFirebird;

      FbConnection db;

      labelInformationLine.Text = string.Empty;

      try
      {
        db = new FbConnection(pConnectionString);
        try
        {
          db.Open();
          success = true;
          db.Close();
        }
        finally
        {
          if (db != null) db.Dispose();
        }

        if (pUiDialog)
        {
          MessageBox.Show(this, Cysaren.ServerSentinel.Core.Properties.Resources.ConfigTestConnectionSuccess, errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        // Set after the success dialog closes, so change events fire only once the user has
        // dismissed it.
        SettingsValid = true;

      }
      catch (Exception x)
      {

        SettingsValid = false;

        if (pUiDialog)
        {
          MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Properties.Resources.ConfigTestConnectionError, x.Message), errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

      }

      IsDue = false;

      return success;
    }

    private void OnButtonTestConnectionClick(object sender, System.EventArgs e)
    {
      // An empty file or alias blocks the test and shows a red hint instead of attempting a
      // connection.
      if (string.IsNullOrEmpty(pathEditDatabaseFile.Text))
      {
        labelInformationLine.ForeColor = System.Drawing.Color.Red;
        labelInformationLine.Text = Cysaren.ServerSentinel.Core.Properties.Resources.DatabaseConfigurationFirebirdSelectADatabaseFirst;
        pathEditDatabaseFile.Focus();
        return;
      }
      else
      {
        TestFirebirdDatabaseConnection(true);
        return;
      }
    }

    /// <summary>
    /// Builds a connection string from the fields and creates the database, then opens it to
    /// confirm. In embedded mode the user ID comes from the user box, which the checkbox handler
    /// fills with EmbeddedUsername.
    /// </summary>
    private void OnCreateDatabaseButtonClick(object sender, EventArgs e)
    {

      FbConnectionStringBuilder csb = new FbConnectionStringBuilder();

      labelInformationLine.Text = string.Empty;
      // The hint line defaults to red so an error message appears red; only full success switches
      // it to green.
      labelInformationLine.ForeColor = System.Drawing.Color.Red;

      if (string.IsNullOrEmpty(pathEditDatabaseFile.Text))
      {
        MessageBox.Show(Cysaren.ServerSentinel.Core.Properties.Resources.YouMustEnterADatabaseName, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        return;
      }

      // Only FbException is caught and shown in the hint line; any other exception propagates to
      // the caller.
      try
      {
        csb.DataSource = this.serverComputerDatabaseHost.Text;
        csb.Port = (int)this.numericUpDownDatabasePort.Value;
        csb.UserID = this.textBoxUsername.Text;
        if (checkBoxUseServiceApp.Checked) csb.Password = this.textBoxPassword.Text;
        else csb.ServerType = FbServerType.Embedded;
        csb.Database = pathEditDatabaseFile.Text;
        FbConnection fb = new FbConnection(csb.ToString());
        try
        {
          FbConnection.CreateDatabase(csb.ConnectionString);
          fb.Open();
          labelInformationLine.ForeColor = System.Drawing.Color.Green;
          labelInformationLine.Text = Cysaren.ServerSentinel.Core.Properties.Resources.DatabaseSuccessfullyCreated;
          fb.Close();
        }
        finally
        {
          if (fb != null) fb.Dispose();
        }

      }
      catch (FbException fbx)
      {
        labelInformationLine.Text = fbx.Message;
      }

    }
    #endregion

    /// <summary>
    /// Embedded mode disables both credential boxes and forces the embedded user name; the password
    /// text is left as it was.
    /// </summary>
    private void checkBoxUseServiceApp_CheckedChanged(object sender, EventArgs e)
    {
      textBoxUsername.Enabled = checkBoxUseServiceApp.Checked;
      textBoxPassword.Enabled = checkBoxUseServiceApp.Checked;
      if (!checkBoxUseServiceApp.Checked)
      {
        textBoxUsername.Text = ConfigurationFirebird.EmbeddedUsername;
      }
    }

    /// <summary>
    /// Disposes designer-created components before the base control releases its child controls.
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
    /// Designer layout: a table whose rows hold host and port, mode checkbox, user, password, file
    /// or alias, buttons and hint line. The port spinner allows 1 to 65535 and starts at
    /// cDefaultPort.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureFirebirdSettings));
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.pathEditDatabaseFile = new Cysaren.Shell.PathEdit();
      this.serverComputerDatabaseHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
      this.labelInformationLine = new System.Windows.Forms.Label();
      this.panelButtons = new System.Windows.Forms.Panel();
      this.buttonTestConnection = new System.Windows.Forms.Button();
      this.buttonCreateDatabase = new System.Windows.Forms.Button();
      this.textBoxPassword = new System.Windows.Forms.TextBox();
      this.labelPassword = new System.Windows.Forms.Label();
      this.textBoxUsername = new System.Windows.Forms.TextBox();
      this.labelUsername = new System.Windows.Forms.Label();
      this.labelFilenameAlias = new System.Windows.Forms.Label();
      this.numericUpDownDatabasePort = new System.Windows.Forms.NumericUpDown();
      this.labelHost = new System.Windows.Forms.Label();
      this.labelPort = new System.Windows.Forms.Label();
      this.checkBoxUseServiceApp = new System.Windows.Forms.CheckBox();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.serverComputerDatabaseHost)).BeginInit();
      this.panelButtons.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDatabasePort)).BeginInit();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.pathEditDatabaseFile, 1, 4);
      this.tableLayoutPanel1.Controls.Add(this.serverComputerDatabaseHost, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.labelInformationLine, 0, 6);
      this.tableLayoutPanel1.Controls.Add(this.panelButtons, 0, 5);
      this.tableLayoutPanel1.Controls.Add(this.textBoxPassword, 1, 3);
      this.tableLayoutPanel1.Controls.Add(this.labelPassword, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this.textBoxUsername, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.labelUsername, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.labelFilenameAlias, 0, 4);
      this.tableLayoutPanel1.Controls.Add(this.numericUpDownDatabasePort, 3, 0);
      this.tableLayoutPanel1.Controls.Add(this.labelHost, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.labelPort, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.checkBoxUseServiceApp, 1, 1);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // pathEditDatabaseFile
      // 
      resources.ApplyResources(this.pathEditDatabaseFile, "pathEditDatabaseFile");
      this.pathEditDatabaseFile.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pathEditDatabaseFile.Button.Anchor")));
      this.pathEditDatabaseFile.Button.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pathEditDatabaseFile.Button.ImeMode")));
      this.pathEditDatabaseFile.Button.Location = ((System.Drawing.Point)(resources.GetObject("pathEditDatabaseFile.Button.Location")));
      this.pathEditDatabaseFile.Button.Name = "buttonPathEdit";
      this.pathEditDatabaseFile.Button.Size = ((System.Drawing.Size)(resources.GetObject("pathEditDatabaseFile.Button.Size")));
      this.pathEditDatabaseFile.Button.TabIndex = ((int)(resources.GetObject("pathEditDatabaseFile.Button.TabIndex")));
      this.pathEditDatabaseFile.Button.Text = resources.GetString("pathEditDatabaseFile.Button.Text");
      this.tableLayoutPanel1.SetColumnSpan(this.pathEditDatabaseFile, 3);
      this.pathEditDatabaseFile.DefaultExt = null;
      this.pathEditDatabaseFile.FileFilter = null;
      this.pathEditDatabaseFile.FolderMode = false;
      this.pathEditDatabaseFile.Name = "pathEditDatabaseFile";
      this.pathEditDatabaseFile.Path = string.Empty;
      // 
      // serverComputerDatabaseHost
      // 
      resources.ApplyResources(this.serverComputerDatabaseHost, "serverComputerDatabaseHost");
      this.serverComputerDatabaseHost.DropDownWidthAutoAdjust = false;
      this.serverComputerDatabaseHost.FormattingEnabled = true;
      this.serverComputerDatabaseHost.LowerCase = true;
      this.serverComputerDatabaseHost.Name = "serverComputerDatabaseHost";
      this.serverComputerDatabaseHost.Sorted = true;
      // 
      // labelInformationLine
      // 
      this.tableLayoutPanel1.SetColumnSpan(this.labelInformationLine, 4);
      resources.ApplyResources(this.labelInformationLine, "labelInformationLine");
      this.labelInformationLine.ForeColor = System.Drawing.Color.Red;
      this.labelInformationLine.Name = "labelInformationLine";
      // 
      // panelButtons
      // 
      this.tableLayoutPanel1.SetColumnSpan(this.panelButtons, 4);
      this.panelButtons.Controls.Add(this.buttonTestConnection);
      this.panelButtons.Controls.Add(this.buttonCreateDatabase);
      resources.ApplyResources(this.panelButtons, "panelButtons");
      this.panelButtons.Name = "panelButtons";
      // 
      // buttonTestConnection
      // 
      resources.ApplyResources(this.buttonTestConnection, "buttonTestConnection");
      this.buttonTestConnection.Image = Cysaren.ServerSentinel.Core.Properties.Resources.connector16;
      this.buttonTestConnection.Name = "buttonTestConnection";
      this.buttonTestConnection.UseVisualStyleBackColor = true;
      this.buttonTestConnection.Click += new System.EventHandler(this.OnButtonTestConnectionClick);
      // 
      // buttonCreateDatabase
      // 
      resources.ApplyResources(this.buttonCreateDatabase, "buttonCreateDatabase");
      this.buttonCreateDatabase.Image = Cysaren.ServerSentinel.Core.Properties.Resources.database_create_16;
      this.buttonCreateDatabase.Name = "buttonCreateDatabase";
      this.buttonCreateDatabase.UseVisualStyleBackColor = true;
      this.buttonCreateDatabase.Click += new System.EventHandler(this.OnCreateDatabaseButtonClick);
      // 
      // textBoxPassword
      // 
      resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
      this.tableLayoutPanel1.SetColumnSpan(this.textBoxPassword, 3);
      this.textBoxPassword.Name = "textBoxPassword";
      // 
      // labelPassword
      // 
      resources.ApplyResources(this.labelPassword, "labelPassword");
      this.labelPassword.Name = "labelPassword";
      // 
      // textBoxUsername
      // 
      resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
      this.tableLayoutPanel1.SetColumnSpan(this.textBoxUsername, 3);
      this.textBoxUsername.Name = "textBoxUsername";
      // 
      // labelUsername
      // 
      resources.ApplyResources(this.labelUsername, "labelUsername");
      this.labelUsername.Name = "labelUsername";
      // 
      // labelFilenameAlias
      // 
      resources.ApplyResources(this.labelFilenameAlias, "labelFilenameAlias");
      this.labelFilenameAlias.Name = "labelFilenameAlias";
      // 
      // numericUpDownDatabasePort
      // 
      resources.ApplyResources(this.numericUpDownDatabasePort, "numericUpDownDatabasePort");
      this.numericUpDownDatabasePort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
      this.numericUpDownDatabasePort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.numericUpDownDatabasePort.Name = "numericUpDownDatabasePort";
      this.numericUpDownDatabasePort.Value = new decimal(new int[] { cDefaultPort, 0, 0, 0 });
      // 
      // labelHost
      // 
      resources.ApplyResources(this.labelHost, "labelHost");
      this.labelHost.Name = "labelHost";
      // 
      // labelPort
      // 
      resources.ApplyResources(this.labelPort, "labelPort");
      this.labelPort.Name = "labelPort";
      // 
      // checkBoxUseServiceApp
      // 
      resources.ApplyResources(this.checkBoxUseServiceApp, "checkBoxUseServiceApp");
      this.tableLayoutPanel1.SetColumnSpan(this.checkBoxUseServiceApp, 3);
      this.checkBoxUseServiceApp.Name = "checkBoxUseServiceApp";
      this.checkBoxUseServiceApp.UseVisualStyleBackColor = true;
      this.checkBoxUseServiceApp.CheckedChanged += new System.EventHandler(this.checkBoxUseServiceApp_CheckedChanged);
      // 
      // ConfigureFirebirdSettings
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "ConfigureFirebirdSettings";
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.serverComputerDatabaseHost)).EndInit();
      this.panelButtons.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDatabasePort)).EndInit();
      this.ResumeLayout(false);
    }
  }

}
