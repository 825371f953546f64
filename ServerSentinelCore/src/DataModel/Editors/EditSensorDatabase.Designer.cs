namespace Cysaren.DataModel.Editors
{
    partial class EditSensorDatabase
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorDatabase));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = new System.Drawing.Drawing2D.GraphicsPath();
            this.textBoxConnectionString = new System.Windows.Forms.TextBox();
            this.labelConnectionString = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelIsolationLevel = new System.Windows.Forms.Label();
            this.comboBoxIsolationLevel = new Cysaren.Forms.EnumComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSqlStatement = new System.Windows.Forms.TextBox();
            this.toolTipDatabaseSensor = new System.Windows.Forms.ToolTip(this.components);
            this.buttonShowConnectionStringDialog = new System.Windows.Forms.Button();
            this.extendedPanelDatabase = new Cysaren.Forms.ExtendedPanel();
            this.extendedPanelDatabase.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxConnectionString
            // 
            resources.ApplyResources(this.textBoxConnectionString, "textBoxConnectionString");
            this.textBoxConnectionString.Name = "textBoxConnectionString";
            this.toolTipDatabaseSensor.SetToolTip(this.textBoxConnectionString, resources.GetString("textBoxConnectionString.ToolTip"));
            this.textBoxConnectionString.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // labelConnectionString
            // 
            resources.ApplyResources(this.labelConnectionString, "labelConnectionString");
            this.labelConnectionString.Name = "labelConnectionString";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelIsolationLevel
            // 
            resources.ApplyResources(this.labelIsolationLevel, "labelIsolationLevel");
            this.labelIsolationLevel.Name = "labelIsolationLevel";
            // 
            // comboBoxIsolationLevel
            // 
            resources.ApplyResources(this.comboBoxIsolationLevel, "comboBoxIsolationLevel");
            this.comboBoxIsolationLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIsolationLevel.EnumType = null;
            this.comboBoxIsolationLevel.FormattingEnabled = true;
            this.comboBoxIsolationLevel.Name = "comboBoxIsolationLevel";
            this.comboBoxIsolationLevel.RemoteResource = null;
            this.comboBoxIsolationLevel.SelectedEnumAsText = null;
            this.toolTipDatabaseSensor.SetToolTip(this.comboBoxIsolationLevel, resources.GetString("comboBoxIsolationLevel.ToolTip"));
            this.comboBoxIsolationLevel.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxSqlStatement
            // 
            this.textBoxSqlStatement.AcceptsReturn = true;
            this.textBoxSqlStatement.AcceptsTab = true;
            resources.ApplyResources(this.textBoxSqlStatement, "textBoxSqlStatement");
            this.textBoxSqlStatement.Name = "textBoxSqlStatement";
            this.toolTipDatabaseSensor.SetToolTip(this.textBoxSqlStatement, resources.GetString("textBoxSqlStatement.ToolTip"));
            this.textBoxSqlStatement.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // buttonShowConnectionStringDialog
            // 
            resources.ApplyResources(this.buttonShowConnectionStringDialog, "buttonShowConnectionStringDialog");
            this.buttonShowConnectionStringDialog.Name = "buttonShowConnectionStringDialog";
            this.toolTipDatabaseSensor.SetToolTip(this.buttonShowConnectionStringDialog, resources.GetString("buttonShowConnectionStringDialog.ToolTip"));
            this.buttonShowConnectionStringDialog.UseVisualStyleBackColor = true;
            this.buttonShowConnectionStringDialog.Click += new System.EventHandler(this.OnButtonShowConnectionDialogClick);
            // 
            // extendedPanelDatabase
            // 
            this.extendedPanelDatabase.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelDatabase.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Standard;
            this.extendedPanelDatabase.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelDatabase.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelDatabase.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelDatabase.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelDatabase, "extendedPanelDatabase");
            this.extendedPanelDatabase.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelDatabase.Controls.Add(this.labelConnectionString);
            this.extendedPanelDatabase.Controls.Add(this.buttonShowConnectionStringDialog);
            this.extendedPanelDatabase.Controls.Add(this.textBoxSqlStatement);
            this.extendedPanelDatabase.Controls.Add(this.textBoxConnectionString);
            this.extendedPanelDatabase.Controls.Add(this.label1);
            this.extendedPanelDatabase.Controls.Add(this.comboBoxIsolationLevel);
            this.extendedPanelDatabase.Controls.Add(this.labelIsolationLevel);
            this.extendedPanelDatabase.cornerSquare = 13;
            this.extendedPanelDatabase.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelDatabase.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelDatabase.graphicPath = graphicsPath2;
            this.extendedPanelDatabase.Name = "extendedPanelDatabase";
            this.extendedPanelDatabase.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath3.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelDatabase.regionPath = graphicsPath3;
            // 
            // EditSensorDatabase
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelDatabase);
            this.Name = "EditSensorDatabase";
            this.Controls.SetChildIndex(this.extendedPanelDatabase, 0);
            this.extendedPanelDatabase.ResumeLayout(false);
            this.extendedPanelDatabase.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TextBox textBoxConnectionString;
        private System.Windows.Forms.Label labelConnectionString;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTipDatabaseSensor;
        private System.Windows.Forms.Label labelIsolationLevel;
        private global::Cysaren.Forms.EnumComboBox comboBoxIsolationLevel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxSqlStatement;
        private System.Windows.Forms.Button buttonShowConnectionStringDialog;
        private global::Cysaren.Forms.ExtendedPanel extendedPanelDatabase;
    }
}
