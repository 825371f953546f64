#pragma warning disable IDE1006 // Benennungsstile
namespace Cysaren.DataModel.actioncontrols.Execute_Action
{
	partial class UserControlLocalExecute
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlLocalExecute));
            this.labelArguments = new System.Windows.Forms.Label();
            this.labelDirectory = new System.Windows.Forms.Label();
            this.labelFilename = new System.Windows.Forms.Label();
            this.pathEditDirectory = new Cysaren.Shell.PathEdit();
            this.pathEditFilename = new Cysaren.Shell.PathEdit();
            this.variableTextEditor = new Cysaren.TemplateEngine.VariableTextEditor();
            this.SuspendLayout();
            // 
            // labelArguments
            // 
            resources.ApplyResources(this.labelArguments, "labelArguments");
            this.labelArguments.Name = "labelArguments";
            // 
            // labelDirectory
            // 
            resources.ApplyResources(this.labelDirectory, "labelDirectory");
            this.labelDirectory.Name = "labelDirectory";
            // 
            // labelFilename
            // 
            resources.ApplyResources(this.labelFilename, "labelFilename");
            this.labelFilename.Name = "labelFilename";
            // 
            // pathEditDirectory
            // 
            resources.ApplyResources(this.pathEditDirectory, "pathEditDirectory");
            // 
            // pathEditDirectory.Button
            // 
            this.pathEditDirectory.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pathEditDirectory.Button.Anchor")));
            this.pathEditDirectory.Button.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pathEditDirectory.Button.ImeMode")));
            this.pathEditDirectory.Button.Location = ((System.Drawing.Point)(resources.GetObject("pathEditDirectory.Button.Location")));
            this.pathEditDirectory.Button.Name = "Button";
            this.pathEditDirectory.Button.Size = ((System.Drawing.Size)(resources.GetObject("pathEditDirectory.Button.Size")));
            this.pathEditDirectory.Button.TabIndex = ((int)(resources.GetObject("pathEditDirectory.Button.TabIndex")));
            this.pathEditDirectory.Button.Text = resources.GetString("pathEditDirectory.Button.Text");
            this.pathEditDirectory.DefaultExt = null;
            this.pathEditDirectory.FileFilter = null;
            this.pathEditDirectory.FolderMode = true;
            this.pathEditDirectory.Name = "pathEditDirectory";
            this.pathEditDirectory.Path = "";
            // 
            // pathEditFilename
            // 
            resources.ApplyResources(this.pathEditFilename, "pathEditFilename");
            // 
            // pathEditFilename.Button
            // 
            this.pathEditFilename.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pathEditFilename.Button.Anchor")));
            this.pathEditFilename.Button.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pathEditFilename.Button.ImeMode")));
            this.pathEditFilename.Button.Location = ((System.Drawing.Point)(resources.GetObject("pathEditFilename.Button.Location")));
            this.pathEditFilename.Button.Name = "Button";
            this.pathEditFilename.Button.Size = ((System.Drawing.Size)(resources.GetObject("pathEditFilename.Button.Size")));
            this.pathEditFilename.Button.TabIndex = ((int)(resources.GetObject("pathEditFilename.Button.TabIndex")));
            this.pathEditFilename.Button.Text = resources.GetString("pathEditFilename.Button.Text");
            this.pathEditFilename.DefaultExt = null;
            this.pathEditFilename.FileFilter = null;
            this.pathEditFilename.FolderMode = false;
            this.pathEditFilename.Name = "pathEditFilename";
            this.pathEditFilename.Path = "";
            // 
            // variableTextEditor
            // 
            resources.ApplyResources(this.variableTextEditor, "variableTextEditor");
            this.variableTextEditor.MultiLine = false;
            this.variableTextEditor.Name = "variableTextEditor";
            // 
            // UserControlLocalExecute
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelDirectory);
            this.Controls.Add(this.pathEditDirectory);
            this.Controls.Add(this.labelArguments);
            this.Controls.Add(this.pathEditFilename);
            this.Controls.Add(this.labelFilename);
            this.Controls.Add(this.variableTextEditor);
            this.Name = "UserControlLocalExecute";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        private Cysaren.TemplateEngine.VariableTextEditor variableTextEditor;
        private System.Windows.Forms.Label labelArguments;
        private System.Windows.Forms.Label labelDirectory;
        private System.Windows.Forms.Label labelFilename;
        private Cysaren.Shell.PathEdit pathEditDirectory;
        private Cysaren.Shell.PathEdit pathEditFilename;
        
	}
}
#pragma warning restore IDE1006 // Benennungsstile
