/*
 * Holds the settings for a local run. The file and working folder sit in path pickers, and the
 * folder picker is set to folder mode in the designer. Arguments sit in a single-line variable
 * editor. Each property passes its value straight to its control without any checks.
 */
using System.Windows.Forms;
using Cysaren.TemplateEngine;

namespace Cysaren.DataModel.actioncontrols.Execute_Action
{
    public partial class UserControlLocalExecute : UserControl, IExecutionSettingsConfig
    {
        public UserControlLocalExecute()
        {
            InitializeComponent();
        }

        public string Filename
        {
            get { return pathEditFilename.Path; }

            set { pathEditFilename.Path = value; }
        }

        public string Arguments
        {
            get { return variableTextEditor.Text; }

            set { variableTextEditor.Text = value; }
        }

        /// <summary>
        /// Reads the folder picker's Path, which the designer starts as an empty string.
        /// </summary>
        public string WorkingDirectory
        {
            get { return pathEditDirectory.Path; }

            set { pathEditDirectory.Path = value; }
        }

        public bool EnableVariableTextEditor
        {
            get { return variableTextEditor.Enabled; }

            set { variableTextEditor.Enabled = value; }
        }

        public TemplateVariableContext Context
        {
            get { return variableTextEditor.TemplateVariableContext; }

            set { variableTextEditor.TemplateVariableContext = value; }
        }
    }
}
