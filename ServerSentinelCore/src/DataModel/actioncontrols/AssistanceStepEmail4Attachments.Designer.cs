namespace Cysaren.DataModel.actioncontrols
{
    partial class AssistanceStepEmail4Attachments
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepEmail4Attachments));
            this.listBoxFiles = new System.Windows.Forms.ListBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.PathEdit = new Cysaren.Shell.PathEdit();
            this.labelAttachments = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listBoxFiles
            // 
            resources.ApplyResources(this.listBoxFiles, "listBoxFiles");
            this.listBoxFiles.FormattingEnabled = true;
            this.listBoxFiles.Name = "listBoxFiles";
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.BackgroundImage = global::Cysaren.ServerSentinel.Core.Properties.Resources.delete;
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.OnButtonRemoveClick);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.BackgroundImage = global::Cysaren.ServerSentinel.Core.Properties.Resources.add;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.OnButtonAddClick);
            // 
            // PathEdit
            // 
            resources.ApplyResources(this.PathEdit, "PathEdit");
            // 
            // PathEdit.Button
            // 
            this.PathEdit.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PathEdit.Button.Anchor")));
            this.PathEdit.Button.Location = ((System.Drawing.Point)(resources.GetObject("PathEdit.Button.Location")));
            this.PathEdit.Button.Name = "Button";
            this.PathEdit.Button.Size = ((System.Drawing.Size)(resources.GetObject("PathEdit.Button.Size")));
            this.PathEdit.Button.TabIndex = ((int)(resources.GetObject("PathEdit.Button.TabIndex")));
            this.PathEdit.Button.Text = resources.GetString("PathEdit.Button.Text");
            this.PathEdit.DefaultExt = null;
            this.PathEdit.FileFilter = null;
            this.PathEdit.FolderMode = false;
            this.PathEdit.Name = "PathEdit";
            this.PathEdit.Path = "";
            // 
            // labelAttachments
            // 
            resources.ApplyResources(this.labelAttachments, "labelAttachments");
            this.labelAttachments.Name = "labelAttachments";
            // 
            // AssistanceStepEmail4Attachments
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelAttachments);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.listBoxFiles);
            this.Controls.Add(this.PathEdit);
            this.Name = "AssistanceStepEmail4Attachments";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox listBoxFiles;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonAdd;
        private Shell.PathEdit PathEdit;
        private System.Windows.Forms.Label labelAttachments;
    }
}
