namespace Cysaren.ServerSentinel.GUI
{
  partial class UserControlSensorEditor
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TextBox textBoxSettingsHints;
    private System.Windows.Forms.Label labelWarning;
    private Cysaren.Forms.ExtendedPanel extendedPanelSettingsInvalid;
    private Cysaren.Forms.ExtendedPanel extendedPanelSensorTasks;
    private System.Windows.Forms.ToolTip toolTipSensorEditor;
    private Cysaren.DataModel.SentinelHelpProvider sentinelHelpProvider;
    private Cysaren.Forms.ExtendedPanel extendedPanelWarning;
    private System.Windows.Forms.TextBox textBoxSettingsWarningHints;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton testSensorToolStripButton;
    private System.Windows.Forms.ToolStripLabel checkInProgressToolStripLabel;
    private System.Windows.Forms.ToolStripButton getHelpToolStripButton;

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlSensorEditor));
      System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
      System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
      System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = new System.Drawing.Drawing2D.GraphicsPath();
      System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = new System.Drawing.Drawing2D.GraphicsPath();
      System.Drawing.Drawing2D.GraphicsPath graphicsPath5 = new System.Drawing.Drawing2D.GraphicsPath();
      System.Drawing.Drawing2D.GraphicsPath graphicsPath6 = new System.Drawing.Drawing2D.GraphicsPath();
      this.extendedPanelSensorTasks = new Cysaren.Forms.ExtendedPanel();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.testSensorToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.checkInProgressToolStripLabel = new System.Windows.Forms.ToolStripLabel();
      this.getHelpToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.extendedPanelSettingsInvalid = new Cysaren.Forms.ExtendedPanel();
      this.textBoxSettingsHints = new System.Windows.Forms.TextBox();
      this.labelWarning = new System.Windows.Forms.Label();
      this.toolTipSensorEditor = new System.Windows.Forms.ToolTip(this.components);
      this.sentinelHelpProvider = new Cysaren.DataModel.SentinelHelpProvider();
      this.extendedPanelWarning = new Cysaren.Forms.ExtendedPanel();
      this.textBoxSettingsWarningHints = new System.Windows.Forms.TextBox();
      this.extendedPanelSensorTasks.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.extendedPanelSettingsInvalid.SuspendLayout();
      this.extendedPanelWarning.SuspendLayout();
      this.SuspendLayout();
      // 
      // extendedPanelSensorTasks
      // 
      this.extendedPanelSensorTasks.BackColor = System.Drawing.Color.Transparent;
      this.extendedPanelSensorTasks.BorderColor = System.Drawing.Color.Gray;
      this.extendedPanelSensorTasks.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Rounded;
      this.extendedPanelSensorTasks.CaptionColorOne = System.Drawing.Color.White;
      this.extendedPanelSensorTasks.CaptionColorTwo = System.Drawing.Color.FromArgb(200, 213, 247);
      this.extendedPanelSensorTasks.CaptionFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.extendedPanelSensorTasks.CaptionSize = 20;
      resources.ApplyResources(this.extendedPanelSensorTasks, "extendedPanelSensorTasks");
      this.extendedPanelSensorTasks.CaptionTextColor = System.Drawing.Color.Black;
      this.extendedPanelSensorTasks.Controls.Add(this.toolStrip1);
      this.extendedPanelSensorTasks.cornerSquare = 12;
      this.extendedPanelSensorTasks.DirectionCtrlColor = System.Drawing.Color.DarkGray;
      this.extendedPanelSensorTasks.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
      graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
      this.extendedPanelSensorTasks.graphicPath = graphicsPath1;
      this.sentinelHelpProvider.SetHelpKeyword(this.extendedPanelSensorTasks, "SensorEditor");
      this.sentinelHelpProvider.SetHelpNavigator(this.extendedPanelSensorTasks, System.Windows.Forms.HelpNavigator.Topic);
      this.extendedPanelSensorTasks.Name = "extendedPanelSensorTasks";
      this.extendedPanelSensorTasks.PufferPaintBorderColor = System.Drawing.Color.Gray;
      graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
      this.extendedPanelSensorTasks.regionPath = graphicsPath2;
      this.sentinelHelpProvider.SetShowHelp(this.extendedPanelSensorTasks, true);
      this.toolTipSensorEditor.SetToolTip(this.extendedPanelSensorTasks, resources.GetString("extendedPanelSensorTasks.ToolTip"));
      // 
      // toolStrip1
      // 
      resources.ApplyResources(this.toolStrip1, "toolStrip1");
      this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
      this.toolStrip1.CanOverflow = false;
      this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.sentinelHelpProvider.SetHelpKeyword(this.toolStrip1, "SensorEditor");
      this.sentinelHelpProvider.SetHelpNavigator(this.toolStrip1, System.Windows.Forms.HelpNavigator.Topic);
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testSensorToolStripButton,
            this.checkInProgressToolStripLabel,
            this.getHelpToolStripButton});
      this.toolStrip1.Name = "toolStrip1";
      this.sentinelHelpProvider.SetShowHelp(this.toolStrip1, true);
      // 
      // testSensorToolStripButton
      // 
      resources.ApplyResources(this.testSensorToolStripButton, "testSensorToolStripButton");
      this.testSensorToolStripButton.ForeColor = System.Drawing.Color.Blue;
      this.testSensorToolStripButton.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.start24;
      this.testSensorToolStripButton.Name = "testSensorToolStripButton";
      this.testSensorToolStripButton.Click += new System.EventHandler(this.OnButtonCheckSensorClick);
      // 
      // checkInProgressToolStripLabel
      // 
      this.checkInProgressToolStripLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.checkInProgressToolStripLabel.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.activity16;
      resources.ApplyResources(this.checkInProgressToolStripLabel, "checkInProgressToolStripLabel");
      this.checkInProgressToolStripLabel.Name = "checkInProgressToolStripLabel";
      // 
      // getHelpToolStripButton
      // 
      this.getHelpToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      resources.ApplyResources(this.getHelpToolStripButton, "getHelpToolStripButton");
      this.getHelpToolStripButton.ForeColor = System.Drawing.Color.Blue;
      this.getHelpToolStripButton.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.task_helpsensor24;
      this.getHelpToolStripButton.Name = "getHelpToolStripButton";
      this.getHelpToolStripButton.Click += new System.EventHandler(this.OnGetHelpButtonClick);
      // 
      // extendedPanelSettingsInvalid
      // 
      this.extendedPanelSettingsInvalid.BackColor = System.Drawing.Color.Transparent;
      this.extendedPanelSettingsInvalid.BorderColor = System.Drawing.Color.Gray;
      this.extendedPanelSettingsInvalid.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Rounded;
      this.extendedPanelSettingsInvalid.CaptionColorOne = System.Drawing.Color.Red;
      this.extendedPanelSettingsInvalid.CaptionColorTwo = System.Drawing.Color.Orange;
      this.extendedPanelSettingsInvalid.CaptionFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.extendedPanelSettingsInvalid.CaptionSize = 20;
      resources.ApplyResources(this.extendedPanelSettingsInvalid, "extendedPanelSettingsInvalid");
      this.extendedPanelSettingsInvalid.CaptionTextColor = System.Drawing.Color.Black;
      this.extendedPanelSettingsInvalid.Controls.Add(this.textBoxSettingsHints);
      this.extendedPanelSettingsInvalid.Controls.Add(this.labelWarning);
      this.extendedPanelSettingsInvalid.cornerSquare = 12;
      this.extendedPanelSettingsInvalid.DirectionCtrlColor = System.Drawing.Color.DarkGray;
      this.extendedPanelSettingsInvalid.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
      graphicsPath3.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
      this.extendedPanelSettingsInvalid.graphicPath = graphicsPath3;
      this.sentinelHelpProvider.SetHelpKeyword(this.extendedPanelSettingsInvalid, "SensorEditor");
      this.sentinelHelpProvider.SetHelpNavigator(this.extendedPanelSettingsInvalid, System.Windows.Forms.HelpNavigator.Topic);
      this.extendedPanelSettingsInvalid.Name = "extendedPanelSettingsInvalid";
      this.extendedPanelSettingsInvalid.PufferPaintBorderColor = System.Drawing.Color.Gray;
      graphicsPath4.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
      this.extendedPanelSettingsInvalid.regionPath = graphicsPath4;
      this.sentinelHelpProvider.SetShowHelp(this.extendedPanelSettingsInvalid, true);
      // 
      // textBoxSettingsHints
      // 
      resources.ApplyResources(this.textBoxSettingsHints, "textBoxSettingsHints");
      this.textBoxSettingsHints.BackColor = System.Drawing.Color.White;
      this.sentinelHelpProvider.SetHelpKeyword(this.textBoxSettingsHints, "SensorEditor");
      this.sentinelHelpProvider.SetHelpNavigator(this.textBoxSettingsHints, System.Windows.Forms.HelpNavigator.Topic);
      this.textBoxSettingsHints.Name = "textBoxSettingsHints";
      this.textBoxSettingsHints.ReadOnly = true;
      this.sentinelHelpProvider.SetShowHelp(this.textBoxSettingsHints, true);
      // 
      // labelWarning
      // 
      resources.ApplyResources(this.labelWarning, "labelWarning");
      this.sentinelHelpProvider.SetHelpKeyword(this.labelWarning, "SensorEditor");
      this.sentinelHelpProvider.SetHelpNavigator(this.labelWarning, System.Windows.Forms.HelpNavigator.Topic);
      this.labelWarning.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.warning16;
      this.labelWarning.Name = "labelWarning";
      this.sentinelHelpProvider.SetShowHelp(this.labelWarning, true);
      // 
      // sentinelHelpProvider
      // 
      this.sentinelHelpProvider.HelpNamespace = "http://help.vendor.example/";
      // 
      // extendedPanelWarning
      // 
      this.extendedPanelWarning.BackColor = System.Drawing.Color.Transparent;
      this.extendedPanelWarning.BorderColor = System.Drawing.Color.Gray;
      this.extendedPanelWarning.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Rounded;
      this.extendedPanelWarning.CaptionColorOne = System.Drawing.Color.Orange;
      this.extendedPanelWarning.CaptionColorTwo = System.Drawing.Color.Yellow;
      this.extendedPanelWarning.CaptionFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.extendedPanelWarning.CaptionSize = 20;
      resources.ApplyResources(this.extendedPanelWarning, "extendedPanelWarning");
      this.extendedPanelWarning.CaptionTextColor = System.Drawing.Color.Black;
      this.extendedPanelWarning.Controls.Add(this.textBoxSettingsWarningHints);
      this.extendedPanelWarning.cornerSquare = 12;
      this.extendedPanelWarning.DirectionCtrlColor = System.Drawing.Color.DarkGray;
      this.extendedPanelWarning.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
      graphicsPath5.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
      this.extendedPanelWarning.graphicPath = graphicsPath5;
      this.sentinelHelpProvider.SetHelpKeyword(this.extendedPanelWarning, "SensorEditor");
      this.sentinelHelpProvider.SetHelpNavigator(this.extendedPanelWarning, System.Windows.Forms.HelpNavigator.Topic);
      this.extendedPanelWarning.Name = "extendedPanelWarning";
      this.extendedPanelWarning.PufferPaintBorderColor = System.Drawing.Color.Gray;
      graphicsPath6.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
      this.extendedPanelWarning.regionPath = graphicsPath6;
      this.sentinelHelpProvider.SetShowHelp(this.extendedPanelWarning, true);
      // 
      // textBoxSettingsWarningHints
      // 
      resources.ApplyResources(this.textBoxSettingsWarningHints, "textBoxSettingsWarningHints");
      this.textBoxSettingsWarningHints.BackColor = System.Drawing.Color.White;
      this.sentinelHelpProvider.SetHelpKeyword(this.textBoxSettingsWarningHints, "SensorEditor");
      this.sentinelHelpProvider.SetHelpNavigator(this.textBoxSettingsWarningHints, System.Windows.Forms.HelpNavigator.Topic);
      this.textBoxSettingsWarningHints.Name = "textBoxSettingsWarningHints";
      this.textBoxSettingsWarningHints.ReadOnly = true;
      this.sentinelHelpProvider.SetShowHelp(this.textBoxSettingsWarningHints, true);
      // 
      // UserControlSensorEditor
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
      this.Controls.Add(this.extendedPanelWarning);
      this.Controls.Add(this.extendedPanelSensorTasks);
      this.Controls.Add(this.extendedPanelSettingsInvalid);
      this.sentinelHelpProvider.SetHelpKeyword(this, "SensorEditor");
      this.sentinelHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
      this.Name = "UserControlSensorEditor";
      this.sentinelHelpProvider.SetShowHelp(this, true);
      this.extendedPanelSensorTasks.ResumeLayout(false);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.extendedPanelSettingsInvalid.ResumeLayout(false);
      this.extendedPanelSettingsInvalid.PerformLayout();
      this.extendedPanelWarning.ResumeLayout(false);
      this.extendedPanelWarning.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
