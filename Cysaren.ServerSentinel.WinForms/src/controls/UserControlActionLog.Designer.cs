using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.ServerSentinel.GUI.Properties;

namespace Cysaren.ServerSentinel.GUI.controls
{
    public partial class UserControlActionLog
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlActionLog));
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.checkBoxDateTo = new System.Windows.Forms.CheckBox();
            this.datePickerTo = new System.Windows.Forms.DateTimePicker();
            this.checkBoxDateFrom = new System.Windows.Forms.CheckBox();
            this.datePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.labelLimit = new System.Windows.Forms.Label();
            this.tableLayoutPanelBotttom = new System.Windows.Forms.TableLayoutPanel();
            this.limitPanel = new System.Windows.Forms.Panel();
            this.enumComboBoxLimit = new Cysaren.Forms.EnumComboBox();
            this.datePanel = new System.Windows.Forms.Panel();
            this.actionListView = new Cysaren.ServerSentinel.GUI.components.ActionListView();
            this.tableLayoutPanelBotttom.SuspendLayout();
            this.limitPanel.SuspendLayout();
            this.datePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionListView)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonRefresh
            // 
            resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
            this.buttonRefresh.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonRefresh.FlatAppearance.BorderSize = 0;
            this.buttonRefresh.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.refresh16;
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.OnButtonRefreshClick);
            // 
            // checkBoxDateTo
            // 
            resources.ApplyResources(this.checkBoxDateTo, "checkBoxDateTo");
            this.checkBoxDateTo.Name = "checkBoxDateTo";
            this.checkBoxDateTo.UseVisualStyleBackColor = true;
            this.checkBoxDateTo.CheckedChanged += new System.EventHandler(this.OnCheckBoxDateToCheckedChanged);
            // 
            // datePickerTo
            // 
            resources.ApplyResources(this.datePickerTo, "datePickerTo");
            this.datePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePickerTo.Name = "datePickerTo";
            this.datePickerTo.CloseUp += new System.EventHandler(this.OnDatePickerCloseUp);
            this.datePickerTo.ValueChanged += new System.EventHandler(this.OnDatePickerToValueChanged);
            // 
            // checkBoxDateFrom
            // 
            resources.ApplyResources(this.checkBoxDateFrom, "checkBoxDateFrom");
            this.checkBoxDateFrom.Name = "checkBoxDateFrom";
            this.checkBoxDateFrom.UseVisualStyleBackColor = true;
            this.checkBoxDateFrom.CheckedChanged += new System.EventHandler(this.OnCheckBoxDateFromCheckedChanged);
            // 
            // datePickerFrom
            // 
            resources.ApplyResources(this.datePickerFrom, "datePickerFrom");
            this.datePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePickerFrom.Name = "datePickerFrom";
            this.datePickerFrom.ValueChanged += new System.EventHandler(this.OnDatePickerFromValueChanged);
            // 
            // labelLimit
            // 
            resources.ApplyResources(this.labelLimit, "labelLimit");
            this.labelLimit.Name = "labelLimit";
            // 
            // tableLayoutPanelBotttom
            // 
            resources.ApplyResources(this.tableLayoutPanelBotttom, "tableLayoutPanelBotttom");
            this.tableLayoutPanelBotttom.Controls.Add(this.limitPanel, 2, 0);
            this.tableLayoutPanelBotttom.Controls.Add(this.datePanel, 1, 0);
            this.tableLayoutPanelBotttom.Controls.Add(this.buttonRefresh, 0, 0);
            this.tableLayoutPanelBotttom.Name = "tableLayoutPanelBotttom";
            // 
            // limitPanel
            // 
            resources.ApplyResources(this.limitPanel, "limitPanel");
            this.limitPanel.Controls.Add(this.enumComboBoxLimit);
            this.limitPanel.Controls.Add(this.labelLimit);
            this.limitPanel.Name = "limitPanel";
            // 
            // enumComboBoxLimit
            // 
            this.enumComboBoxLimit.AutoSuggestWithoutList = false;
            this.enumComboBoxLimit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enumComboBoxLimit.DropDownWidthAutoAdjust = false;
            this.enumComboBoxLimit.EnumType = null;
            this.enumComboBoxLimit.FormattingEnabled = true;
            resources.ApplyResources(this.enumComboBoxLimit, "enumComboBoxLimit");
            this.enumComboBoxLimit.Name = "enumComboBoxLimit";
            this.enumComboBoxLimit.RemoteResource = null;
            this.enumComboBoxLimit.SelectedEnumAsText = null;
            this.enumComboBoxLimit.SelectedIndexChanged += new System.EventHandler(this.OnEnumComboBoxLimitSelectedIndexChanged);
            this.enumComboBoxLimit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEnumComboBoxLimitKeyDown);
            this.enumComboBoxLimit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnFilterLimitComboBoxKeyUp);
            // 
            // datePanel
            // 
            resources.ApplyResources(this.datePanel, "datePanel");
            this.datePanel.Controls.Add(this.checkBoxDateFrom);
            this.datePanel.Controls.Add(this.datePickerFrom);
            this.datePanel.Controls.Add(this.datePickerTo);
            this.datePanel.Controls.Add(this.checkBoxDateTo);
            this.datePanel.Name = "datePanel";
            // 
            // actionListView
            // 
            resources.ApplyResources(this.actionListView, "actionListView");
            this.actionListView.Initializing = false;
            this.actionListView.Name = "actionListView";
            this.actionListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // UserControlActionLog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.actionListView);
            this.Controls.Add(this.tableLayoutPanelBotttom);
            this.Name = "UserControlActionLog";
            this.Load += new System.EventHandler(this.OnLoad);
            this.tableLayoutPanelBotttom.ResumeLayout(false);
            this.tableLayoutPanelBotttom.PerformLayout();
            this.limitPanel.ResumeLayout(false);
            this.limitPanel.PerformLayout();
            this.datePanel.ResumeLayout(false);
            this.datePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionListView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button buttonRefresh;
        private components.ActionListView actionListView;
        private System.Windows.Forms.DateTimePicker datePickerFrom;
        private System.Windows.Forms.CheckBox checkBoxDateTo;
        private System.Windows.Forms.DateTimePicker datePickerTo;
        private System.Windows.Forms.CheckBox checkBoxDateFrom;
        private Forms.EnumComboBox enumComboBoxLimit;
        private Label labelLimit;
        private TableLayoutPanel tableLayoutPanelBotttom;
        private Panel datePanel;
        private Panel limitPanel;
    }
}
