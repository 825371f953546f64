/*
 * Shows a dialog that asks whether deleting a group should remove only the group or also the
 * groups and sensors it contains, and reports the choice through Result. The constructor builds
 * the controls and then limits the options to what the group holds. The OK and Cancel handlers
 * each set Result before closing, so a caller reads Result once the dialog has closed. Two paint
 * handlers draw vertical gradients behind the headline and the separator line.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Cysaren.DataModel.Management;

namespace Cysaren.DataModel.Group
{
    public class DeleteGroupMessageBox : Form
    {
        /// <summary>
        /// Holds the default DeleteGroupOption value until the OK or Cancel handler assigns it.
        /// </summary>
        DeleteGroupOption m_Result;

        public DeleteGroupOption Result
        {
            get { return this.m_Result; }
            set { this.m_Result = value; }
        }
        /// <summary>
        /// InitializeComponent must run first because the radio buttons only exist afterwards. When
        /// the group is empty, the broader option is disabled and group-only is selected, so OK can
        /// only yield OptionDeleteGroupOnly.
        /// </summary>
        public DeleteGroupMessageBox(bool pContainsGroupsOrSensors)
        {
            this.InitializeComponent();
            if (!pContainsGroupsOrSensors)
            {
                this.radioButtonOnlyGroup.Select();
            }
            this.radioButtonDeleteGroupsAndSensors.Enabled = pContainsGroupsOrSensors;

        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Result = DeleteGroupOption.OptionCancel;
            this.Close();
        }

        /// <summary>
        /// Any state other than the groups-and-sensors button being checked maps to group-only, so
        /// this handler always assigns one of the two delete options.
        /// </summary>
        private void OnButtonOKClick(object sender, EventArgs e)
        {
            if (this.radioButtonDeleteGroupsAndSensors.Checked)
            {
                this.Result = DeleteGroupOption.OptionDeleteGroupAndSensors;
            }
            else
            {
                this.Result = DeleteGroupOption.OptionDeleteGroupOnly;
            }
            this.Close();
        }

        /// <summary>
        /// Schönes Farbverlaufselement für den Bereich unter der Überschrift
        /// </summary>
        private void OnPanelLinePaint(object pSender, PaintEventArgs pArgs)
        {
            Panel zPanel = (Panel)pSender;
            // Starts at the origin because the Graphics of a Paint event uses the panel's own
            // client coordinates.
            Rectangle zRectangle = new Rectangle(new Point(0, 0), zPanel.Size);
            LinearGradientBrush zBrush = new LinearGradientBrush(zRectangle, Color.Silver, Color.LightGray, LinearGradientMode.Vertical);
            // The finally block disposes the brush even if FillRectangle throws.
            try
            {
                pArgs.Graphics.FillRectangle(zBrush, zRectangle);

            }
            finally
            {
                zBrush.Dispose();
            }

        }

        /// <summary>
        /// Schönes Hintergrundelement für kleinen Bereich oben im Dialog
        /// </summary>
        private void OnPanelHeadlinePaint(object pSender, PaintEventArgs pArgs)
        {
            Panel zPanel = (Panel)pSender;
            Rectangle zRectangle = new Rectangle(new Point(0, 0), zPanel.Size);
            LinearGradientBrush zBrush = new LinearGradientBrush(zRectangle, Color.LightSteelBlue, Color.White, LinearGradientMode.Vertical);
            try
            {
                pArgs.Graphics.FillRectangle(zBrush, zRectangle);
            }
            finally
            {
                zBrush.Dispose();
            }

        }

        /// <summary>
        /// Disposes components only on explicit disposal; the base class then releases the form's
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt dieser Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteGroupMessageBox));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.radioButtonOnlyGroup = new System.Windows.Forms.RadioButton();
            this.radioButtonDeleteGroupsAndSensors = new System.Windows.Forms.RadioButton();
            this.groupBoxDeleteOptions = new System.Windows.Forms.GroupBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelHeadLine = new System.Windows.Forms.Label();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelLine = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelHeadline = new System.Windows.Forms.Panel();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.groupBoxDeleteOptions.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelHeadline.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // radioButtonOnlyGroup
            // 
            resources.ApplyResources(this.radioButtonOnlyGroup, "radioButtonOnlyGroup");
            this.radioButtonOnlyGroup.Checked = true;
            this.radioButtonOnlyGroup.Name = "radioButtonOnlyGroup";
            this.radioButtonOnlyGroup.TabStop = true;
            this.radioButtonOnlyGroup.UseVisualStyleBackColor = true;
            // 
            // radioButtonDeleteGroupsAndSensors
            // 
            resources.ApplyResources(this.radioButtonDeleteGroupsAndSensors, "radioButtonDeleteGroupsAndSensors");
            this.radioButtonDeleteGroupsAndSensors.Name = "radioButtonDeleteGroupsAndSensors";
            this.radioButtonDeleteGroupsAndSensors.TabStop = true;
            this.radioButtonDeleteGroupsAndSensors.UseVisualStyleBackColor = true;
            // 
            // groupBoxDeleteOptions
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBoxDeleteOptions, 3);
            this.groupBoxDeleteOptions.Controls.Add(this.radioButtonOnlyGroup);
            this.groupBoxDeleteOptions.Controls.Add(this.radioButtonDeleteGroupsAndSensors);
            resources.ApplyResources(this.groupBoxDeleteOptions, "groupBoxDeleteOptions");
            this.groupBoxDeleteOptions.Name = "groupBoxDeleteOptions";
            this.groupBoxDeleteOptions.TabStop = false;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnButtonOKClick);
            // 
            // labelHeadLine
            // 
            resources.ApplyResources(this.labelHeadLine, "labelHeadLine");
            this.labelHeadLine.BackColor = System.Drawing.Color.Transparent;
            this.labelHeadLine.Name = "labelHeadLine";
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelLine);
            this.panelMain.Controls.Add(this.tableLayoutPanel1);
            this.panelMain.Controls.Add(this.panelHeadline);
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            // 
            // panelLine
            // 
            resources.ApplyResources(this.panelLine, "panelLine");
            this.panelLine.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelLine.Name = "panelLine";
            this.panelLine.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelLinePaint);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBoxDeleteOptions, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonOK, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelHeadline
            // 
            this.panelHeadline.Controls.Add(this.labelHeadLine);
            this.panelHeadline.Controls.Add(this.pictureBoxIcon);
            resources.ApplyResources(this.panelHeadline, "panelHeadline");
            this.panelHeadline.Name = "panelHeadline";
            this.panelHeadline.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelHeadlinePaint);
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBoxIcon, "pictureBoxIcon");
            this.pictureBoxIcon.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.folder_Delete_32x32;
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.TabStop = false;
            // 
            // DeleteGroupMessageBox
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DeleteGroupMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBoxDeleteOptions.ResumeLayout(false);
            this.groupBoxDeleteOptions.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelHeadline.ResumeLayout(false);
            this.panelHeadline.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        /// <summary>
        /// All of these fields except components are created and wired up in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button buttonCancel;
        private RadioButton radioButtonOnlyGroup;
        private RadioButton radioButtonDeleteGroupsAndSensors;
        private GroupBox groupBoxDeleteOptions;
        private Button buttonOK;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelHeadLine;
        private Panel panelMain;
        private Panel panelLine;
        private Panel panelHeadline;
        private PictureBox pictureBoxIcon;
    }
}
