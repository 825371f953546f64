namespace Cysaren.DataModel.sensorcontrols
{
	partial class EventLogFilterConfigurator
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventLogFilterConfigurator));
			this.eventLevelSecurityAuditFailureCheckBox = new System.Windows.Forms.CheckBox();
			this.eventLevelGroupBox = new System.Windows.Forms.GroupBox();
			this.eventLevelSecurityAuditSuccessCheckBox = new System.Windows.Forms.CheckBox();
			this.eventLevelInformationCheckBox = new System.Windows.Forms.CheckBox();
			this.eventLevelWarningCheckBox = new System.Windows.Forms.CheckBox();
			this.eventLevelErrorCheckBox = new System.Windows.Forms.CheckBox();
			this.logsGroupBox = new System.Windows.Forms.GroupBox();
			this.eventLogCheckedListBox = new Cysaren.Utils.Forms.CheckedListBoxEventLog(this.components);
			this.eventSourcesListView = new System.Windows.Forms.ListView();
			this.columnHeader = new System.Windows.Forms.ColumnHeader();
			this.eventSourcesGroupBox = new System.Windows.Forms.GroupBox();
			this.eventIdTextBox = new System.Windows.Forms.TextBox();
			this.eventCategoryTextBox = new System.Windows.Forms.TextBox();
			this.eventIdLabel = new System.Windows.Forms.Label();
			this.eventCategoryLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.userLabel = new System.Windows.Forms.Label();
			this.userTextBox = new System.Windows.Forms.TextBox();
			this.separatorLabel = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.computerLabel = new System.Windows.Forms.Label();
			this.computerTextBox = new System.Windows.Forms.TextBox();
			this.filterSettingsGroupBox = new System.Windows.Forms.GroupBox();
			this.excludeRadioButton = new System.Windows.Forms.RadioButton();
			this.includeRadioButton = new System.Windows.Forms.RadioButton();
			this.eventLevelGroupBox.SuspendLayout();
			this.logsGroupBox.SuspendLayout();
			this.eventSourcesGroupBox.SuspendLayout();
			this.filterSettingsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// eventLevelSecurityAuditFailureCheckBox
			// 
			resources.ApplyResources(this.eventLevelSecurityAuditFailureCheckBox, "eventLevelSecurityAuditFailureCheckBox");
			this.eventLevelSecurityAuditFailureCheckBox.Name = "eventLevelSecurityAuditFailureCheckBox";
			this.eventLevelSecurityAuditFailureCheckBox.UseVisualStyleBackColor = true;
			// 
			// eventLevelGroupBox
			// 
			this.eventLevelGroupBox.Controls.Add(this.eventLevelSecurityAuditSuccessCheckBox);
			this.eventLevelGroupBox.Controls.Add(this.eventLevelInformationCheckBox);
			this.eventLevelGroupBox.Controls.Add(this.eventLevelWarningCheckBox);
			this.eventLevelGroupBox.Controls.Add(this.eventLevelErrorCheckBox);
			this.eventLevelGroupBox.Controls.Add(this.eventLevelSecurityAuditFailureCheckBox);
			resources.ApplyResources(this.eventLevelGroupBox, "eventLevelGroupBox");
			this.eventLevelGroupBox.Name = "eventLevelGroupBox";
			this.eventLevelGroupBox.TabStop = false;
			// 
			// eventLevelSecurityAuditSuccessCheckBox
			// 
			resources.ApplyResources(this.eventLevelSecurityAuditSuccessCheckBox, "eventLevelSecurityAuditSuccessCheckBox");
			this.eventLevelSecurityAuditSuccessCheckBox.Name = "eventLevelSecurityAuditSuccessCheckBox";
			this.eventLevelSecurityAuditSuccessCheckBox.UseVisualStyleBackColor = true;
			// 
			// eventLevelInformationCheckBox
			// 
			resources.ApplyResources(this.eventLevelInformationCheckBox, "eventLevelInformationCheckBox");
			this.eventLevelInformationCheckBox.Name = "eventLevelInformationCheckBox";
			this.eventLevelInformationCheckBox.UseVisualStyleBackColor = true;
			// 
			// eventLevelWarningCheckBox
			// 
			resources.ApplyResources(this.eventLevelWarningCheckBox, "eventLevelWarningCheckBox");
			this.eventLevelWarningCheckBox.Name = "eventLevelWarningCheckBox";
			this.eventLevelWarningCheckBox.UseVisualStyleBackColor = true;
			// 
			// eventLevelErrorCheckBox
			// 
			resources.ApplyResources(this.eventLevelErrorCheckBox, "eventLevelErrorCheckBox");
			this.eventLevelErrorCheckBox.Name = "eventLevelErrorCheckBox";
			this.eventLevelErrorCheckBox.UseVisualStyleBackColor = true;
			// 
			// logsGroupBox
			// 
			this.logsGroupBox.Controls.Add(this.eventLogCheckedListBox);
			resources.ApplyResources(this.logsGroupBox, "logsGroupBox");
			this.logsGroupBox.Name = "logsGroupBox";
			this.logsGroupBox.TabStop = false;
			// 
			// eventLogCheckedListBox
			// 
			this.eventLogCheckedListBox.CheckOnClick = true;
			resources.ApplyResources(this.eventLogCheckedListBox, "eventLogCheckedListBox");
			this.eventLogCheckedListBox.FormattingEnabled = true;
			this.eventLogCheckedListBox.Name = "eventLogCheckedListBox";
			this.eventLogCheckedListBox.Sorted = true;
			this.eventLogCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnLogCheckedListBoxItemCheck);
			// 
			// eventSourcesListView
			// 
			this.eventSourcesListView.CheckBoxes = true;
			this.eventSourcesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader});
			resources.ApplyResources(this.eventSourcesListView, "eventSourcesListView");
			this.eventSourcesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.eventSourcesListView.Name = "eventSourcesListView";
			this.eventSourcesListView.UseCompatibleStateImageBehavior = false;
			this.eventSourcesListView.View = System.Windows.Forms.View.Details;
			this.eventSourcesListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnEventSourcesListViewItemChecked);
			// 
			// columnHeader
			// 
			resources.ApplyResources(this.columnHeader, "columnHeader");
			// 
			// eventSourcesGroupBox
			// 
			this.eventSourcesGroupBox.Controls.Add(this.eventSourcesListView);
			resources.ApplyResources(this.eventSourcesGroupBox, "eventSourcesGroupBox");
			this.eventSourcesGroupBox.Name = "eventSourcesGroupBox";
			this.eventSourcesGroupBox.TabStop = false;
			// 
			// eventIdTextBox
			// 
			resources.ApplyResources(this.eventIdTextBox, "eventIdTextBox");
			this.eventIdTextBox.Name = "eventIdTextBox";
			this.toolTip.SetToolTip(this.eventIdTextBox, resources.GetString("eventIdTextBox.ToolTip"));
			// 
			// eventCategoryTextBox
			// 
			resources.ApplyResources(this.eventCategoryTextBox, "eventCategoryTextBox");
			this.eventCategoryTextBox.Name = "eventCategoryTextBox";
			this.toolTip.SetToolTip(this.eventCategoryTextBox, resources.GetString("eventCategoryTextBox.ToolTip"));
			// 
			// eventIdLabel
			// 
			resources.ApplyResources(this.eventIdLabel, "eventIdLabel");
			this.eventIdLabel.Name = "eventIdLabel";
			// 
			// eventCategoryLabel
			// 
			resources.ApplyResources(this.eventCategoryLabel, "eventCategoryLabel");
			this.eventCategoryLabel.Name = "eventCategoryLabel";
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OnOkButtonClick);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// userLabel
			// 
			resources.ApplyResources(this.userLabel, "userLabel");
			this.userLabel.Name = "userLabel";
			// 
			// userTextBox
			// 
			resources.ApplyResources(this.userTextBox, "userTextBox");
			this.userTextBox.Name = "userTextBox";
			this.toolTip.SetToolTip(this.userTextBox, resources.GetString("userTextBox.ToolTip"));
			// 
			// separatorLabel
			// 
			resources.ApplyResources(this.separatorLabel, "separatorLabel");
			this.separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.separatorLabel.Name = "separatorLabel";
			// 
			// computerLabel
			// 
			resources.ApplyResources(this.computerLabel, "computerLabel");
			this.computerLabel.Name = "computerLabel";
			// 
			// computerTextBox
			// 
			resources.ApplyResources(this.computerTextBox, "computerTextBox");
			this.computerTextBox.Name = "computerTextBox";
			// 
			// filterSettingsGroupBox
			// 
			this.filterSettingsGroupBox.Controls.Add(this.excludeRadioButton);
			this.filterSettingsGroupBox.Controls.Add(this.includeRadioButton);
			resources.ApplyResources(this.filterSettingsGroupBox, "filterSettingsGroupBox");
			this.filterSettingsGroupBox.Name = "filterSettingsGroupBox";
			this.filterSettingsGroupBox.TabStop = false;
			// 
			// excludeRadioButton
			// 
			resources.ApplyResources(this.excludeRadioButton, "excludeRadioButton");
			this.excludeRadioButton.Name = "excludeRadioButton";
			this.excludeRadioButton.TabStop = true;
			this.excludeRadioButton.UseVisualStyleBackColor = true;
			// 
			// includeRadioButton
			// 
			resources.ApplyResources(this.includeRadioButton, "includeRadioButton");
			this.includeRadioButton.Checked = true;
			this.includeRadioButton.Name = "includeRadioButton";
			this.includeRadioButton.TabStop = true;
			this.includeRadioButton.UseVisualStyleBackColor = true;
			// 
			// EventLogFilterConfigurator
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ControlBox = false;
			this.Controls.Add(this.filterSettingsGroupBox);
			this.Controls.Add(this.computerTextBox);
			this.Controls.Add(this.computerLabel);
			this.Controls.Add(this.separatorLabel);
			this.Controls.Add(this.userTextBox);
			this.Controls.Add(this.userLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.eventCategoryLabel);
			this.Controls.Add(this.eventIdLabel);
			this.Controls.Add(this.eventCategoryTextBox);
			this.Controls.Add(this.eventIdTextBox);
			this.Controls.Add(this.eventSourcesGroupBox);
			this.Controls.Add(this.logsGroupBox);
			this.Controls.Add(this.eventLevelGroupBox);
			this.Name = "EventLogFilterConfigurator";
			this.eventLevelGroupBox.ResumeLayout(false);
			this.logsGroupBox.ResumeLayout(false);
			this.eventSourcesGroupBox.ResumeLayout(false);
			this.filterSettingsGroupBox.ResumeLayout(false);
			this.filterSettingsGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.CheckBox eventLevelSecurityAuditFailureCheckBox;
		private System.Windows.Forms.GroupBox eventLevelGroupBox;
		private System.Windows.Forms.CheckBox eventLevelSecurityAuditSuccessCheckBox;
		private System.Windows.Forms.CheckBox eventLevelInformationCheckBox;
		private System.Windows.Forms.CheckBox eventLevelWarningCheckBox;
		private System.Windows.Forms.CheckBox eventLevelErrorCheckBox;
		private Cysaren.Utils.Forms.CheckedListBoxEventLog eventLogCheckedListBox;
		private System.Windows.Forms.GroupBox logsGroupBox;
		private System.Windows.Forms.ListView eventSourcesListView;
		private System.Windows.Forms.GroupBox eventSourcesGroupBox;
		private System.Windows.Forms.TextBox eventIdTextBox;
		private System.Windows.Forms.TextBox eventCategoryTextBox;
		private System.Windows.Forms.Label eventIdLabel;
		private System.Windows.Forms.Label eventCategoryLabel;
		private System.Windows.Forms.ColumnHeader columnHeader;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label userLabel;
		private System.Windows.Forms.TextBox userTextBox;
		private System.Windows.Forms.Label separatorLabel;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label computerLabel;
		private System.Windows.Forms.TextBox computerTextBox;
		private System.Windows.Forms.GroupBox filterSettingsGroupBox;
		private System.Windows.Forms.RadioButton excludeRadioButton;
		private System.Windows.Forms.RadioButton includeRadioButton;
	}
}
