using Cysaren.TemplateEngine;

namespace Cysaren.DataModel.actioncontrols
{
    /// <summary>
    /// A control that edits the program an execute action starts (local or remote).
    /// </summary>
    public interface IExecutionSettingsConfig
    {
        TemplateVariableContext Context { get; set; }

        string Filename { get; set; }

        string Arguments { get; set; }

        string WorkingDirectory { get; set; }

        bool EnableVariableTextEditor { get; set; }
    }
}
