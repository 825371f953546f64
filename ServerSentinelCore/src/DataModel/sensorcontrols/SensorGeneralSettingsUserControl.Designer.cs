namespace Cysaren.DataModel.sensorcontrols {
    partial class SensorGeneralSettingsUserControl {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorGeneralSettingsUserControl));
            this.labelDisplayname = new System.Windows.Forms.Label();
            this.labelDependsOn = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelCheckInterval = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxActive = new System.Windows.Forms.CheckBox();
            this.intervalSelector = new Cysaren.Forms.UserControls.TimespanPicker();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.sensorComboBoxExtended1 = new Cysaren.DataModel.UserControls.SensorComboBoxExtended();
            this.sentinelHelpProvider1 = new SentinelHelpProvider();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sensorComboBoxExtended1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDisplayname
            // 
            resources.ApplyResources(this.labelDisplayname, "labelDisplayname");
            this.sentinelHelpProvider1.SetHelpKeyword(this.labelDisplayname, Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(
                    typeof(Cysaren.DataModel.actioncontrols.AssistanceStepEmail2UserInformation),
                    383481134,
                    3));
            this.sentinelHelpProvider1.SetHelpNavigator(this.labelDisplayname, System.Windows.Forms.HelpNavigator.Topic);
            this.labelDisplayname.Name = "labelDisplayname";
            this.sentinelHelpProvider1.SetShowHelp(this.labelDisplayname, true);
            // 
            // labelDependsOn
            // 
            this.labelDependsOn.AutoEllipsis = true;
            resources.ApplyResources(this.labelDependsOn, "labelDependsOn");
            this.tableLayoutPanel.SetColumnSpan(this.labelDependsOn, 2);
            this.sentinelHelpProvider1.SetHelpKeyword(this.labelDependsOn, Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.Actions.ActionNotification), 383481132, 1));
            this.sentinelHelpProvider1.SetHelpNavigator(this.labelDependsOn, System.Windows.Forms.HelpNavigator.Topic);
            this.labelDependsOn.Name = "labelDependsOn";
            this.sentinelHelpProvider1.SetShowHelp(this.labelDependsOn, true);
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.tableLayoutPanel.SetColumnSpan(this.textBoxName, 2);
            this.sentinelHelpProvider1.SetHelpKeyword(this.textBoxName, Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.ListView.MinimumTimeDefiniton), 383481129, 4));
            this.sentinelHelpProvider1.SetHelpNavigator(this.textBoxName, System.Windows.Forms.HelpNavigator.Topic);
            this.textBoxName.Name = "textBoxName";
            this.sentinelHelpProvider1.SetShowHelp(this.textBoxName, true);
            this.toolTip.SetToolTip(this.textBoxName, resources.GetString("textBoxName.ToolTip"));
            this.textBoxName.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // labelCheckInterval
            // 
            this.tableLayoutPanel.SetColumnSpan(this.labelCheckInterval, 2);
            resources.ApplyResources(this.labelCheckInterval, "labelCheckInterval");
            this.sentinelHelpProvider1.SetHelpKeyword(this.labelCheckInterval, Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Management.NotificationItem), 383481135, 2));
            this.sentinelHelpProvider1.SetHelpNavigator(this.labelCheckInterval, System.Windows.Forms.HelpNavigator.Topic);
            this.labelCheckInterval.Name = Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(SizeIntegerGroup),
                    383476465,
                    8);
            this.sentinelHelpProvider1.SetShowHelp(this.labelCheckInterval, true);
            // 
            // checkBoxActive
            // 
            resources.ApplyResources(this.checkBoxActive, "checkBoxActive");
            this.checkBoxActive.BackColor = System.Drawing.Color.Transparent;
            this.sentinelHelpProvider1.SetHelpKeyword(this.checkBoxActive, Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Utils.ApplicationStatus), 383481125, 8));
            this.sentinelHelpProvider1.SetHelpNavigator(this.checkBoxActive, System.Windows.Forms.HelpNavigator.Topic);
            this.checkBoxActive.Name = "checkBoxActive";
            this.sentinelHelpProvider1.SetShowHelp(this.checkBoxActive, true);
            this.toolTip.SetToolTip(this.checkBoxActive, resources.GetString("checkBoxActive.ToolTip"));
            this.checkBoxActive.UseVisualStyleBackColor = false;
            this.checkBoxActive.CheckStateChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // intervalSelector
            // 
            resources.ApplyResources(this.intervalSelector, "intervalSelector");
            this.tableLayoutPanel.SetColumnSpan(this.intervalSelector, 2);
            this.sentinelHelpProvider1.SetHelpKeyword(this.intervalSelector, Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(TimeSpanUnit), 383481130, 7));
            this.sentinelHelpProvider1.SetHelpNavigator(this.intervalSelector, System.Windows.Forms.HelpNavigator.Topic);
            this.intervalSelector.MaximumTimeSpan = System.TimeSpan.Parse(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281415561, 3, null));
            this.intervalSelector.MinimumTimeSpan = System.TimeSpan.Parse(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null,
                    494601010,
                    3));
            this.intervalSelector.Name = Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(FeatureToggling.SentinelFeature),
                    383476459,
                    7);
            this.sentinelHelpProvider1.SetShowHelp(this.intervalSelector, true);
            this.intervalSelector.TimeSpan = System.TimeSpan.Parse(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null,
                    494601010,
                    3));
            this.toolTip.SetToolTip(this.intervalSelector, resources.GetString("intervalSelector.ToolTip"));
            this.intervalSelector.ValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.intervalSelector.Load += new System.EventHandler(this.intervalSelector_Load);
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.textBoxName, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.sensorComboBoxExtended1, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.labelCheckInterval, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.labelDisplayname, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.intervalSelector, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.labelDependsOn, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.checkBoxActive, 1, 0);
            this.sentinelHelpProvider1.SetHelpKeyword(this.tableLayoutPanel, Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Management.WMI.MSStorageDriver_FailurePredictThresholds),
                    383481132,
                    1));
            this.sentinelHelpProvider1.SetHelpNavigator(this.tableLayoutPanel, System.Windows.Forms.HelpNavigator.Topic);
            this.tableLayoutPanel.Name = Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321253452,
                    13,
                    4);
            this.sentinelHelpProvider1.SetShowHelp(this.tableLayoutPanel, true);
            // 
            // sensorComboBoxExtended1
            // 
            resources.ApplyResources(this.sensorComboBoxExtended1, "sensorComboBoxExtended1");
            this.tableLayoutPanel.SetColumnSpan(this.sensorComboBoxExtended1, 2);
            this.sensorComboBoxExtended1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sensorComboBoxExtended1.DropDownWidthAutoAdjust = false;
            this.sensorComboBoxExtended1.ExcludeSensor = null;
            this.sensorComboBoxExtended1.FormattingEnabled = true;
            this.sentinelHelpProvider1.SetHelpKeyword(this.sensorComboBoxExtended1, Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Service.ExecutionTask), 383481131, 6));
            this.sentinelHelpProvider1.SetHelpNavigator(this.sensorComboBoxExtended1, System.Windows.Forms.HelpNavigator.Topic);
            this.sensorComboBoxExtended1.Name = Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991673, 5, 7);
            this.sentinelHelpProvider1.SetShowHelp(this.sensorComboBoxExtended1, true);
            this.sensorComboBoxExtended1.SensorsAvailable = null;
            this.sensorComboBoxExtended1.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.sentinelHelpProvider1.HelpNamespace = Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Management.SensorGroupOptions), 383480873, 4);
            // 
            // SensorGeneralSettingsUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.sentinelHelpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675991748, 4, 1);
            this.sentinelHelpProvider1.SetShowHelp(this, true);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sensorComboBoxExtended1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelDisplayname;
        private Cysaren.DataModel.UserControls.SensorComboBoxExtended sensorComboBoxExtended1;
        private System.Windows.Forms.Label labelDependsOn;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelCheckInterval;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.CheckBox checkBoxActive;
        private Cysaren.Forms.UserControls.TimespanPicker intervalSelector;
        private SentinelHelpProvider sentinelHelpProvider1;
    }
}
