/*
 * Dialog form for editing a Condition across three tabs: general name and description, evaluation
 * settings, and exclusion times. Setting Condition spreads its values into the tab controls. The
 * OK click writes the control values back into that same Condition object and closes the form. The
 * Cancel button closes through its Cancel dialog result without writing anything back. Callers
 * usually reach one shared, lazily created form through Instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.Conditions;

namespace Cysaren.ServerSentinel.GUI.HelperForms
{
    public class ConditionEditor : Form
    {
        #region ATTRIBUTES

        /// <summary>
        /// Holds the single shared editor, so control contents from an earlier edit stay until
        /// Condition is set again.
        /// </summary>
        private static ConditionEditor m_ConditionEditor;

        private System.ComponentModel.IContainer components;
        private UserControlConditionEdit userControlConditionEdit;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageEvaluation;
        private System.Windows.Forms.TabPage tabPageExclusionTime;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private UserControlConditionOptions userControlConditionOptions;
        private Cysaren.DataModel.Time.UserControlEditExclusionTimes userControlEditExclusionTimes;
        private System.Windows.Forms.Label labelInfo;
        private SentinelHelpProvider sentinelHelpProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelExclusionTime;

        #endregion ATTRIBUTES

        #region PROPERTIES

        /// <summary>
        /// Creates the form on first access and returns that same form on every later access.
        /// </summary>
        public static ConditionEditor Instance
        {
            get
            {
                if(null == m_ConditionEditor)
                {
                    m_ConditionEditor = new ConditionEditor();
                }
                return(m_ConditionEditor);
            }
        }

        /// <summary>
        /// Get returns the evaluation control's condition. Set passes the value to that control.
        /// Name, description and exclusion times are copied into the other tabs only when the value
        /// is non-null, so null leaves their earlier values in place.
        /// </summary>
        public Condition Condition
        {
            get
            {
                return (userControlConditionEdit.Condition);
            }
            set
            {
                userControlConditionEdit.Condition = value;
                if(null != value)
                {
                    userControlConditionOptions.Name = value.Name;
                    userControlConditionOptions.Description= value.Description;
                    userControlEditExclusionTimes.ExclusionTimes = value.ExclusionTimes;
                }
            }
        }

        #endregion PROPERTIES

        #region PUBLIC_INTERFACE

        public ConditionEditor()
        {
            InitializeComponent();
            InitializeConditionEditor();
        }

        #endregion PUBLIC_INTERFACE        

        #region PRIVATE_METHODS

        /// <summary>
        /// Only an exact 120 DPI display (125% scaling) enlarges the dialog, by 250 wide and 125
        /// high. A 144 DPI display keeps the designed size.
        /// </summary>
        private void InitializeConditionEditor()
        {
            using (Graphics g = CreateGraphics())
            {
                if(120f == g.DpiX)
                {
                    Height += 125;
                    Width += 250;
                }
            }
        }

        /// <summary>
        /// Expects Condition to be set. Changes are applied in place on the caller's object.
        /// ConsecutiveMatches comes from the evaluation control, not from the options tab.
        /// </summary>
        private void OnButtonOkClick(object pSender, EventArgs pArgs)
        {
            Condition.Name = userControlConditionOptions.Name;
            Condition.Description = userControlConditionOptions.Description;
            Condition.ExclusionTimes = userControlEditExclusionTimes.ExclusionTimes;
            Condition.ConsecutiveMatches = userControlConditionEdit.ConsecutiveMatches;
            this.Close();
        }

        #region Component Designer generated code

        /// <summary>
        /// Releases the designer component container only on an explicit dispose, then lets the
        /// base form clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionEditor));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.userControlConditionOptions = new Cysaren.ServerSentinel.GUI.HelperForms.UserControlConditionOptions();
            this.tabPageEvaluation = new System.Windows.Forms.TabPage();
            this.userControlConditionEdit = new Cysaren.ServerSentinel.GUI.UserControlConditionEdit();
            this.tabPageExclusionTime = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelExclusionTime = new System.Windows.Forms.TableLayoutPanel();
            this.userControlEditExclusionTimes = new Cysaren.DataModel.Time.UserControlEditExclusionTimes();
            this.labelInfo = new System.Windows.Forms.Label();
            this.sentinelHelpProvider = new Cysaren.DataModel.SentinelHelpProvider();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageEvaluation.SuspendLayout();
            this.tabPageExclusionTime.SuspendLayout();
            this.tableLayoutPanelExclusionTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.sentinelHelpProvider.SetHelpKeyword(this.buttonCancel, "GeneralOptionsDialog.html#Abbreche_die_Änderungen_im_Dialog");
            this.sentinelHelpProvider.SetHelpNavigator(this.buttonCancel, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonCancel.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.close16;
            this.buttonCancel.Name = "buttonCancel";
            this.sentinelHelpProvider.SetShowHelp(this.buttonCancel, true);
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.BackColor = System.Drawing.SystemColors.ControlLight;
            this.sentinelHelpProvider.SetHelpKeyword(this.buttonOk, "GeneralOptionsDialog.html#Speicher_den_Dialog_ab");
            this.sentinelHelpProvider.SetHelpNavigator(this.buttonOk, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonOk.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.ok16;
            this.buttonOk.Name = "buttonOk";
            this.sentinelHelpProvider.SetShowHelp(this.buttonOk, true);
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.OnButtonOkClick);
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageEvaluation);
            this.tabControl.Controls.Add(this.tabPageExclusionTime);
            this.sentinelHelpProvider.SetHelpKeyword(this.tabControl, "GeneralOptionsDialog.html#Optionen_Tabs");
            this.sentinelHelpProvider.SetHelpNavigator(this.tabControl, System.Windows.Forms.HelpNavigator.Topic);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.sentinelHelpProvider.SetShowHelp(this.tabControl, true);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPageGeneral.Controls.Add(this.userControlConditionOptions);
            this.sentinelHelpProvider.SetHelpKeyword(this.tabPageGeneral, "GeneralOptionsDialog.html#ScannerDataElement_Tab");
            this.sentinelHelpProvider.SetHelpNavigator(this.tabPageGeneral, System.Windows.Forms.HelpNavigator.Topic);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.sentinelHelpProvider.SetShowHelp(this.tabPageGeneral, true);
            // 
            // userControlConditionOptions
            // 
            this.userControlConditionOptions.BackColor = System.Drawing.SystemColors.Control;
            this.userControlConditionOptions.Description = null;
            resources.ApplyResources(this.userControlConditionOptions, "userControlConditionOptions");
            this.sentinelHelpProvider.SetHelpKeyword(this.userControlConditionOptions, "GeneralOptionsDialog.html#DataLog_Optionen_Einstellungen_für_Liste_-_Ansicht");
            this.sentinelHelpProvider.SetHelpNavigator(this.userControlConditionOptions, System.Windows.Forms.HelpNavigator.Topic);
            this.userControlConditionOptions.Name = "userControlConditionOptions";
            this.sentinelHelpProvider.SetShowHelp(this.userControlConditionOptions, true);
            // 
            // tabPageEvaluation
            // 
            this.tabPageEvaluation.BackColor = System.Drawing.Color.Gainsboro;
            this.tabPageEvaluation.Controls.Add(this.userControlConditionEdit);
            this.sentinelHelpProvider.SetHelpKeyword(this.tabPageEvaluation, "SentinelOptionsDialog.html#Optionen_Sentinel");
            this.sentinelHelpProvider.SetHelpNavigator(this.tabPageEvaluation, System.Windows.Forms.HelpNavigator.Topic);
            resources.ApplyResources(this.tabPageEvaluation, "tabPageEvaluation");
            this.tabPageEvaluation.Name = "tabPageEvaluation";
            this.sentinelHelpProvider.SetShowHelp(this.tabPageEvaluation, true);
            // 
            // userControlConditionEdit
            // 
            this.userControlConditionEdit.BackColor = System.Drawing.SystemColors.Control;
            this.userControlConditionEdit.Condition = null;
            this.userControlConditionEdit.ConsecutiveMatches = -1;
            resources.ApplyResources(this.userControlConditionEdit, "userControlConditionEdit");
            this.sentinelHelpProvider.SetHelpKeyword(this.userControlConditionEdit, "GeneralOptionsDialog.html#Disk_Percentage");
            this.sentinelHelpProvider.SetHelpNavigator(this.userControlConditionEdit, System.Windows.Forms.HelpNavigator.Topic);
            this.userControlConditionEdit.Name = "userControlConditionEdit";
            this.sentinelHelpProvider.SetShowHelp(this.userControlConditionEdit, true);
            // 
            // tabPageExclusionTime
            // 
            this.tabPageExclusionTime.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageExclusionTime.Controls.Add(this.tableLayoutPanelExclusionTime);
            this.sentinelHelpProvider.SetHelpKeyword(this.tabPageExclusionTime, "GeneralOptionsDialog.html#ToolTipDuration");
            this.sentinelHelpProvider.SetHelpNavigator(this.tabPageExclusionTime, System.Windows.Forms.HelpNavigator.Topic);
            resources.ApplyResources(this.tabPageExclusionTime, "tabPageExclusionTime");
            this.tabPageExclusionTime.Name = "tabPageExclusionTime";
            this.sentinelHelpProvider.SetShowHelp(this.tabPageExclusionTime, true);
            // 
            // tableLayoutPanelExclusionTime
            // 
            resources.ApplyResources(this.tableLayoutPanelExclusionTime, "tableLayoutPanelExclusionTime");
            this.tableLayoutPanelExclusionTime.Controls.Add(this.userControlEditExclusionTimes, 0, 1);
            this.tableLayoutPanelExclusionTime.Controls.Add(this.labelInfo, 0, 0);
            this.sentinelHelpProvider.SetHelpKeyword(this.tableLayoutPanelExclusionTime, "GeneralOptionsDialog.html#RepetitionInterval");
            this.sentinelHelpProvider.SetHelpNavigator(this.tableLayoutPanelExclusionTime, System.Windows.Forms.HelpNavigator.Topic);
            this.tableLayoutPanelExclusionTime.Name = "tableLayoutPanelExclusionTime";
            this.sentinelHelpProvider.SetShowHelp(this.tableLayoutPanelExclusionTime, true);
            // 
            // userControlEditExclusionTimes
            // 
            this.userControlEditExclusionTimes.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.userControlEditExclusionTimes, "userControlEditExclusionTimes");
            this.sentinelHelpProvider.SetHelpKeyword(this.userControlEditExclusionTimes, "GeneralOptionsDialog.html#SentinelConditionEditor_optische_Anzeige_der_Einstellungen_");
            this.sentinelHelpProvider.SetHelpNavigator(this.userControlEditExclusionTimes, System.Windows.Forms.HelpNavigator.Topic);
            this.userControlEditExclusionTimes.Name = "userControlEditExclusionTimes";
            this.sentinelHelpProvider.SetShowHelp(this.userControlEditExclusionTimes, true);
            // 
            // labelInfo
            // 
            this.labelInfo.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.sentinelHelpProvider.SetHelpKeyword(this.labelInfo, "GeneralOptionsDialog.html#Abbreche_die_Änderungen_im_Dialog");
            this.sentinelHelpProvider.SetHelpNavigator(this.labelInfo, System.Windows.Forms.HelpNavigator.Topic);
            this.labelInfo.Name = "labelInfo";
            this.sentinelHelpProvider.SetShowHelp(this.labelInfo, true);
            // 
            // sentinelHelpProvider
            // 
            this.sentinelHelpProvider.HelpNamespace = "";
            // 
            // ConditionEditor
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.sentinelHelpProvider.SetHelpKeyword(this, "GeneralOptionsDialog.html#Optionen_Dialog");
            this.sentinelHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.KeyPreview = true;
            this.Name = "ConditionEditor";
            this.sentinelHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TransparencyKey = System.Drawing.Color.Maroon;
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageEvaluation.ResumeLayout(false);
            this.tabPageExclusionTime.ResumeLayout(false);
            this.tableLayoutPanelExclusionTime.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }

    #endregion PRIVATE_METHODS
}
