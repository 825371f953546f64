/*
 * Creates the step's labels and two drop-down-list combo boxes and lays them out from resources.
 * Hooks the device box's Click and the remote resource's assembly request to handlers in the other
 * part of the class.
 */
using System;
using System.Windows.Forms;
namespace Cysaren.ServerSentinel.UsbLibrary.ActionControls {
    partial class AssistanceStepConfigureSignalLight {
        private System.ComponentModel.IContainer components;
        private ComboBoxClewareDevices comboBoxClewareDevices;
        private System.Windows.Forms.Label labelDevice;
        private System.Windows.Forms.Label labelWatchLightStatus;
        private Cysaren.DataModel.Components.LocalizableComboBox comboBoxStatus;
        private Cysaren.Utils.RemoteResource remoteResourceStatus;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepConfigureSignalLight));
            this.labelDevice = new System.Windows.Forms.Label();
            this.labelWatchLightStatus = new System.Windows.Forms.Label();
            this.comboBoxStatus = new Cysaren.DataModel.Components.LocalizableComboBox();
            this.remoteResourceStatus = new Cysaren.Utils.RemoteResource();
            this.comboBoxClewareDevices = new Cysaren.ServerSentinel.UsbLibrary.ComboBoxClewareDevices(this.components);
            this.SuspendLayout();
            resources.ApplyResources(this.labelDevice, "labelDevice");
            this.labelDevice.Name = "labelDevice";
            resources.ApplyResources(this.labelWatchLightStatus, "labelWatchLightStatus");
            this.labelWatchLightStatus.Name = "labelWatchLightStatus";
            resources.ApplyResources(this.comboBoxStatus, "comboBoxStatus");
            this.comboBoxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStatus.FormattingEnabled = true;
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.RemoteResource = null;
            this.remoteResourceStatus.RemoteAssembly += new System.EventHandler<Cysaren.Utils.RemoteResource.RemoteAssemblyEventArgs>(this.OnRemoteResourceStatusRemoteAssembly);
            resources.ApplyResources(this.comboBoxClewareDevices, "comboBoxClewareDevices");
            this.comboBoxClewareDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClewareDevices.DropDownWidthAutoAdjust = false;
            this.comboBoxClewareDevices.FormattingEnabled = true;
            this.comboBoxClewareDevices.Name = "comboBoxClewareDevices";
            this.comboBoxClewareDevices.Click += new System.EventHandler(this.OnComboBoxClewareDevicesClick);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxStatus);
            this.Controls.Add(this.labelWatchLightStatus);
            this.Controls.Add(this.labelDevice);
            this.Controls.Add(this.comboBoxClewareDevices);
            this.Name = "AssistanceStepConfigureSignalLight";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
