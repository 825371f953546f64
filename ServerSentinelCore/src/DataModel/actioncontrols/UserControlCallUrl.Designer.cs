namespace Cysaren.DataModel.actioncontrols
{
    /// <summary>
    /// A user control containing detail for a call URL sensor.
    /// </summary>
    partial class UserControlCallUrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.Label labelUrl;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.CheckBox checkBoxPersistContent;
        private System.Windows.Forms.Label labelDownload;
        private System.Windows.Forms.TextBox textBoxUrl;
        private Cysaren.Forms.UserControls.UserControlKilobyteSelector userControlKilobyteSelector1;
        private System.Windows.Forms.CheckBox checkBoxConnectionKeepAlive;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates the controls of the editor and lays them out from top to bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var layout = new System.Windows.Forms.FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Fill, FlowDirection = System.Windows.Forms.FlowDirection.TopDown, AutoScroll = true, WrapContents = false };
            this.textBoxPassword = new System.Windows.Forms.TextBox { Name = "textBoxPassword" };
            layout.Controls.Add(this.textBoxPassword);
            this.label2 = new System.Windows.Forms.Label { Name = "label2" };
            layout.Controls.Add(this.label2);
            this.labelUsername = new System.Windows.Forms.Label { Name = "labelUsername" };
            layout.Controls.Add(this.labelUsername);
            this.labelUrl = new System.Windows.Forms.Label { Name = "labelUrl" };
            layout.Controls.Add(this.labelUrl);
            this.textBoxUsername = new System.Windows.Forms.TextBox { Name = "textBoxUsername" };
            layout.Controls.Add(this.textBoxUsername);
            this.checkBoxPersistContent = new System.Windows.Forms.CheckBox { Name = "checkBoxPersistContent" };
            layout.Controls.Add(this.checkBoxPersistContent);
            this.labelDownload = new System.Windows.Forms.Label { Name = "labelDownload" };
            layout.Controls.Add(this.labelDownload);
            this.textBoxUrl = new System.Windows.Forms.TextBox { Name = "textBoxUrl" };
            layout.Controls.Add(this.textBoxUrl);
            this.userControlKilobyteSelector1 = new Cysaren.Forms.UserControls.UserControlKilobyteSelector { Name = "userControlKilobyteSelector1" };
            layout.Controls.Add(this.userControlKilobyteSelector1);
            this.checkBoxConnectionKeepAlive = new System.Windows.Forms.CheckBox { Name = "checkBoxConnectionKeepAlive" };
            layout.Controls.Add(this.checkBoxConnectionKeepAlive);
            this.Controls.Add(layout);
            this.Name = "UserControlCallUrl";
        }
    }
}
