namespace Cysaren.DataModel.actioncontrols
{
    partial class AssistanceFormExecuteAction
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SentinelHelpProvider sentinelHelpProvider;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceFormExecuteAction));
            this.sentinelHelpProvider = new SentinelHelpProvider();
            this.SuspendLayout();
            // 
            // sentinelHelpProvider
            // 
            resources.ApplyResources(this.sentinelHelpProvider, "sentinelHelpProvider");
            // 
            // AssistanceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AssistanceForm";
            this.sentinelHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.sentinelHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.sentinelHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ResumeLayout(false);

        }

        #endregion
    }
}
