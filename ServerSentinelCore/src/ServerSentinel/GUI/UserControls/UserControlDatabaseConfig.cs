/*
 * A WinForms control that lets the user pick a database type (SQLite, MS SQL, MySQL, and Firebird
 * when its feature toggle is on) and edit its settings in a per-database editor. Selecting a combo
 * item asks that configuration for a settings configurator, docks the configurator's control into
 * the group box, and forwards the configurator's valid and invalid events through this control's
 * own events. When a WatchConfig instance exists, the stored configuration replaces the matching
 * default entry and is selected. ApplySettings validates and saves the edited configuration, acts
 * on the running service, then recreates WatchConfig with schema creation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Service;
using Cysaren.FeatureToggling;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServiceProcess;
using log4net;
using System.ServiceProcess;
using System.Globalization;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
  public partial class UserControlDatabaseConfig: UserControl, INotifyValidSettings
  {
		private static readonly ILog logger = LogManager.GetLogger(typeof (UserControlDatabaseConfig));

	  /// <summary>
	  /// One configuration per supported database, in combo order, so an array index equals a combo
	  /// index; the CurrentConfiguration setter can replace an entry with the stored configuration.
	  /// </summary>
	  private DataModel.DbSettings.Configuration[] DatabaseConfigurations;
	  /// <summary>
	  /// Combo index selected when the stored configuration was loaded, compared by
	  /// SettingsChanged; it stays 0 when nothing was loaded.
	  /// </summary>
	  private int m_InitiallySelectedConfigurationIndex;
	  private IConfigureDbSettings m_SelectedSettingsConfigurator;

	  private void OnGroupBoxDatabaseConfigurationVisibleChanged(object pSender, EventArgs pArgs)
	  {
			// The designer also raises visibility changes, and WatchConfig must not be consulted
			// there.
			if (DesignMode)
			{
				return;
			}

		if (Visible)
		{
			UpdateConfiguration();
		}
	  }

	  /// <summary>
	  /// With a WatchConfig instance the stored configurator goes through the CurrentConfiguration
	  /// setter, which throws if it is not a Configuration; otherwise the combo is filled with the
	  /// defaults and index 0 is selected.
	  /// </summary>
	  private void UpdateConfiguration()
	  {
		  DataModel.DbSettings.Configuration currentConfiguration = null;

		  if (WatchConfig.InstanceAvailable)
		  {
			  currentConfiguration = WatchConfig.Instance.HibernateConfigurator as DataModel.DbSettings.Configuration;

			  CurrentConfiguration = currentConfiguration;
		  }
		  else
		  {
			  RefreshComboBoxItems();
		  }
	  }

	  /// <summary>
	  /// This property will be set when configured once, but can be queried any time to know
	  /// which profile tge user has change to.
	  /// 
	  /// If there is nothing set, the return will be "null".
	  /// </summary>
	  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	  public DataModel.DbSettings.Configuration CurrentConfiguration
	  {
		  get
		  {
				// Reading the property first copies the editor's values into the selected
				// configuration, so a read also updates that object.
				SelectedSettingsConfigurator.ApplyDbSettings(SelectedConfiguration);

				return comboBoxSelectDatabase.SelectedItem as DataModel.DbSettings.Configuration;
		  }

		  set
		  {
			  if (null == value)
			  {
				  throw new ArgumentNullException(Resources.NameCurrentConfiguration);
			  }
				   
			  int i = 0;
		  
			  for (; i < DatabaseConfigurations.Length; i++)
			  {
				  // Matches by runtime type and the first match wins, e.g. a stored
				  // ConfigurationMySQL matches entry 2 and that entry is replaced and selected; if
				  // no entry matches, nothing changes.
				  if (DatabaseConfigurations[i].GetType().IsInstanceOfType(value))
				  {
					  DatabaseConfigurations[i] = value;

					  // The items are rebuilt so the combo holds the replaced object; the rebuild
					  // selects index 0 and the next line then moves the selection to i, each
					  // change building a new editor.
					  RefreshComboBoxItems();

					  comboBoxSelectDatabase.SelectedIndex = i;

					  m_InitiallySelectedConfigurationIndex = i;

				break;
				  }
			  }
		  }
	  }

	  /// <summary>
	  /// Initialization init all features
	  /// </summary>
	  public UserControlDatabaseConfig()
	  {
		InitializeComponent();

		// Define the databases to configure:
		var databaseList = new List<DataModel.DbSettings.Configuration>();

		databaseList.Add(new ConfigurationSQLite());
		databaseList.Add(new ConfigurationMsSQL ());
		databaseList.Add (new ConfigurationMySQL ());

		// Firebird is appended last, so when enabled its index is 3.
		if (FeatureToggle.IsEnabled (SentinelFeature.Firebird)) {
			databaseList.Add(new ConfigurationFirebird());
		}

		DatabaseConfigurations = databaseList.ToArray();

		// Must follow the array assignment, because the setter and RefreshComboBoxItems both read
		// DatabaseConfigurations.
		UpdateConfiguration();
	  }

	  private static bool ServiceIsRunningOnLocalMachine
	  {
		get
		{
			ServiceController sentinelServiceController = WatchConfig.Instance.SentinelServiceController;

			// ServiceController caches Status until Refresh is called.
			sentinelServiceController.Refresh();
			ServiceControllerStatus status = sentinelServiceController.Status;

			return status == ServiceControllerStatus.Running;
		}
	  }

		/// <summary>
		/// returns true if all applyed sucessfully, false if there were errors writing.
		/// </summary>
		public bool ApplySettings()
		{
			// Invalid editor contents stop the apply before anything is written.
			if (!SelectedSettingsConfigurator.SettingsValid)
			{
				MessageBox.Show(
					this,
					Cysaren.ServerSentinel.Core.Properties.Resources.UserControlDatabaseConfigCannotApplySettings,
					Cysaren.ServerSentinel.Core.Properties.Resources.UserControlDatabaseConfigCannotApplySettingsCaption,
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);

				return false;
			}

			// --- Write the new values to the service's configuration

			try
			{
				// Copies the editor values into the configuration, then persists it; a failure
				// here skips the schema step.
				SelectedSettingsConfigurator.ApplyDbSettings(SelectedConfiguration);

				WatchConfig.Instance.SaveHibernateConfigurator(SelectedConfiguration);

				// cause the service to restart:
				try
				{
					// Errors from the service step are only logged, so they never reach the outer
					// catch and do not make the apply fail.
					try
					{
						Cursor.Current = Cursors.WaitCursor;

						ServiceController sentinelServiceController = WatchConfig.Instance.SentinelServiceController;
						sentinelServiceController.Refresh();

						// Only a service reported as Running on the controller's machine is acted
						// on.
						if (Cysaren.ServiceProcess.Service.GetServiceStatus(Resources.TheApplicationsName, WatchConfig.Instance.SentinelServiceController.MachineName) == ServiceControllerStatus.Running)
						{
							logger.Info(Resources.NameStartingServiceCaller);
							Cysaren.ServiceProcess.Service.ActOnService(Resources.Restart, ServiceControllerStatus.Stopped);
						}
					}
					catch (Exception ePe)
					{
						Cursor.Current = Cursors.Default;
		  logger.InfoFormat(Resources.MessageStartWatchDogServiceDenyingAccess1, ePe.Message);
					}
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}  // try
			catch (Exception eE)
			{
				MessageBox.Show(
					this,
			  string.Format(CultureInfo.CurrentCulture, 
			  Cysaren.ServerSentinel.Core.Properties.Resources.UserControlDatabaseConfigApplySettingsProblem, 
			  eE.Message),
		 Cysaren.ServerSentinel.Core.Properties.Resources.UserControlDatabaseConfigApplySettingsCaption,
		 MessageBoxButtons.OK, MessageBoxIcon.Error);

				return false;
			}

			try // --- Try to create the database schema---
			{
				// Recreates WatchConfig and creates the schema; only UserSettingsException is
				// handled here, and any other exception reaches the caller.
				WatchConfig.CreateInstance(SchemaOperation.Create | SchemaOperation.IgnoreErrors);

			} // try

			catch (Cysaren.ServerSentinel.Core.Configuration.UserSettingsException ePe)
			{
				// The configurator records the failure on the configuration, which is saved again
				// before the error is shown and false returned.
				SelectedSettingsConfigurator.ApplyDbSettingsFailed(SelectedConfiguration);
				WatchConfig.Instance.SaveHibernateConfigurator(SelectedConfiguration);

		  while (DialogResult.Retry == MessageBox.Show(this, 
				  string.Format(
			  CultureInfo.CurrentCulture, 
			  Cysaren.ServerSentinel.Core.Properties.Resources.UserControlDatabaseConfigApplySettingsProblem, 
			  ePe.Message), 
					Cysaren.ServerSentinel.Core.Properties.Resources.UserControlDatabaseConfigApplySettingsCaption,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error)){}
		  return false;
			} // catch

			return true;
		}

		/// <summary>
		/// Rebuilds the items from DatabaseConfigurations inside BeginUpdate and EndUpdate, so the
		/// combo redraws once.
		/// </summary>
		private void RefreshComboBoxItems()
		{
			try
			{
				comboBoxSelectDatabase.BeginUpdate();

				comboBoxSelectDatabase.Items.Clear();

				DataModel.DbSettings.Configuration[] configurations = DatabaseConfigurations;

				for (int i = 0; i < configurations.Length; i++)
				{
					DataModel.DbSettings.Configuration currentProfile = configurations[i];
					comboBoxSelectDatabase.Items.Add(currentProfile);
				}

				// Selecting index 0 raises SelectedIndexChanged when the index changes, which
				// builds the editor for the first entry.
				comboBoxSelectDatabase.SelectedIndex = 0;
			}
			finally
			{
				comboBoxSelectDatabase.EndUpdate();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IConfigureDbSettings SelectedSettingsConfigurator
		{
			get { return m_SelectedSettingsConfigurator; }

			// Moves both event subscriptions from the old configurator to the new one, so only the
			// displayed editor's events are forwarded and a replaced configurator stops reaching
			// this control.
			private set
			{
				if (null != m_SelectedSettingsConfigurator)
				{
					m_SelectedSettingsConfigurator.SettingsChangedValid
						    -= SelectedSettingsConfiguratorChangedValid;

					m_SelectedSettingsConfigurator.SettingsChangedInvalid
						    -= SelectedSettingsConfiguratorChangedInvalid;
				}

				m_SelectedSettingsConfigurator = value;

				if (null != m_SelectedSettingsConfigurator)
				{
					m_SelectedSettingsConfigurator.SettingsChangedValid
						+= SelectedSettingsConfiguratorChangedValid;

					m_SelectedSettingsConfigurator.SettingsChangedInvalid
						+= SelectedSettingsConfiguratorChangedInvalid;
				}
			}
		}

	  /// <summary>
	  /// Repräsentiert die Auswahl der Datenbank, die später verwendet wird.
	  /// </summary>
	  /// <remarks>
	  /// Falls bei Aufruf gerade eine profiländerung ist, wird die Datenbank der Auswahl als genutzte zurückgegeben!
	  /// </remarks>
	  protected DataModel.DbSettings.Configuration SelectedConfiguration
	  {
		  get { return comboBoxSelectDatabase.SelectedItem as DataModel.DbSettings.Configuration; }
	  }

	  /// <summary>
	  /// Sets up the child control panel from the selected profile
	  /// </summary>
	  /// <param name="pSender">Object which raised the event</param>
	  /// <param name="pArgs">The event arguments</param>
	  private void OnComboBoxSelectedIndexChanged(object pSender, EventArgs pArgs)
	  {
		  try
		  {
			  // The old editor control is removed before a new configurator is created; layout
			  // resumes in finally even if the configurator throws.
			  groupBoxDatabaseConfiguration.SuspendLayout();
			  groupBoxDatabaseConfiguration.Controls.Clear();
			  
			  // Each selection gets a fresh configurator from the selected configuration.
			  SelectedSettingsConfigurator = SelectedConfiguration.GetSettingsConfigurator();

			  var configurationControl = SelectedSettingsConfigurator.GetControl();

			  configurationControl.Dock = DockStyle.Fill;
			  groupBoxDatabaseConfiguration.Controls.Add(configurationControl);

			  // Fills the new editor from the configuration's current values; the configurator's
			  // hint goes to the note box.
			  SelectedSettingsConfigurator.ShowDbSettingsOf(SelectedConfiguration);

			  labelInformation.Text = SelectedSettingsConfigurator.HintText;
		  }
		  finally
		  {
			  groupBoxDatabaseConfiguration.ResumeLayout(true);
		  }
	  }

	  /// <summary>
	  /// Re-raises with the configurator's sender and arguments unchanged.
	  /// </summary>
	  private void SelectedSettingsConfiguratorChangedValid(object pSender, SettingsChangedEventArgs pArgs)
	  {
		  if (null != SettingsChangedValid)
		  {
			  SettingsChangedValid.Invoke(pSender, pArgs);
		  }
	  }

	  private void SelectedSettingsConfiguratorChangedInvalid(object pSender, SettingsChangedEventArgs pArgs)
	  {
		  if (null != SettingsChangedInvalid)
		  {
			  SettingsChangedInvalid.Invoke(pSender, pArgs);
		  }
	  }

		public bool SettingsChanged
		{
			get
			{
				// True when the selection moved or the editor reports edits, e.g. loaded at index
				// 1 and user picks 2 gives true even without edits.
				bool hasChanged = comboBoxSelectDatabase.SelectedIndex != m_InitiallySelectedConfigurationIndex;

				if (null != SelectedSettingsConfigurator)
				{
					hasChanged |= SelectedSettingsConfigurator.SettingsChanged(SelectedConfiguration);
				}
				
				return hasChanged;
			}
		}

	  public event SettingsChangedEventHandler SettingsChangedValid;

	  public event SettingsChangedEventHandler SettingsChangedInvalid;
  }
}
