/*
 * Edits the IMAP settings of an ImapSensor through an extra options panel added to the base sensor
 * editor. Sensor values flow into the controls in OnSensorPropertyChanged. User edits flow back in
 * OnUserChangeThroughUI, which copies only the control that raised the event into the matching
 * sensor property. The folder combo refills itself from the server whenever its list drops down.
 * The SuppressUiChangeEvents flag, shared by both directions, stops refreshes from being written
 * back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Cysaren;
using Cysaren.Forms;
using Cysaren.ServerSentinel.MailLibrary.Properties;
using Cysaren.ServerSentinel.MailLibrary.Sensors;

using LumiSoft.Net;

namespace Cysaren.ServerSentinel.MailLibrary.SensorControls
{
	/// <summary>
	/// Editor for an ImapSensor. Every IMAP control reads and writes the sensor found in
	/// SentinelObject, and when that object is not an ImapSensor the IMAP handlers do nothing.
	/// </summary>
	public class EditSensorImap : Cysaren.DataModel.Editors.EditExtendedSensor
	{
		public EditSensorImap()
		{
			InitializeComponent();
			// This runs after InitializeComponent because the designer code sets EnumType to null,
			// and the combo then lists the SslMode values.
			comboBoxSslConnectionType.EnumType = typeof(LumiSoft.Net.SslMode);
		}

		public override Control[] SentinelControls
		{
			get
			{
				// The array is built on first read and cached. It holds the base controls as read
				// at that moment, with the IMAP panel as the last element.
				if( m_SentinelControls == null)
				{
					// The array is one slot longer than the base array. For example, 3 base
					// controls give a 4-element array with the IMAP panel at index 3.
					m_SentinelControls = new Control[base.SentinelControls.Length + 1];
					Array.Copy( base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
					m_SentinelControls[ m_SentinelControls.Length - 1] = extendedPanelImapOptions;
				}
				return m_SentinelControls;
			}
		}

		protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
		{
			// The base update runs first, so the base editor's own fields refresh even when the
			// cast below fails.
			base.OnSensorPropertyChanged(pSender, pArgs);
			ImapSensor oSensor = SentinelObject as ImapSensor;
			if( oSensor == null)
				return;
			// OnUserChangeThroughUI returns early while this flag is set, so filling the controls
			// here does not push the same values back into the sensor.
			SuppressUiChangeEvents = true;
			textBoxUsername.Text = oSensor.Username;
			textBoxPassword.Text = oSensor.PasswordPlain;
 			comboBoxRemoteHost.Text = oSensor.RemoteHost;
			// The control's range is 0 to 65535, and NumericUpDown throws
			// ArgumentOutOfRangeException when given a RemotePort outside it.
			numericUpDownRemotePort.Value = oSensor.RemotePort;
			comboBoxSslConnectionType.SelectedEnum = oSensor.SslMode;
			comboBoxImapFolder.Text = oSensor.ImapFolder;
			SuppressUiChangeEvents = false;
		}

		protected override void OnUserChangeThroughUI(object pSender)
		{
			// The base handler runs before the suppress check, so base controls are handled even
			// while the IMAP fields are being filled.
			base.OnUserChangeThroughUI(pSender);
			ImapSensor oSensor = SentinelObject as ImapSensor;
			if( this.SuppressUiChangeEvents || oSensor == null)
				return;
			// InitializeComponent wires each IMAP control's change event to
			// OnUserChangeThroughUIControl, and pSender tells which control changed. Only that one
			// property is written, so the other sensor fields are left alone.
			if( pSender == textBoxUsername)
				oSensor.Username = textBoxUsername.Text;
			else if( pSender == textBoxPassword)
			{
				oSensor.PasswordPlain = textBoxPassword.Text;
			}
			else if( pSender == comboBoxRemoteHost)
			{
				// TextChanged fires on every keystroke, so the folder list is reset once per typed
				// character.
				oSensor.RemoteHost = comboBoxRemoteHost.Text;
				// A new host makes the fetched folder list stale, so the list is reset to the
				// single Pop3Spool entry.
				comboBoxImapFolder.Items.Clear();
				comboBoxImapFolder.Items.Add( ResourcesConstants.Constants.Pop3Spool);
			}
			else if( pSender == numericUpDownRemotePort)
			{
				// The decimal cast cannot overflow because Maximum is 65535 and the control has no
				// decimal places.
				oSensor.RemotePort = (int)numericUpDownRemotePort.Value;
			}
			else if( pSender == comboBoxImapFolder)
			{
				oSensor.ImapFolder = comboBoxImapFolder.Text;
			}
			else if( pSender == comboBoxSslConnectionType)
			{
				oSensor.SslMode = (LumiSoft.Net.SslMode)comboBoxSslConnectionType.SelectedEnum;
				// The port is swapped only when it still holds the other mode's default. For
				// example, 143 under SSL becomes IMAP4_SSL, but a custom port such as 1143 is
				// kept. The new Value raises ValueChanged, which is wired to the same change
				// handler.
				if( oSensor.SslMode == LumiSoft.Net.SslMode.SSL)
				{
					if( numericUpDownRemotePort.Value == LumiSoft.Net.WellKnownPorts.IMAP4)
						numericUpDownRemotePort.Value = LumiSoft.Net.WellKnownPorts.IMAP4_SSL;
				}
				else if( numericUpDownRemotePort.Value == LumiSoft.Net.WellKnownPorts.IMAP4_SSL)
					numericUpDownRemotePort.Value = LumiSoft.Net.WellKnownPorts.IMAP4;
			}
		}

		/// <summary>
		/// Wired to the folder combo's DropDown event, so the server is queried each time the list
		/// opens. The CursorSwitch is disposed when the using block ends, whether it returns early,
		/// finishes or throws.
		/// </summary>
		private void OnButtonChooseImapFolderClick(object pSender, EventArgs pArgs)
		{
			using( new CursorSwitch())
			{
				// The list is cleared before the sensor check, so without an ImapSensor the
				// drop-down opens empty.
				comboBoxImapFolder.Items.Clear();
				ImapSensor oSensor = SentinelObject as ImapSensor;
				if( oSensor == null)
					return;
				try
				{
					// A failure while querying folders is reported in an error box and leaves the
					// list empty.
					comboBoxImapFolder.Items.AddRange( oSensor.GetAllFolders.ToArray());
				}
				catch(Exception oEx)
				{
					// The localized format string gets the exception message as its argument.
					string sErrMsg = string.Format( CultureInfo.CurrentCulture, Properties.Resources.UnableToQueryTheIMAPFoldersReason, oEx.Message);
					MessageBox.Show( sErrMsg, Properties.Resources.SensorStatusERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}


		/// <summary>
		/// Setting SelectedIndex also changes the combo's Text, which raises TextChanged and so
		/// writes ImapFolder back to the sensor through the change handler.
		/// </summary>
		private void OnComboBoxRemoteHostSelectedIndexChanged(object pSender, EventArgs pEventArgs)
		{
			// Picking a host selects the first folder entry when one exists.
			if( comboBoxImapFolder.Items.Count > 0)
				comboBoxImapFolder.SelectedIndex = 0;
		}

		/// <summary>
		/// components holds the tooltip, so disposing it here releases the tooltip together with
		/// the control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		
		/// <summary>
		/// Sets the port to 143 with a maximum of 65535 and makes the SSL combo a DropDownList, so
		/// only listed values can be picked. It hooks every editable control to the shared change
		/// handler, and the folder combo's DropDown to the folder query.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTipsDns = new System.Windows.Forms.ToolTip( this.components);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorImap));
			this.comboBoxRemoteHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
			this.textBoxUsername = new System.Windows.Forms.TextBox();
			this.numericUpDownRemotePort = new System.Windows.Forms.NumericUpDown();
			this.comboBoxImapFolder = new System.Windows.Forms.ComboBox();
			this.comboBoxSslConnectionType = new Cysaren.Forms.EnumComboBox();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.extendedPanelImapOptions = new Cysaren.Forms.ExtendedPanel();
			this.labelRemotePort = new System.Windows.Forms.Label();
			this.labelEncryption = new System.Windows.Forms.Label();
			this.labelRemoteHost = new System.Windows.Forms.Label();
			this.labelUsername = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.labelPassword = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxRemoteHost)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemotePort)).BeginInit();
			this.extendedPanelImapOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxRemoteHost
			// 
			resources.ApplyResources( this.comboBoxRemoteHost, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.ComboBox);
			this.comboBoxRemoteHost.DropDownWidthAutoAdjust = false;
			this.comboBoxRemoteHost.FormattingEnabled = true;
			this.comboBoxRemoteHost.LowerCase = true;
			this.comboBoxRemoteHost.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.ComboBox;
			this.comboBoxRemoteHost.Sorted = true;
			this.toolTipsDns.SetToolTip( this.comboBoxRemoteHost, resources.GetString( Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.ComboBoxToolTip));
			this.comboBoxRemoteHost.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			this.comboBoxRemoteHost.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxRemoteHostSelectedIndexChanged);
			// 
			// textBoxUsername
			// 
			resources.ApplyResources( this.textBoxUsername, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.TextBox);
			this.textBoxUsername.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.TextBox;
			this.toolTipsDns.SetToolTip( this.textBoxUsername, resources.GetString( Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.TextBoxToolTip));
			this.textBoxUsername.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// numericUpDownRemotePort
			// 
			resources.ApplyResources( this.numericUpDownRemotePort, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.RemotePort);
			this.numericUpDownRemotePort.Maximum = new decimal( new int[] {
            65535,
            0,
            0,
            0});
			this.numericUpDownRemotePort.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.RemotePort;
			this.toolTipsDns.SetToolTip( this.numericUpDownRemotePort, resources.GetString( Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.RemotePortToolTip));
			this.numericUpDownRemotePort.Value = new decimal( new int[] {
            143,
            0,
            0,
            0});
			this.numericUpDownRemotePort.ValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// comboBoxImapFolder
			// 
			resources.ApplyResources( this.comboBoxImapFolder, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.ImapFolder);
			this.comboBoxImapFolder.FormattingEnabled = true;
			this.comboBoxImapFolder.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.ImapFolder;
			this.toolTipsDns.SetToolTip( this.comboBoxImapFolder, resources.GetString( Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.ImapFolderToolTip));
			this.comboBoxImapFolder.DropDown += new System.EventHandler(this.OnButtonChooseImapFolderClick);
			this.comboBoxImapFolder.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// comboBoxSslConnectionType
			// 
			resources.ApplyResources( this.comboBoxSslConnectionType, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.ComboBoxSsl);
			this.comboBoxSslConnectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSslConnectionType.DropDownWidthAutoAdjust = false;
			this.comboBoxSslConnectionType.EnumType = null;
			this.comboBoxSslConnectionType.FormattingEnabled = true;
			this.comboBoxSslConnectionType.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.ComboBoxSsl;
			this.comboBoxSslConnectionType.RemoteResource = null;
			this.comboBoxSslConnectionType.SelectedEnumAsText = null;
			this.toolTipsDns.SetToolTip( this.comboBoxSslConnectionType, resources.GetString( Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.ComboBoxSslToolTip));
			this.comboBoxSslConnectionType.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// textBoxPassword
			// 
			resources.ApplyResources( this.textBoxPassword, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Password);
			this.textBoxPassword.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Password;
			this.toolTipsDns.SetToolTip( this.textBoxPassword, resources.GetString( Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.PasswordToolTip));
			this.textBoxPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// extendedPanelImapOptions
			// 
			this.extendedPanelImapOptions.BorderColor = System.Drawing.Color.Gray;
			this.extendedPanelImapOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.NoBorder;
			this.extendedPanelImapOptions.CaptionColorOne = System.Drawing.Color.White;
			this.extendedPanelImapOptions.CaptionColorTwo = System.Drawing.Color.FromArgb( ((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
			this.extendedPanelImapOptions.CaptionFont = new System.Drawing.Font(Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.FontRegular, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.extendedPanelImapOptions.CaptionSize = 20;
			resources.ApplyResources( this.extendedPanelImapOptions, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.ImapOptions);
			this.extendedPanelImapOptions.CaptionTextColor = System.Drawing.Color.Black;
			this.extendedPanelImapOptions.Controls.Add( this.labelRemotePort);
			this.extendedPanelImapOptions.Controls.Add( this.labelEncryption);
			this.extendedPanelImapOptions.Controls.Add( this.comboBoxRemoteHost);
			this.extendedPanelImapOptions.Controls.Add( this.numericUpDownRemotePort);
			this.extendedPanelImapOptions.Controls.Add( this.labelRemoteHost);
			this.extendedPanelImapOptions.Controls.Add( this.textBoxUsername);
			this.extendedPanelImapOptions.Controls.Add( this.labelUsername);
			this.extendedPanelImapOptions.Controls.Add( this.textBoxPassword);
			this.extendedPanelImapOptions.Controls.Add( this.comboBoxImapFolder);
			this.extendedPanelImapOptions.Controls.Add( this.label1);
			this.extendedPanelImapOptions.Controls.Add( this.comboBoxSslConnectionType);
			this.extendedPanelImapOptions.Controls.Add( this.labelPassword);
			this.extendedPanelImapOptions.cornerSquare = 13;
			this.extendedPanelImapOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.extendedPanelImapOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
			graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelImapOptions.graphicPath = graphicsPath1;
			this.extendedPanelImapOptions.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.ImapOptions;
			this.extendedPanelImapOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
			System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
			graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelImapOptions.regionPath = graphicsPath2;
			// 
			// labelRemotePort
			// 
			resources.ApplyResources( this.labelRemotePort, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Label);
			this.labelRemotePort.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Label;
			// 
			// labelEncryption
			// 
			resources.ApplyResources( this.labelEncryption, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Label2);
			this.labelEncryption.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Label2;
			// 
			// labelRemoteHost
			// 
			resources.ApplyResources( this.labelRemoteHost, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Label3);
			this.labelRemoteHost.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Label3;
			// 
			// labelUsername
			// 
			resources.ApplyResources( this.labelUsername, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Label4);
			this.labelUsername.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Label4;
			// 
			// label1
			// 
			resources.ApplyResources( this.label1, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Label5);
			this.label1.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Label5;
			// 
			// labelPassword
			// 
			resources.ApplyResources( this.labelPassword, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Label6);
			this.labelPassword.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.Label6;
			// 
			// EditSensorImap
			// 
			resources.ApplyResources( this, Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.EditSensorImap);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.extendedPanelImapOptions);
			this.Name = Cysaren.ServerSentinel.MailLibrary.ResourcesConstants.Constants.EditSensorImap;
			this.Controls.SetChildIndex( this.extendedPanelImapOptions, 0);
			((System.ComponentModel.ISupportInitialize)(this.comboBoxRemoteHost)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemotePort)).EndInit();
			this.extendedPanelImapOptions.ResumeLayout( false);
			this.extendedPanelImapOptions.PerformLayout();
			this.ResumeLayout( false);

		}
		#endregion

		/// <summary>
		/// This caches SentinelControls and stays null until that property is first read.
		/// </summary>
		private Control[] m_SentinelControls;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTipsDns;
		private Cysaren.Forms.ExtendedPanel extendedPanelImapOptions;
		private System.Windows.Forms.Label labelRemotePort;
		private System.Windows.Forms.NumericUpDown numericUpDownRemotePort;
		private System.Windows.Forms.Label labelUsername;
		private System.Windows.Forms.TextBox textBoxUsername;
		private System.Windows.Forms.Label labelRemoteHost;
		private Cysaren.Forms.EnumComboBox comboBoxSslConnectionType;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxImapFolder;
		/// <summary>
		/// Its items are sorted and LowerCase is set to true.
		/// </summary>
		private Cysaren.DataModel.UserControls.ServerComputerComboBox comboBoxRemoteHost;
		private System.Windows.Forms.Label labelEncryption;
	}
}
