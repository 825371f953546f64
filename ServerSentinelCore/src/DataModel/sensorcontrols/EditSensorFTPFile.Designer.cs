namespace Cysaren.DataModel.sensorcontrols
{
	public class EditSensorFTPFile : Cysaren.DataModel.Editors.EditExtendedSensor
	{
		private System.Windows.Forms.Control[] m_SentinelControls;

		private System.ComponentModel.IContainer components = null;
		private Cysaren.Forms.ExtendedPanel extendedPanelFTPSettings;
		private System.Windows.Forms.Label labelPath;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxFile;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxPassword;
		private System.Windows.Forms.Label labelUsername;
		private System.Windows.Forms.Label labelHost;
		private System.Windows.Forms.Label labelPort;
		private System.Windows.Forms.TextBox textBoxUsername;
		private Cysaren.Forms.EnumComboBox enumComboBoxTransfermode;
		private System.Windows.Forms.NumericUpDown numericUpDownPort;
		private System.Windows.Forms.CheckBox checkBoxUseSSL;
		private System.Windows.Forms.TextBox textBoxHost;
		private System.Windows.Forms.CheckBox checkBoxPersistContent;

		public EditSensorFTPFile()
		{
			InitializeComponent();
		}

		public override System.Windows.Forms.Control[] SentinelControls
		{
			get
			{
				if (m_SentinelControls == null)
				{
					m_SentinelControls = new System.Windows.Forms.Control[base.SentinelControls.Length + 1];
					System.Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
					m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelFTPSettings;
				}

				return m_SentinelControls;
			}
		}
 		
		/// <summary>
		/// Die verwendeten Ressourcen werden bereinigt.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (  components != null )
				{
					 components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorFTPFile));
			System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
			this.extendedPanelFTPSettings = new Cysaren.Forms.ExtendedPanel();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxFile = new System.Windows.Forms.TextBox();
			this.labelPath = new System.Windows.Forms.Label();
			this.maskedTextBoxPassword = new System.Windows.Forms.MaskedTextBox();
			this.labelUsername = new System.Windows.Forms.Label();
			this.labelHost = new System.Windows.Forms.Label();
			this.labelPort = new System.Windows.Forms.Label();
			this.textBoxUsername = new System.Windows.Forms.TextBox();
			this.enumComboBoxTransfermode = new Cysaren.Forms.EnumComboBox();
			this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
			this.checkBoxUseSSL = new System.Windows.Forms.CheckBox();
			this.textBoxHost = new System.Windows.Forms.TextBox();
			this.checkBoxPersistContent = new System.Windows.Forms.CheckBox();
			this.extendedPanelFTPSettings.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
			this.SuspendLayout();
			// 
			// extendedPanelFTPSettings
			// 
			this.extendedPanelFTPSettings.BorderColor = System.Drawing.Color.Gray;
			this.extendedPanelFTPSettings.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.cornerStyleSquare;
			this.extendedPanelFTPSettings.CaptionColorOne = System.Drawing.Color.White;
			this.extendedPanelFTPSettings.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
			this.extendedPanelFTPSettings.CaptionFont = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
			this.enumComboBoxTransfermode.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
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
			// checkBoxPersistContent
			// 
			resources.ApplyResources(this.checkBoxPersistContent, "checkBoxPersistContent");
			this.tableLayoutPanel.SetColumnSpan(this.checkBoxPersistContent, 2);
			this.checkBoxPersistContent.Name = "checkBoxPersistContent";
			this.checkBoxPersistContent.UseVisualStyleBackColor = true;
			this.checkBoxPersistContent.CheckedChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// EditSensorFTPFile
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.extendedPanelFTPSettings);
			this.Name = "EditSensorFTPFile";
			this.Controls.SetChildIndex(this.extendedPanelFTPSettings, 0);
			this.extendedPanelFTPSettings.ResumeLayout(false);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
			this.ResumeLayout(false);
		}
	
		#endregion
	protected override void OnSensorPropertyChanged(object pSender, System.ComponentModel.PropertyChangedEventArgs pArgs)
		{
			base.OnSensorPropertyChanged(pSender, pArgs);

			Cysaren.DataModel.Sensors.FTPFileSensor lSensor = SentinelObject as Cysaren.DataModel.Sensors.FTPFileSensor;
			if (lSensor == null)
				return;

			SuppressUiChangeEvents = true;

			textBoxHost.Text = lSensor.Host;
			textBoxFile.Text = lSensor.Path;
			numericUpDownPort.Value = lSensor.Port;
			checkBoxUseSSL.Checked = lSensor.UseSSL;
			
			maskedTextBoxPassword.Text = lSensor.PasswordPlain;
			textBoxUsername.Text = lSensor.Username;
			enumComboBoxTransfermode.SelectedEnum = lSensor.TransferMode;
			
			checkBoxPersistContent.Checked = lSensor.PersistContent;

			SuppressUiChangeEvents = false;
		}

		protected override void OnUserChangeThroughUI(object pSender)
		{
			base.OnUserChangeThroughUI(pSender);

			Cysaren.DataModel.Sensors.FTPFileSensor lSensor = SentinelObject as Cysaren.DataModel.Sensors.FTPFileSensor;
			if (SuppressUiChangeEvents)
				return;

			if (lSensor == null)
				return;

			if (pSender == textBoxHost)
				lSensor.Host = textBoxHost.Text;
			else if (pSender == textBoxFile)
				lSensor.Path = textBoxFile.Text;
			else if (pSender == numericUpDownPort)
				lSensor.Port = (int)numericUpDownPort.Value;
			else if (pSender == checkBoxUseSSL)
				lSensor.UseSSL = checkBoxUseSSL.Checked;
			
			else if (pSender == textBoxUsername)
				lSensor.Username = textBoxUsername.Text;
			else if (pSender == maskedTextBoxPassword)
				lSensor.PasswordPlain = maskedTextBoxPassword.Text;
			else if (pSender == enumComboBoxTransfermode)
				lSensor.TransferMode = (LumiSoft.Net.FTP.FTP_TransferMode)enumComboBoxTransfermode.SelectedEnum;
			
			else if (pSender == checkBoxPersistContent)
				lSensor.PersistContent = checkBoxPersistContent.Checked;
		}

		protected override void OnUserChangeThroughUIControl(object pSender, System.EventArgs pArgs)
		{
			OnUserChangeThroughUI(pSender);
		}
	}
}
