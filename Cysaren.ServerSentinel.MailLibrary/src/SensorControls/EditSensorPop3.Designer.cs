using System;
using System.Windows.Forms;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.UserControls;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel;
using Cysaren.Forms;
using Cysaren.Net;
using Cysaren.ServerSentinel.MailLibrary.Sensors;

namespace Cysaren.ServerSentinel.MailLibrary.SensorControls
{
	#pragma warning disable 1591
	public class EditSensorPop3 : EditExtendedSensor
	{
		private Control[] m_SentinelControls;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTipsDns;
		private System.Windows.Forms.TextBox textBoxUsername;
		private System.Windows.Forms.TextBox textBoxPassword;
		private Cysaren.Forms.EnumComboBox comboBoxSslConnectionType;
		private System.Windows.Forms.Label labelRemoteHost;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.Label labelUsername;
		private System.Windows.Forms.Label labelRemotePort;
		private System.Windows.Forms.NumericUpDown numericUpDownRemotePort;
		private Cysaren.Forms.ExtendedPanel extendedPanelPop3Options;
		private Cysaren.DataModel.UserControls.ServerComputerComboBox comboBoxRemoteHost;
		private System.Windows.Forms.Label labelEncryption;

		public override Control[] SentinelControls
		{
			get
			{
				if ( m_SentinelControls == null )
				{
					m_SentinelControls = new Control[ base.SentinelControls.Length + 1 ];
					Array.Copy( base.SentinelControls, m_SentinelControls, base.SentinelControls.Length );
					m_SentinelControls[ m_SentinelControls.Length - 1 ] = extendedPanelPop3Options;
				}
				return m_SentinelControls;
			}
		}

		protected override void OnSensorPropertyChanged( object pSender, System.ComponentModel.PropertyChangedEventArgs pArgs )
		{
			base.OnSensorPropertyChanged( pSender, pArgs );
			Pop3Sensor vSensor = SentinelObject as Pop3Sensor;
			if ( vSensor == null || pSender == null )
				return;

			base.SuppressUiChangeEvents = true;
			textBoxUsername.Text = vSensor.Username;
			textBoxPassword.Text = vSensor.PasswordPlain;
			comboBoxRemoteHost.Text = vSensor.RemoteHost;
			numericUpDownRemotePort.Value = (decimal)vSensor.RemotePort;
			comboBoxSslConnectionType.SelectedEnum = vSensor.SslMode;
			base.SuppressUiChangeEvents = false;
		}

		protected override void OnUserChangeThroughUI( object pSender )
		{
			base.OnUserChangeThroughUI( pSender );
			Pop3Sensor vSensor = SentinelObject as Pop3Sensor;
			if ( SuppressUiChangeEvents || vSensor == null )
				return;

			if ( pSender == textBoxUsername )
				vSensor.Username = textBoxUsername.Text;
			else if ( pSender == textBoxPassword )
				vSensor.PasswordPlain = textBoxPassword.Text;
			else if ( pSender == comboBoxSslConnectionType )
			{
				vSensor.SslMode = (LumiSoft.Net.SslMode)comboBoxSslConnectionType.SelectedEnum;
				if ( vSensor.SslMode == LumiSoft.Net.SslMode.SSL )
				{
					if ( numericUpDownRemotePort.Value == LumiSoft.Net.WellKnownPorts.POP3 )
						numericUpDownRemotePort.Value = LumiSoft.Net.WellKnownPorts.POP3_SSL;
				}
				else
				{
					if ( numericUpDownRemotePort.Value == LumiSoft.Net.WellKnownPorts.POP3_SSL )
						numericUpDownRemotePort.Value = LumiSoft.Net.WellKnownPorts.POP3;
				}
			}
			else if ( pSender == comboBoxRemoteHost )
				vSensor.RemoteHost = comboBoxRemoteHost.Text;
			else if ( pSender == numericUpDownRemotePort )
				vSensor.RemotePort = (int)numericUpDownRemotePort.Value;
		}

		public EditSensorPop3()
		{
			InitializeComponent();
			comboBoxSslConnectionType.EnumType = typeof(LumiSoft.Net.SslMode);
			comboBoxSslConnectionType.RemoteResource = RemoteResourceHelper.RemoteResourceInstance;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorPop3));
			System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
			this.toolTipsDns = new System.Windows.Forms.ToolTip(this.components);
			this.numericUpDownRemotePort = new System.Windows.Forms.NumericUpDown();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.comboBoxSslConnectionType = new Cysaren.Forms.EnumComboBox();
			this.textBoxUsername = new System.Windows.Forms.TextBox();
			this.comboBoxRemoteHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
			this.labelRemotePort = new System.Windows.Forms.Label();
			this.labelRemoteHost = new System.Windows.Forms.Label();
			this.labelPassword = new System.Windows.Forms.Label();
			this.labelUsername = new System.Windows.Forms.Label();
			this.extendedPanelPop3Options = new Cysaren.Forms.ExtendedPanel();
			this.labelEncryption = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemotePort)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxRemoteHost)).BeginInit();
			this.extendedPanelPop3Options.SuspendLayout();
			this.SuspendLayout();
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
			this.toolTipsDns.SetToolTip(this.numericUpDownRemotePort, resources.GetString("numericUpDownRemotePort.ToolTip"));
			this.numericUpDownRemotePort.Value = new decimal(new int[] {
            110,
            0,
            0,
            0});
			this.numericUpDownRemotePort.ValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// textBoxPassword
			// 
			resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
			this.textBoxPassword.Name = "textBoxPassword";
			this.toolTipsDns.SetToolTip(this.textBoxPassword, resources.GetString("textBoxPassword.ToolTip"));
			this.textBoxPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// comboBoxSslConnectionType
			// 
			resources.ApplyResources(this.comboBoxSslConnectionType, "comboBoxSslConnectionType");
			this.comboBoxSslConnectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSslConnectionType.DropDownWidthAutoAdjust = false;
			this.comboBoxSslConnectionType.EnumType = null;
			this.comboBoxSslConnectionType.FormattingEnabled = true;
			this.comboBoxSslConnectionType.Name = "comboBoxSslConnectionType";
			this.comboBoxSslConnectionType.RemoteResource = null;
			this.comboBoxSslConnectionType.SelectedEnumAsText = null;
			this.toolTipsDns.SetToolTip(this.comboBoxSslConnectionType, resources.GetString("comboBoxSslConnectionType.ToolTip"));
			this.comboBoxSslConnectionType.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// textBoxUsername
			// 
			resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
			this.textBoxUsername.Name = "textBoxUsername";
			this.toolTipsDns.SetToolTip(this.textBoxUsername, resources.GetString("textBoxUsername.ToolTip"));
			this.textBoxUsername.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// comboBoxRemoteHost
			// 
			resources.ApplyResources(this.comboBoxRemoteHost, "comboBoxRemoteHost");
			this.comboBoxRemoteHost.DropDownWidthAutoAdjust = false;
			this.comboBoxRemoteHost.FormattingEnabled = true;
			this.comboBoxRemoteHost.LowerCase = true;
			this.comboBoxRemoteHost.Name = "comboBoxRemoteHost";
			this.toolTipsDns.SetToolTip(this.comboBoxRemoteHost, resources.GetString("comboBoxRemoteHost.ToolTip"));
			this.comboBoxRemoteHost.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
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
			// extendedPanelPop3Options
			// 
			this.extendedPanelPop3Options.BorderColor = System.Drawing.Color.Gray;
			this.extendedPanelPop3Options.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.RoundRound;
			this.extendedPanelPop3Options.CaptionColorOne = System.Drawing.Color.White;
			this.extendedPanelPop3Options.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
			this.extendedPanelPop3Options.CaptionFont = new System.Drawing.Font(resources.GetString("extendedPanelPop3Options.CaptionFont"), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.extendedPanelPop3Options.CaptionSize = 20;
			resources.ApplyResources(this.extendedPanelPop3Options, "extendedPanelPop3Options");
			this.extendedPanelPop3Options.CaptionTextColor = System.Drawing.Color.Black;
			this.extendedPanelPop3Options.Controls.Add(this.labelRemotePort);
			this.extendedPanelPop3Options.Controls.Add(this.labelEncryption);
			this.extendedPanelPop3Options.Controls.Add(this.comboBoxRemoteHost);
			this.extendedPanelPop3Options.Controls.Add(this.textBoxPassword);
			this.extendedPanelPop3Options.Controls.Add(this.numericUpDownRemotePort);
			this.extendedPanelPop3Options.Controls.Add(this.comboBoxSslConnectionType);
			this.extendedPanelPop3Options.Controls.Add(this.labelPassword);
			this.extendedPanelPop3Options.Controls.Add(this.labelUsername);
			this.extendedPanelPop3Options.Controls.Add(this.labelRemoteHost);
			this.extendedPanelPop3Options.Controls.Add(this.textBoxUsername);
			this.extendedPanelPop3Options.cornerSquare = 13;
			this.extendedPanelPop3Options.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.extendedPanelPop3Options.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelPop3Options.graphicPath = graphicsPath1;
			this.extendedPanelPop3Options.Name = "extendedPanelPop3Options";
			this.extendedPanelPop3Options.PufferPaintBorderColor = System.Drawing.Color.Gray;
			graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelPop3Options.regionPath = graphicsPath2;
			// 
			// labelEncryption
			// 
			resources.ApplyResources(this.labelEncryption, "labelEncryption");
			this.labelEncryption.Name = "labelEncryption";
			// 
			// EditSensorPop3
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.extendedPanelPop3Options);
			this.Name = "SensorPop3";
			this.Controls.SetChildIndex(this.extendedPanelPop3Options, 0);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemotePort)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxRemoteHost)).EndInit();
			this.extendedPanelPop3Options.ResumeLayout(false);
			this.extendedPanelPop3Options.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
