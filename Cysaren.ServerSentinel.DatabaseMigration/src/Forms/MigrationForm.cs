/*
 * Runs a four-page wizard (info, source database, target database, progress) that copies a
 * database from a source configuration to a target configuration. The constructor loads the source
 * configuration from hibernate.cfg.xml and probes that database to decide whether it still uses
 * the older schema. If it does, the constructor writes a "false" migration flag into the source
 * and disables Cancel. The page handlers copy the configurations the user picks back into the two
 * configuration fields, and the Migrate button starts a BackgroundWorker that calls
 * Migration.StartMigration with them. Progress and stage events are marshalled to the UI thread
 * through BeginInvokeEX. When the worker ends, the result flag is written to the source; on
 * success the target is stamped with version "4.1" and its configuration replaces
 * hibernate.cfg.xml.
 */
using System;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Service;
using Cysaren.Forms.Wizard;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.DatabaseMigration.Properties;
using Cysaren.ServerSentinel.DatabaseMigration.Controls;
using Cysaren.ServerSentinel.DatabaseMigration.Pages;
using Cysaren.ServerSentinel.GUI.UserControls;
using NHibernate.Connection;
using NHibernate.Exceptions;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.DatabaseMigration.Forms
{
  public class MigrationForm : Form
  {
    #region Private/protected fields and properties
    /// <summary>
    /// Key of the settings row holding the migration flag; IsMigrationNeeded reads it and
    /// WriteMigrationResultToDatabase inserts or updates it.
    /// </summary>
    private const string cMigrationSuccessful = "MigrationSuccessful";
    /// <summary>
    /// File name under NHibernateUtils.ConfigurationPath: read as the source configuration at
    /// construction, and overwritten with the target configuration once a migration succeeds.
    /// </summary>
    private const string cSourceConfiguration = "hibernate.cfg.xml";
    private static readonly log4net.ILog cLogger = log4net.LogManager.GetLogger(typeof(MigrationForm));

    /// <summary>
    /// Created anew on each Migrate click; OnMigrationStageChanged reads IsBusy from it to decide
    /// whether Cancel may be enabled again.
    /// </summary>
    private BackgroundWorker m_Worker;
    /// <summary>
    /// Loaded in the constructor, then replaced whenever the source page closes; it is also the
    /// connection used for writing the migration flag.
    /// </summary>
    private Cysaren.DataModel.DbSettings.Configuration m_SourceConfig;
    /// <summary>
    /// Stays null until the target page first closes; OnTargetDbConfigWizardPageShow uses that null
    /// to build a default target.
    /// </summary>
    private Cysaren.DataModel.DbSettings.Configuration m_TargetConfig;
    /// <summary>
    /// Lets stage events find their row in the progress list; filled once by
    /// InitializeProgressList.
    /// </summary>
    private Dictionary<MigrationStage, ProgressListItem> m_ProgressItems;

    /// <summary>
    /// Source configuration is established by Joint to Union database version
    /// </summary>
    private bool m_NeededMigrateFromJoinedToUnion;
    #endregion

    #region Designer fields
    private IContainer components;
    private Cysaren.Forms.Wizard.Wizard wizard;
    private WizardPage infoWizardPage;
    private WizardPage progressWizardPage;
    private WizardPage targetDbConfigWizardPage;
    private WizardPage sourceDbConfigWizardPage;
    private InfoPage infoPage;
    private UserControlDatabaseConfig targetDatabaseConfig;
    private UserControlDatabaseConfig sourceDatabaseConfig;
    private ProgressPage progressPage;
    #endregion

    #region Ctors
    /// <summary>
    /// The source configuration must be loaded before IsMigrationNeeded runs, and
    /// InitializeComponent must run before InitializeProgressList because the latter adds rows to
    /// progressPage.
    /// </summary>
    public MigrationForm(MigrationTypes pMigrationType)
    {
      m_SourceConfig = ConfigurationFactory.CreateConfigurator(Path.Combine(NHibernateUtils.ConfigurationPath, cSourceConfiguration));

      InitializeComponent();
      InitializeProgressList();

      switch (pMigrationType)
      {
        case MigrationTypes.Automatic:
          // Automatic mode shows the upgrade text and locks the source only when the probe finds
          // the older schema; otherwise it behaves like a plain database migration.
          if (IsMigrationNeeded())
          {
            infoPage.PageText = string.Format(CultureInfo.InvariantCulture, Resources.WizardDescriptionJoinedToUnion, Application.ProductName);
            //Write first the migration flag to the source database
            WriteMigrationResultToDatabase(false);
            //The source database is locked!
            wizard.CancelEnabled = false;
          }
          else
          {
            infoPage.PageText = Resources.WizardDescription;
          }
          break;

        // This mode skips the probe, so m_NeededMigrateFromJoinedToUnion stays false and the
        // source page is not skipped automatically.
        case MigrationTypes.DatabaseMigration:
          infoPage.PageText = Resources.WizardDescription;
          break;
        
        case MigrationTypes.JoinedToUnionMigration:
          if (!IsMigrationNeeded())
          {
            // Returning here leaves the Migrate button unwired and the header images unset, since
            // those steps follow the switch.
            Close();
            return;
          }
          
          infoPage.PageText = string.Format(CultureInfo.InvariantCulture, Resources.WizardDescriptionJoinedToUnion, Application.ProductName);
          
          //Write first the migration flag to the source database
          WriteMigrationResultToDatabase(false);
          
          //The source database is locked!
          wizard.CancelEnabled = false;
          break;
      }
      
      progressPage.MigrateButtonClick += OnProgressPageMigrateButtonClick;

      infoWizardPage.Header.Visible = false;
      sourceDbConfigWizardPage.Header.Image = Resources.HeaderIcon;
      targetDbConfigWizardPage.Header.Image = Resources.HeaderIcon;
      progressWizardPage.Header.Image = Resources.HeaderIcon;
    }
    #endregion

    #region Private worker methods
    /// <summary>
    /// Rows appear in the order they are added here. Dictionary.Add throws if a stage were added
    /// twice.
    /// </summary>
    private void InitializeProgressList()
    {
      ProgressListItem item;

      m_ProgressItems = new Dictionary<MigrationStage, ProgressListItem>();

      item = new ProgressListItem(Resources.ProgressList_CreateConfigurationAndSchema);
      m_ProgressItems.Add(MigrationStage.CreateConfiguration, item);
      progressPage.ProgressList.Add(item);

      item = new ProgressListItem(Resources.ProgressList_MigrateSettings);
      m_ProgressItems.Add(MigrationStage.MigrateSettings, item);
      progressPage.ProgressList.Add(item);

      item = new ProgressListItem(Resources.ProgressList_MigrateActions);
      m_ProgressItems.Add(MigrationStage.MigrateActions, item);
      progressPage.ProgressList.Add(item);

      item = new ProgressListItem(Resources.ProgressList_MigrateActionLogs);
      m_ProgressItems.Add(MigrationStage.MigrateActionLogs, item);
      progressPage.ProgressList.Add(item);

      item = new ProgressListItem(Resources.ProgressList_MigrateSensors);
      m_ProgressItems.Add(MigrationStage.MigrateSensors, item);
      progressPage.ProgressList.Add(item);

      item = new ProgressListItem(Resources.ProgressList_MigrateSensorGroups);
      m_ProgressItems.Add(MigrationStage.MigrateSensorGroup, item);
      progressPage.ProgressList.Add(item);

      item = new ProgressListItem(Resources.ProgressList_MigrateSensorData);
      m_ProgressItems.Add(MigrationStage.MigrateSensorData, item);
      progressPage.ProgressList.Add(item);
    }

    /// <summary>
    /// Returns whether the source needs the Joined-to-Union migration and caches the answer in
    /// m_NeededMigrateFromJoinedToUnion. It tries three probes in turn: a stored version number,
    /// then the MigrationSuccessful setting, then a sensor count. For example, version "2.5" gives
    /// Major 2 and true, while "3.0" gives false. A setting of "False" gives true. With neither
    /// present, a sensor count above 0 gives true. A DbException from any probe also gives true.
    /// </summary>
    private bool IsMigrationNeeded()
    {
      var configuration = new ExtendedConfiguration();
      configuration.Configure(m_SourceConfig.XmlTextReader);
      var properties = configuration.DetermineConnectionProperties();
      
      IConnectionProvider conn = ConnectionProviderFactory.NewConnectionProvider(properties);

      try
      {
        using (var dbcon = conn.GetConnection())
        {
          object databaseVersionNumber;
          using (var dbcmd = dbcon.CreateCommand())
          {
            dbcmd.CommandText = ProgressPage.SelectCurrentVersionNumber;
            databaseVersionNumber = dbcmd.ExecuteScalar();
          }
          
          //Configure migration wizard
          if (databaseVersionNumber != null)
          {
            // System.Version needs at least two components, so a stored value such as "2" throws
            // ArgumentException, which the DbException handler below does not catch.
            var databaseVersion = new Version(databaseVersionNumber.ToString());
            
            //we need a migration to the Union data schema
            return m_NeededMigrateFromJoinedToUnion = databaseVersion.Major == 2;
          }
          
          //Check the 4.0.3 database version
          using (var dbcmd = dbcon.CreateCommand())
          {
            dbcmd.CommandText = string.Format(CultureInfo.InvariantCulture, ProgressPage.SelectSettingValue, cMigrationSuccessful);
            databaseVersionNumber = dbcmd.ExecuteScalar();
          }
          
          bool migrationSuccessful;
          // The "as string" cast turns a non-string scalar (for example DBNull or a missing row)
          // into null, so TryParse fails and the sensor-count probe runs.
          if (bool.TryParse(databaseVersionNumber as string, out migrationSuccessful))
          {
            return m_NeededMigrateFromJoinedToUnion = !migrationSuccessful;
          }
          
          using (var dbcmd = dbcon.CreateCommand())
          {
            dbcmd.CommandText = string.Format(CultureInfo.InvariantCulture, ProgressPage.SelectAllSensorsFromSettings);
            databaseVersionNumber = dbcmd.ExecuteScalar();
          }
          
          // The count is parsed from its text form with the invariant culture, so any numeric type
          // the provider returns is accepted.
          if (databaseVersionNumber != null && long.Parse(databaseVersionNumber.ToString(), CultureInfo.InvariantCulture) > 0)
          {
            return m_NeededMigrateFromJoinedToUnion = true;
          }
          
          return m_NeededMigrateFromJoinedToUnion = false;
        }
      }
      catch (System.Data.Common.DbException)
      {
        //The new database schema isn't migrated
        return m_NeededMigrateFromJoinedToUnion = true;
      }
    }

    /// <summary>
    /// Stores pResult under the MigrationSuccessful key in the source database, together with a
    /// timestamp. If even reading the setting throws a DbException, the
    /// MigrateWriteMigrationResultToDatabase command runs first. In that case the read result stays
    /// null, so the row is then inserted rather than updated.
    /// </summary>
    private void WriteMigrationResultToDatabase(bool pResult)
    {
      var configuration = new ExtendedConfiguration();
      configuration.Configure(m_SourceConfig.XmlTextReader);
      var properties = configuration.DetermineConnectionProperties();
      
      IConnectionProvider conn = ConnectionProviderFactory.NewConnectionProvider(properties);

      using (var dbcon = conn.GetConnection())
      {
        object migrationSuccessful = null;

        try
        {
          using (var dbcmd = dbcon.CreateCommand())
          {
            dbcmd.CommandText = string.Format(CultureInfo.InvariantCulture, ProgressPage.SelectSetting, cMigrationSuccessful);
            migrationSuccessful = dbcmd.ExecuteScalar();
          }
        }
        catch (System.Data.Common.DbException)
        {
          cLogger.Info(ProgressPage.MigrateFromAQuoteToText);

          using (var dbcmd = dbcon.CreateCommand())
          {
            dbcmd.CommandText = ProgressPage.MigrateWriteMigrationResultToDatabase;
            dbcmd.ExecuteNonQuery();
          }
        }

        System.Data.IDbDataParameter parameter;
        using (var dbcmd = dbcon.CreateCommand())
        {
          // ExecuteScalar returns null when no row matched, which chooses the insert. Any other
          // result, including DBNull, chooses the update.
          dbcmd.CommandText = migrationSuccessful == null ? ProgressPage.InsertMigrationResult : ProgressPage.UpdateMigrationResult;

          parameter = dbcmd.CreateParameter();
          parameter.ParameterName = ProgressPage.ParameterKey;
          parameter.Value = cMigrationSuccessful;
          parameter.DbType = System.Data.DbType.String;
          dbcmd.Parameters.Add(parameter);

          parameter = dbcmd.CreateParameter();
          parameter.ParameterName = ProgressPage.ParameterValue;
          // The bool is passed as the value while the parameter type is declared as String, so the
          // provider does the conversion to text.
          parameter.Value = pResult;
          parameter.DbType = System.Data.DbType.String;
          dbcmd.Parameters.Add(parameter);

          parameter = dbcmd.CreateParameter();
          parameter.ParameterName = ProgressPage.ParameterDateTime;
          // Local time, formatted with DateTimeFormatSpecifier8 in the invariant culture, is
          // passed as text for a DateTime parameter.
          parameter.Value = DateTime.Now.ToString(ProgressPage.DateTimeFormatSpecifier8, CultureInfo.InvariantCulture);
          parameter.DbType = System.Data.DbType.DateTime;
          dbcmd.Parameters.Add(parameter);

          dbcmd.ExecuteNonQuery();
        }
      }
    }
    #endregion

    #region Event handlers
    /// <summary>
    /// Runs on the UI thread. A MaxCount of 0 switches the bar to marquee. A MaxCount that differs
    /// from the bar's Maximum resets the bar to 0 without showing that event's count. Otherwise the
    /// bar shows "current/max". Example: events (0 of 100) then (5 of 100) give a reset first, then
    /// value 5.
    /// </summary>
    private void OnMigrationProgressChanged(object pSender, ProgressEventArgs pEventArgs)
    {
      this.BeginInvokeEX(() =>
                         {
                           if (pEventArgs.MaxCount == 0)
                           {
                             progressPage.ProgressBar.Style = ProgressBarStyle.Marquee;
                           }
                           else if (progressPage.ProgressBar.Maximum != pEventArgs.MaxCount)
                           {
                             progressPage.ProgressBar.Style = ProgressBarStyle.Continuous;
                             progressPage.ProgressBar.Maximum = pEventArgs.MaxCount;
                             progressPage.ProgressBar.Text = string.Empty;
                             progressPage.ProgressBar.Value = 0;
                           }
                           else
                           {
                             progressPage.ProgressBar.Text = string.Format(CultureInfo.InvariantCulture, ProgressPage.ProgressBarTextFormat, pEventArgs.CurrentCount, pEventArgs.MaxCount);
                             progressPage.ProgressBar.Value = pEventArgs.CurrentCount;
                           }
                         } );
    }

    /// <summary>
    /// Marks the stage row with the reported result and shows any error text. Cancel is re-enabled
    /// only once the worker is no longer busy.
    /// </summary>
    private void OnMigrationStageChanged(object pSender, MigrationEventArgs pEventArgs)
    {
      this.BeginInvokeEX(() =>
                         {
                           m_ProgressItems[pEventArgs.Stage].State = pEventArgs.Result;
                           
                           if (pEventArgs.Error != null)
                           {
                             progressPage.ErrorLabel.Text = pEventArgs.Error.Message;
                           }
                           
                           wizard.CancelEnabled = !m_Worker.IsBusy;
                         } );
    }

    /// <summary>
    /// Navigation is disabled for the whole run. The two event subscriptions are removed in
    /// OnWorkerRunWorkerCompleted, so a later run does not add duplicate handlers.
    /// </summary>
    private void OnProgressPageMigrateButtonClick(object pSender, EventArgs pEventArgs)
    {
      progressPage.ButtonEnabled = false;
      wizard.BackEnabled = false;
      wizard.CancelEnabled = false;

      Migration.MigrationStageChanged += OnMigrationStageChanged;
      Migration.ProgressChanged += OnMigrationProgressChanged;

      m_Worker = new BackgroundWorker();
      m_Worker.WorkerReportsProgress = false;
      m_Worker.WorkerSupportsCancellation = true;
      m_Worker.DoWork += OnWorkerDoWork;
      m_Worker.RunWorkerCompleted += OnWorkerRunWorkerCompleted;
      // The worker runs OnWorkerDoWork on a thread-pool thread. BackgroundWorker raises
      // RunWorkerCompleted on the thread that called RunWorkerAsync, here the UI thread.
      m_Worker.RunWorkerAsync();
    }

    /// <summary>
    /// On failure it logs, writes "false" into the source, and shows the innermost database error.
    /// The message is taken from the DbException inside a GenericADOException when one can be
    /// extracted. On success it queues MigrationCompleted and writes "true" to the source, which
    /// m_SourceConfig still points at.
    /// </summary>
    private void OnWorkerRunWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pEventArgs)
    {
      Migration.MigrationStageChanged -= OnMigrationStageChanged;
      Migration.ProgressChanged -= OnMigrationProgressChanged;

      //Exceptions
      if (pEventArgs.Error != null)
      {
        cLogger.Error(Resources.ErrorDuringDatabaseMigration + pEventArgs.Error.Message, pEventArgs.Error);
        //Write down a migration is incorrect finished
        WriteMigrationResultToDatabase(false);

        var error = pEventArgs.Error;
        if (error is GenericADOException)
        {
          error = ADOExceptionHelper.ExtractDbException(error) ?? error;
        }
        
        MessageBox.Show(Resources.MigrationNotCorrectFinished + Environment.NewLine + error.Message, Resources.MigrationError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        
        // Cancel is the only way out after a failure, because Back and Migrate stay disabled.
        wizard.CancelEnabled = true;
        return;
      }

      //The job is done
      this.BeginInvokeEX(MigrationCompleted);

      //Write down a migration is successfully finished
      WriteMigrationResultToDatabase(true);
      MessageBox.Show(Resources.MigrationSuccessfulFinished);
    }

    private void OnWorkerDoWork(object pSender, DoWorkEventArgs pEventArgs)
    {
      // Any exception thrown here reaches OnWorkerRunWorkerCompleted as pEventArgs.Error instead
      // of crashing the worker thread.
      Migration.StartMigration(m_SourceConfig, m_TargetConfig, m_NeededMigrateFromJoinedToUnion);
    }

    /// <summary>
    /// Stamps the target with version "4.1" through the target session factory and enables Next to
    /// finish. It then overwrites hibernate.cfg.xml with the target configuration, so the next
    /// start treats the target as the source.
    /// </summary>
    private void MigrationCompleted()
    {
      using (var session = Cysaren.ServerSentinel.DatabaseMigration.Configuration.SessionFactoryTarget.OpenSession())
      {
        // Write down the migration result to the database
        ApplicationSettings.SetDatabaseVersion(session, "4.1");
      }

      wizard.NextEnabled = true;
      //Write the new target configuration to file
      Cysaren.ServerSentinel.DatabaseMigration.Configuration.Save(Path.Combine(NHibernateUtils.ConfigurationPath, cSourceConfiguration), m_TargetConfig);
    }

    /// <summary>
    /// Next stays disabled until MigrationCompleted re-enables it, so the finish page cannot be
    /// left before a successful run.
    /// </summary>
    private void OnProgressWizardPageShowFromNext(object pSender, EventArgs pEventArgs)
    {
      wizard.NextEnabled = false;
    }

    private void OnSourceDbConfigWizardPageCloseFromBack(object pSender, PageEventArgs pEventArgs)
    {
      m_SourceConfig = sourceDatabaseConfig.CurrentConfiguration;
    }

    /// <summary>
    /// Setting pEventArgs.Page back to this page keeps the wizard here when the chosen settings are
    /// invalid.
    /// </summary>
    private void OnSourceDbConfigWizardPageCloseFromNext(object pSender, PageEventArgs pEventArgs)
    {
      m_SourceConfig = sourceDatabaseConfig.CurrentConfiguration;
      if (!sourceDatabaseConfig.SelectedSettingsConfigurator.SettingsValid)
      {
        MessageBox.Show(Resources.DetectedAWrongConfigurationPleaseReviewYourDatabase, Resources.SettingsInvalid, MessageBoxButtons.OK, MessageBoxIcon.Information);
        pEventArgs.Page = sourceDbConfigWizardPage;
      }
    }

    /// <summary>
    /// Database creation is turned off for the source. When the older schema was detected, the page
    /// advances at once. This also happens on ShowFromBack, so Back from the target page lands on
    /// the target page again.
    /// </summary>
    private void OnSourceDbConfigWizardPageShow(object pSender, EventArgs pEventArgs)
    {
      sourceDatabaseConfig.CurrentConfiguration = m_SourceConfig;

      //don't allow that the user can create a new database
      sourceDatabaseConfig.SelectedSettingsConfigurator.CreateEnabled = false;
      
      if (m_NeededMigrateFromJoinedToUnion)
      {
        wizard.Next();
      }
    }

    private void OnTargetDbConfigWizardPageCloseFromBack(object pSender, PageEventArgs pEventArgs)
    {
      m_TargetConfig = targetDatabaseConfig.CurrentConfiguration;
    }

    /// <summary>
    /// The target must differ from the source (connection strings compared ignoring case) and be
    /// valid; otherwise the wizard stays on this page.
    /// </summary>
    private void OnTargetDbConfigWizardPageCloseFromNext(object pSender, PageEventArgs pEventArgs)
    {
      m_TargetConfig = targetDatabaseConfig.CurrentConfiguration;
      if (m_SourceConfig.ConnectionString.Equals(m_TargetConfig.ConnectionString, StringComparison.OrdinalIgnoreCase))
      {
        MessageBox.Show(Resources.TargetDatabaseMustBeDifferent, Resources.SettingsInvalid, MessageBoxButtons.OK, MessageBoxIcon.Error);
        pEventArgs.Page = targetDbConfigWizardPage;
      }
      else if (!targetDatabaseConfig.SelectedSettingsConfigurator.SettingsValid)
      {
        MessageBox.Show(Resources.DetectedAWrongConfigurationPleaseReviewYourDatabase, Resources.SettingsInvalid, MessageBoxButtons.OK, MessageBoxIcon.Information);
        pEventArgs.Page = targetDbConfigWizardPage;
      }
    }

    /// <summary>
    /// Without an earlier target, the default is a new instance of the source configuration's
    /// runtime type, created through its parameterless constructor. When both are SQLite
    /// configurations, the target file is placed next to the source with StringNewUnion inserted
    /// before the extension. For example, dir\data.db becomes dir\data + StringNewUnion + .db. This
    /// is recomputed every time the page is shown.
    /// </summary>
    private void OnTargetDbConfigWizardPageShow(object pSender, EventArgs pEventArgs)
    {
      if (m_TargetConfig != null)
      {
        targetDatabaseConfig.CurrentConfiguration = m_TargetConfig;
      }
      else
      {
        targetDatabaseConfig.CurrentConfiguration = (Cysaren.DataModel.DbSettings.Configuration)Activator.CreateInstance(sourceDatabaseConfig.CurrentConfiguration.GetType());
      }
      
      var targetConfigMsSQL = targetDatabaseConfig.CurrentConfiguration as ConfigurationSQLite;
      var sourceConfigMsSQL = sourceDatabaseConfig.CurrentConfiguration as ConfigurationSQLite;
      if (targetConfigMsSQL != null && sourceConfigMsSQL != null) 
      {
        targetConfigMsSQL.Filename = Path.Combine(Path.GetDirectoryName(sourceConfigMsSQL.Filename), Path.GetFileNameWithoutExtension(sourceConfigMsSQL.Filename) + ProgressPage.StringNewUnion + Path.GetExtension(sourceConfigMsSQL.Filename));
        targetDatabaseConfig.CurrentConfiguration = targetConfigMsSQL;
      }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
            m_Worker.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Designer
    /// <summary>
    /// Pages.AddRange fixes the navigation order: info, source, target, progress. The source and
    /// target pages route both ShowFromBack and ShowFromNext to the same handler, so the shown
    /// configuration is refreshed in either direction.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new ComponentResourceManager(typeof(MigrationForm));
      wizard = new Cysaren.Forms.Wizard.Wizard();
      sourceDbConfigWizardPage = new WizardPage();
      infoWizardPage = new WizardPage();
      infoPage = new InfoPage();
      targetDbConfigWizardPage = new WizardPage();
      progressWizardPage = new WizardPage();
      sourceDatabaseConfig = new UserControlDatabaseConfig();
      targetDatabaseConfig = new UserControlDatabaseConfig();
      progressPage = new ProgressPage();
      wizard.SuspendLayout();
      sourceDbConfigWizardPage.SuspendLayout();
      infoWizardPage.SuspendLayout();
      targetDbConfigWizardPage.SuspendLayout();
      progressWizardPage.SuspendLayout();
      SuspendLayout();
      // 
      // wizard
      // 
      wizard.Controls.Add(progressWizardPage);
      wizard.Controls.Add(targetDbConfigWizardPage);
      wizard.Controls.Add(sourceDbConfigWizardPage);
      wizard.Controls.Add(infoWizardPage);
      resources.ApplyResources(wizard, "wizard");
      wizard.Name = "wizard";
      wizard.Pages.AddRange(new WizardPage[] { infoWizardPage, sourceDbConfigWizardPage, targetDbConfigWizardPage, progressWizardPage });
      // 
      // sourceDbConfigWizardPage
      // 
      sourceDbConfigWizardPage.Controls.Add(sourceDatabaseConfig);
      resources.ApplyResources(sourceDbConfigWizardPage, "sourceDbConfigWizardPage");
      sourceDbConfigWizardPage.IsFinishPage = false;
      sourceDbConfigWizardPage.Name = "sourceDbConfigWizardPage";
      sourceDbConfigWizardPage.CloseFromBack += OnSourceDbConfigWizardPageCloseFromBack;
      sourceDbConfigWizardPage.CloseFromNext += OnSourceDbConfigWizardPageCloseFromNext;
      sourceDbConfigWizardPage.ShowFromBack += OnSourceDbConfigWizardPageShow;
      sourceDbConfigWizardPage.ShowFromNext += OnSourceDbConfigWizardPageShow;
      // 
      // infoWizardPage
      // 
      infoWizardPage.Controls.Add(infoPage);
      resources.ApplyResources(infoWizardPage, "infoWizardPage");
      infoWizardPage.IsFinishPage = false;
      infoWizardPage.Name = "infoWizardPage";
      // 
      // infoPage
      // 
      infoPage.BackColor = System.Drawing.Color.White;
      resources.ApplyResources(infoPage, "infoPage");
      infoPage.Image = (System.Drawing.Image)resources.GetObject("infoPage.Image");
      infoPage.Name = "infoPage";
      infoPage.PageText = Resources.WizardDescription;
      // 
      // targetDbConfigWizardPage
      // 
      targetDbConfigWizardPage.Controls.Add(targetDatabaseConfig);
      resources.ApplyResources(targetDbConfigWizardPage, "targetDbConfigWizardPage");
      targetDbConfigWizardPage.IsFinishPage = false;
      targetDbConfigWizardPage.Name = "targetDbConfigWizardPage";
      targetDbConfigWizardPage.CloseFromBack += OnTargetDbConfigWizardPageCloseFromBack;
      targetDbConfigWizardPage.CloseFromNext += OnTargetDbConfigWizardPageCloseFromNext;
      targetDbConfigWizardPage.ShowFromBack += OnTargetDbConfigWizardPageShow;
      targetDbConfigWizardPage.ShowFromNext += OnTargetDbConfigWizardPageShow;
      // 
      // progressWizardPage
      // 
      progressWizardPage.Controls.Add(progressPage);
      resources.ApplyResources(progressWizardPage, "progressWizardPage");
      progressWizardPage.IsFinishPage = true;
      progressWizardPage.Name = "progressWizardPage";
      progressWizardPage.ShowFromNext += OnProgressWizardPageShowFromNext;
      // 
      // sourceDatabaseConfig
      // 
      resources.ApplyResources(sourceDatabaseConfig, "sourceDatabaseConfig");
      sourceDatabaseConfig.Name = "sourceDatabaseConfig";
      // 
      // targetDatabaseConfig
      // 
      resources.ApplyResources(targetDatabaseConfig, "targetDatabaseConfig");
      targetDatabaseConfig.Name = "targetDatabaseConfig";
      // 
      // progressPage
      // 
      resources.ApplyResources(progressPage, "progressPage");
      progressPage.Name = "progressPage";
      // 
      // MigrationForm
      // 
      resources.ApplyResources(this, "$this");
      Controls.Add(wizard);
      FormBorderStyle = FormBorderStyle.FixedSingle;
      MaximizeBox = false;
      Name = "MigrationForm";
      ShowIcon = false;
      ShowInTaskbar = false;
      wizard.ResumeLayout(false);
      sourceDbConfigWizardPage.ResumeLayout(false);
      infoWizardPage.ResumeLayout(false);
      targetDbConfigWizardPage.ResumeLayout(false);
      progressWizardPage.ResumeLayout(false);
      ResumeLayout(false);
    }
    #endregion
  }
}
