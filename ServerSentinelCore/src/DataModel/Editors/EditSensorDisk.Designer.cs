namespace Cysaren.DataModel.Editors
{
   partial class EditSensorDisk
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

      #region Vom Komponenten-Designer generierter Code

      /// <summary> 
      /// Erforderliche Methode für die Designerunterstützung. 
      /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorDisk));
         System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
         System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
         System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = new System.Drawing.Drawing2D.GraphicsPath();
         System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = new System.Drawing.Drawing2D.GraphicsPath();
         this.panel1 = new System.Windows.Forms.Panel();
         this.extendedPanelVolumeOptions = new Cysaren.Forms.ExtendedPanel();
         this.listBoxDrives = new System.Windows.Forms.ListBox();
         this.drivesRefreshButton = new System.Windows.Forms.Button();
         this.pathEditVolumeToCheck = new System.Windows.Forms.TextBox();
         this.extendedPanelWmiOptions = new Cysaren.Forms.ExtendedPanel();
         this.labelUncHost = new System.Windows.Forms.Label();
         this.labelPassword = new System.Windows.Forms.Label();
         this.m_ComboBoxUncHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
         this.textBoxPassword = new System.Windows.Forms.TextBox();
         this.labelUsername = new System.Windows.Forms.Label();
         this.textBoxUsername = new System.Windows.Forms.TextBox();
         this.extendedPanelVolumeOptions.SuspendLayout();
         this.extendedPanelWmiOptions.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_ComboBoxUncHost)).BeginInit();
         this.SuspendLayout();
         // 
         // panel1
         // 
         resources.ApplyResources(this.panel1, "panel1");
         this.panel1.Name = "panel1";
         // 
         // extendedPanelVolumeOptions
         // 
         this.extendedPanelVolumeOptions.BorderColor = System.Drawing.Color.Gray;
         this.extendedPanelVolumeOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.BottomRight;
         this.extendedPanelVolumeOptions.CaptionColorOne = System.Drawing.Color.White;
         this.extendedPanelVolumeOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
         this.extendedPanelVolumeOptions.CaptionFont = new System.Drawing.Font("Verdana", 8.25F);
         this.extendedPanelVolumeOptions.CaptionSize = 20;
         resources.ApplyResources(this.extendedPanelVolumeOptions, "extendedPanelVolumeOptions");
         this.extendedPanelVolumeOptions.CaptionTextColor = System.Drawing.Color.Black;
         this.extendedPanelVolumeOptions.Controls.Add(this.listBoxDrives);
         this.extendedPanelVolumeOptions.Controls.Add(this.drivesRefreshButton);
         this.extendedPanelVolumeOptions.Controls.Add(this.pathEditVolumeToCheck);
         this.extendedPanelVolumeOptions.cornerSquare = 15;
         this.extendedPanelVolumeOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
         this.extendedPanelVolumeOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
         graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
         this.extendedPanelVolumeOptions.graphicPath = graphicsPath1;
         this.extendedPanelVolumeOptions.Name = "extendedPanelVolumeOptions";
         this.extendedPanelVolumeOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
         graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
         this.extendedPanelVolumeOptions.regionPath = graphicsPath2;
         // 
         // listBoxDrives
         // 
         resources.ApplyResources(this.listBoxDrives, "listBoxDrives");
         this.listBoxDrives.FormattingEnabled = true;
         this.listBoxDrives.Name = "listBoxDrives";
         this.listBoxDrives.SelectedIndexChanged += new System.EventHandler(this.OnDriveListSelectedIndexChanged);
         // 
         // drivesRefreshButton
         // 
         resources.ApplyResources(this.drivesRefreshButton, "drivesRefreshButton");
         this.drivesRefreshButton.BackgroundImage = global::Cysaren.ServerSentinel.Core.Properties.Resources.reload_16;
         this.drivesRefreshButton.FlatAppearance.BorderSize = 0;
         this.drivesRefreshButton.Name = "drivesRefreshButton";
         this.drivesRefreshButton.UseVisualStyleBackColor = true;
         this.drivesRefreshButton.Click += new System.EventHandler(this.OnDrivesRefreshButtonClick);
         // 
         // pathEditVolumeToCheck
         // 
         resources.ApplyResources(this.pathEditVolumeToCheck, "pathEditVolumeToCheck");
         this.pathEditVolumeToCheck.Name = "pathEditVolumeToCheck";
         this.pathEditVolumeToCheck.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
         // 
         // extendedPanelWmiOptions
         // 
         this.extendedPanelWmiOptions.BorderColor = System.Drawing.Color.Gray;
         this.extendedPanelWmiOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.BottomRight;
         this.extendedPanelWmiOptions.CaptionColorOne = System.Drawing.Color.White;
         this.extendedPanelWmiOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
         this.extendedPanelWmiOptions.CaptionFont = new System.Drawing.Font("Verdana", 8.25F);
         this.extendedPanelWmiOptions.CaptionSize = 20;
         resources.ApplyResources(this.extendedPanelWmiOptions, "extendedPanelWmiOptions");
         this.extendedPanelWmiOptions.CaptionTextColor = System.Drawing.Color.Black;
         this.extendedPanelWmiOptions.Controls.Add(this.labelUncHost);
         this.extendedPanelWmiOptions.Controls.Add(this.labelPassword);
         this.extendedPanelWmiOptions.Controls.Add(this.m_ComboBoxUncHost);
         this.extendedPanelWmiOptions.Controls.Add(this.textBoxPassword);
         this.extendedPanelWmiOptions.Controls.Add(this.labelUsername);
         this.extendedPanelWmiOptions.Controls.Add(this.textBoxUsername);
         this.extendedPanelWmiOptions.cornerSquare = 15;
         this.extendedPanelWmiOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
         this.extendedPanelWmiOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
         graphicsPath3.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
         this.extendedPanelWmiOptions.graphicPath = graphicsPath3;
         this.extendedPanelWmiOptions.Name = "extendedPanelWmiOptions";
         this.extendedPanelWmiOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
         graphicsPath4.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
         this.extendedPanelWmiOptions.regionPath = graphicsPath4;
         // 
         // labelUncHost
         // 
         resources.ApplyResources(this.labelUncHost, "labelUncHost");
         this.labelUncHost.Name = "labelUncHost";
         // 
         // labelPassword
         // 
         resources.ApplyResources(this.labelPassword, "labelPassword");
         this.labelPassword.Name = "labelPassword";
         // 
         // m_ComboBoxUncHost
         // 
         resources.ApplyResources(this.m_ComboBoxUncHost, "m_ComboBoxUncHost");
         this.m_ComboBoxUncHost.DropDownWidthAutoAdjust = false;
         this.m_ComboBoxUncHost.FormattingEnabled = true;
         this.m_ComboBoxUncHost.LowerCase = true;
         this.m_ComboBoxUncHost.Name = "m_ComboBoxUncHost";
         this.m_ComboBoxUncHost.Sorted = true;
         this.m_ComboBoxUncHost.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
         this.m_ComboBoxUncHost.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
         // 
         // textBoxPassword
         // 
         resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
         this.textBoxPassword.Name = "textBoxPassword";
         this.textBoxPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
         // 
         // labelUsername
         // 
         resources.ApplyResources(this.labelUsername, "labelUsername");
         this.labelUsername.Name = "labelUsername";
         // 
         // textBoxUsername
         // 
         resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
         this.textBoxUsername.Name = "textBoxUsername";
         this.textBoxUsername.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
         // 
         // EditSensorDisk
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.extendedPanelWmiOptions);
         this.Controls.Add(this.extendedPanelVolumeOptions);
         this.Name = "EditSensorDisk";
         this.Controls.SetChildIndex(this.extendedPanelVolumeOptions, 0);
         this.Controls.SetChildIndex(this.extendedPanelWmiOptions, 0);
         this.extendedPanelVolumeOptions.ResumeLayout(false);
         this.extendedPanelVolumeOptions.PerformLayout();
         this.extendedPanelWmiOptions.ResumeLayout(false);
         this.extendedPanelWmiOptions.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_ComboBoxUncHost)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.Control[] m_SentinelControls;
      private System.Windows.Forms.Panel panel1;
      private Cysaren.Forms.ExtendedPanel extendedPanelVolumeOptions;
      private System.Windows.Forms.TextBox pathEditVolumeToCheck;
      private Cysaren.Forms.ExtendedPanel extendedPanelWmiOptions;
      private System.Windows.Forms.Label labelUncHost;
      private System.Windows.Forms.TextBox textBoxPassword;
      private Cysaren.DataModel.UserControls.ServerComputerComboBox m_ComboBoxUncHost;
      private System.Windows.Forms.Label labelPassword;
      private System.Windows.Forms.TextBox textBoxUsername;
      private System.Windows.Forms.Label labelUsername;
      private System.Windows.Forms.ListBox listBoxDrives;
      private System.Windows.Forms.Button drivesRefreshButton;
   }
}
