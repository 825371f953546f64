/*
 * Holds the settings for a remote run in plain text boxes. Each property reads or writes one
 * control made in the designer, so the value lives only in that control and is never checked or
 * converted. Arguments and Context both go to the same variable editor.
 */
using System.Windows.Forms;
using Cysaren.TemplateEngine;

namespace Cysaren.DataModel.actioncontrols.Execute_Action
{
    public partial class UserControlRemoteExecute : UserControl, IExecutionSettingsConfig
    {
        public UserControlRemoteExecute()
        {
            InitializeComponent();
        }

        public string Filename
        {
            get { return textBoxFilename.Text; }

            set { textBoxFilename.Text = value; }
        }

        public string Arguments
        {
            get { return variableTextEditor.Text; }

            set { variableTextEditor.Text = value; }
        }

        public string WorkingDirectory
        {
            get { return textBoxDirectory.Text; }

            set { textBoxDirectory.Text = value; }
        }

        public bool EnableVariableTextEditor
        {
            get { return variableTextEditor.Enabled; }

            set { variableTextEditor.Enabled = value; }
        }

        /// <summary>
        /// Only the argument editor gets template variables; the filename and folder boxes don't.
        /// </summary>
        public TemplateVariableContext Context
        {
            get { return variableTextEditor.TemplateVariableContext; }

            set { variableTextEditor.TemplateVariableContext = value; }
        }
        
    }
}
