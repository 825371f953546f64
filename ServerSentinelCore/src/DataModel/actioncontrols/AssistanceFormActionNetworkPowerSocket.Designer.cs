namespace Cysaren.DataModel.actioncontrols
{
    using System.ComponentModel;

    public partial class AssistanceFormActionNetworkPowerSocket
    {
        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"> <c>true</c> if managed resources should be disposed; otherwise, <c>false</c> . </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::Cysaren.DataModel.actioncontrols.AssistanceFormActionTCP));
            this.sentinelHelpProvider = new SentinelHelpProvider();
            this.SuspendLayout();
            // 
            // sentinelHelpProvider
            // 
            resources.ApplyResources(this.sentinelHelpProvider, "sentinelHelpProvider");
            // 
            // AssistanceFormActionNetworkPowerSocket
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AssistanceFormActionNetworkPowerSocket";
            this.sentinelHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("sentinelHelpProvider.ShowHelp"))));
            this.sentinelHelpProvider.SetHelpKeyword(this, resources.GetString("sentinelHelpProvider.HelpKeyword"));
            this.sentinelHelpProvider.SetHelpNavigator(this, ((global::System.Windows.Forms.HelpNavigator)(resources.GetObject("sentinelHelpProvider.HelpNavigator"))));
            this.ResumeLayout(false);

        }

        #endregion

        private SentinelHelpProvider sentinelHelpProvider;
    }
}
