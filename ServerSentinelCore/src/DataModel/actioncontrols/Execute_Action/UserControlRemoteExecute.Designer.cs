#pragma warning disable IDE1006 // Benennungsstile
namespace Cysaren.DataModel.actioncontrols.Execute_Action
{
	partial class UserControlRemoteExecute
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlRemoteExecute));
            this.labelArguments = new System.Windows.Forms.Label();
            this.labelDirectory = new System.Windows.Forms.Label();
            this.labelFilename = new System.Windows.Forms.Label();
            this.textBoxDirectory = new System.Windows.Forms.TextBox();
            this.textBoxFilename = new System.Windows.Forms.TextBox();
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
            // textBoxDirectory
            // 
            resources.ApplyResources(this.textBoxDirectory, "textBoxDirectory");
            this.textBoxDirectory.Name = "textBoxDirectory";
            // 
            // textBoxFilename
            // 
            resources.ApplyResources(this.textBoxFilename, "textBoxFilename");
            this.textBoxFilename.Name = "textBoxFilename";
            // 
            // variableTextEditor
            // 
            resources.ApplyResources(this.variableTextEditor, "variableTextEditor");
            this.variableTextEditor.MultiLine = false;
            this.variableTextEditor.Name = "variableTextEditor";
            // 
            // UserControlRemoteExecute
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelDirectory);
            this.Controls.Add(this.labelFilename);
            this.Controls.Add(this.textBoxDirectory);
            this.Controls.Add(this.variableTextEditor);
            this.Controls.Add(this.labelArguments);
            this.Controls.Add(this.textBoxFilename);
            this.Name = "UserControlRemoteExecute";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        private Cysaren.TemplateEngine.VariableTextEditor variableTextEditor;
        private System.Windows.Forms.Label labelArguments;
        private System.Windows.Forms.Label labelDirectory;
        private System.Windows.Forms.Label labelFilename;
        private System.Windows.Forms.TextBox textBoxDirectory;
        private System.Windows.Forms.TextBox textBoxFilename;
    }
}
#pragma warning restore IDE1006 // Benennungsstile
