namespace Cysaren.DataModel.Actions.Snmp.Controls
{
    partial class AssistanceStepActionSnmpConfig
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxDevice = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panelIP = new System.Windows.Forms.Panel();
            this.tableLayoutPanelIP = new System.Windows.Forms.TableLayoutPanel();
            this.labelIP = new System.Windows.Forms.Label();
            this.panelIPTextBox = new System.Windows.Forms.Panel();
            this.netComputerComboBoxHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.panelPort = new System.Windows.Forms.Panel();
            this.tableLayoutPanelPort = new System.Windows.Forms.TableLayoutPanel();
            this.labelPort = new System.Windows.Forms.Label();
            this.panelPortInput = new System.Windows.Forms.Panel();
            this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
            this.tableLayoutPanelDevice = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxSnmpSpecific = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelSNMP = new System.Windows.Forms.TableLayoutPanel();
            this.panelVersion = new System.Windows.Forms.Panel();
            this.tableLayoutPanelVersion = new System.Windows.Forms.TableLayoutPanel();
            this.labelVersion = new System.Windows.Forms.Label();
            this.panelVersionInput = new System.Windows.Forms.Panel();
            this.comboBoxVersion = new System.Windows.Forms.ComboBox();
            this.panelCommunity = new System.Windows.Forms.Panel();
            this.tableLayoutPanelCommunity = new System.Windows.Forms.TableLayoutPanel();
            this.panelCommunityInput = new System.Windows.Forms.Panel();
            this.textBoxCommunity = new System.Windows.Forms.TextBox();
            this.labelCommunity = new System.Windows.Forms.Label();
            this.groupBoxDevice.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.panelIP.SuspendLayout();
            this.tableLayoutPanelIP.SuspendLayout();
            this.panelIPTextBox.SuspendLayout();
            this.panelPort.SuspendLayout();
            this.tableLayoutPanelPort.SuspendLayout();
            this.panelPortInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
            this.tableLayoutPanelDevice.SuspendLayout();
            this.groupBoxSnmpSpecific.SuspendLayout();
            this.tableLayoutPanelSNMP.SuspendLayout();
            this.panelVersion.SuspendLayout();
            this.tableLayoutPanelVersion.SuspendLayout();
            this.panelVersionInput.SuspendLayout();
            this.panelCommunity.SuspendLayout();
            this.tableLayoutPanelCommunity.SuspendLayout();
            this.panelCommunityInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxDevice
            // 
            this.groupBoxDevice.Controls.Add(this.tableLayoutPanel);
            this.groupBoxDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxDevice.Location = new System.Drawing.Point(0, 0);
            this.groupBoxDevice.Name = "groupBoxDevice";
            this.groupBoxDevice.Size = new System.Drawing.Size(284, 72);
            this.groupBoxDevice.TabIndex = 0;
            this.groupBoxDevice.TabStop = false;
            this.groupBoxDevice.Text = "Host";
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Controls.Add(this.panelIP, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panelPort, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(278, 53);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // panelIP
            // 
            this.panelIP.Controls.Add(this.tableLayoutPanelIP);
            this.panelIP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelIP.Location = new System.Drawing.Point(3, 3);
            this.panelIP.Name = "panelIP";
            this.panelIP.Size = new System.Drawing.Size(272, 20);
            this.panelIP.TabIndex = 0;
            // 
            // tableLayoutPanelIP
            // 
            this.tableLayoutPanelIP.ColumnCount = 2;
            this.tableLayoutPanelIP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelIP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelIP.Controls.Add(this.labelIP, 0, 0);
            this.tableLayoutPanelIP.Controls.Add(this.panelIPTextBox, 1, 0);
            this.tableLayoutPanelIP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelIP.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelIP.Name = "tableLayoutPanelIP";
            this.tableLayoutPanelIP.RowCount = 1;
            this.tableLayoutPanelIP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelIP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelIP.Size = new System.Drawing.Size(272, 20);
            this.tableLayoutPanelIP.TabIndex = 0;
            // 
            // labelIP
            // 
            this.labelIP.AutoSize = true;
            this.labelIP.Location = new System.Drawing.Point(3, 0);
            this.labelIP.Name = "labelIP";
            this.labelIP.Size = new System.Drawing.Size(17, 13);
            this.labelIP.TabIndex = 1;
            this.labelIP.Text = "IP";
            // 
            // panelIPTextBox
            // 
            this.panelIPTextBox.Controls.Add(this.netComputerComboBoxHost);
            this.panelIPTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelIPTextBox.Location = new System.Drawing.Point(139, 3);
            this.panelIPTextBox.Name = "panelIPTextBox";
            this.panelIPTextBox.Size = new System.Drawing.Size(130, 14);
            this.panelIPTextBox.TabIndex = 2;
            // 
            // netComputerComboBoxHost
            // 
            this.netComputerComboBoxHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.netComputerComboBoxHost.Location = new System.Drawing.Point(0, 0);
            this.netComputerComboBoxHost.Name = "netComputerComboBoxHost";
            this.netComputerComboBoxHost.Size = new System.Drawing.Size(130, 21);
            this.netComputerComboBoxHost.TabIndex = 1;
            // 
            // panelPort
            // 
            this.panelPort.Controls.Add(this.tableLayoutPanelPort);
            this.panelPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPort.Location = new System.Drawing.Point(3, 29);
            this.panelPort.Name = "panelPort";
            this.panelPort.Size = new System.Drawing.Size(272, 21);
            this.panelPort.TabIndex = 1;
            // 
            // tableLayoutPanelPort
            // 
            this.tableLayoutPanelPort.ColumnCount = 2;
            this.tableLayoutPanelPort.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPort.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPort.Controls.Add(this.labelPort, 0, 0);
            this.tableLayoutPanelPort.Controls.Add(this.panelPortInput, 1, 0);
            this.tableLayoutPanelPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPort.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelPort.Name = "tableLayoutPanelPort";
            this.tableLayoutPanelPort.RowCount = 1;
            this.tableLayoutPanelPort.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPort.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPort.Size = new System.Drawing.Size(272, 21);
            this.tableLayoutPanelPort.TabIndex = 0;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(3, 0);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(26, 13);
            this.labelPort.TabIndex = 1;
            this.labelPort.Text = "Port";
            // 
            // panelPortInput
            // 
            this.panelPortInput.Controls.Add(this.numericUpDownPort);
            this.panelPortInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPortInput.Location = new System.Drawing.Point(139, 3);
            this.panelPortInput.Name = "panelPortInput";
            this.panelPortInput.Size = new System.Drawing.Size(130, 15);
            this.panelPortInput.TabIndex = 2;
            // 
            // numericUpDownPort
            // 
            this.numericUpDownPort.Location = new System.Drawing.Point(0, 0);
            this.numericUpDownPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownPort.Name = "numericUpDownPort";
            this.numericUpDownPort.Size = new System.Drawing.Size(52, 20);
            this.numericUpDownPort.TabIndex = 0;
            // 
            // tableLayoutPanelDevice
            // 
            this.tableLayoutPanelDevice.ColumnCount = 1;
            this.tableLayoutPanelDevice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDevice.Controls.Add(this.groupBoxDevice, 0, 0);
            this.tableLayoutPanelDevice.Controls.Add(this.groupBoxSnmpSpecific, 0, 1);
            this.tableLayoutPanelDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelDevice.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelDevice.Name = "tableLayoutPanelDevice";
            this.tableLayoutPanelDevice.RowCount = 2;
            this.tableLayoutPanelDevice.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelDevice.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanelDevice.Size = new System.Drawing.Size(284, 183);
            this.tableLayoutPanelDevice.TabIndex = 1;
            // 
            // groupBoxSnmpSpecific
            // 
            this.groupBoxSnmpSpecific.Controls.Add(this.tableLayoutPanelSNMP);
            this.groupBoxSnmpSpecific.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSnmpSpecific.Location = new System.Drawing.Point(0, 72);
            this.groupBoxSnmpSpecific.Name = "groupBoxSnmpSpecific";
            this.groupBoxSnmpSpecific.Size = new System.Drawing.Size(284, 127);
            this.groupBoxSnmpSpecific.TabIndex = 1;
            this.groupBoxSnmpSpecific.TabStop = false;
            this.groupBoxSnmpSpecific.Text = "SNMP";
            // 
            // tableLayoutPanelSNMP
            // 
            this.tableLayoutPanelSNMP.ColumnCount = 1;
            this.tableLayoutPanelSNMP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSNMP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSNMP.Controls.Add(this.panelVersion, 0, 0);
            this.tableLayoutPanelSNMP.Controls.Add(this.panelCommunity, 0, 1);
            this.tableLayoutPanelSNMP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSNMP.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanelSNMP.Name = "tableLayoutPanelSNMP";
            this.tableLayoutPanelSNMP.RowCount = 2;
            this.tableLayoutPanelSNMP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSNMP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSNMP.Size = new System.Drawing.Size(278, 108);
            this.tableLayoutPanelSNMP.TabIndex = 0;
            // 
            // panelVersion
            // 
            this.panelVersion.Controls.Add(this.tableLayoutPanelVersion);
            this.panelVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelVersion.Location = new System.Drawing.Point(3, 3);
            this.panelVersion.Name = "panelVersion";
            this.panelVersion.Size = new System.Drawing.Size(272, 48);
            this.panelVersion.TabIndex = 0;
            // 
            // tableLayoutPanelVersion
            // 
            this.tableLayoutPanelVersion.ColumnCount = 2;
            this.tableLayoutPanelVersion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelVersion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelVersion.Controls.Add(this.labelVersion, 0, 0);
            this.tableLayoutPanelVersion.Controls.Add(this.panelVersionInput, 0, 1);
            this.tableLayoutPanelVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelVersion.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelVersion.Name = "tableLayoutPanelVersion";
            this.tableLayoutPanelVersion.RowCount = 2;
            this.tableLayoutPanelVersion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelVersion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelVersion.Size = new System.Drawing.Size(272, 48);
            this.tableLayoutPanelVersion.TabIndex = 0;
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.tableLayoutPanelVersion.SetColumnSpan(this.labelVersion, 2);
            this.labelVersion.Location = new System.Drawing.Point(3, 0);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(42, 13);
            this.labelVersion.TabIndex = 0;
            this.labelVersion.Text = "Version";
            // 
            // panelVersionInput
            // 
            this.panelVersionInput.Controls.Add(this.comboBoxVersion);
            this.panelVersionInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelVersionInput.Location = new System.Drawing.Point(3, 23);
            this.panelVersionInput.Name = "panelVersionInput";
            this.panelVersionInput.Size = new System.Drawing.Size(130, 22);
            this.panelVersionInput.TabIndex = 1;
            // 
            // comboBoxVersion
            // 
            this.comboBoxVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVersion.Items.AddRange(new object[] {
            "1.0",
            "2c",
            "3"});
            this.comboBoxVersion.Location = new System.Drawing.Point(0, 0);
            this.comboBoxVersion.Name = "comboBoxVersion";
            this.comboBoxVersion.Size = new System.Drawing.Size(130, 21);
            this.comboBoxVersion.TabIndex = 0;
            // 
            // panelCommunity
            // 
            this.panelCommunity.Controls.Add(this.tableLayoutPanelCommunity);
            this.panelCommunity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCommunity.Location = new System.Drawing.Point(3, 57);
            this.panelCommunity.Name = "panelCommunity";
            this.panelCommunity.Size = new System.Drawing.Size(272, 48);
            this.panelCommunity.TabIndex = 1;
            // 
            // tableLayoutPanelCommunity
            // 
            this.tableLayoutPanelCommunity.ColumnCount = 2;
            this.tableLayoutPanelCommunity.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelCommunity.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelCommunity.Controls.Add(this.panelCommunityInput, 0, 1);
            this.tableLayoutPanelCommunity.Controls.Add(this.labelCommunity, 0, 0);
            this.tableLayoutPanelCommunity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCommunity.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelCommunity.Name = "tableLayoutPanelCommunity";
            this.tableLayoutPanelCommunity.RowCount = 2;
            this.tableLayoutPanelCommunity.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelCommunity.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelCommunity.Size = new System.Drawing.Size(272, 48);
            this.tableLayoutPanelCommunity.TabIndex = 0;
            // 
            // panelCommunityInput
            // 
            this.tableLayoutPanelCommunity.SetColumnSpan(this.panelCommunityInput, 2);
            this.panelCommunityInput.Controls.Add(this.textBoxCommunity);
            this.panelCommunityInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCommunityInput.Location = new System.Drawing.Point(3, 23);
            this.panelCommunityInput.Name = "panelCommunityInput";
            this.panelCommunityInput.Size = new System.Drawing.Size(266, 22);
            this.panelCommunityInput.TabIndex = 1;
            // 
            // textBoxCommunity
            // 
            this.textBoxCommunity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxCommunity.Location = new System.Drawing.Point(0, 0);
            this.textBoxCommunity.Name = "textBoxCommunity";
            this.textBoxCommunity.Size = new System.Drawing.Size(266, 20);
            this.textBoxCommunity.TabIndex = 0;
            // 
            // labelCommunity
            // 
            this.labelCommunity.AutoSize = true;
            this.tableLayoutPanelCommunity.SetColumnSpan(this.labelCommunity, 2);
            this.labelCommunity.Location = new System.Drawing.Point(3, 0);
            this.labelCommunity.Name = "labelCommunity";
            this.labelCommunity.Size = new System.Drawing.Size(60, 13);
            this.labelCommunity.TabIndex = 1;
            this.labelCommunity.Text = "Community";
            // 
            // AssistanceStepActionSnmpConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelDevice);
            this.Name = "AssistanceStepActionSnmpConfig";
            this.groupBoxDevice.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.panelIP.ResumeLayout(false);
            this.tableLayoutPanelIP.ResumeLayout(false);
            this.tableLayoutPanelIP.PerformLayout();
            this.panelIPTextBox.ResumeLayout(false);
            this.panelPort.ResumeLayout(false);
            this.tableLayoutPanelPort.ResumeLayout(false);
            this.tableLayoutPanelPort.PerformLayout();
            this.panelPortInput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
            this.tableLayoutPanelDevice.ResumeLayout(false);
            this.groupBoxSnmpSpecific.ResumeLayout(false);
            this.tableLayoutPanelSNMP.ResumeLayout(false);
            this.panelVersion.ResumeLayout(false);
            this.tableLayoutPanelVersion.ResumeLayout(false);
            this.tableLayoutPanelVersion.PerformLayout();
            this.panelVersionInput.ResumeLayout(false);
            this.panelCommunity.ResumeLayout(false);
            this.tableLayoutPanelCommunity.ResumeLayout(false);
            this.tableLayoutPanelCommunity.PerformLayout();
            this.panelCommunityInput.ResumeLayout(false);
            this.panelCommunityInput.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxDevice;
        private System.Windows.Forms.Panel panelIP;
        private System.Windows.Forms.Label labelIP;
        private System.Windows.Forms.Panel panelPort;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.NumericUpDown numericUpDownPort;
        private Cysaren.DataModel.UserControls.ServerComputerComboBox netComputerComboBoxHost;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPort;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDevice;
        private System.Windows.Forms.Panel panelPortInput;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelIP;
        private System.Windows.Forms.Panel panelIPTextBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.GroupBox groupBoxSnmpSpecific;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSNMP;
        private System.Windows.Forms.Panel panelVersion;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelVersion;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Panel panelVersionInput;
        private System.Windows.Forms.ComboBox comboBoxVersion;
        private System.Windows.Forms.Panel panelCommunity;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCommunity;
        private System.Windows.Forms.Panel panelCommunityInput;
        private System.Windows.Forms.TextBox textBoxCommunity;
        private System.Windows.Forms.Label labelCommunity;
    }
}
