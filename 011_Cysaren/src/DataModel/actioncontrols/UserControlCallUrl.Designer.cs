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
    }
}
