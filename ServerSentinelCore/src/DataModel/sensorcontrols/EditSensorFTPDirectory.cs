/*
 * Supplies the settings panel for a check on a remote transfer-server directory and adds it to the
 * inherited set of sentinel controls. When the check's properties change, every field is copied
 * into the controls while UI change events are suppressed, so loading does not echo back as user
 * edits. Each editable control's change event goes to one handler. That handler finds the sending
 * control by reference and writes only that value back to the check. Both directions do nothing
 * when the bound object is not an FTPDirectorySensor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Utils;
using Cysaren.Forms;
using log4net;

namespace Cysaren.DataModel.sensorcontrols
{
	public class EditSensorFTPDirectory : Cysaren.DataModel.Editors.EditExtendedSensor
	{
		/// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
		internal static string Ⴄ(int pOffset, long pSalt, int pKey, int pLength)
		{
			return string.Empty;
		}

		/// <summary>
		/// Built on first access and cached, so every read returns the same array instance.
		/// </summary>
		private Control[] m_SentinelControls;
		public override Control[] SentinelControls
		{
			get
			{
				if (m_SentinelControls == null)
				{
					// One extra slot at the end holds the FTP settings panel; for example, three
					// inherited controls give an array of four with the panel at index 3.
					m_SentinelControls = new Control[base.SentinelControls.Length + 1];
					Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
					m_SentinelControls[m_SentinelControls.Length - 1] = this.extendedPanelFTPSettings;
				}
				return m_SentinelControls;
			}
		}

		public EditSensorFTPDirectory() : base()
		{
			this.InitializeComponent();
		}

		protected override void OnSensorPropertyChanged (object pSender, PropertyChangedEventArgs pArgs)
		{
			base.OnSensorPropertyChanged (pSender, pArgs);

			Cysaren.DataModel.Sensors.FTPDirectorySensor ftpSensor = SentinelObject as Cysaren.DataModel.Sensors.FTPDirectorySensor;

			if (ftpSensor == null)
				return;

			// Setting control values raises their change events; the flag makes
			// OnUserChangeThroughUI return early, so the loaded values are not written back to the
			// sensor.
			this.SuppressUiChangeEvents = true;
		
			this.textBoxHost.Text = ftpSensor.Host;
			this.textBoxPath.Text = ftpSensor.Path;
			// NumericUpDown.Value throws ArgumentOutOfRangeException for a port outside the
			// control's range, which runs from the default minimum of 0 to the designer's maximum
			// of 65535.
			this.numericUpDownPort.Value = ftpSensor.Port;
			this.checkBoxUseSSL.Checked = ftpSensor.UseSSL;
			this.maskedTextBoxPassword.Text = ftpSensor.PasswordPlain;
			this.textBoxUsername.Text = ftpSensor.Username;
			this.enumComboBoxTransfermode.SelectedEnum = ftpSensor.TransferMode;
			
			this.SuppressUiChangeEvents = false;
		}

		protected override void OnUserChangeThroughUI (object pSender)
		{
			base.OnUserChangeThroughUI (pSender);

			Cysaren.DataModel.Sensors.FTPDirectorySensor ftpSensor = SentinelObject as Cysaren.DataModel.Sensors.FTPDirectorySensor;

			// The flag is checked after the base call, so the base handler still runs while values
			// are loading.
			if (this.SuppressUiChangeEvents)
				return;
			if (ftpSensor == null)
				return;

			// Only the property of the control that raised the event is copied; a sender that
			// matches none of these controls changes nothing.
			if ( (pSender == this.textBoxHost)) {
				ftpSensor.Host = this.textBoxHost.Text;
			} else if ( (pSender == this.textBoxPath)) {
				ftpSensor.Path = this.textBoxPath.Text;
			} else if ( (pSender == this.numericUpDownPort)) {
				ftpSensor.Port = (int)this.numericUpDownPort.Value;
			} else if ( (pSender == this.checkBoxUseSSL)) {
				ftpSensor.UseSSL = this.checkBoxUseSSL.Checked;
			} else if ( (pSender == this.textBoxUsername)) {
				ftpSensor.Username = this.textBoxUsername.Text;
			} else if ( (pSender == this.maskedTextBoxPassword)) {
				ftpSensor.PasswordPlain = this.maskedTextBoxPassword.Text;
			} else if ( (pSender == this.enumComboBoxTransfermode)) {
				ftpSensor.TransferMode = (LumiSoft.Net.FTP.FTP_TransferMode) this.enumComboBoxTransfermode.SelectedEnum;
			}
		}

		/// <summary>
		/// The designer wires the text, value, checked and selection change events of every
		/// editable control to this method.
		/// </summary>
		protected override void OnUserChangeThroughUIControl (object pSender, EventArgs pArgs)
		{
			base.OnUserChangeThroughUIControl (pSender, pArgs);
		}

		/// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private System.ComponentModel.IContainer components;
		private Cysaren.Forms.ExtendedPanel extendedPanelFTPSettings;
		private System.Windows.Forms.NumericUpDown numericUpDownPort;
		private System.Windows.Forms.TextBox textBoxHost;
		private System.Windows.Forms.Label labelHost;
		private System.Windows.Forms.Label labelPort;
		private System.Windows.Forms.Label labelPath;
		private System.Windows.Forms.TextBox textBoxPath;
		private System.Windows.Forms.CheckBox checkBoxUseSSL;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxPassword;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxUsername;
		private System.Windows.Forms.Label labelUsername;
		private Cysaren.Forms.EnumComboBox enumComboBoxTransfermode;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private RemoteResource remoteResourceFTP;
		#region Component Designer generated code

		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorFTPDirectory));
			System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
			this.extendedPanelFTPSettings = new Cysaren.Forms.ExtendedPanel();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.labelPassword = new System.Windows.Forms.Label();
			this.maskedTextBoxPassword = new System.Windows.Forms.MaskedTextBox();
			this.textBoxPath = new System.Windows.Forms.TextBox();
			this.labelUsername = new System.Windows.Forms.Label();
			this.labelHost = new System.Windows.Forms.Label();
			this.labelPort = new System.Windows.Forms.Label();
			this.textBoxUsername = new System.Windows.Forms.TextBox();
			this.labelPath = new System.Windows.Forms.Label();
			this.enumComboBoxTransfermode = new Cysaren.Forms.EnumComboBox();
			this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
			this.checkBoxUseSSL = new System.Windows.Forms.CheckBox();
			this.textBoxHost = new System.Windows.Forms.TextBox();
			this.remoteResourceFTP = new Cysaren.Utils.RemoteResource();
			this.extendedPanelFTPSettings.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
			this.SuspendLayout();
			// 
			// extendedPanelFTPSettings
			// 
			this.extendedPanelFTPSettings.BorderColor = System.Drawing.Color.Gray;
			this.extendedPanelFTPSettings.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.All;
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
			this.tableLayoutPanel.Controls.Add(this.labelPassword, 0, 6);
			this.tableLayoutPanel.Controls.Add(this.maskedTextBoxPassword, 1, 6);
			this.tableLayoutPanel.Controls.Add(this.textBoxPath, 1, 2);
			this.tableLayoutPanel.Controls.Add(this.labelUsername, 0, 5);
			this.tableLayoutPanel.Controls.Add(this.labelHost, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.labelPort, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.textBoxUsername, 1, 5);
			this.tableLayoutPanel.Controls.Add(this.labelPath, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.enumComboBoxTransfermode, 0, 4);
			this.tableLayoutPanel.Controls.Add(this.numericUpDownPort, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.checkBoxUseSSL, 0, 3);
			this.tableLayoutPanel.Controls.Add(this.textBoxHost, 1, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// labelPassword
			// 
			resources.ApplyResources(this.labelPassword, "labelPassword");
			this.labelPassword.Name = "labelPassword";
			// 
			// maskedTextBoxPassword
			// 
			resources.ApplyResources(this.maskedTextBoxPassword, "maskedTextBoxPassword");
			this.maskedTextBoxPassword.Name = "maskedTextBoxPassword";
			this.maskedTextBoxPassword.UseSystemPasswordChar = true;
			this.maskedTextBoxPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// textBoxPath
			// 
			resources.ApplyResources(this.textBoxPath, "textBoxPath");
			this.textBoxPath.Name = "textBoxPath";
			this.textBoxPath.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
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
			// labelPath
			// 
			resources.ApplyResources(this.labelPath, "labelPath");
			this.labelPath.Name = "labelPath";
			// 
			// enumComboBoxTransfermode
			// 
			this.tableLayoutPanel.SetColumnSpan(this.enumComboBoxTransfermode, 2);
			resources.ApplyResources(this.enumComboBoxTransfermode, "enumComboBoxTransfermode");
			this.enumComboBoxTransfermode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.enumComboBoxTransfermode.DropDownWidthAutoAdjust = false;
			this.enumComboBoxTransfermode.EnumType = typeof(LumiSoft.Net.FTP.FTP_TransferMode);
			this.enumComboBoxTransfermode.FormattingEnabled = true;
			this.enumComboBoxTransfermode.Items.AddRange(new object[] {
            resources.GetString("enumComboBoxTransfermode.Items"),
            resources.GetString("enumComboBoxTransfermode.Items1")});
			this.enumComboBoxTransfermode.Name = "enumComboBoxTransfermode";
			this.enumComboBoxTransfermode.SelectedEnumAsText = null;
			this.enumComboBoxTransfermode.SelectedValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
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
			// remoteResourceFTP
			// 
			this.remoteResourceFTP.StringResourceBasename = "Cysaren.DataModel.sensorcontrols.EditSensorFTPDirectory";
			// 
			// EditSensorFTPDirectory
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.extendedPanelFTPSettings);
			this.Name = "EditSensorFTPDirectory";
			this.Controls.SetChildIndex(this.extendedPanelFTPSettings, 0);
			this.extendedPanelFTPSettings.ResumeLayout(false);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
