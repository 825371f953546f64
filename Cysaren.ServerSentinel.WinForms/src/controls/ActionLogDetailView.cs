/*
 * Shows one ActionLog in a fixed dialog of read-only text boxes and lets the user edit the logged
 * action if it can still be loaded. The ActionLog constructor runs the parameterless one first, so
 * the controls exist before FillInformation copies the log's values into them. FillInformation
 * then loads the action by its id in a short-lived session and stores it in m_Action, which is the
 * only state the Edit handler uses. When the assistant closes with OK, the handler saves m_Action
 * in a second, separate session.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Actions;

namespace Cysaren.ServerSentinel.GUI.controls
{
    /// <summary>
    /// A class that provides one ActionLog and allows the user to investigate them
    /// </summary>
    public class ActionLogDetailView : Form
    {
        /// <summary>
        /// The action associated with this ActionLog
        /// </summary>
        private Core.Actions.Action m_Action;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelSensorName;
        private System.Windows.Forms.Label labelAction;
        private System.Windows.Forms.Label labelCondition;
        private System.Windows.Forms.Label labelTime;
        private System.Windows.Forms.Label labelActionDescritpition;
        private System.Windows.Forms.Label labelErrorMessage;
        private System.Windows.Forms.Label labelStackTrace;
        private System.Windows.Forms.Label labelResult;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.TextBox textBoxStackTrace;
        private System.Windows.Forms.TextBox textBoxError;
        private System.Windows.Forms.TextBox textBoxActionDescription;
        private System.Windows.Forms.TextBox textBoxActionName;
        private System.Windows.Forms.TextBox textBoxCondition;
        private System.Windows.Forms.TextBox textBoxSensorName;
        private System.Windows.Forms.TextBox textBoxTime;
        private System.Windows.Forms.TextBox textBoxResult;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelBottom;
        private System.Windows.Forms.Button buttonEdit;

        /// <summary>
        /// the basic constructor. This initializes the UI Componnets
        /// </summary>
        public ActionLogDetailView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A constructor that takes an <see cref="ActionLog"/> to display
        /// </summary>
        /// <param name="pItem"></param>
        public ActionLogDetailView(ActionLog pItem) : this()
        {
            // A null pItem throws a NullReferenceException here, on the first property read.
            FillInformation(pItem);
        }

        /// <summary>
        /// Fills the user Interface with the information
        /// </summary>
        /// <param name="pItem"></param>
        private void FillInformation(ActionLog pItem)
        {
            textBoxActionDescription.Text = pItem.ActionDescription;
            textBoxActionName.Text = pItem.ActionName;
            textBoxCondition.Text = pItem.TriggerCondition;
            textBoxError.Text = pItem.ErrorMessage;
            textBoxResult.Text = pItem.ResultType.ToString();
            textBoxStackTrace.Text = pItem.StackTrace;
            textBoxTime.Text = pItem.CreationTime.ToString();
            textBoxSensorName.Text = pItem.SensorName;
            try
            {
                // The session is disposed right after the lookup, so m_Action stays in memory
                // without a session attached.
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    m_Action = session.GetAction(pItem.ActionId);
                }
            } catch(Exception)
            {
                // Any exception from the lookup leaves m_Action null and disables Edit. A lookup
                // that returns null without throwing leaves Edit enabled, but clicking it then
                // does nothing.
                buttonEdit.Enabled = false;
            }
        }

        /// <summary>
        /// Handles the Edit button click and initializes the save operation to create a revision, if possible and desired
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnButtonEditClick(object sender, EventArgs e)
        {
            if (m_Action == null)
                return;
            // as the action is not a default CreateNew, the changes will result in a revision of the action
            IProvideAssistance assistance = m_Action as IProvideAssistance;
            // Actions that do not implement IProvideAssistance are never edited or saved.
            if (assistance == null)
                return;
            // showd the Assistance
            DialogResult result = assistance.ShowAssistant(this);
            // if changed, save the Action with the revision command
            if (result == DialogResult.OK)
            {
                // Exceptions from the save are not caught here, so they reach the click event's
                // caller.
                var dbAction = new DatabaseOperationSaveAction(m_Action, true);
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                     dbAction.PerformOperation(session);
                }
            }
        }

        /// <summary>
        /// The overriden dispose method. It disposes the base and any other managed components
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid has two columns: labels in column 0 and matching text boxes in column 1, rows 0
        /// to 7. Row 8 holds the button panel, which spans both columns. Texts and sizes come from
        /// the form's resources. Both buttons have DialogResult Cancel, so a modal dialog closes
        /// after either one is clicked, including after the Edit handler returns. buttonOK is both
        /// AcceptButton and CancelButton, so Enter and Escape both close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionLogDetailView));
            this.labelSensorName = new System.Windows.Forms.Label();
            this.labelAction = new System.Windows.Forms.Label();
            this.labelCondition = new System.Windows.Forms.Label();
            this.labelTime = new System.Windows.Forms.Label();
            this.labelActionDescritpition = new System.Windows.Forms.Label();
            this.labelErrorMessage = new System.Windows.Forms.Label();
            this.labelStackTrace = new System.Windows.Forms.Label();
            this.labelResult = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxActionDescription = new System.Windows.Forms.TextBox();
            this.textBoxActionName = new System.Windows.Forms.TextBox();
            this.textBoxCondition = new System.Windows.Forms.TextBox();
            this.textBoxSensorName = new System.Windows.Forms.TextBox();
            this.textBoxTime = new System.Windows.Forms.TextBox();
            this.textBoxResult = new System.Windows.Forms.TextBox();
            this.textBoxError = new System.Windows.Forms.TextBox();
            this.textBoxStackTrace = new System.Windows.Forms.TextBox();
            this.tableLayoutPanelBottom = new System.Windows.Forms.TableLayoutPanel();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSensorName
            // 
            resources.ApplyResources(this.labelSensorName, "labelSensorName");
            this.labelSensorName.Name = "labelSensorName";
            // 
            // labelAction
            // 
            resources.ApplyResources(this.labelAction, "labelAction");
            this.labelAction.Name = "labelAction";
            // 
            // labelCondition
            // 
            resources.ApplyResources(this.labelCondition, "labelCondition");
            this.labelCondition.Name = "labelCondition";
            // 
            // labelTime
            // 
            resources.ApplyResources(this.labelTime, "labelTime");
            this.labelTime.Name = "labelTime";
            // 
            // labelActionDescritpition
            // 
            resources.ApplyResources(this.labelActionDescritpition, "labelActionDescritpition");
            this.labelActionDescritpition.Name = "labelActionDescritpition";
            // 
            // labelErrorMessage
            // 
            resources.ApplyResources(this.labelErrorMessage, "labelErrorMessage");
            this.labelErrorMessage.Name = "labelErrorMessage";
            // 
            // labelStackTrace
            // 
            resources.ApplyResources(this.labelStackTrace, "labelStackTrace");
            this.labelStackTrace.Name = "labelStackTrace";
            // 
            // labelResult
            // 
            resources.ApplyResources(this.labelResult, "labelResult");
            this.labelResult.Name = "labelResult";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.textBoxActionDescription, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.textBoxActionName, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.textBoxCondition, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.textBoxSensorName, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.textBoxTime, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.textBoxResult, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxError, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.labelResult, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.labelErrorMessage, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.labelStackTrace, 0, 7);
            this.tableLayoutPanel.Controls.Add(this.labelTime, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.labelSensorName, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.labelActionDescritpition, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.labelCondition, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.labelAction, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.textBoxStackTrace, 1, 7);
            this.tableLayoutPanel.Controls.Add(this.tableLayoutPanelBottom, 0, 8);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // textBoxActionDescription
            // 
            this.textBoxActionDescription.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxActionDescription, "textBoxActionDescription");
            this.textBoxActionDescription.Name = "textBoxActionDescription";
            this.textBoxActionDescription.ReadOnly = true;
            // 
            // textBoxActionName
            // 
            this.textBoxActionName.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxActionName, "textBoxActionName");
            this.textBoxActionName.Name = "textBoxActionName";
            this.textBoxActionName.ReadOnly = true;
            // 
            // textBoxCondition
            // 
            this.textBoxCondition.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxCondition, "textBoxCondition");
            this.textBoxCondition.Name = "textBoxCondition";
            this.textBoxCondition.ReadOnly = true;
            // 
            // textBoxSensorName
            // 
            this.textBoxSensorName.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxSensorName, "textBoxSensorName");
            this.textBoxSensorName.Name = "textBoxSensorName";
            this.textBoxSensorName.ReadOnly = true;
            // 
            // textBoxTime
            // 
            this.textBoxTime.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxTime, "textBoxTime");
            this.textBoxTime.Name = "textBoxTime";
            this.textBoxTime.ReadOnly = true;
            // 
            // textBoxResult
            // 
            this.textBoxResult.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxResult, "textBoxResult");
            this.textBoxResult.ForeColor = System.Drawing.Color.Black;
            this.textBoxResult.Name = "textBoxResult";
            this.textBoxResult.ReadOnly = true;
            // 
            // textBoxError
            // 
            this.textBoxError.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxError, "textBoxError");
            this.textBoxError.Name = "textBoxError";
            this.textBoxError.ReadOnly = true;
            // 
            // textBoxStackTrace
            // 
            this.textBoxStackTrace.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxStackTrace, "textBoxStackTrace");
            this.textBoxStackTrace.Name = "textBoxStackTrace";
            this.textBoxStackTrace.ReadOnly = true;
            // 
            // tableLayoutPanelBottom
            // 
            resources.ApplyResources(this.tableLayoutPanelBottom, "tableLayoutPanelBottom");
            this.tableLayoutPanel.SetColumnSpan(this.tableLayoutPanelBottom, 2);
            this.tableLayoutPanelBottom.Controls.Add(this.buttonEdit, 1, 0);
            this.tableLayoutPanelBottom.Controls.Add(this.buttonOK, 0, 0);
            this.tableLayoutPanelBottom.Name = "tableLayoutPanelBottom";
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonEdit.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.prop16;
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.OnButtonEditClick);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.ok16;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // ActionLogDetailView
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ActionLogDetailView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.tableLayoutPanelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
