/*
 * A WinForms control for editing a sensor group. A tab control holds three pages: name and
 * description text boxes, a checkbox sensor list for adding sensors, and a second list for
 * removing them. The hosting form reads and fills these through the read-only properties.
 * RemoveTabPage takes the removal page out of the tabs, and typing a name makes the parent form
 * validate.
 */
using BrightIdeasSoftware;
using Cysaren.ServerSentinel.GUI.components;
using Cysaren.ServerSentinel.GUI.Controls.ChartView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI.controls.Groups
{
    public class UserControlGroupEdit : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControlAdditems;
        private System.Windows.Forms.TabPage tabPageGeneralSettings;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TabPage tabPageAddItems;
        private Cysaren.ServerSentinel.GUI.components.SelectSensorListView selectSensorListViewAddSensors;
        private System.Windows.Forms.TabPage tabPageRemoveItems;
        private Cysaren.ServerSentinel.GUI.components.SelectSensorListView selectSensorListViewRemove;

        public UserControlGroupEdit()
        {
            InitializeComponent();
        }

        public TextBox TextBoxDescription
        {
            get { return textBoxDescription; }
        }

        public TextBox TextBoxName
        {
            get { return textBoxName; }
        }

        public SelectSensorListView SelectSensorListViewAddSensors
        {
            get { return selectSensorListViewAddSensors; }
        }

        public SelectSensorListView SelectSensorListViewRemoveSensors
        {
            get { return selectSensorListViewRemove; }
        }

        /// <summary>
        /// Controls.Remove leaves the page and its list view alive, so
        /// SelectSensorListViewRemoveSensors still returns it. A second call finds nothing to
        /// remove and does nothing.
        /// </summary>
        public void RemoveTabPage()
        {
            tabControlAdditems.Controls.Remove(tabPageRemoveItems);
        }

        #region Eventhandlers

        /// <summary>
        /// Runs on every keystroke in the name box, so form validation follows each edit.
        /// </summary>
        void OnTextBoxNameTextChanged(object sender, EventArgs e)
        {
            // ParentForm is null until the control sits on a form, so validation is skipped then.
            if (ParentForm != null)
            {
                ParentForm.Validate();
            }
        }
        #endregion
        #region Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call disposes the child controls, including the tab pages still attached.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlGroupEdit));
            this.tabControlAdditems = new System.Windows.Forms.TabControl();
            this.tabPageGeneralSettings = new System.Windows.Forms.TabPage();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.tabPageAddItems = new System.Windows.Forms.TabPage();
            this.tabPageRemoveItems = new System.Windows.Forms.TabPage();
            this.selectSensorListViewAddSensors = new Cysaren.ServerSentinel.GUI.components.SelectSensorListView();
            this.selectSensorListViewRemove = new Cysaren.ServerSentinel.GUI.components.SelectSensorListView();
            this.tabControlAdditems.SuspendLayout();
            this.tabPageGeneralSettings.SuspendLayout();
            this.tabPageAddItems.SuspendLayout();
            this.tabPageRemoveItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectSensorListViewAddSensors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectSensorListViewRemove)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlAdditems
            // 
            this.tabControlAdditems.Controls.Add(this.tabPageGeneralSettings);
            this.tabControlAdditems.Controls.Add(this.tabPageAddItems);
            this.tabControlAdditems.Controls.Add(this.tabPageRemoveItems);
            resources.ApplyResources(this.tabControlAdditems, "tabControlAdditems");
            this.tabControlAdditems.Name = "tabControlAdditems";
            this.tabControlAdditems.SelectedIndex = 0;
            // 
            // tabPageGeneralSettings
            // 
            this.tabPageGeneralSettings.Controls.Add(this.textBoxDescription);
            this.tabPageGeneralSettings.Controls.Add(this.labelDescription);
            this.tabPageGeneralSettings.Controls.Add(this.labelName);
            this.tabPageGeneralSettings.Controls.Add(this.textBoxName);
            resources.ApplyResources(this.tabPageGeneralSettings, "tabPageGeneralSettings");
            this.tabPageGeneralSettings.Name = "tabPageGeneralSettings";
            this.tabPageGeneralSettings.UseVisualStyleBackColor = true;
            // 
            // textBoxDescription
            // 
            resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
            this.textBoxDescription.Name = "textBoxDescription";
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextChanged += new System.EventHandler(this.OnTextBoxNameTextChanged);
            // 
            // tabPageAddItems
            // 
            this.tabPageAddItems.Controls.Add(this.selectSensorListViewAddSensors);
            resources.ApplyResources(this.tabPageAddItems, "tabPageAddItems");
            this.tabPageAddItems.Name = "tabPageAddItems";
            this.tabPageAddItems.UseVisualStyleBackColor = true;
            // 
            // tabPageRemoveItems
            // 
            this.tabPageRemoveItems.Controls.Add(this.selectSensorListViewRemove);
            resources.ApplyResources(this.tabPageRemoveItems, "tabPageRemoveItems");
            this.tabPageRemoveItems.Name = "tabPageRemoveItems";
            this.tabPageRemoveItems.UseVisualStyleBackColor = true;
            // 
            // selectSensorListViewAddSensors
            // 
            this.selectSensorListViewAddSensors.CheckBoxes = true;
            resources.ApplyResources(this.selectSensorListViewAddSensors, "selectSensorListViewAddSensors");
            this.selectSensorListViewAddSensors.FullRowSelect = true;
            this.selectSensorListViewAddSensors.Mode = false;
            this.selectSensorListViewAddSensors.Name = "selectSensorListViewAddSensors";
            this.selectSensorListViewAddSensors.OwnerDraw = true;
            this.selectSensorListViewAddSensors.ParentGroup = null;
            this.selectSensorListViewAddSensors.SensorGroup = null;
            this.selectSensorListViewAddSensors.ShowGroups = false;
            this.selectSensorListViewAddSensors.ShowImagesOnSubItems = true;
            this.selectSensorListViewAddSensors.TileSize = new System.Drawing.Size(200, 150);
            this.selectSensorListViewAddSensors.UseCompatibleStateImageBehavior = false;
            this.selectSensorListViewAddSensors.UseSubItemCheckBoxes = true;
            this.selectSensorListViewAddSensors.View = System.Windows.Forms.View.Details;
            this.selectSensorListViewAddSensors.VirtualMode = true;
            // 
            // selectSensorListViewRemove
            // 
            this.selectSensorListViewRemove.CheckBoxes = true;
            resources.ApplyResources(this.selectSensorListViewRemove, "selectSensorListViewRemove");
            this.selectSensorListViewRemove.FullRowSelect = true;
            this.selectSensorListViewRemove.Mode = false;
            this.selectSensorListViewRemove.Name = "selectSensorListViewRemove";
            this.selectSensorListViewRemove.OwnerDraw = true;
            this.selectSensorListViewRemove.ParentGroup = null;
            this.selectSensorListViewRemove.SensorGroup = null;
            this.selectSensorListViewRemove.ShowGroups = false;
            this.selectSensorListViewRemove.ShowImagesOnSubItems = true;
            this.selectSensorListViewRemove.TileSize = new System.Drawing.Size(200, 150);
            this.selectSensorListViewRemove.UseCompatibleStateImageBehavior = false;
            this.selectSensorListViewRemove.UseSubItemCheckBoxes = true;
            this.selectSensorListViewRemove.View = System.Windows.Forms.View.Details;
            this.selectSensorListViewRemove.VirtualMode = true;
            // 
            // UserControlGroupEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlAdditems);
            this.Name = "UserControlGroupEdit";
            this.tabControlAdditems.ResumeLayout(false);
            this.tabPageGeneralSettings.ResumeLayout(false);
            this.tabPageGeneralSettings.PerformLayout();
            this.tabPageAddItems.ResumeLayout(false);
            this.tabPageRemoveItems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.selectSensorListViewAddSensors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectSensorListViewRemove)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
