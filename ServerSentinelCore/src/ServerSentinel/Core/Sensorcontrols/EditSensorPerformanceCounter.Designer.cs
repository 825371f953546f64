namespace Cysaren.ServerSentinel.Core.Sensorcontrols
{
    partial class EditSensorPerformanceCounter
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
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
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorPerformanceCounter));
            this.extendedPanelOptions = new Cysaren.Forms.ExtendedPanel();
            this.tableLayoutPanelPerfMonOptions = new System.Windows.Forms.TableLayoutPanel();
            this.MachinenameLabel = new System.Windows.Forms.Label();
            this.CategoryLabel = new System.Windows.Forms.Label();
            this.categoryComboBox = new Cysaren.Forms.CysarenComboBox();
            this.hostComboBox = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            this.CounterLabel = new System.Windows.Forms.Label();
            this.counterComboBox = new Cysaren.Forms.CysarenComboBox();
            this.InstanceLabel = new System.Windows.Forms.Label();
            this.instanceComboBox = new Cysaren.Forms.CysarenComboBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.extendedPanelOptions.SuspendLayout();
            this.tableLayoutPanelPerfMonOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hostComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // extendedPanelOptions
            // 
            resources.ApplyResources(this.extendedPanelOptions, "extendedPanelOptions");
            this.extendedPanelOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Standard;
            this.extendedPanelOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelOptions.CaptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelOptions.CaptionSize = 20;
            this.extendedPanelOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelOptions.Controls.Add(this.tableLayoutPanelPerfMonOptions);
            this.extendedPanelOptions.cornerSquare = 13;
            this.extendedPanelOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            var graphicsPath8 = new System.Drawing.Drawing2D.GraphicsPath();
            graphicsPath8.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelOptions.graphicPath = graphicsPath8;
            this.extendedPanelOptions.Name = "extendedPanelOptions";
            this.extendedPanelOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            var graphicsPath9 = new System.Drawing.Drawing2D.GraphicsPath();
            graphicsPath9.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelOptions.regionPath = graphicsPath9;
            // 
            // tableLayoutPanelPerfMonOptions
            // 
            resources.ApplyResources(this.tableLayoutPanelPerfMonOptions, "tableLayoutPanelPerfMonOptions");
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.MachinenameLabel, 0, 0);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.CategoryLabel, 0, 1);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.categoryComboBox, 1, 1);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.hostComboBox, 1, 0);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.CounterLabel, 0, 2);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.counterComboBox, 1, 2);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.InstanceLabel, 0, 3);
            this.tableLayoutPanelPerfMonOptions.Controls.Add(this.instanceComboBox, 1, 3);
            this.tableLayoutPanelPerfMonOptions.Name = "tableLayoutPanelPerfMonOptions";
            // 
            // MachinenameLabel
            // 
            resources.ApplyResources(this.MachinenameLabel, "MachinenameLabel");
            this.MachinenameLabel.Name = "MachinenameLabel";
            // 
            // CategoryLabel
            // 
            resources.ApplyResources(this.CategoryLabel, "CategoryLabel");
            this.CategoryLabel.Name = "CategoryLabel";
            // 
            // categoryComboBox
            // 
            this.categoryComboBox.DisplayMember = "CategoryName";
            resources.ApplyResources(this.categoryComboBox, "categoryComboBox");
            this.categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryComboBox.FormattingEnabled = true;
            this.categoryComboBox.Name = "categoryComboBox";
            this.categoryComboBox.SelectedValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // hostComboBox
            // 
            this.hostComboBox.AutoSuggestWithoutList = false;
            resources.ApplyResources(this.hostComboBox, "hostComboBox");
            this.hostComboBox.DropDownWidthAutoAdjust = false;
            this.hostComboBox.FormattingEnabled = true;
            this.hostComboBox.LowerCase = true;
            this.hostComboBox.Name = "hostComboBox";
            this.hostComboBox.Sorted = true;
            this.hostComboBox.TextChanged += new System.EventHandler(this.OnHostComboBoxTextChanged);
            this.hostComboBox.SelectedIndexChanged += new System.EventHandler(this.OnTimerTick);
            // 
            // CounterLabel
            // 
            resources.ApplyResources(this.CounterLabel, "CounterLabel");
            this.CounterLabel.Name = "CounterLabel";
            // 
            // counterComboBox
            // 
            this.counterComboBox.DisplayMember = "CounterName";
            resources.ApplyResources(this.counterComboBox, "counterComboBox");
            this.counterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.counterComboBox.FormattingEnabled = true;
            this.counterComboBox.Name = "counterComboBox";
            this.counterComboBox.SelectedValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // InstanceLabel
            // 
            resources.ApplyResources(this.InstanceLabel, "InstanceLabel");
            this.InstanceLabel.Name = "InstanceLabel";
            // 
            // instanceComboBox
            // 
            resources.ApplyResources(this.instanceComboBox, "instanceComboBox");
            this.instanceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.instanceComboBox.FormattingEnabled = true;
            this.instanceComboBox.Name = "instanceComboBox";
            this.instanceComboBox.SelectedValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // timer
            // 
            this.timer.Interval = 3000;
            this.timer.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // EditSensorPerformanceCounter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelOptions);
            this.MinimumSize = new System.Drawing.Size(352, 747);
            this.Name = "EditSensorScheme";
            this.Controls.SetChildIndex(this.extendedPanelOptions, 0);
            this.extendedPanelOptions.ResumeLayout(false);
            this.tableLayoutPanelPerfMonOptions.ResumeLayout(false);
            this.tableLayoutPanelPerfMonOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hostComboBox)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private Cysaren.Forms.ExtendedPanel extendedPanelOptions;
        private System.Windows.Forms.Label CounterLabel;
        private System.Windows.Forms.Label CategoryLabel;
        private System.Windows.Forms.Label InstanceLabel;
        private System.Windows.Forms.Label MachinenameLabel;
        private Cysaren.DataModel.UserControls.ServerComputerComboBox hostComboBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPerfMonOptions;
        private Cysaren.Forms.CysarenComboBox categoryComboBox;
        private Cysaren.Forms.CysarenComboBox counterComboBox;
        private Cysaren.Forms.CysarenComboBox instanceComboBox;
        private System.Windows.Forms.Timer timer;
    }
}
