using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.Shell;
using Cysaren.Utils.Forms;

namespace Cysaren.ServerSentinel.Core.actioncontrols.WriteToFile
{
	/// <summary>
	/// This <see cref="AssistanceStep"/> is used to specify the file settings of
	/// the <see cref="ActionWriteToFile"/>.
	/// </summary>
	public class AssistanceStepFileSettings : AssistanceStep {

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelFilePath;
		private System.Windows.Forms.RadioButton radioButtonAppentToFile;
		private System.Windows.Forms.RadioButton radioButtonOverwriteFile;
		private Cysaren.Shell.PathEdit FilePathEdit;
		private System.Windows.Forms.Panel panel1;

/// <summary>
/// Gets or sets the object to be edited
/// </summary>
/// <value>The edit object.</value>
	public override object EditObject
	{
		get
		{
			return base.EditObject;
		}
		set
		{
			base.EditObject = value;
			ActionWriteToFile a = value as ActionWriteToFile;
			if( a == null)
				return;

			FilePathEdit.Text = a.FilePath;

			if(a.OverwriteFile)
				radioButtonOverwriteFile.Checked = true;
			else
				radioButtonAppentToFile.Checked = true;

		}

	}

		/// <summary>
		/// Gets the sub title.
		/// </summary>
		/// <value>The sub title.</value>
		public override string SubTitle
		{
			get
			{
				return Properties.Resources.AssistanceStepFileSettings_SubTitle;
			}
		}

		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <value>The title.</value>
		public override string Title
		{
			get
			{
				return Properties.Resources.AssistanceStepFileSettings_Title;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is valid to go on.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is valid to go on; otherwise, <c>false</c>.
		/// </value>
		public override bool ValidToGoOn
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="AssistanceStepFileSettings"/> class.
		/// </summary>
		public AssistanceStepFileSettings()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Applies the settings to the <paramref name="pEditObject"/>
		/// </summary>
		/// <param name="pEditObject"></param>
		public override void ApplySettings( Object pEditObject)
		{
			base.ApplySettings(pEditObject);

			ActionWriteToFile a = pEditObject as ActionWriteToFile;
			if( a == null)
				return;

			a.FilePath  = FilePathEdit.Text;
			a.OverwriteFile= radioButtonOverwriteFile.Checked;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepFileSettings));
			this.labelFilePath = new System.Windows.Forms.Label();
			this.radioButtonAppentToFile = new System.Windows.Forms.RadioButton();
			this.radioButtonOverwriteFile = new System.Windows.Forms.RadioButton();
			this.FilePathEdit = new Cysaren.Shell.PathEdit();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelFilePath
			// 
			resources.ApplyResources(this.labelFilePath, "labelFilePath");
			this.labelFilePath.Name = "labelFilePath";
			// 
			// radioButtonAppentToFile
			// 
			resources.ApplyResources(this.radioButtonAppentToFile, "radioButtonAppentToFile");
			this.radioButtonAppentToFile.Name = "radioButtonAppentToFile";
			this.radioButtonAppentToFile.UseVisualStyleBackColor = true;
			// 
			// radioButtonOverwriteFile
			// 
			resources.ApplyResources(this.radioButtonOverwriteFile, "radioButtonOverwriteFile");
			this.radioButtonOverwriteFile.Checked = true;
			this.radioButtonOverwriteFile.Name = "radioButtonOverwriteFile";
			this.radioButtonOverwriteFile.TabStop = true;
			this.radioButtonOverwriteFile.UseVisualStyleBackColor = true;
			// 
			// FilePathEdit
			// 
			resources.ApplyResources(this.FilePathEdit, "FilePathEdit");
			// 
			// FilePathEdit - Button
			// 
			this.FilePathEdit.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("FilePathEdit.Button.Anchor")));
			this.FilePathEdit.Button.Location = ((System.Drawing.Point)(resources.GetObject("FilePathEdit.Button.Location")));
			this.FilePathEdit.Button.Name = "betEdit";
			this.FilePathEdit.Button.Size = ((System.Drawing.Size)(resources.GetObject("FilePathEdit.Button.Size")));
			this.FilePathEdit.Button.TabIndex = ((int)(resources.GetObject("FilePathEdit.Button.TabIndex")));
			this.FilePathEdit.Button.Text = resources.GetString("FilePathEdit.Button.Text");
			this.FilePathEdit.FolderMode = false;
			this.FilePathEdit.Name = "FilePathEdit";
			this.FilePathEdit.Path = "";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.radioButtonOverwriteFile);
			this.panel1.Controls.Add(this.radioButtonAppentToFile);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// AssistanceStepFileSettings
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.FilePathEdit);
			this.Controls.Add(this.labelFilePath);
			this.Name = "AssistanceStepFileSettings";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


	}
}
