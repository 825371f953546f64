using Cysaren.Forms;
using Cysaren.ServerSentinel.GUI.Properties;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    partial class UserControlFilterSensorData
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DateTimePicker datePickerAfter;
        private System.Windows.Forms.DateTimePicker datePickerBefore;
        private System.Windows.Forms.CheckBox checkBoxAfterDate;
        private System.Windows.Forms.CheckBox checkBoxBeforeDate;
        private System.Windows.Forms.Label labelLimit;
        private Cysaren.Utils.RemoteResource remoteResource1;
        private EnumComboBox enumComboBoxLimit;
        private System.Windows.Forms.Panel panelFilter;
        private System.Windows.Forms.Panel panelLimit;
        private System.Windows.Forms.Panel panelDate;
        private UserControlFilterObjects userControlFilterObjects1;
        private System.Windows.Forms.CheckBox checkBoxUseFilter;
        private System.Windows.Forms.Panel panelMessage;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Timer timerFilterLimit;
        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(UserControlFilterSensorData));
            datePickerAfter = new System.Windows.Forms.DateTimePicker();
            datePickerBefore = new System.Windows.Forms.DateTimePicker();
            checkBoxAfterDate = new System.Windows.Forms.CheckBox();
            checkBoxBeforeDate = new System.Windows.Forms.CheckBox();
            labelLimit = new System.Windows.Forms.Label();
            panelFilter = new System.Windows.Forms.Panel();
            userControlFilterObjects1 = new UserControlFilterObjects();
            checkBoxUseFilter = new System.Windows.Forms.CheckBox();
            panelMessage = new System.Windows.Forms.Panel();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            labelMessage = new System.Windows.Forms.Label();
            panelLimit = new System.Windows.Forms.Panel();
            enumComboBoxLimit = new EnumComboBox();
            remoteResource1 = new Cysaren.Utils.RemoteResource();
            panelDate = new System.Windows.Forms.Panel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            timerFilterLimit = new System.Windows.Forms.Timer(components);
            panelFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(userControlFilterObjects1)).BeginInit();
            panelMessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            panelLimit.SuspendLayout();
            panelDate.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // datePickerAfter
            // 
            resources.ApplyResources(datePickerAfter, "datePickerAfter");
            datePickerAfter.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            datePickerAfter.Name = "datePickerAfter";
            datePickerAfter.ValueChanged += OnDatePickerAfterValueChanged;
            // 
            // datePickerBefore
            // 
            resources.ApplyResources(datePickerBefore, "datePickerBefore");
            datePickerBefore.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            datePickerBefore.Name = "datePickerBefore";
            datePickerBefore.ValueChanged += OnDatePickerBeforeValueChanged;
            // 
            // checkBoxAfterDate
            // 
            resources.ApplyResources(checkBoxAfterDate, "checkBoxAfterDate");
            checkBoxAfterDate.Name = "checkBoxAfterDate";
            checkBoxAfterDate.UseVisualStyleBackColor = true;
            checkBoxAfterDate.CheckStateChanged += OnCheckBoxAfterCheckStateChanged;
            // 
            // checkBoxBeforeDate
            // 
            resources.ApplyResources(checkBoxBeforeDate, "checkBoxBeforeDate");
            checkBoxBeforeDate.Name = "checkBoxBeforeDate";
            checkBoxBeforeDate.UseVisualStyleBackColor = true;
            checkBoxBeforeDate.CheckStateChanged += OnCheckBoxBeforeCheckStateChanged;
            // 
            // labelLimit
            // 
            resources.ApplyResources(labelLimit, "labelLimit");
            labelLimit.Name = "labelLimit";
            // 
            // panelFilter
            // 
            panelFilter.Controls.Add(userControlFilterObjects1);
            panelFilter.Controls.Add(checkBoxUseFilter);
            resources.ApplyResources(panelFilter, "panelFilter");
            panelFilter.Name = "panelFilter";
            // 
            // userControlFilterObjects1
            // 
            resources.ApplyResources(userControlFilterObjects1, "userControlFilterObjects1");
            userControlFilterObjects1.Name = "userControlFilterObjects1";
            // 
            // checkBoxUseFilter
            // 
            resources.ApplyResources(checkBoxUseFilter, "checkBoxUseFilter");
            checkBoxUseFilter.Name = "checkBoxUseFilter";
            checkBoxUseFilter.UseVisualStyleBackColor = true;
            checkBoxUseFilter.CheckedChanged += OnCheckBoxUseFilterCheckedChanged;
            // 
            // panelMessage
            // 
            panelMessage.Controls.Add(pictureBox1);
            panelMessage.Controls.Add(labelMessage);
            resources.ApplyResources(panelMessage, "panelMessage");
            panelMessage.Name = "panelMessage";
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Resources.warning16;
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            // 
            // labelMessage
            // 
            resources.ApplyResources(labelMessage, "labelMessage");
            labelMessage.ForeColor = System.Drawing.Color.Red;
            labelMessage.Name = "labelMessage";
            // 
            // panelLimit
            // 
            panelLimit.Controls.Add(enumComboBoxLimit);
            panelLimit.Controls.Add(labelLimit);
            resources.ApplyResources(panelLimit, "panelLimit");
            panelLimit.Name = "panelLimit";
            // 
            // enumComboBoxLimit
            // 
            enumComboBoxLimit.AutoSuggestWithoutList = false;
            enumComboBoxLimit.DropDownWidthAutoAdjust = false;
            enumComboBoxLimit.EnumType = null;
            enumComboBoxLimit.FormattingEnabled = true;
            resources.ApplyResources(enumComboBoxLimit, "enumComboBoxLimit");
            enumComboBoxLimit.Name = "enumComboBoxLimit";
            enumComboBoxLimit.RemoteResource = remoteResource1;
            enumComboBoxLimit.SelectedEnumAsText = null;
            enumComboBoxLimit.SelectedIndexChanged += OnEnumComboBoxLimitSelectedIndexChanged;
            enumComboBoxLimit.KeyDown += OnEnumComboBoxLimitKeyDown;
            enumComboBoxLimit.KeyUp += OnFilterLimitComboBoxKeyUp;
            // 
            // remoteResource1
            // 
            remoteResource1.StringResourceBasename = "UserControlFilterSensorData";
            // 
            // panelDate
            // 
            panelDate.Controls.Add(datePickerBefore);
            panelDate.Controls.Add(checkBoxBeforeDate);
            panelDate.Controls.Add(datePickerAfter);
            panelDate.Controls.Add(checkBoxAfterDate);
            resources.ApplyResources(panelDate, "panelDate");
            panelDate.Name = "panelDate";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(panelDate, 0, 0);
            tableLayoutPanel1.Controls.Add(panelLimit, 1, 0);
            tableLayoutPanel1.Controls.Add(panelFilter, 2, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // timerFilterLimit
            // 
            timerFilterLimit.Interval = 5000;
            timerFilterLimit.Tick += OnTimerFilterLimitTick;
            // 
            // UserControlFilterSensorData
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "UserControlFilterSensorData";
            VisibleChanged += OnUserControlFilterSensorDataVisibleChanged;
            panelFilter.ResumeLayout(false);
            panelFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(userControlFilterObjects1)).EndInit();
            panelMessage.ResumeLayout(false);
            panelMessage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            panelLimit.ResumeLayout(false);
            panelLimit.PerformLayout();
            panelDate.ResumeLayout(false);
            panelDate.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
