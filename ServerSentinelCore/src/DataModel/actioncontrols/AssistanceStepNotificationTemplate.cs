/*
 * Provides an assistant page for editing a notification action's message template in a multi-line
 * variable text editor. When EditObject receives an action whose Tag holds a test context, that
 * context supplies the sensor, sensor data, action and condition types. These types build the
 * editor's variable context and pre-fill the template. ApplySettings copies the edited text back
 * to MessageTemplate, and focus changes in the editor raise the two IRequireReturnKey events.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.Utils.Forms;
using Cysaren.DataModel.Editors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

namespace Cysaren.DataModel.actioncontrols
{

    public class AssistanceStepNotificationTemplate : AssistanceStep, IRequireReturnKey
    {
        private IContainer components;
        private Label label2;
        private VariableTextEditor variableTextEditor1;


        public override string Title
        {
            get
            {
                return Resources.AssistanceStepTemplateTitle;
            }
        }


        public override string SubTitle
        {
            get
            {
                return Resources.AssistanceStepTemplateSubTitle;
            }
        }

        /// <summary>
        /// Any text, including an empty one, lets the assistant move on; nothing is checked.
        /// </summary>
        public override bool ValidToGoOn
        {

            get
            {
                return true;
            }
        }


        public override object EditObject
        {
            get
            {
                return base.EditObject;
            }
            set
            {
                base.EditObject = value;

                Type sensorType = null;
                Type sensorDataType = null;
                Type actionType = null;
                Type conditionType = null;
                var action = value as Cysaren.ServerSentinel.Core.Actions.Action;
                if (action != null)
                {

                    // The types, and with them the editor's variable context, come only from an
                    // ActionTestContext in the Tag; without one, sensorType stays null and the
                    // stored template is shown unchanged.
                    if ( action.Tag is  Editors.Grid.ActionTestContext )
                    {

                        var atc = action.Tag as  Editors.Grid.ActionTestContext;
                        // The test context is given the engine of TemplateEngineWrapper before the
                        // editor's context is built from the four types.
                        atc.TemplateEngine = TemplateEngineWrapper.TemplateEngine;
                        sensorType = atc.Sensor.GetType();
                        sensorDataType = atc.Sensor.SensorData.GetType();
                        actionType = action.GetType();
                        conditionType = atc.Condition.GetType();
                        variableTextEditor1.TemplateVariableContext = TemplateEngineWrapper.
                            CreateTemplateContext(sensorType, sensorDataType, actionType,
                                                  conditionType, true);
                    }
                    
                    var actionNotification = value as ActionNotification;
                    if (sensorType != null)
                    {
                        // Both literal substrings are cut out, then {0} and {1} are filled with
                        // the sensor and sensor data type names; for example "Load Cpu.UserTime of
                        // {0}" with a sensor type named Disk becomes "Load  of Disk".
                        string s = actionNotification.MessageTemplate;
                        s = s.Replace(@"Cpu.UserTime", string.Empty);
                        s = s.Replace(@"TestContext.Condition.ConditionExpression", string.Empty);
                        variableTextEditor1.Text = string.Format(CultureInfo.CurrentCulture, s, sensorType.Name, sensorDataType.Name);

                    }
                    else if (actionNotification != null)
                    variableTextEditor1.Text = actionNotification.MessageTemplate;
                }
            }
        }


        public AssistanceStepNotificationTemplate()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Runs the base step first, then writes the editor text back only when the object is an
        /// ActionNotification; any other object keeps its fields.
        /// </summary>
        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);
            ActionNotification actionNotification = pEditObject as ActionNotification;
            if (actionNotification != null)
                actionNotification.MessageTemplate = variableTextEditor1.Text;
        }


        /// <summary>
        /// Entering the multi-line editor raises KeyEnterRequiredForInput and leaving it raises
        /// KeyEnterNoMoreRequired, so subscribers can tell while the editor has focus that Return
        /// is needed for input.
        /// </summary>
        private void OnTextBoxFocusEnter(object pSender, EventArgs pArgs)
        {
            OnKeyEnterRequiredForInput();
        }


        private void OnTextBoxFocusLeave(object pSender, EventArgs pArgs)
        {
            OnKeyEnterNoMoreRequired();
        }


        #region Events
        public event EventHandler KeyEnterRequiredForInput;


        public event EventHandler KeyEnterNoMoreRequired;

        #endregion


        /// <summary>
        /// With no subscriber nothing is raised; each call sends a new EventArgs with this step as
        /// sender.
        /// </summary>
        protected void OnKeyEnterRequiredForInput()
        {
            if (KeyEnterRequiredForInput != null)
                KeyEnterRequiredForInput(this, new EventArgs());
        }

        protected void OnKeyEnterNoMoreRequired()
        {
            if (KeyEnterNoMoreRequired != null)
                KeyEnterNoMoreRequired(this, new EventArgs());
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AssistanceStepNotificationTemplate));
            label2 = new Label();
            variableTextEditor1 = new VariableTextEditor();
            SuspendLayout();
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            resources.ApplyResources(variableTextEditor1, "variableTextEditor1");
            variableTextEditor1.MultiLine = true;
            variableTextEditor1.Name = "variableTextEditor1";
            variableTextEditor1.Enter += new EventHandler(OnTextBoxFocusEnter);
            variableTextEditor1.Leave += new EventHandler(OnTextBoxFocusLeave);
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label2);
            Controls.Add(variableTextEditor1);
            Name = "AssistanceStepNotificationTemplate";
            ResumeLayout(false);
            PerformLayout();
        }
    }

}
