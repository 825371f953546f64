/*
 * Provides an assistance step that edits an execute action's file name, arguments and working
 * directory, using either a local or a remote editor control depending on the action's host.
 * Setting EditObject picks the control and stores it in m_CurrentConfig. It then builds a template
 * context from the attached test context, if there is one, and copies the action's values into the
 * chosen control. ApplySettings later copies the values back from that same control. If
 * ApplySettings runs before EditObject is set, it reads from the local control that the
 * constructor selected.
 */
namespace Cysaren.DataModel.actioncontrols
{
    public class AssistanceStepExecuteActionInfos : Cysaren.Utils.Forms.AssistanceStep
    {
        #region Fields

        /// <summary>
        /// Holds whichever of the two controls is in use, so every read and write of the settings
        /// goes through one reference.
        /// </summary>
        private IExecutionSettingsConfig m_CurrentConfig;
        private System.ComponentModel.IContainer components = null;
        private Cysaren.DataModel.actioncontrols.Execute_Action.UserControlLocalExecute userControlLocalExecute1;
        private Cysaren.DataModel.actioncontrols.Execute_Action.UserControlRemoteExecute userControlRemoteExecute1;

        #endregion

        #region Properties

        public override string Title => Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionExecTitle;

        public override string SubTitle => Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionExecSubTitle;

        public override object EditObject
        {
            get => base.EditObject;
            set
            {
                base.EditObject = value;

                Cysaren.ServerSentinel.Core.Actions.ActionExecute lAction = value as Cysaren.ServerSentinel.Core.Actions.ActionExecute;
                if (lAction is null)
                {
                    return;
                }

                // A local-machine host uses the local control and any other host uses the remote
                // one; exactly one control is left visible.
                if (Cysaren.Net.Network.IsLocalHost(lAction.UncHost))
                {
                    userControlRemoteExecute1.Visible = false;
                    userControlLocalExecute1.Visible = true;
                    m_CurrentConfig = userControlLocalExecute1;
                }
                else
                {
                    userControlRemoteExecute1.Visible = true;
                    userControlLocalExecute1.Visible = false;
                    m_CurrentConfig = userControlRemoteExecute1;
                }

                System.Type lSensorType = null;
                System.Type lSensorDataType = null;
                System.Type lActionType = null;
                System.Type lConditionType = null;

                // Without an ActionTestContext in Tag, all four types stay null and are passed
                // that way to CreateTemplateContext.
                if (lAction.Tag is Cysaren.DataModel.Editors.Grid.ActionTestContext lContext)
                {
                    lContext.TemplateEngine = DataModel.TemplateEngineWrapper.TemplateEngine;
                    lSensorType = lContext.Sensor.GetType();
                    lSensorDataType = lContext.Sensor.SensorData.GetType();

                    lActionType = lAction.GetType();
                    lConditionType = lContext.Condition.GetType();
                }

                // Only the chosen control gets the new context and values; the hidden control
                // keeps whatever it held before.
                m_CurrentConfig.Context = DataModel.TemplateEngineWrapper.CreateTemplateContext(lSensorType, lSensorDataType, lActionType, lConditionType, true);
                m_CurrentConfig.Filename = lAction.Filename;
                m_CurrentConfig.Arguments = lAction.Arguments;
                m_CurrentConfig.WorkingDirectory = lAction.WorkingDirectory;
            }
        }

        #endregion

        #region Constructor

        public AssistanceStepExecuteActionInfos()
        {
            InitializeComponent();
            // Until EditObject receives an ActionExecute, settings are read from and written to
            // the local control.
            m_CurrentConfig = userControlLocalExecute1;
        }

        #endregion

        #region AssistanceStep overides

        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);

            Cysaren.ServerSentinel.Core.Actions.ActionExecute lActionExec = pEditObject as Cysaren.ServerSentinel.Core.Actions.ActionExecute;
            if (lActionExec is null)
            {
                return;
            }

            // Values come from the control chosen by the last EditObject set, not from a fresh
            // check of the action's host.
            lActionExec.Filename = m_CurrentConfig.Filename;
            lActionExec.Arguments = m_CurrentConfig.Arguments;
            lActionExec.WorkingDirectory = m_CurrentConfig.WorkingDirectory;
        }

        #endregion

        private void OnTextBoxArgumentsEnter(object pSender, System.EventArgs pArgs)
        {
            // Entering and leaving toggle the variable text editor on the current control only.
            m_CurrentConfig.EnableVariableTextEditor = true;
        }

        private void OnTextBoxArgumentsLeave(object pSender, System.EventArgs pArgs)
        {
            m_CurrentConfig.EnableVariableTextEditor = false;
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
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
        /// Both controls start with empty text and their own new template context, and both are
        /// added to Controls; EditObject later decides which one is visible.
        /// </summary>
        private void InitializeComponent()
        {
            var lResources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepExecuteActionInfos));
            Cysaren.TemplateEngine.TemplateVariableContext lTemplateVariableContext = new Cysaren.TemplateEngine.TemplateVariableContext();
            Cysaren.TemplateEngine.TemplateVariableContext lTemplateVariableContext2 = new Cysaren.TemplateEngine.TemplateVariableContext();
            userControlLocalExecute1 = new Cysaren.DataModel.actioncontrols.Execute_Action.UserControlLocalExecute();
            userControlRemoteExecute1 = new Cysaren.DataModel.actioncontrols.Execute_Action.UserControlRemoteExecute();
            SuspendLayout();
            // 
            // userControlLocalExecute1
            // 
            userControlLocalExecute1.Arguments = "";
            userControlLocalExecute1.Context = lTemplateVariableContext;
            lResources.ApplyResources(userControlLocalExecute1, "userControlLocalExecute1");
            userControlLocalExecute1.EnableVariableTextEditor = true;
            userControlLocalExecute1.Filename = "";
            userControlLocalExecute1.Name = "userControlLocalExecute1";
            userControlLocalExecute1.WorkingDirectory = "";
            // 
            // userControlRemoteExecute1
            // 
            userControlRemoteExecute1.Arguments = "";
            userControlRemoteExecute1.Context = lTemplateVariableContext2;
            lResources.ApplyResources(userControlRemoteExecute1, "userControlRemoteExecute1");
            userControlRemoteExecute1.EnableVariableTextEditor = true;
            userControlRemoteExecute1.Filename = "";
            userControlRemoteExecute1.Name = "userControlRemoteExecute1";
            userControlRemoteExecute1.WorkingDirectory = "";
            // 
            // AssistanceStepExecuteActionInfos
            // 
            lResources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(userControlRemoteExecute1);
            Controls.Add(userControlLocalExecute1);
            Name = "AssistanceStepExecuteActionInfos";
            ResumeLayout(false);

        }

        #endregion
    }
}
