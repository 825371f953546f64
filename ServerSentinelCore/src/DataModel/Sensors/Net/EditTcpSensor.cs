/*
 * Edits a TCP connection sensor: the inherited sensor controls plus a panel with a host combo box
 * and a port box limited to 0 to 65535. Sensor property changes are pushed into the two controls
 * while SuppressUiChangeEvents is set, and user edits write back RemoteIp or RemotePort. The
 * controls' TextChanged and ValueChanged events go to OnUserChangeThroughUIControl, and
 * OnTextBoxKeyUp commits a value as soon as Enter is pressed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.DataModel.Editors;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cursors = System.Windows.Forms.Cursors;

namespace Cysaren.DataModel.Sensors.Net
{
    public partial class EditTCPSensor : EditExtendedSensor
    {
        private Control[] m_SentinelControls;

        #region Constructor

        public EditTCPSensor()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Implementation

        /// <summary>
        /// Enter here the sentinel controls that are directly 
        /// accessible when the derived dialog is created. Otherwise you might find
        /// that some controls, especially those in a different tab page can not
        /// be enumerated inside the constructor. This should be called in
        /// the OnInitializeDialog method
        /// </summary>
        public override Control[] SentinelControls
        {
            get
            {
                if (m_SentinelControls == null)
                {
                    // Built the same way as in the ICMP editor: the base controls are copied in
                    // order, the TCP options panel is appended as the last element, and the result
                    // is cached.
                    m_SentinelControls = new Control[base.SentinelControls.Length + 1];
                    Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
                    m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelTCPOptions;
                }
                return (m_SentinelControls);
            }
        }
        #endregion
        #region Events

        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            // Runs before the base handler and before the controls are refreshed from the sensor.
            CheckSettingsValid(false);
            base.OnSensorPropertyChanged(pSender, pArgs);
            var tcpSensor = SentinelObject as TCPSensor;
            if (tcpSensor == null) return;
            // Blocks write-back while the sensor values are shown. A RemotePort outside 0 to 65535
            // makes the NumericUpDown Value setter throw ArgumentOutOfRangeException.
            SuppressUiChangeEvents = true;
            comboBoxHost.Text = tcpSensor.RemoteIp;
            numericUpDownPort.Value = tcpSensor.RemotePort;
            SuppressUiChangeEvents = false;
        }

        protected override void OnUserChangeThroughUI(Object pSender)
        {
            base.OnUserChangeThroughUI(pSender);
            var tcpSensor = SentinelObject as TCPSensor;
            if (tcpSensor == null || SuppressUiChangeEvents) return;
            if (pSender == comboBoxHost)
                tcpSensor.RemoteIp = comboBoxHost.Text;
            else if (pSender == numericUpDownPort)
                tcpSensor.RemotePort = Convert.ToInt32(numericUpDownPort.Value); 
        }

        protected override void OnUserChangeThroughUIControl(Object pSender, EventArgs pArgs)
        {
            base.OnUserChangeThroughUIControl(pSender, pArgs);
        }

        private void OnTextBoxKeyUp(object pSender, KeyEventArgs pArgs)
        {
            // Only Return acts. It sends the sender through the same write-back path as a normal
            // edit.
            if (pArgs.KeyCode == Keys.Return)
                OnUserChangeThroughUI(pSender);
        }

        #endregion

        #region Dispose methods

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose, while the base class is
            // disposed in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTCPSensor));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            this.extendedPanelTCPOptions = new Cysaren.Forms.ExtendedPanel();
            this.labelUncHost = new System.Windows.Forms.Label();
            this.comboBoxHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
            this.extendedPanelTCPOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxHost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
            this.SuspendLayout();
            // 
            // extendedPanelTCPOptions
            // 
            resources.ApplyResources(this.extendedPanelTCPOptions, "extendedPanelTCPOptions");
            this.extendedPanelTCPOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelTCPOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Single;
            this.extendedPanelTCPOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelTCPOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelTCPOptions.CaptionFont = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelTCPOptions.CaptionSize = 20;
            this.extendedPanelTCPOptions.CaptionText = Cysaren.ServerSentinel.Core.Properties.Resources.TCPConnection;
            this.extendedPanelTCPOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelTCPOptions.Controls.Add(this.labelUncHost);
            this.extendedPanelTCPOptions.Controls.Add(this.comboBoxHost);
            this.extendedPanelTCPOptions.Controls.Add(this.labelPort);
            this.extendedPanelTCPOptions.Controls.Add(this.numericUpDownPort);
            this.extendedPanelTCPOptions.cornerSquare = 12;
            this.extendedPanelTCPOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelTCPOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelTCPOptions.graphicPath = graphicsPath1;
            this.extendedPanelTCPOptions.Name = "extendedPanelTCPOptions";
            this.extendedPanelTCPOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelTCPOptions.regionPath = graphicsPath2;
            // 
            // labelUncHost
            // 
            resources.ApplyResources(this.labelUncHost, "labelUncHost");
            this.labelUncHost.Name = "labelUncHost";
            // 
            // comboBoxHost
            // 
            resources.ApplyResources(this.comboBoxHost, "comboBoxHost");
            this.comboBoxHost.DropDownWidthAutoAdjust = false;
            this.comboBoxHost.FormattingEnabled = true;
            this.comboBoxHost.LowerCase = true;
            this.comboBoxHost.Name = "comboBoxHost";
            this.comboBoxHost.Sorted = true;
            this.comboBoxHost.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // labelPort
            // 
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            // 
            // numericUpDownPort
            // 
            resources.ApplyResources(this.numericUpDownPort, "numericUpDownPort");
            this.numericUpDownPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownPort.Name = "numericUpDownPort";
            this.numericUpDownPort.Value = new decimal(new int[] {
            161,
            0,
            0,
            0});
            this.numericUpDownPort.ValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // EditTCPSensor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelTCPOptions);
            this.MinimumSize = new System.Drawing.Size(148, 401);
            this.Name = "EditTCPSensor";
            this.Controls.SetChildIndex(this.extendedPanelTCPOptions, 0);
            this.extendedPanelTCPOptions.ResumeLayout(false);
            this.extendedPanelTCPOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxHost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
