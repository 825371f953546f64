namespace Cysaren.ServerSentinel.GUI.UserControls
{
  partial class UserControlDatabaseConfig
  {
	  private System.ComponentModel.IContainer components = null;

	  protected override void Dispose(bool disposing)
	  {
		  if (disposing && (components != null))
		  {
			  components.Dispose();
		  }
		  base.Dispose(disposing);
	  }

	  private void InitializeComponent()
	  {
		  System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlDatabaseConfig));
		  this.comboBoxSelectDatabase = new System.Windows.Forms.ComboBox();
		  this.groupBoxDatabaseConfiguration = new System.Windows.Forms.GroupBox();
		  this.labelSelectDatabase = new System.Windows.Forms.Label();
		  this.labelInformation = new System.Windows.Forms.Label();
		  this.groupBoxNote = new System.Windows.Forms.GroupBox();
		  this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
		  this.sentinelHelpProvider = new Cysaren.DataModel.SentinelHelpProvider();
		  this.groupBoxNote.SuspendLayout();
		  this.tableLayoutPanel1.SuspendLayout();
		  this.SuspendLayout();
		  // 
		  // comboBoxSelectDatabase
		  // 
		  resources.ApplyResources(this.comboBoxSelectDatabase, "");
		  this.comboBoxSelectDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		  this.comboBoxSelectDatabase.FormattingEnabled = true;
		  this.sentinelHelpProvider.SetHelpKeyword(this.comboBoxSelectDatabase, "");
		  this.sentinelHelpProvider.SetHelpNavigator(this.comboBoxSelectDatabase, System.Windows.Forms.HelpNavigator.Topic);
		  this.comboBoxSelectDatabase.Name = "";
		  this.sentinelHelpProvider.SetShowHelp(this.comboBoxSelectDatabase, true);
		  this.comboBoxSelectDatabase.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectedIndexChanged);
		  // 
		  // groupBoxDatabaseConfiguration
		  // 
		  this.tableLayoutPanel1.SetColumnSpan(this.groupBoxDatabaseConfiguration, 2);
		  resources.ApplyResources(this.groupBoxDatabaseConfiguration, "");
		  this.sentinelHelpProvider.SetHelpKeyword(this.groupBoxDatabaseConfiguration, "");
		  this.sentinelHelpProvider.SetHelpNavigator(this.groupBoxDatabaseConfiguration, System.Windows.Forms.HelpNavigator.Topic);
		  this.groupBoxDatabaseConfiguration.Name = "";
		  this.sentinelHelpProvider.SetShowHelp(this.groupBoxDatabaseConfiguration, true);
		  this.groupBoxDatabaseConfiguration.TabStop = false;
		  this.groupBoxDatabaseConfiguration.VisibleChanged += new System.EventHandler(this.OnGroupBoxDatabaseConfigurationVisibleChanged);
		  // 
		  // labelSelectDatabase
		  // 
		  resources.ApplyResources(this.labelSelectDatabase, "");
		  this.sentinelHelpProvider.SetHelpKeyword(this.labelSelectDatabase, "");
		  this.sentinelHelpProvider.SetHelpNavigator(this.labelSelectDatabase, System.Windows.Forms.HelpNavigator.Topic);
		  this.labelSelectDatabase.Name = "";
		  this.sentinelHelpProvider.SetShowHelp(this.labelSelectDatabase, true);
		  // 
		  // labelInformation
		  // 
		  resources.ApplyResources(this.labelInformation, "");
		  this.sentinelHelpProvider.SetHelpKeyword(this.labelInformation, "");
		  this.sentinelHelpProvider.SetHelpNavigator(this.labelInformation, System.Windows.Forms.HelpNavigator.Topic);
		  this.labelInformation.Name = "";
		  this.sentinelHelpProvider.SetShowHelp(this.labelInformation, true);
		  // 
		  // groupBoxNote
		  // 
		  this.tableLayoutPanel1.SetColumnSpan(this.groupBoxNote, 2);
		  this.groupBoxNote.Controls.Add(this.labelInformation);
		  resources.ApplyResources(this.groupBoxNote, "");
		  this.sentinelHelpProvider.SetHelpKeyword(this.groupBoxNote, "");
		  this.sentinelHelpProvider.SetHelpNavigator(this.groupBoxNote, System.Windows.Forms.HelpNavigator.Topic);
		  this.groupBoxNote.Name = "";
		  this.sentinelHelpProvider.SetShowHelp(this.groupBoxNote, true);
		  this.groupBoxNote.TabStop = false;
		  // 
		  // tableLayoutPanel1
		  // 
		  resources.ApplyResources(this.tableLayoutPanel1, "");
		  this.tableLayoutPanel1.Controls.Add(this.comboBoxSelectDatabase, 1, 0);
		  this.tableLayoutPanel1.Controls.Add(this.groupBoxDatabaseConfiguration, 0, 1);
		  this.tableLayoutPanel1.Controls.Add(this.groupBoxNote, 0, 2);
		  this.tableLayoutPanel1.Controls.Add(this.labelSelectDatabase, 0, 0);
		  this.sentinelHelpProvider.SetHelpKeyword(this.tableLayoutPanel1, "");
		  this.sentinelHelpProvider.SetHelpNavigator(this.tableLayoutPanel1, System.Windows.Forms.HelpNavigator.Topic);
		  this.tableLayoutPanel1.Name = "";
		  this.sentinelHelpProvider.SetShowHelp(this.tableLayoutPanel1, true);
		  // 
		  // sentinelHelpProvider
		  // 
		  this.sentinelHelpProvider.HelpNamespace = "";
		  // 
		  // UserControlDatabaseConfig
		  // 
		  resources.ApplyResources(this, "");
		  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		  this.Controls.Add(this.tableLayoutPanel1);
		  this.sentinelHelpProvider.SetHelpKeyword(this, "");
		  this.sentinelHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		  this.Name = "";
		  this.sentinelHelpProvider.SetShowHelp(this, true);
		  this.groupBoxNote.ResumeLayout(false);
		  this.tableLayoutPanel1.ResumeLayout(false);
		  this.tableLayoutPanel1.PerformLayout();
		  this.ResumeLayout(false);
	  }

	  private System.Windows.Forms.ComboBox comboBoxSelectDatabase;
	  private System.Windows.Forms.GroupBox groupBoxDatabaseConfiguration;
	  private System.Windows.Forms.Label labelSelectDatabase;
	  private System.Windows.Forms.Label labelInformation;
	  private System.Windows.Forms.GroupBox groupBoxNote;
	  private Cysaren.DataModel.SentinelHelpProvider sentinelHelpProvider;
	  private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
  }
}
