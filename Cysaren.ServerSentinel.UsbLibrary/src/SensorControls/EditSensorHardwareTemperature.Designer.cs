using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.Forms;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.ServerSentinel.UsbLibrary.Sensors;
using Cysaren.ServerSentinel.UsbLibrary.Properties;
using Cysaren.DataModel.Editors;

namespace Cysaren.ServerSentinel.UsbLibrary.SensorControls
{
    public partial class EditSensorHardwareTemperature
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorHardwareTemperature));
            this.labelUsername = new System.Windows.Forms.Label();
            this.extendedPanelClewareOptions = new Cysaren.Forms.ExtendedPanel();
            this.comboBoxClewareDevices = new Cysaren.ServerSentinel.UsbLibrary.ComboBoxClewareDevices(this.components);
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            this.extendedPanelClewareOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            // 
            // extendedPanelClewareOptions
            // 
            this.extendedPanelClewareOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelClewareOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Top;
            this.extendedPanelClewareOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelClewareOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelClewareOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelClewareOptions.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelClewareOptions, "extendedPanelClewareOptions");
            this.extendedPanelClewareOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelClewareOptions.Controls.Add(this.labelUsername);
            this.extendedPanelClewareOptions.Controls.Add(this.comboBoxClewareDevices);
            this.extendedPanelClewareOptions.cornerSquare = 13;
            this.extendedPanelClewareOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelClewareOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelClewareOptions.graphicPath = graphicsPath1;
            this.extendedPanelClewareOptions.Name = "extendedPanelClewareOptions";
            this.extendedPanelClewareOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelClewareOptions.regionPath = graphicsPath2;
            // 
            // comboBoxClewareDevices
            // 
            resources.ApplyResources(this.comboBoxClewareDevices, "comboBoxClewareDevices");
            this.comboBoxClewareDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClewareDevices.DropDownWidthAutoAdjust = false;
            this.comboBoxClewareDevices.FormattingEnabled = true;
            this.comboBoxClewareDevices.Name = "comboBoxClewareDevices";
            this.comboBoxClewareDevices.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxClewareDevicesSelectedIndexChanged);
            this.comboBoxClewareDevices.Click += new System.EventHandler(this.OnComboBoxClewareDevicesClick);
            // 
            // EditSensorHardwareTemperature
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelClewareOptions);
            this.Name = "EditSensorHardwareTemperature";
            this.Controls.SetChildIndex(this.extendedPanelClewareOptions, 0);
            this.extendedPanelClewareOptions.ResumeLayout(false);
            this.extendedPanelClewareOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelUsername;
        private Cysaren.Forms.ExtendedPanel extendedPanelClewareOptions;
        private Cysaren.ServerSentinel.UsbLibrary.ComboBoxClewareDevices comboBoxClewareDevices;
    }
}
