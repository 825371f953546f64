namespace Cysaren.ServerSentinel.Core.Sensorcontrols
{
    public partial class EditFileSystemSensor
    {
        private System.ComponentModel.IContainer components = null;


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditFileSystemSensor));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            this.IncludeFilterTextBox = new System.Windows.Forms.TextBox();
            this.PathTextBox = new Cysaren.Shell.PathEdit();
            this.extendedPanelOptions = new Cysaren.Forms.ExtendedPanel();
            this.bevelLine = new Cysaren.Forms.BevelLine();
            this.NotificationFiltersCheckListBox = new Cysaren.ServerSentinel.Core.Components.SelectionLessCheckListBox();
            this.FileAndDirectoryNameRadioButtonGroup = new Cysaren.Forms.UserControls.RadioButtonGroup();
            this.FilenameRadioButton = new System.Windows.Forms.RadioButton();
            this.DirectoryNameRadioButton = new System.Windows.Forms.RadioButton();
            this.FileAndDirectoryNameRadioButton = new System.Windows.Forms.RadioButton();
            this.ExcludeFilterTextBox = new System.Windows.Forms.TextBox();
            this.ExcludeFilterLabel = new System.Windows.Forms.Label();
            this.StartListeningButton = new System.Windows.Forms.Button();
            this.NotificationFilterLabel = new System.Windows.Forms.Label();
            this.TriggerOnLabel = new System.Windows.Forms.Label();
            this.ChangeCheckBox = new System.Windows.Forms.CheckBox();
            this.RenameCheckBox = new System.Windows.Forms.CheckBox();
            this.DeleteCheckBox = new System.Windows.Forms.CheckBox();
            this.CreateCheckBox = new System.Windows.Forms.CheckBox();
            this.IncludeFilterLabel = new System.Windows.Forms.Label();
            this.PathLabel = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.extendedPanelOptions.SuspendLayout();
            this.FileAndDirectoryNameRadioButtonGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // IncludeFilterTextBox
            // 
            resources.ApplyResources(this.IncludeFilterTextBox, "IncludeFilterTextBox");
            this.IncludeFilterTextBox.Name = "IncludeFilterTextBox";
            this.IncludeFilterTextBox.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // PathTextBox
            // 
            resources.ApplyResources(this.PathTextBox, "PathTextBox");
            this.PathTextBox.Button.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PathTextBox.Button.Anchor")));
            this.PathTextBox.Button.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PathTextBox.Button.ImeMode")));
            this.PathTextBox.Button.Location = ((System.Drawing.Point)(resources.GetObject("PathTextBox.Button.Location")));
            this.PathTextBox.Button.Name = "Button";
            this.PathTextBox.Button.Size = ((System.Drawing.Size)(resources.GetObject("PathTextBox.Button.Size")));
            this.PathTextBox.Button.TabIndex = ((int)(resources.GetObject("PathTextBox.Button.TabIndex")));
            this.PathTextBox.Button.Text = resources.GetString("PathTextBox.Button.Text");
            this.PathTextBox.FolderMode = true;
            this.PathTextBox.Name = "PathTextBox";
            this.PathTextBox.Path = "";
            this.PathTextBox.Change += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // extendedPanelOptions
            // 
            resources.ApplyResources(this.extendedPanelOptions, "extendedPanelOptions");
            this.extendedPanelOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Cut;
            this.extendedPanelOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(255)))), ((int)(((byte)(165)))), ((int)(((byte)(0)))));
            this.extendedPanelOptions.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelOptions.CaptionSize = 20;
            this.extendedPanelOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelOptions.Controls.Add(this.bevelLine);
            this.extendedPanelOptions.Controls.Add(this.NotificationFiltersCheckListBox);
            this.extendedPanelOptions.Controls.Add(this.FileAndDirectoryNameRadioButtonGroup);
            this.extendedPanelOptions.Controls.Add(this.ExcludeFilterTextBox);
            this.extendedPanelOptions.Controls.Add(this.ExcludeFilterLabel);
            this.extendedPanelOptions.Controls.Add(this.StartListeningButton);
            this.extendedPanelOptions.Controls.Add(this.NotificationFilterLabel);
            this.extendedPanelOptions.Controls.Add(this.TriggerOnLabel);
            this.extendedPanelOptions.Controls.Add(this.ChangeCheckBox);
            this.extendedPanelOptions.Controls.Add(this.RenameCheckBox);
            this.extendedPanelOptions.Controls.Add(this.DeleteCheckBox);
            this.extendedPanelOptions.Controls.Add(this.CreateCheckBox);
            this.extendedPanelOptions.Controls.Add(this.IncludeFilterLabel);
            this.extendedPanelOptions.Controls.Add(this.PathLabel);
            this.extendedPanelOptions.Controls.Add(this.PathTextBox);
            this.extendedPanelOptions.Controls.Add(this.IncludeFilterTextBox);
            this.extendedPanelOptions.cornerSquare = ((ushort)(23));
            this.extendedPanelOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelOptions.graphicPath = graphicsPath1;
            this.extendedPanelOptions.Name = "extendedPanelOptions";
            this.extendedPanelOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelOptions.regionPath = graphicsPath2;
            // 
            // bevelLine
            // 
            resources.ApplyResources(this.bevelLine, "bevelLine");
            this.bevelLine.BackColor = System.Drawing.SystemColors.ControlLight;
            this.bevelLine.Name = "bevelLine";
            this.bevelLine.Vertical = false;
            // 
            // NotificationFiltersCheckListBox
            // 
            resources.ApplyResources(this.NotificationFiltersCheckListBox, "NotificationFiltersCheckListBox");
            this.NotificationFiltersCheckListBox.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.NotificationFiltersCheckListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NotificationFiltersCheckListBox.CheckOnClick = true;
            this.NotificationFiltersCheckListBox.FormattingEnabled = true;
            this.NotificationFiltersCheckListBox.Name = "NotificationFiltersCheckListBox";
            this.NotificationFiltersCheckListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.CheckListBoxNotificationFiltersItemCheck);
            // 
            // FileAndDirectoryNameRadioButtonGroup
            // 
            resources.ApplyResources(this.FileAndDirectoryNameRadioButtonGroup, "FileAndDirectoryNameRadioButtonGroup");
            this.FileAndDirectoryNameRadioButtonGroup.BackColor = System.Drawing.Color.Transparent;
            this.FileAndDirectoryNameRadioButtonGroup.Controls.Add(this.FilenameRadioButton);
            this.FileAndDirectoryNameRadioButtonGroup.Controls.Add(this.DirectoryNameRadioButton);
            this.FileAndDirectoryNameRadioButtonGroup.Controls.Add(this.FileAndDirectoryNameRadioButton);
            this.FileAndDirectoryNameRadioButtonGroup.LeadingLineLength = 0;
            this.FileAndDirectoryNameRadioButtonGroup.LineColor = System.Drawing.Color.Transparent;
            this.FileAndDirectoryNameRadioButtonGroup.Name = "FileAndDirectoryNameRadioButtonGroup";
            this.FileAndDirectoryNameRadioButtonGroup.SelectedRadioButtonIndex = -1;
            this.FileAndDirectoryNameRadioButtonGroup.TabStop = false;
            this.FileAndDirectoryNameRadioButtonGroup.TitleColor = System.Drawing.Color.Black;
            this.FileAndDirectoryNameRadioButtonGroup.TitleFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FileAndDirectoryNameRadioButtonGroup.UseRadioButtonTagAsIndex = false;
            this.FileAndDirectoryNameRadioButtonGroup.SelectedRadioButtonIndexChanged += new System.EventHandler(this.FileAndDirectoryNameRadioButtonGroup_SelectedRadioButtonIndexChanged);
            // 
            // FilenameRadioButton
            // 
            resources.ApplyResources(this.FilenameRadioButton, "FilenameRadioButton");
            this.FilenameRadioButton.Name = "FilenameRadioButton";
            this.FilenameRadioButton.TabStop = true;
            this.FilenameRadioButton.UseVisualStyleBackColor = true;
            // 
            // DirectoryNameRadioButton
            // 
            resources.ApplyResources(this.DirectoryNameRadioButton, "DirectoryNameRadioButton");
            this.DirectoryNameRadioButton.Name = "DirectoryNameRadioButton";
            this.DirectoryNameRadioButton.TabStop = true;
            this.DirectoryNameRadioButton.UseVisualStyleBackColor = true;
            // 
            // FileAndDirectoryNameRadioButton
            // 
            resources.ApplyResources(this.FileAndDirectoryNameRadioButton, "FileAndDirectoryNameRadioButton");
            this.FileAndDirectoryNameRadioButton.Name = "FileAndDirectoryNameRadioButton";
            this.FileAndDirectoryNameRadioButton.TabStop = true;
            this.FileAndDirectoryNameRadioButton.UseVisualStyleBackColor = true;
            // 
            // ExcludeFilterTextBox
            // 
            resources.ApplyResources(this.ExcludeFilterTextBox, "ExcludeFilterTextBox");
            this.ExcludeFilterTextBox.Name = "ExcludeFilterTextBox";
            this.ExcludeFilterTextBox.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // ExcludeFilterLabel
            // 
            resources.ApplyResources(this.ExcludeFilterLabel, "ExcludeFilterLabel");
            this.ExcludeFilterLabel.Name = "ExcludeFilterLabel";
            // 
            // StartListeningButton
            // 
            resources.ApplyResources(this.StartListeningButton, "StartListeningButton");
            this.StartListeningButton.Name = "StartListeningButton";
            this.StartListeningButton.UseVisualStyleBackColor = true;
            this.StartListeningButton.Click += new System.EventHandler(this.ButtonStartListeningClick);
            // 
            // NotificationFilterLabel
            // 
            resources.ApplyResources(this.NotificationFilterLabel, "NotificationFilterLabel");
            this.NotificationFilterLabel.Name = "NotificationFilterLabel";
            // 
            // TriggerOnLabel
            // 
            resources.ApplyResources(this.TriggerOnLabel, "TriggerOnLabel");
            this.TriggerOnLabel.Name = "TriggerOnLabel";
            // 
            // ChangeCheckBox
            // 
            resources.ApplyResources(this.ChangeCheckBox, "ChangeCheckBox");
            this.ChangeCheckBox.Name = "ChangeCheckBox";
            this.ChangeCheckBox.UseVisualStyleBackColor = true;
            this.ChangeCheckBox.CheckedChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // RenameCheckBox
            // 
            resources.ApplyResources(this.RenameCheckBox, "RenameCheckBox");
            this.RenameCheckBox.Name = "RenameCheckBox";
            this.RenameCheckBox.UseVisualStyleBackColor = true;
            this.RenameCheckBox.CheckedChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // DeleteCheckBox
            // 
            resources.ApplyResources(this.DeleteCheckBox, "DeleteCheckBox");
            this.DeleteCheckBox.Name = "DeleteCheckBox";
            this.DeleteCheckBox.UseVisualStyleBackColor = true;
            this.DeleteCheckBox.CheckedChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // CreateCheckBox
            // 
            resources.ApplyResources(this.CreateCheckBox, "CreateCheckBox");
            this.CreateCheckBox.Name = "CreateCheckBox";
            this.CreateCheckBox.UseVisualStyleBackColor = true;
            this.CreateCheckBox.CheckedChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // IncludeFilterLabel
            // 
            resources.ApplyResources(this.IncludeFilterLabel, "IncludeFilterLabel");
            this.IncludeFilterLabel.Name = "IncludeFilterLabel";
            // 
            // PathLabel
            // 
            resources.ApplyResources(this.PathLabel, "PathLabel");
            this.PathLabel.Name = "PathLabel";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // EditFileSystemSensor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelOptions);
            this.Name = "EditFileSystemSensor";
            this.Controls.SetChildIndex(this.extendedPanelOptions, 0);
            this.extendedPanelOptions.ResumeLayout(false);
            this.extendedPanelOptions.PerformLayout();
            this.FileAndDirectoryNameRadioButtonGroup.ResumeLayout(false);
            this.FileAndDirectoryNameRadioButtonGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TextBox IncludeFilterTextBox;
        private Cysaren.Shell.PathEdit PathTextBox;
        private Cysaren.Forms.ExtendedPanel extendedPanelOptions;
        private System.Windows.Forms.Label IncludeFilterLabel;
        private System.Windows.Forms.Label PathLabel;
        private Cysaren.ServerSentinel.Core.Components.SelectionLessCheckListBox NotificationFiltersCheckListBox;
        private System.Windows.Forms.CheckBox ChangeCheckBox;
        private System.Windows.Forms.CheckBox RenameCheckBox;
        private System.Windows.Forms.CheckBox DeleteCheckBox;
        private System.Windows.Forms.CheckBox CreateCheckBox;
        private System.Windows.Forms.Label NotificationFilterLabel;
        private System.Windows.Forms.Label TriggerOnLabel;
        private System.Windows.Forms.Button StartListeningButton;
        private System.Windows.Forms.TextBox ExcludeFilterTextBox;
        private System.Windows.Forms.Label ExcludeFilterLabel;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.RadioButton FilenameRadioButton;
        private System.Windows.Forms.RadioButton DirectoryNameRadioButton;
        private System.Windows.Forms.RadioButton FileAndDirectoryNameRadioButton;
        private Cysaren.Forms.UserControls.RadioButtonGroup FileAndDirectoryNameRadioButtonGroup;
        private Cysaren.Forms.BevelLine bevelLine;
    }
}
