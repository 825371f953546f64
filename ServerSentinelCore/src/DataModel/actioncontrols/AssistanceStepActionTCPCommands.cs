/*
 * Provides a wizard step for editing the command text of an ActionTCP. Assigning EditObject copies
 * the action's StringList into the text box, and ApplySettings writes the text box back to the
 * action's Commands. While the text box has focus, the step raises events that tell its host the
 * Return key is needed for typing, and it releases the key when focus leaves.
 */
using System;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.Utils.Forms;

namespace Cysaren.DataModel.actioncontrols
{
    public class AssistanceStepActionTCPCommands : AssistanceStep, Cysaren.Utils.IRequireReturnKey
    {
        public override string Title
        {
            get { return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionTCPTitle; }
        }

        public override string SubTitle
        {
            get { return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionTCPCommmandsSubTitle; }
        }

        public override object EditObject
        {
            get { return base.EditObject; }
            // The base setter always runs first. A value that is not an ActionTCP returns early
            // and leaves the text box as it was.
            set
            {
                base.EditObject = value;
                
                ActionTCP lActionTCP = value as ActionTCP;
                if (lActionTCP == null)
                    return;
                // Each string gets a trailing newline, so a StringList of "a" and "b" becomes "a",
                // newline, "b", newline.
                textBoxCommands.Text = string.Empty;
                foreach (string s in lActionTCP.StringList)
                {
                    textBoxCommands.Text += s;
                    textBoxCommands.Text += Environment.NewLine;
                }
            }
        }
        
        public AssistanceStepActionTCPCommands()
        {
            InitializeComponent();
        }
        
        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);
            ActionTCP lActionTCP = pEditObject as ActionTCP;
            if(lActionTCP == null) return;
            // The whole text goes to Commands as typed, including any trailing newline.
            lActionTCP.Commands = textBoxCommands.Text; 
        }


        /// <summary>
        /// Pairs with the Enter handler so a host told to give up Return gets it back once focus
        /// moves on.
        /// </summary>
        void OnTextBoxCommandsLeave(object pSender, EventArgs pArgs)
        {
            OnKeyEnterNoMoreRequired();
        }

        void OnTextBoxCommandsEnter(object pSender, EventArgs pArgs)
        {
            OnKeyEnterRequiredForInput();
        }

        public event EventHandler KeyEnterRequiredForInput;
        
        public event EventHandler KeyEnterNoMoreRequired;
        
        protected void OnKeyEnterRequiredForInput()
        {
            // The null check skips raising when nobody has subscribed.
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
            // The designer container is disposed only on explicit disposal, not when called from a
            // finalizer.
            if(disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxExecOptions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.TextBox textBoxCommands;
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepActionTCPCommands));
            this.groupBoxExecOptions = new System.Windows.Forms.GroupBox();
            this.textBoxCommands = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxExecOptions.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxExecOptions
            // 
            this.groupBoxExecOptions.Controls.Add(this.textBoxCommands);
            resources.ApplyResources(this.groupBoxExecOptions, "groupBoxExecOptions");
            this.groupBoxExecOptions.Name = "groupBoxExecOptions";
            this.groupBoxExecOptions.TabStop = false;
            // 
            // textBoxCommands
            // 
            resources.ApplyResources(this.textBoxCommands, "textBoxCommands");
            this.textBoxCommands.Name = "textBoxCommands";
            this.textBoxCommands.Enter += new System.EventHandler(this.OnTextBoxCommandsEnter);
            this.textBoxCommands.Leave += new System.EventHandler(this.OnTextBoxCommandsLeave);
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.groupBoxExecOptions, 0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // AssistanceStepActionTCPCommands
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "AssistanceStepActionTCPCommands";
            this.groupBoxExecOptions.ResumeLayout(false);
            this.groupBoxExecOptions.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        
    }
}
