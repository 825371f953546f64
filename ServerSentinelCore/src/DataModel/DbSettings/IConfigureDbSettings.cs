/*
 * Contract for the control that edits the settings of one kind of database Configuration.
 * ConfigurationSQLite hands out a new ConfigureSqLiteSettings on each GetSettingsConfigurator
 * call.
 */
using System.Windows.Forms;

namespace Cysaren.DataModel.DbSettings
{
    /// <summary>
    /// The settings control of one kind of database <see cref="Configuration"/>.
    /// </summary>
    public interface IConfigureDbSettings : Interfaces.INotifyValidSettings
    {
        bool SettingsValid { get; }

        bool CreateEnabled { get; set; }

        string HintText { get; }

        Control GetControl();

        bool SettingsChanged(Configuration pConfiguration);

        void ShowDbSettingsOf(Configuration pConfiguration);

        void ApplyDbSettings(Configuration pConfiguration);

        void ApplyDbSettingsFailed(Configuration pConfiguration);
    }
}
