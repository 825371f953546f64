namespace Cysaren.DataModel.actioncontrols
{
    partial class UserControlSetStatus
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

        #region Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlSetStatus));
            this.pictureBoxGreen = new System.Windows.Forms.PictureBox();
            this.radioButtonOK = new System.Windows.Forms.RadioButton();
            this.pictureBoxRed = new System.Windows.Forms.PictureBox();
            this.radioButtonError = new System.Windows.Forms.RadioButton();
            this.pictureBoxOrange = new System.Windows.Forms.PictureBox();
            this.radioButtonWarning = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOrange)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxGreen
            // 
            resources.ApplyResources(this.pictureBoxGreen, "pictureBoxGreen");
            this.pictureBoxGreen.Name = "pictureBoxGreen";
            this.pictureBoxGreen.TabStop = false;
            // 
            // radioButtonOK
            // 
            resources.ApplyResources(this.radioButtonOK, "radioButtonOK");
            this.radioButtonOK.Name = "radioButtonOK";
            this.radioButtonOK.TabStop = true;
            this.radioButtonOK.Text = global::Cysaren.ServerSentinel.Core.Properties.Resources.SensorStatusOK;
            this.radioButtonOK.UseVisualStyleBackColor = true;
            // 
            // pictureBoxRed
            // 
            resources.ApplyResources(this.pictureBoxRed, "pictureBoxRed");
            this.pictureBoxRed.Name = "pictureBoxRed";
            this.pictureBoxRed.TabStop = false;
            // 
            // radioButtonError
            // 
            resources.ApplyResources(this.radioButtonError, "radioButtonError");
            this.radioButtonError.Name = "radioButtonError";
            this.radioButtonError.TabStop = true;
            this.radioButtonError.Text = global::Cysaren.ServerSentinel.Core.Properties.Resources.SensorStatusERROR;
            this.radioButtonError.UseVisualStyleBackColor = true;
            // 
            // pictureBoxOrange
            // 
            resources.ApplyResources(this.pictureBoxOrange, "pictureBoxOrange");
            this.pictureBoxOrange.Name = "pictureBoxOrange";
            this.pictureBoxOrange.TabStop = false;
            // 
            // radioButtonWarning
            // 
            resources.ApplyResources(this.radioButtonWarning, "radioButtonWarning");
            this.radioButtonWarning.Name = "radioButtonWarning";
            this.radioButtonWarning.TabStop = true;
            this.radioButtonWarning.Text = global::Cysaren.ServerSentinel.Core.Properties.Resources.SensorStatusWARNING;
            this.radioButtonWarning.UseVisualStyleBackColor = true;
            // 
            // UserControlSetStatus
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioButtonError);
            this.Controls.Add(this.radioButtonWarning);
            this.Controls.Add(this.pictureBoxGreen);
            this.Controls.Add(this.pictureBoxRed);
            this.Controls.Add(this.radioButtonOK);
            this.Controls.Add(this.pictureBoxOrange);
            this.Name = "UserControlSetStatus";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOrange)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxGreen;
        private System.Windows.Forms.RadioButton radioButtonOK;
        private System.Windows.Forms.PictureBox pictureBoxRed;
        private System.Windows.Forms.RadioButton radioButtonError;
        private System.Windows.Forms.PictureBox pictureBoxOrange;
        private System.Windows.Forms.RadioButton radioButtonWarning;
    }
}
