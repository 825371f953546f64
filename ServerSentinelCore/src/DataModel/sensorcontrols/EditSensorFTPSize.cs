/*
 * Shows an FTP size sensor's settings in a panel of controls and keeps the controls and the sensor
 * in step in both directions. When the sensor raises a property change, OnSensorPropertyChanged
 * copies every sensor value into the controls while SuppressUiChangeEvents is set, so the change
 * events those assignments fire are not written back. When the user edits a control, its change
 * event reaches OnUserChangeThroughUIControl, which passes the sender to OnUserChangeThroughUI,
 * and that method writes only the matching sensor property. SentinelControls exposes the FTP panel
 * alongside the controls the base editor already provides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using LumiSoft.Net.FTP;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Cysaren.Utils;
using Cysaren.Forms;
using Cysaren.DataModel.Editors;

namespace Cysaren.DataModel.sensorcontrols
{
    /// <summary>
    /// Editor for an FTP size sensor that adds one settings panel to the base editor and mirrors
    /// eight sensor properties between that panel's controls and SentinelObject.
    /// </summary>
    public class EditSensorFTPSize : EditExtendedSensor
    {
        /// <summary>
        /// Built on the first read of SentinelControls and reused on every later read.
        /// </summary>
        private Control[] m_SentinelControls;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the table of FTP controls; the same instance is a child of this editor and also
        /// the last element of the SentinelControls array.
        /// </summary>
        private Cysaren.Forms.ExtendedPanel extendedPanelFTPSettings;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label labelPassword;
        /// <summary>
        /// Bound to the sensor's Path property in both directions.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxFile;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxPassword;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.Label labelHost;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.TextBox textBoxUsername;
        /// <summary>
        /// Lists values of FTP_TransferMode; its SelectedEnum is cast back to that enum when
        /// written to the sensor's TransferMode.
        /// </summary>
        private Cysaren.Forms.EnumComboBox enumComboBoxConnectionMode;
        /// <summary>
        /// Its Maximum is set to 65535 in InitializeComponent, and the sensor's int Port passes
        /// through decimal in both directions.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownPort;
        private System.Windows.Forms.CheckBox checkBoxUseSSL;
        private System.Windows.Forms.TextBox textBoxHost;
        private System.Windows.Forms.CheckBox checkBoxPersistContent;
        private System.Windows.Forms.Label labelConnectionMode;

        /// <summary>
        /// InitializeComponent must run here so extendedPanelFTPSettings exists before
        /// SentinelControls first copies it into the cached array; read earlier, the last slot
        /// would be cached as null.
        /// </summary>
        public EditSensorFTPSize()
        {
            InitializeComponent();
        }

        public override Control[] SentinelControls
        {
            get
            {
                // The array is built only once, so later changes to base.SentinelControls are not
                // seen by later reads.
                if (m_SentinelControls == null)
                {
                    // Holds one slot more than the base list: for example, 3 base controls give an
                    // array of 4, with the FTP panel at index 3.
                    m_SentinelControls = new Control[base.SentinelControls.Length + 1];
                    // Copies the base controls' references in their original order.
                    Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
                    m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelFTPSettings;
                }
                return m_SentinelControls;
            }
        }

        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            // The base handler runs before any control here is touched.
            base.OnSensorPropertyChanged(pSender, pArgs);

            // Any other sensor type leaves the controls unchanged.
            ServerSentinel.Core.Sensors.FTPSizeSensor tSensor = SentinelObject as ServerSentinel.Core.Sensors.FTPSizeSensor;
            // Returning here leaves SuppressUiChangeEvents as it was.
            if (tSensor == null)
                return;

            // Setting Text, Checked, Value or SelectedEnum below raises the handlers wired in
            // InitializeComponent, and this flag makes OnUserChangeThroughUI return before it
            // writes the same values back.
            SuppressUiChangeEvents = true;

            textBoxHost.Text = tSensor.Host;
            textBoxFile.Text = tSensor.Path;
            // NumericUpDown throws if the port lies outside its Minimum to Maximum range, whose
            // upper end is 65535.
            numericUpDownPort.Value = tSensor.Port;
            checkBoxUseSSL.Checked = tSensor.UseSSL;
            // The box is filled from PasswordPlain, and user edits are written to PasswordPlain.
            maskedTextBoxPassword.Text = tSensor.PasswordPlain;
            textBoxUsername.Text = tSensor.Username;
            checkBoxPersistContent.Checked = tSensor.PersistContent;
            // SelectedEnum takes the sensor's FTP_TransferMode value, which matches the EnumType
            // set on this combo box.
            enumComboBoxConnectionMode.SelectedEnum = tSensor.TransferMode;

            // If an assignment above throws, this line is not reached and the flag stays set, so
            // later user edits are not written to the sensor.
            SuppressUiChangeEvents = false;
        }

        protected override void OnUserChangeThroughUI(object pSender)
        {
            base.OnUserChangeThroughUI(pSender);

            ServerSentinel.Core.Sensors.FTPSizeSensor tSensor = SentinelObject as ServerSentinel.Core.Sensors.FTPSizeSensor;
            // The base call still runs for suppressed changes, and only the write to the sensor is
            // skipped.
            if (SuppressUiChangeEvents || tSensor == null)
                return;

            // The sender is matched by reference, so each event updates exactly one sensor
            // property, and a sender not listed here changes nothing.
            if (pSender == textBoxHost)
                tSensor.Host = textBoxHost.Text;
            else if (pSender == textBoxFile)
                tSensor.Path = textBoxFile.Text;
            else if (pSender == numericUpDownPort)
                tSensor.Port = (int)numericUpDownPort.Value;
            else if (pSender == checkBoxUseSSL)
                tSensor.UseSSL = checkBoxUseSSL.Checked;
            else if (pSender == textBoxUsername)
                tSensor.Username = textBoxUsername.Text;
            else if (pSender == maskedTextBoxPassword)
                tSensor.PasswordPlain = maskedTextBoxPassword.Text;
            else if (pSender == checkBoxPersistContent)
                tSensor.PersistContent = checkBoxPersistContent.Checked;
            else if (pSender == enumComboBoxConnectionMode)
                tSensor.TransferMode = (FTP_TransferMode)enumComboBoxConnectionMode.SelectedEnum;
        }

        /// <summary>
        /// Shared handler for every control's change event, and it drops the event arguments.
        /// </summary>
        protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
        {
            OnUserChangeThroughUI(pSender);
        }

        /// <summary>
        /// Creates the controls and takes their text, sizes and positions from the resource file.
        /// It places label and input pairs in rows 0 to 7 of the table, with both check boxes
        /// spanning the two columns. Each of the eight input controls gets
        /// OnUserChangeThroughUIControl attached only after its starting values are applied, so
        /// building the form writes nothing to a sensor. SetChildIndex 0 puts the FTP panel at the
        /// front of this editor's z-order.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditSensorFTPSize));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            this.extendedPanelFTPSettings = new Cysaren.Forms.ExtendedPanel();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxPersistContent = new System.Windows.Forms.CheckBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.labelPath = new System.Windows.Forms.Label();
            this.maskedTextBoxPassword = new System.Windows.Forms.MaskedTextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.labelHost = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
            this.checkBoxUseSSL = new System.Windows.Forms.CheckBox();
            this.textBoxHost = new System.Windows.Forms.TextBox();
            this.enumComboBoxConnectionMode = new Cysaren.Forms.EnumComboBox();
            this.labelConnectionMode = new System.Windows.Forms.Label();
            this.extendedPanelFTPSettings.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
            this.SuspendLayout();
            // 
            // extendedPanelFTPSettings
            // 
            this.extendedPanelFTPSettings.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelFTPSettings.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.TopLeft;
            this.extendedPanelFTPSettings.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelFTPSettings.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelFTPSettings.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelFTPSettings.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelFTPSettings, "extendedPanelFTPSettings");
            this.extendedPanelFTPSettings.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelFTPSettings.Controls.Add(this.tableLayoutPanel);
            this.extendedPanelFTPSettings.cornerSquare = 13;
            this.extendedPanelFTPSettings.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelFTPSettings.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelFTPSettings.graphicPath = graphicsPath1;
            this.extendedPanelFTPSettings.Name = "extendedPanelFTPSettings";
            this.extendedPanelFTPSettings.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelFTPSettings.regionPath = graphicsPath2;
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.checkBoxPersistContent, 0, 7);
            this.tableLayoutPanel.Controls.Add(this.labelPassword, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.textBoxFile, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.labelPath, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.maskedTextBoxPassword, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.labelUsername, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.labelHost, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.labelPort, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.textBoxUsername, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.numericUpDownPort, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.checkBoxUseSSL, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.textBoxHost, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.enumComboBoxConnectionMode, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.labelConnectionMode, 0, 4);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // checkBoxPersistContent
            // 
            resources.ApplyResources(this.checkBoxPersistContent, "checkBoxPersistContent");
            this.tableLayoutPanel.SetColumnSpan(this.checkBoxPersistContent, 2);
            this.checkBoxPersistContent.Name = "checkBoxPersistContent";
            this.checkBoxPersistContent.UseVisualStyleBackColor = true;
            this.checkBoxPersistContent.CheckedChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // textBoxFile
            // 
            resources.ApplyResources(this.textBoxFile, "textBoxFile");
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // labelPath
            // 
            resources.ApplyResources(this.labelPath, "labelPath");
            this.labelPath.Name = "labelPath";
            // 
            // maskedTextBoxPassword
            // 
            resources.ApplyResources(this.maskedTextBoxPassword, "maskedTextBoxPassword");
            this.maskedTextBoxPassword.Name = "maskedTextBoxPassword";
            this.maskedTextBoxPassword.UseSystemPasswordChar = true;
            this.maskedTextBoxPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            // 
            // labelHost
            // 
            resources.ApplyResources(this.labelHost, "labelHost");
            this.labelHost.Name = "labelHost";
            // 
            // labelPort
            // 
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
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
            100,
            0,
            0,
            0});
            this.numericUpDownPort.ValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // checkBoxUseSSL
            // 
            resources.ApplyResources(this.checkBoxUseSSL, "checkBoxUseSSL");
            this.tableLayoutPanel.SetColumnSpan(this.checkBoxUseSSL, 2);
            this.checkBoxUseSSL.Name = "checkBoxUseSSL";
            this.checkBoxUseSSL.UseVisualStyleBackColor = true;
            this.checkBoxUseSSL.CheckedChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // textBoxHost
            // 
            resources.ApplyResources(this.textBoxHost, "textBoxHost");
            this.textBoxHost.Name = "textBoxHost";
            this.textBoxHost.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // enumComboBoxConnectionMode
            // 
            this.enumComboBoxConnectionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enumComboBoxConnectionMode.DropDownWidthAutoAdjust = false;
            this.enumComboBoxConnectionMode.EnumType = typeof(LumiSoft.Net.FTP.FTP_TransferMode);
            this.enumComboBoxConnectionMode.FormattingEnabled = true;
            this.enumComboBoxConnectionMode.Items.AddRange(new object[] {
            resources.GetString("enumComboBoxConnectionMode.Items"),
            resources.GetString("enumComboBoxConnectionMode.Items1")});
            resources.ApplyResources(this.enumComboBoxConnectionMode, "enumComboBoxConnectionMode");
            this.enumComboBoxConnectionMode.Name = "enumComboBoxConnectionMode";
            this.enumComboBoxConnectionMode.RemoteResource = null;
            this.enumComboBoxConnectionMode.SelectedEnumAsText = null;
            this.enumComboBoxConnectionMode.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // labelConnectionMode
            // 
            resources.ApplyResources(this.labelConnectionMode, "labelConnectionMode");
            this.labelConnectionMode.Name = "labelConnectionMode";
            // 
            // EditSensorFTPSize
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelFTPSettings);
            this.Name = "EditSensorFTPSize";
            this.Controls.SetChildIndex(this.extendedPanelFTPSettings, 0);
            this.extendedPanelFTPSettings.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// components is disposed only when disposing is true, while base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
