namespace Cysaren.ServerSentinel.GUI.HelperForms
{
	partial class SensorEditor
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
			if(disposing && (components != null))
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorEditor));
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.userControlSensorEditor = new UserControlSensorEditor();
			this.ntuConditionQuickEdit = new Cysaren.ServerSentinel.GUI.UserControls.NtuConditionQuickEdit();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.sentinelHelpProvider = new Cysaren.DataModel.SentinelHelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			resources.ApplyResources(this.splitContainer, "splitContainer");
			this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.sentinelHelpProvider.SetHelpNavigator(this.splitContainer, System.Windows.Forms.HelpNavigator.Topic);
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.userControlSensorEditor);
			this.sentinelHelpProvider.SetHelpNavigator(this.splitContainer.Panel1, System.Windows.Forms.HelpNavigator.Topic);
			this.sentinelHelpProvider.SetShowHelp(this.splitContainer.Panel1, true);
			// 
			// splitContainer.Panel2
			// 
			resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
			this.splitContainer.Panel2.Controls.Add(this.ntuConditionQuickEdit);
			this.splitContainer.Panel2.Controls.Add(this.buttonCancel);
			this.splitContainer.Panel2.Controls.Add(this.buttonOk);
			this.sentinelHelpProvider.SetHelpNavigator(this.splitContainer.Panel2, System.Windows.Forms.HelpNavigator.Topic);
			this.sentinelHelpProvider.SetShowHelp(this.splitContainer.Panel2, true);
			this.sentinelHelpProvider.SetShowHelp(this.splitContainer, true);
			// 
			// userControlSensorEditor
			// 
			resources.ApplyResources(this.userControlSensorEditor, "userControlSensorEditor");
			this.userControlSensorEditor.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.sentinelHelpProvider.SetHelpKeyword(this.userControlSensorEditor, "HelperForms/SensorEditor.htm#UserControlSensorEditor");
			this.sentinelHelpProvider.SetHelpNavigator(this.userControlSensorEditor, System.Windows.Forms.HelpNavigator.Topic);
			this.userControlSensorEditor.Name = "userControlSensorEditor";
			this.userControlSensorEditor.Sensor = null;
			this.sentinelHelpProvider.SetShowHelp(this.userControlSensorEditor, true);
			this.userControlSensorEditor.KeyEnterRequiredForInput += new System.EventHandler(this.OnSensorEditorKeyEnterRequiredForInput);
			this.userControlSensorEditor.KeyEnterNoMoreRequired += new System.EventHandler(this.OnSensorEditorKeyEnterNoMoreRequired);
			// 
			// ntuConditionQuickEdit
			// 
			resources.ApplyResources(this.ntuConditionQuickEdit, "ntuConditionQuickEdit");
			this.sentinelHelpProvider.SetHelpKeyword(this.ntuConditionQuickEdit, "NtuConditionQuickEdit.htm");
			this.sentinelHelpProvider.SetHelpNavigator(this.ntuConditionQuickEdit, System.Windows.Forms.HelpNavigator.Topic);
			this.ntuConditionQuickEdit.Name = "ntuConditionQuickEdit";
			this.ntuConditionQuickEdit.Sensor = null;
			this.sentinelHelpProvider.SetShowHelp(this.ntuConditionQuickEdit, true);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.sentinelHelpProvider.SetHelpNavigator(this.buttonCancel, System.Windows.Forms.HelpNavigator.Topic);
			this.buttonCancel.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.close16;
			this.buttonCancel.Name = "buttonCancel";
			this.sentinelHelpProvider.SetShowHelp(this.buttonCancel, true);
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.OnButtonCancelClick);
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.sentinelHelpProvider.SetHelpNavigator(this.buttonOk, System.Windows.Forms.HelpNavigator.Topic);
			this.buttonOk.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.ok16;
			this.buttonOk.Name = "buttonOk";
			this.sentinelHelpProvider.SetShowHelp(this.buttonOk, true);
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.OnButtonOkClick);
			// 
			// sentinelHelpProvider
			// 
			this.sentinelHelpProvider.HelpNamespace = "Help/$config_assembly_version$/ServerSentinel.chm";
			// 
			// SensorEditor
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer);
			this.sentinelHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.KeyPreview = true;
			this.Name = "SensorEditor";
			this.sentinelHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnSensorEditorFormClosing);
			this.Shown += new System.EventHandler(this.OnShown);
			this.VisibleChanged += new System.EventHandler(this.OnSensorEditorVisibleChanged);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSensorEditorKeyDown);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.SplitContainer splitContainer;
		private UserControlSensorEditor userControlSensorEditor;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private Cysaren.ServerSentinel.GUI.UserControls.NtuConditionQuickEdit ntuConditionQuickEdit;
      private Cysaren.DataModel.SentinelHelpProvider sentinelHelpProvider;
	}
}
