/*
 * Edits the restore point name of an ActionCreateRestorePoint inside a wizard step. When the edit
 * object is set, the name is loaded into a template-aware text editor, and ApplySettings writes
 * the edited text back. Before the wizard moves on, the step connects over WMI to the account's
 * host with the account credentials. It defers to the base step only if the SystemRestore class
 * exists there; otherwise, or on a WMI error, it shows a message box and stays on this step.
 */
using System.Management;
using Cysaren.DataModel;
using Cysaren.ServerSentinel.OSLibrary.Actions;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Management.DEFAULT;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using Cysaren.DataModel.Editors.Grid;

namespace Cysaren.SensorLibrary.ActionControls
{
    using System.Windows.Forms;
    using ServerSentinel.OSLibrary.actioncontrols;

    public class AssistanceStepActionWmiCreateRestorePoint : AssistanceStepActionWmi
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxRestorePointOptions;
        private RemoteResource remoteResourceRestorePoint;
        private VariableTextEditor variableTextEditor1;
        private Panel panel;

        public AssistanceStepActionWmiCreateRestorePoint()
        {
            InitializeComponent();
        }

        public override object EditObject
        {
            get
            {
                return base.EditObject;
            }
            set
            {
                // The base class receives every object. The rest only acts on an
                // ActionCreateRestorePoint, so other types leave the editor untouched.
                base.EditObject = value;

                ActionCreateRestorePoint lActionWmiCreateSystemRestore = value as ActionCreateRestorePoint;
                if (lActionWmiCreateSystemRestore != null)
                {
                    System.Type lSensorType = null, lSensorDataType = null, lActionType = null, lConditionType = null;
                    // Template variables are offered only when the action's Tag holds an
                    // ActionTestContext. The sensor, sensor data, action and condition types from
                    // that context decide which variables the editor lists, and the context is
                    // given the shared template engine.
                    if (lActionWmiCreateSystemRestore.Tag is ActionTestContext)
                    {
                        ActionTestContext lContext = (ActionTestContext)lActionWmiCreateSystemRestore.Tag;
                        lContext.TemplateEngine = TemplateEngineWrapper.TemplateEngine;
                        lSensorType = lContext.Sensor.GetType();
                        lSensorDataType = lContext.Sensor.SensorData.GetType();
                        lActionType = lActionWmiCreateSystemRestore.GetType();
                        lConditionType = lContext.Condition.GetType();
                        variableTextEditor1.TemplateVariableContext = (TemplateVariableContext)TemplateEngineWrapper.CreateTemplateContext(lSensorType, lSensorDataType, lActionType, lConditionType, true);
                    }
                    // The name is loaded whether or not a test context was found.
                    variableTextEditor1.Text = lActionWmiCreateSystemRestore.RestorePointName;
                }
            }
        }

        public override string Title
        {
            get
            {
                return Cysaren.ServerSentinel.OSLibrary.Properties.Resources.AssistanceStepActionCreateRestorePointTitle;
            }
        }

        public override string SubTitle
        {
            get
            {
                return Cysaren.ServerSentinel.OSLibrary.Properties.Resources.AssistanceStepActionCreateRestorePointSubTitle;
            }
        }

        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);

            ActionCreateRestorePoint lActionCreateRestorePoint = pEditObject as ActionCreateRestorePoint;
            if (lActionCreateRestorePoint != null)
            {
                // The text is stored as typed, template placeholders included; other edit object
                // types get only the base settings.
                lActionCreateRestorePoint.RestorePointName = variableTextEditor1.Text;
            }
        }

        /// <summary>
        /// Answers the RemoteAssembly event of remoteResourceRestorePoint with the assembly that
        /// contains this class.
        /// </summary>
        private void OnRemoteResourceRestorePointGetRemoteAssembly(object sender, RemoteResource.RemoteAssemblyEventArgs pArgs)
        {
            pArgs.RemoteAssembly = typeof(AssistanceStepActionWmiCreateRestorePoint).Assembly;
        }

        public override bool OnNextStep()
        {
            try
            {
                string lMachine = AccountHost;
                // WmiSession is given the host without a leading UNC prefix; for example, \\SRV01
                // becomes SRV01.
                if (lMachine.StartsWith(@"\\", System.StringComparison.OrdinalIgnoreCase))
                {
                    lMachine = lMachine.Substring(2);
                }

                WmiSession lLightClientSession = new WmiSession(lMachine, AccountUsername, AccountPassword, Domain);
                // Probes the target for the SystemRestore WMI class; without it, this step reports
                // the action as not supported.
                bool lSupportsSystemRestore = lLightClientSession.ExistsClass<SystemRestore>();
                if (!lSupportsSystemRestore)
                {
                    MessageBox.Show(this, Cysaren.ServerSentinel.OSLibrary.Resources.ActionCreateRestorePoint.Error_NotSupported, Cysaren.ServerSentinel.OSLibrary.Resources.ActionCreateRestorePoint.Wizard_NotSupportedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Only when the class exists does the base step's own check decide whether the
                // wizard advances.
                return base.OnNextStep();
            }
            catch (ManagementException ex)
            {
                // Failures raised as ManagementException show their message and keep the wizard on
                // this step; other exception types propagate.
                MessageBox.Show(this, ex.Message, Cysaren.ServerSentinel.OSLibrary.Resources.ActionCreateRestorePoint.Wizard_ErrorOccuredCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is only released on an explicit dispose, not during
            // finalization.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepActionWmiCreateRestorePoint));
            this.groupBoxRestorePointOptions = new System.Windows.Forms.GroupBox();
            this.variableTextEditor1 = new Cysaren.TemplateEngine.VariableTextEditor();
            this.remoteResourceRestorePoint = new Cysaren.Utils.RemoteResource();
            this.panel = new System.Windows.Forms.Panel();
            this.groupBoxRestorePointOptions.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxRestorePointOptions
            // 
            resources.ApplyResources(this.groupBoxRestorePointOptions, "groupBoxRestorePointOptions");
            this.groupBoxRestorePointOptions.Controls.Add(this.variableTextEditor1);
            this.groupBoxRestorePointOptions.Name = "groupBoxRestorePointOptions";
            this.groupBoxRestorePointOptions.TabStop = false;
            // 
            // variableTextEditor1
            // 
            resources.ApplyResources(this.variableTextEditor1, "variableTextEditor1");
            this.variableTextEditor1.MultiLine = false;
            this.variableTextEditor1.Name = "variableTextEditor1";
            // 
            // remoteResourceRestorePoint
            // 
            this.remoteResourceRestorePoint.StringResourceBasename = "Cysaren.ServerSentinel.OSLibrary.Resources.ShutdownAction";
            this.remoteResourceRestorePoint.RemoteAssembly += new System.EventHandler<Cysaren.Utils.RemoteResource.RemoteAssemblyEventArgs>(this.OnRemoteResourceRestorePointGetRemoteAssembly);
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.Controls.Add(this.groupBoxRestorePointOptions);
            this.panel.Name = "panel";
            // 
            // AssistanceStepActionWmiCreateRestorePoint
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Name = "AssistanceStepActionWmiAddRestorePoint";
            this.Controls.SetChildIndex(this.panel, 0);
            this.groupBoxRestorePointOptions.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
