/*
 * Sets up the form from its resources, including the help keyword, navigator and show-help flag on
 * a help provider; Dispose frees the components container if there is one.
 */
using System.ComponentModel;
namespace Cysaren.ServerSentinel.UsbLibrary.ActionControls {
    partial class AssistanceFormSwitchableSocket {
        private IContainer components;
        private Cysaren.DataModel.SentinelHelpProvider sentinelHelpProvider;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceFormSwitchableSocket));
            this.sentinelHelpProvider = new Cysaren.DataModel.SentinelHelpProvider();
            this.SuspendLayout();
            resources.ApplyResources(this.sentinelHelpProvider, "sentinelHelpProvider");
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ((System.Windows.Forms.HelpProvider)(this.sentinelHelpProvider)).SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            ((System.Windows.Forms.HelpProvider)(this.sentinelHelpProvider)).SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AssistanceFormSwitchableSocket";
            ((System.Windows.Forms.HelpProvider)(this.sentinelHelpProvider)).SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ResumeLayout(false);
        }
    }
}
