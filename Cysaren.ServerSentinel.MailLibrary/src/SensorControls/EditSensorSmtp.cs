/*
 * Edits an SMTP sensor's settings in Windows Forms controls and writes each user edit straight
 * back to the sensor. OnSensorPropertyChanged copies the sensor's values into the controls while
 * SuppressUiChangeEvents is raised, so the change events those assignments fire are not written
 * back. OnUserChangeThroughUI works out which control changed and sets only the matching sensor
 * property. It also keeps two controls in step: the credential fields follow the authentication
 * checkbox, and the port follows the SSL mode. SentinelControls adds the options panel to the
 * controls the base editor already exposes.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Cysaren.ServerSentinel.MailLibrary.Sensors;

using Cysaren.Utils;

namespace Cysaren.ServerSentinel.MailLibrary.SensorControls
{
	/// <summary>
	/// Editor for the settings of an SMTP sensor.
	/// </summary>
	public class EditSensorSmtp : Cysaren.DataModel.Editors.EditExtendedSensor
	{
		/// <summary>
		/// Cached result of SentinelControls, built on the first get and reused afterwards.
		/// </summary>
		private Control[] m_SentinelControls;

		public override System.Windows.Forms.Control[] SentinelControls
		{
			get
			{
				if( m_SentinelControls == null )
				{
					// One slot more than the base list, so the options panel goes last: with 3
					// base controls the array has 4 and the panel sits at index 3. Because the
					// array is cached, later changes to the base list are not picked up.
					m_SentinelControls = new Control[ base.SentinelControls.Length + 1 ];
					base.SentinelControls.CopyTo( m_SentinelControls, 0 );
					m_SentinelControls[ m_SentinelControls.Length - 1 ] = this.extendedPanelSmtpOptions;
				}

				return m_SentinelControls;
			}
		}


		#region CLASS METHODS

		/// <summary>
		/// Default constructor
		/// </summary>
		public EditSensorSmtp() : base()
		{
			//
			// Required designer support
			//
			this.InitializeComponent();

			// Set here because InitializeComponent assigns null to EnumType, so the combo can list
			// the SslMode values only after this line.
			this.enumComboBoxSslMode.EnumType = typeof( LumiSoft.Net.SslMode );
			this.enumComboBoxSslMode.RemoteResource = Cysaren.DataModel.Utils.RemoteResourceHelper.RemoteResourceInstance;
		}

		#endregion


		#region BASE CLASS IMPLEMENTATION

		/// <summary>
		/// Release all resources acquired from outside
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing)
		{
			if( disposing )
			{
				if( components != null ) components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Update UI when sentinel object property changes
		/// </summary>
		/// <param name="pSender"></param>
		/// <param name="pArgs"></param>
		protected override void OnSensorPropertyChanged( object pSender, PropertyChangedEventArgs pArgs )
		{
			// Call base class implementation
			base.OnSensorPropertyChanged (pSender, pArgs);

			// Any other sentinel type leaves the SMTP controls unchanged.
			SmtpSensor smtpSensor = this.SentinelObject as SmtpSensor;
			if( smtpSensor == null )
				return;

			// Each assignment below fires the control's change event. Without suppression, those
			// values would be written back to the sensor, and setting the SSL mode could move the
			// port.
			base.SuppressUiChangeEvents = true;

			this.textBoxUsername.Text = smtpSensor.Username;
			this.textBoxPassword.Text = smtpSensor.PasswordPlain;
			this.comboBoxRemoteHost.Text = smtpSensor.RemoteHost;
			this.numericUpDownRemotePort.Value = smtpSensor.RemotePort;
			this.checkBoxUseAuthentication.Checked = smtpSensor.UseAuthentication;
			this.textBoxRegisteredDnsHost.Text = smtpSensor.RegisteredDnsHostname;
			this.enumComboBoxSslMode.SelectedEnum = smtpSensor.SslMode;

			// The username and password fields can be edited only while authentication is on.
			this.textBoxPassword.Enabled = this.textBoxUsername.Enabled = smtpSensor.UseAuthentication;

			base.SuppressUiChangeEvents = false;
		}

		/// <summary>
		/// Handles child control's TextChanged events.
		/// </summary>
		/// <param name="pSender"></param>
		protected override void OnUserChangeThroughUI( object pSender )
		{
			// Call base class implementation
			base.OnUserChangeThroughUI( pSender );

			SmtpSensor smtpSensor = this.SentinelObject as SmtpSensor;
			// Returns during a load from the sensor, so values pushed by OnSensorPropertyChanged
			// are not written back.
			if( base.SuppressUiChangeEvents || smtpSensor == null )
				return;

			if( pSender == null )
				return;

			if( pSender == this.textBoxUsername )
			{
				smtpSensor.Username = this.textBoxUsername.Text;
			}
			else if( pSender == this.textBoxPassword )
			{
				smtpSensor.PasswordPlain = this.textBoxPassword.Text;
			}
			else if( pSender == this.comboBoxRemoteHost )
			{
				smtpSensor.RemoteHost = this.comboBoxRemoteHost.Text;
			}
			else if( pSender == this.numericUpDownRemotePort )
			{
				smtpSensor.RemotePort = (int) this.numericUpDownRemotePort.Value;
			}
			else if( pSender == this.checkBoxUseAuthentication )
			{
				smtpSensor.UseAuthentication = this.checkBoxUseAuthentication.Checked;
				// Keeps the credential fields in step with the checkbox, matching the load path.
				this.textBoxPassword.Enabled = this.textBoxUsername.Enabled = smtpSensor.UseAuthentication;
			}
			else if( pSender == this.textBoxRegisteredDnsHost )
			{
				smtpSensor.RegisteredDnsHostname = this.textBoxRegisteredDnsHost.Text;
			}
			else if( pSender == this.enumComboBoxSslMode )
			{
				smtpSensor.SslMode = (LumiSoft.Net.SslMode) this.enumComboBoxSslMode.SelectedEnum;
				switch( smtpSensor.SslMode )
				{
				case LumiSoft.Net.SslMode.SSL:
					// Only swaps the plain default for the secure one, so a custom port such as
					// 2525 is kept when SSL is chosen.
					if( this.numericUpDownRemotePort.Value == LumiSoft.Net.WellKnownPorts.SMTP )
					{
						this.numericUpDownRemotePort.Value = LumiSoft.Net.WellKnownPorts.SMTP_SSL;
					}
					break;

				// Every mode other than SSL counts as plain here. It reverses the swap only if the
				// port still holds the secure default.
				default:
					if( this.numericUpDownRemotePort.Value == LumiSoft.Net.WellKnownPorts.SMTP_SSL )
					{
						this.numericUpDownRemotePort.Value = LumiSoft.Net.WellKnownPorts.SMTP;
					}
					break;
				}
			}
		}

		#endregion


		#region PRIVATE MEMBERS

		private System.Windows.Forms.ToolTip toolTipsSmtp;
		private IContainer components;
		
		private TextBox textBoxUsername;
		private TextBox textBoxPassword;
		private Label labelUsername;
		private Label labelPassword;
		private NumericUpDown numericUpDownRemotePort;
		private Label labelRemoteHost;
		private Label labelRemotePort;
		private CheckBox checkBoxUseAuthentication;
		private TextBox textBoxRegisteredDnsHost;
		private Label labelRegisteredDNS;
		private Cysaren.Forms.EnumComboBox enumComboBoxSslMode;
		private Label labelSslMode;
		private Cysaren.Forms.ExtendedPanel extendedPanelSmtpOptions;
		private Cysaren.DataModel.UserControls.ServerComputerComboBox comboBoxRemoteHost;
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorSmtp));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            this.toolTipsSmtp = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxRegisteredDnsHost = new System.Windows.Forms.TextBox();
            this.enumComboBoxSslMode = new Cysaren.Forms.EnumComboBox();
            this.checkBoxUseAuthentication = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.comboBoxRemoteHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.numericUpDownRemotePort = new System.Windows.Forms.NumericUpDown();
            this.labelSslMode = new System.Windows.Forms.Label();
            this.labelRegisteredDNS = new System.Windows.Forms.Label();
            this.labelRemotePort = new System.Windows.Forms.Label();
            this.labelRemoteHost = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelUsername = new System.Windows.Forms.Label();
            this.extendedPanelSmtpOptions = new Cysaren.Forms.ExtendedPanel();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxRemoteHost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemotePort)).BeginInit();
            this.extendedPanelSmtpOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxRegisteredDnsHost
            // 
            resources.ApplyResources(this.textBoxRegisteredDnsHost, "textBoxRegisteredDnsHost");
            this.textBoxRegisteredDnsHost.Name = "textBoxRegisteredDnsHost";
            this.toolTipsSmtp.SetToolTip(this.textBoxRegisteredDnsHost, resources.GetString("textBoxRegisteredDnsHost.ToolTip"));
            this.textBoxRegisteredDnsHost.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // enumComboBoxSslMode
            // 
            resources.ApplyResources(this.enumComboBoxSslMode, "enumComboBoxSslMode");
            this.enumComboBoxSslMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enumComboBoxSslMode.EnumType = null;
            this.enumComboBoxSslMode.FormattingEnabled = true;
            this.enumComboBoxSslMode.Name = "enumComboBoxSslMode";
            this.enumComboBoxSslMode.RemoteResource = null;
            this.enumComboBoxSslMode.SelectedEnumAsText = null;
            this.toolTipsSmtp.SetToolTip(this.enumComboBoxSslMode, resources.GetString("enumComboBoxSslMode.ToolTip"));
            this.enumComboBoxSslMode.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // checkBoxUseAuthentication
            // 
            resources.ApplyResources(this.checkBoxUseAuthentication, "checkBoxUseAuthentication");
            this.checkBoxUseAuthentication.Name = "checkBoxUseAuthentication";
            this.toolTipsSmtp.SetToolTip(this.checkBoxUseAuthentication, resources.GetString("checkBoxUseAuthentication.ToolTip"));
            this.checkBoxUseAuthentication.UseVisualStyleBackColor = true;
            this.checkBoxUseAuthentication.CheckStateChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.toolTipsSmtp.SetToolTip(this.textBoxPassword, resources.GetString("textBoxPassword.ToolTip"));
            this.textBoxPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
            this.textBoxUsername.Name = "textBoxUsername";
            this.toolTipsSmtp.SetToolTip(this.textBoxUsername, resources.GetString("textBoxUsername.ToolTip"));
            this.textBoxUsername.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // comboBoxRemoteHost
            // 
            resources.ApplyResources(this.comboBoxRemoteHost, "comboBoxRemoteHost");
            this.comboBoxRemoteHost.FormattingEnabled = true;
            this.comboBoxRemoteHost.LowerCase = true;
            this.comboBoxRemoteHost.Name = "comboBoxRemoteHost";
            this.comboBoxRemoteHost.Sorted = true;
            this.toolTipsSmtp.SetToolTip(this.comboBoxRemoteHost, resources.GetString("comboBoxRemoteHost.ToolTip"));
            this.comboBoxRemoteHost.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // numericUpDownRemotePort
            // 
            resources.ApplyResources(this.numericUpDownRemotePort, "numericUpDownRemotePort");
            this.numericUpDownRemotePort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownRemotePort.Name = "numericUpDownRemotePort";
            this.toolTipsSmtp.SetToolTip(this.numericUpDownRemotePort, resources.GetString("numericUpDownRemotePort.ToolTip"));
            this.numericUpDownRemotePort.ValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // labelSslMode
            // 
            resources.ApplyResources(this.labelSslMode, "labelSslMode");
            this.labelSslMode.Name = "labelSslMode";
            // 
            // labelRegisteredDNS
            // 
            resources.ApplyResources(this.labelRegisteredDNS, "labelRegisteredDNS");
            this.labelRegisteredDNS.Name = "labelRegisteredDNS";
            // 
            // labelRemotePort
            // 
            resources.ApplyResources(this.labelRemotePort, "labelRemotePort");
            this.labelRemotePort.Name = "labelRemotePort";
            // 
            // labelRemoteHost
            // 
            resources.ApplyResources(this.labelRemoteHost, "labelRemoteHost");
            this.labelRemoteHost.Name = "labelRemoteHost";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            // 
            // extendedPanelSmtpOptions
            // 
            this.extendedPanelSmtpOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelSmtpOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.ThinSmoothening;
            this.extendedPanelSmtpOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelSmtpOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelSmtpOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelSmtpOptions.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelSmtpOptions, "extendedPanelSmtpOptions");
            this.extendedPanelSmtpOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelSmtpOptions.Controls.Add(this.comboBoxRemoteHost);
            this.extendedPanelSmtpOptions.Controls.Add(this.labelSslMode);
            this.extendedPanelSmtpOptions.Controls.Add(this.labelRemoteHost);
            this.extendedPanelSmtpOptions.Controls.Add(this.enumComboBoxSslMode);
            this.extendedPanelSmtpOptions.Controls.Add(this.labelRemotePort);
            this.extendedPanelSmtpOptions.Controls.Add(this.textBoxUsername);
            this.extendedPanelSmtpOptions.Controls.Add(this.checkBoxUseAuthentication);
            this.extendedPanelSmtpOptions.Controls.Add(this.textBoxPassword);
            this.extendedPanelSmtpOptions.Controls.Add(this.labelRegisteredDNS);
            this.extendedPanelSmtpOptions.Controls.Add(this.textBoxRegisteredDnsHost);
            this.extendedPanelSmtpOptions.Controls.Add(this.labelUsername);
            this.extendedPanelSmtpOptions.Controls.Add(this.labelPassword);
            this.extendedPanelSmtpOptions.Controls.Add(this.numericUpDownRemotePort);
            this.extendedPanelSmtpOptions.cornerSquare = 13;
            this.extendedPanelSmtpOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelSmtpOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelSmtpOptions.graphicPath = graphicsPath1;
            this.extendedPanelSmtpOptions.Name = "extendedPanelSmtpOptions";
            this.extendedPanelSmtpOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelSmtpOptions.regionPath = graphicsPath2;
            // 
            // EditSensorSmtp
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelSmtpOptions);
            this.Name = "EditSensorSmtp";
            this.Controls.SetChildIndex(this.extendedPanelSmtpOptions, 0);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxRemoteHost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemotePort)).EndInit();
            this.extendedPanelSmtpOptions.ResumeLayout(false);
            this.extendedPanelSmtpOptions.PerformLayout();
            this.ResumeLayout(false);

		}
		
		#endregion PRIVATE MEMBERS
	}
}
