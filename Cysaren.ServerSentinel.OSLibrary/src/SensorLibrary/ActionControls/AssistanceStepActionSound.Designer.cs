namespace Cysaren.SensorLibrary.ActionControls
{
    partial class AssistanceStepActionSound
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <inheritdoc/>
        public override object EditObject
        {
            get
            {
                return base.EditObject;
            }

            set
            {
                base.EditObject = value;

                Cysaren.ServerSentinel.OSLibrary.Actions.ActionPlayWav a = value as Cysaren.ServerSentinel.OSLibrary.Actions.ActionPlayWav;

                if (a != null)
                {
                    pathEditSoundFile.Path = a.SoundToPlay;
                }
            }
        }



        #region Component Designer generated code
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepActionSound));
            this.pathEditSoundFile = new Cysaren.Shell.PathEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonPlay = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pathEditSoundFile
            // 
            resources.ApplyResources(this.pathEditSoundFile, "pathEditSoundFile");
            this.pathEditSoundFile.Button.Location = ((System.Drawing.Point)(resources.GetObject("resource")));
            this.pathEditSoundFile.Button.Name = "resource2";
            this.pathEditSoundFile.Button.Size = ((System.Drawing.Size)(resources.GetObject("resource1")));
            this.pathEditSoundFile.Button.TabIndex = ((int)(resources.GetObject("resource3")));
            this.pathEditSoundFile.Button.Text = resources.GetString("resource4");
            this.tableLayoutPanel1.SetColumnSpan(this.pathEditSoundFile, 2);
            this.pathEditSoundFile.DefaultExt = null;
            this.pathEditSoundFile.FileFilter = null;
            this.pathEditSoundFile.FolderMode = false;
            this.pathEditSoundFile.Name = "resource";
            this.pathEditSoundFile.Path = "resource1";
            this.pathEditSoundFile.Change += new System.EventHandler(this.OnPathEditSoundFileChange);
            this.pathEditSoundFile.EditFieldKeyUp += new System.Windows.Forms.KeyEventHandler(this.OnPathEditSoundFileEditFieldChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "resource3";
            // 
            // buttonPlay
            // 
            resources.ApplyResources(this.buttonPlay, "buttonPlay");
            this.buttonPlay.Image = Cysaren.ServerSentinel.OSLibrary.Resources.ActionPlayWav.Type_IconSmall;
            this.buttonPlay.Name = "buttonPlay";
            this.buttonPlay.UseVisualStyleBackColor = true;
            this.buttonPlay.Click += new System.EventHandler(this.OnButtonPlayClick);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.buttonPlay, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pathEditSoundFile, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // AssistanceStepActionSound
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "resource";
            resources.ApplyResources(this, "$this");
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion
        #endregion

        private Cysaren.Shell.PathEdit pathEditSoundFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonPlay;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
