/*
 * A wizard step that edits the text an ActionWriteToFile writes. Setting EditObject loads the
 * action's template into a variable-aware editor. The editor's variables come from the runtime
 * types of the test context's sensor, sensor data, action and condition. ApplySettings writes the
 * edited text back, ending in a line break.
 */
using System;
using System.Windows.Forms;
using Cysaren.Utils.Forms;

namespace Cysaren.ServerSentinel.Core.actioncontrols.WriteToFile
{
    public class AssistanceStepTextTemplate : AssistanceStep
    {
        private System.ComponentModel.IContainer components;
        private Cysaren.TemplateEngine.VariableTextEditor TextToWriteEditor;
        private RadioButton radioButtonOverWrite;
        private RadioButton radioButtonAppend;

        public override object EditObject
        {
            get
            {
                return base.EditObject;
            }
            set
            {
                base.EditObject = value;
                // Any other object is stored in the base but leaves the editor untouched.
                var action = value as Cysaren.ServerSentinel.Core.Actions.ActionWriteToFile;
                if (action == null)
                    return;
                // The action's Tag must hold an ActionTestContext whose Sensor, SensorData and
                // Condition are set, because all three are dereferenced below; the shared template
                // engine is attached to that context before the variable context is built.
                var context = action.Tag as Cysaren.DataModel.Editors.Grid.ActionTestContext;
                context.TemplateEngine = Cysaren.DataModel.TemplateEngineWrapper.TemplateEngine;
                // Runtime types are used, not declared ones, so a concrete sensor subclass offers
                // its own variables in the editor.
                Type sensorType = context.Sensor.GetType();
                Type messageType = context.Sensor.SensorData.GetType();
                Type actionType = action.GetType();
                Type conditionType = context.Condition.GetType();
                TextToWriteEditor.TemplateVariableContext = Cysaren.DataModel.TemplateEngineWrapper.CreateTemplateContext(sensorType, messageType, actionType, conditionType, true);
                TextToWriteEditor.Text = action.MessageTemplate;
            }
        }


        public override string SubTitle
        {
            get
            {
                return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepTextTemplate_Subtitle;
            }
        }

        public override string Title
        {
            get
            {
                return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepTextTemplate_Title;
            }
        }

        public override bool ValidToGoOn
        {
            get
            {
                // there is even no path, nothing to check
                return true;
            }
        }

        public AssistanceStepTextTemplate()
        {
            InitializeComponent();
        }

        public override void ApplySettings(object pEditObject)
        {
            // The base applies its own settings first; an object that is not an ActionWriteToFile
            // then gets nothing written.
            base.ApplySettings(pEditObject);

            Cysaren.ServerSentinel.Core.Actions.ActionWriteToFile action = pEditObject as Cysaren.ServerSentinel.Core.Actions.ActionWriteToFile;
            if (action == null)
                return;

            // append CRLF if necessary
            String text = TextToWriteEditor.Text;
            // The check is ordinal, so "Free {CurrentValue}" gains one NewLine, while a text
            // already ending in NewLine is kept as is and applying twice adds nothing.
            if (!(text.EndsWith(System.Environment.NewLine, StringComparison.OrdinalIgnoreCase)))
                text += System.Environment.NewLine;

            action.MessageTemplate =  text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepTextTemplate));
            this.TextToWriteEditor = new Cysaren.TemplateEngine.VariableTextEditor();
            this.radioButtonOverWrite = new System.Windows.Forms.RadioButton();
            this.radioButtonAppend = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // TextToWriteEditor
            // 
            resources.ApplyResources(this.TextToWriteEditor, "TextToWriteEditor");
            this.TextToWriteEditor.MultiLine = true;
            this.TextToWriteEditor.Name = "TextToWriteEditor";
            // 
            // radioButtonOverWrite
            // 
            this.radioButtonOverWrite.Checked = true;
            resources.ApplyResources(this.radioButtonOverWrite, "radioButtonOverWrite");
            this.radioButtonOverWrite.Name = "radioButtonOverWrite";
            this.radioButtonOverWrite.TabStop = true;
            this.radioButtonOverWrite.UseVisualStyleBackColor = true;
            // 
            // radioButtonAppend
            // 
            resources.ApplyResources(this.radioButtonAppend, "radioButtonAppend");
            this.radioButtonAppend.Name = "radioButtonAppend";
            this.radioButtonAppend.UseVisualStyleBackColor = true;
            // 
            // AssistanceStepTextTemplate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TextToWriteEditor);
            this.Name = "$this";
            this.ResumeLayout(false);

        }
    }
}
