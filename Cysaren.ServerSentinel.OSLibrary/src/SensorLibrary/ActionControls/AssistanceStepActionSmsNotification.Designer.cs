namespace Cysaren.SensorLibrary.ActionControls
{
    partial class AssistanceStepActionSmsNotification
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepActionSmsNotification));
            this.baudRateComboBox1 = new Cysaren.Forms.BaudRateComboBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.labelBaud = new System.Windows.Forms.Label();
            this.labelRecipiepent = new System.Windows.Forms.Label();
            this.labelComPort = new System.Windows.Forms.Label();
            this.groupBoxPrice = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelCosts = new System.Windows.Forms.TableLayoutPanel();
            this.labelPrice = new System.Windows.Forms.Label();
            this.labelCredit = new System.Windows.Forms.Label();
            this.queryCreditButton = new System.Windows.Forms.Button();
            this.numericUpDownPrice = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownCredit = new System.Windows.Forms.NumericUpDown();
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelSettings = new System.Windows.Forms.TableLayoutPanel();
            this.numberTextBoxRecipients = new Cysaren.ServerSentinel.GUI.components.PhoneNumberTextBox();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.groupBoxPrice.SuspendLayout();
            this.tableLayoutPanelCosts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCredit)).BeginInit();
            this.groupBoxSettings.SuspendLayout();
            this.tableLayoutPanelSettings.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // baudRateComboBox1
            // 
            resources.ApplyResources(this.baudRateComboBox1, "baudRateComboBox1");
            this.baudRateComboBox1.BaudRate = Cysaren.Net.BaudRates.CBR_19200;
            this.baudRateComboBox1.BaudRateInt = 19200;
            this.baudRateComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baudRateComboBox1.DropDownWidthAutoAdjust = false;
            this.baudRateComboBox1.Items.AddRange(new object[] {
            resources.GetObject("baudRateComboBox1.Items"),
            resources.GetObject("baudRateComboBox1.Items1"),
            resources.GetObject("baudRateComboBox1.Items2"),
            resources.GetObject("baudRateComboBox1.Items3"),
            resources.GetObject("baudRateComboBox1.Items4"),
            resources.GetObject("baudRateComboBox1.Items5"),
            resources.GetObject("baudRateComboBox1.Items6"),
            resources.GetObject("baudRateComboBox1.Items7"),
            resources.GetObject("baudRateComboBox1.Items8"),
            resources.GetObject("baudRateComboBox1.Items9"),
            resources.GetObject("baudRateComboBox1.Items10"),
            resources.GetObject("baudRateComboBox1.Items11"),
            resources.GetObject("baudRateComboBox1.Items12"),
            resources.GetObject("baudRateComboBox1.Items13"),
            resources.GetObject("baudRateComboBox1.Items14"),
            resources.GetObject("baudRateComboBox1.Items15"),
            resources.GetObject("baudRateComboBox1.Items16"),
            resources.GetObject("baudRateComboBox1.Items17"),
            resources.GetObject("baudRateComboBox1.Items18"),
            resources.GetObject("baudRateComboBox1.Items19"),
            resources.GetObject("baudRateComboBox1.Items20"),
            resources.GetObject("baudRateComboBox1.Items21"),
            resources.GetObject("baudRateComboBox1.Items22"),
            resources.GetObject("baudRateComboBox1.Items23"),
            resources.GetObject("baudRateComboBox1.Items24"),
            resources.GetObject("baudRateComboBox1.Items25"),
            resources.GetObject("baudRateComboBox1.Items26"),
            resources.GetObject("baudRateComboBox1.Items27"),
            resources.GetObject("baudRateComboBox1.Items28"),
            resources.GetObject("baudRateComboBox1.Items29"),
            resources.GetObject("baudRateComboBox1.Items30"),
            resources.GetObject("baudRateComboBox1.Items31"),
            resources.GetObject("baudRateComboBox1.Items32"),
            resources.GetObject("baudRateComboBox1.Items33"),
            resources.GetObject("baudRateComboBox1.Items34"),
            resources.GetObject("baudRateComboBox1.Items35"),
            resources.GetObject("baudRateComboBox1.Items36"),
            resources.GetObject("baudRateComboBox1.Items37"),
            resources.GetObject("baudRateComboBox1.Items38"),
            resources.GetObject("baudRateComboBox1.Items39"),
            resources.GetObject("baudRateComboBox1.Items40"),
            resources.GetObject("baudRateComboBox1.Items41"),
            resources.GetObject("baudRateComboBox1.Items42"),
            resources.GetObject("baudRateComboBox1.Items43"),
            resources.GetObject("baudRateComboBox1.Items44"),
            resources.GetObject("baudRateComboBox1.Items45"),
            resources.GetObject("baudRateComboBox1.Items46"),
            resources.GetObject("baudRateComboBox1.Items47"),
            resources.GetObject("baudRateComboBox1.Items48"),
            resources.GetObject("baudRateComboBox1.Items49"),
            resources.GetObject("baudRateComboBox1.Items50"),
            resources.GetObject("baudRateComboBox1.Items51"),
            resources.GetObject("baudRateComboBox1.Items52"),
            resources.GetObject("baudRateComboBox1.Items53"),
            resources.GetObject("baudRateComboBox1.Items54"),
            resources.GetObject("baudRateComboBox1.Items55"),
            resources.GetObject("baudRateComboBox1.Items56"),
            resources.GetObject("baudRateComboBox1.Items57"),
            resources.GetObject("baudRateComboBox1.Items58"),
            resources.GetObject("baudRateComboBox1.Items59"),
            resources.GetObject("baudRateComboBox1.Items60"),
            resources.GetObject("baudRateComboBox1.Items61"),
            resources.GetObject("baudRateComboBox1.Items62"),
            resources.GetObject("baudRateComboBox1.Items63"),
            resources.GetObject("baudRateComboBox1.Items64"),
            resources.GetObject("baudRateComboBox1.Items65"),
            resources.GetObject("baudRateComboBox1.Items66"),
            resources.GetObject("baudRateComboBox1.Items67"),
            resources.GetObject("baudRateComboBox1.Items68"),
            resources.GetObject("baudRateComboBox1.Items69"),
            resources.GetObject("baudRateComboBox1.Items70"),
            resources.GetObject("baudRateComboBox1.Items71"),
            resources.GetObject("baudRateComboBox1.Items72"),
            resources.GetObject("baudRateComboBox1.Items73"),
            resources.GetObject("baudRateComboBox1.Items74"),
            resources.GetObject("baudRateComboBox1.Items75"),
            resources.GetObject("baudRateComboBox1.Items76"),
            resources.GetObject("baudRateComboBox1.Items77"),
            resources.GetObject("baudRateComboBox1.Items78"),
            resources.GetObject("baudRateComboBox1.Items79"),
            resources.GetObject("baudRateComboBox1.Items80"),
            resources.GetObject("baudRateComboBox1.Items81"),
            resources.GetObject("baudRateComboBox1.Items82"),
            resources.GetObject("baudRateComboBox1.Items83")});
            this.baudRateComboBox1.Name = "baudRateComboBox1";
            // 
            // numericUpDown1
            // 
            resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
            this.numericUpDown1.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelBaud
            // 
            resources.ApplyResources(this.labelBaud, "labelBaud");
            this.labelBaud.Name = "labelBaud";
            // 
            // labelRecipiepent
            // 
            resources.ApplyResources(this.labelRecipiepent, "labelRecipiepent");
            this.labelRecipiepent.Name = "labelRecipiepent";
            // 
            // labelComPort
            // 
            resources.ApplyResources(this.labelComPort, "labelComPort");
            this.labelComPort.Name = "labelComPort";
            // 
            // groupBoxPrice
            // 
            this.groupBoxPrice.Controls.Add(this.tableLayoutPanelCosts);
            resources.ApplyResources(this.groupBoxPrice, "groupBoxPrice");
            this.groupBoxPrice.Name = "groupBoxPrice";
            this.groupBoxPrice.TabStop = false;
            // 
            // tableLayoutPanelCosts
            // 
            resources.ApplyResources(this.tableLayoutPanelCosts, "tableLayoutPanelCosts");
            this.tableLayoutPanelCosts.Controls.Add(this.labelPrice, 0, 0);
            this.tableLayoutPanelCosts.Controls.Add(this.labelCredit, 0, 1);
            this.tableLayoutPanelCosts.Controls.Add(this.queryCreditButton, 1, 2);
            this.tableLayoutPanelCosts.Controls.Add(this.numericUpDownPrice, 1, 0);
            this.tableLayoutPanelCosts.Controls.Add(this.numericUpDownCredit, 1, 1);
            this.tableLayoutPanelCosts.Name = "tableLayoutPanelCosts";
            // 
            // labelPrice
            // 
            resources.ApplyResources(this.labelPrice, "labelPrice");
            this.labelPrice.Name = "labelPrice";
            // 
            // labelCredit
            // 
            resources.ApplyResources(this.labelCredit, "labelCredit");
            this.labelCredit.Name = "labelCredit";
            // 
            // queryCreditButton
            // 
            resources.ApplyResources(this.queryCreditButton, "queryCreditButton");
            this.queryCreditButton.Name = "queryCreditButton";
            this.queryCreditButton.UseVisualStyleBackColor = true;
            this.queryCreditButton.Click += new System.EventHandler(this.OnQueryCreditButtonClick);
            // 
            // numericUpDownPrice
            // 
            resources.ApplyResources(this.numericUpDownPrice, "numericUpDownPrice");
            this.numericUpDownPrice.DecimalPlaces = 2;
            this.numericUpDownPrice.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.numericUpDownPrice.Name = "numericUpDownPrice";
            this.numericUpDownPrice.Value = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            // 
            // numericUpDownCredit
            // 
            resources.ApplyResources(this.numericUpDownCredit, "numericUpDownCredit");
            this.numericUpDownCredit.DecimalPlaces = 2;
            this.numericUpDownCredit.Name = "numericUpDownCredit";
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Controls.Add(this.tableLayoutPanelSettings);
            resources.ApplyResources(this.groupBoxSettings, "groupBoxSettings");
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.TabStop = false;
            // 
            // tableLayoutPanelSettings
            // 
            resources.ApplyResources(this.tableLayoutPanelSettings, "tableLayoutPanelSettings");
            this.tableLayoutPanelSettings.Controls.Add(this.numberTextBoxRecipients, 1, 0);
            this.tableLayoutPanelSettings.Controls.Add(this.labelRecipiepent, 0, 0);
            this.tableLayoutPanelSettings.Controls.Add(this.labelBaud, 0, 2);
            this.tableLayoutPanelSettings.Controls.Add(this.numericUpDown1, 1, 1);
            this.tableLayoutPanelSettings.Controls.Add(this.labelComPort, 0, 1);
            this.tableLayoutPanelSettings.Controls.Add(this.baudRateComboBox1, 2, 2);
            this.tableLayoutPanelSettings.Name = "tableLayoutPanelSettings";
            // 
            // numberTextBoxRecipients
            // 
            this.numberTextBoxRecipients.AllowMultipleNumbers = true;
            resources.ApplyResources(this.numberTextBoxRecipients, "numberTextBoxRecipients");
            this.numberTextBoxRecipients.Name = "numberTextBoxRecipients";
            this.toolTip.SetToolTip(this.numberTextBoxRecipients, resources.GetString("numberTextBoxRecipients.ToolTip"));
            this.numberTextBoxRecipients.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numberTextBoxRecipients_KeyUp);
            // 
            // tableLayoutPanelMain
            // 
            resources.ApplyResources(this.tableLayoutPanelMain, "tableLayoutPanelMain");
            this.tableLayoutPanelMain.Controls.Add(this.groupBoxSettings, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.groupBoxPrice, 0, 1);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            // 
            // AssistanceStepActionSmsNotification
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "AssistanceStepActionSmsNotification";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.groupBoxPrice.ResumeLayout(false);
            this.tableLayoutPanelCosts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCredit)).EndInit();
            this.groupBoxSettings.ResumeLayout(false);
            this.tableLayoutPanelSettings.ResumeLayout(false);
            this.tableLayoutPanelSettings.PerformLayout();
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelBaud;
        private System.Windows.Forms.Label labelRecipiepent;
        private System.Windows.Forms.Label labelComPort;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private Cysaren.Forms.BaudRateComboBox baudRateComboBox1;
        private System.Windows.Forms.GroupBox groupBoxPrice;
        private System.Windows.Forms.Label labelCredit;
        private System.Windows.Forms.Label labelPrice;
        private System.Windows.Forms.NumericUpDown numericUpDownCredit;
        private System.Windows.Forms.NumericUpDown numericUpDownPrice;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCosts;
        private System.Windows.Forms.GroupBox groupBoxSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private Cysaren.ServerSentinel.GUI.components.PhoneNumberTextBox numberTextBoxRecipients;
        private System.Windows.Forms.Button queryCreditButton;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
