using Cysaren.Utils;
using Cysaren.DataModel;
using Cysaren.DataModel.Service;

namespace Cysaren.ServerSentinel.Core.Configuration
{
    /// <summary>
    /// Settings singleton class.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Gets the database settings singleton instance.
        /// </summary>
        /// <value>The database settings singleton instance.</value>
        public static DatabaseSettings Database
        {
            get { return DatabaseSettings.Default; }
        }

        /// <summary>
        /// Gets the GUI settings singleton instance.
        /// </summary>
        /// <value>The GUI settings singleton instance.</value>
        public static GuiSettings Gui
        {
            get { return GuiSettings.Instance; }
        }

        /// <summary>
        /// Gets the service settings singleton instance.
        /// </summary>
        /// <value>The service settings singleton instance.</value>
        public static ServiceSettings Service
        {
            get { return ServiceSettings.Instance; }
        }

        /// <summary>
        /// Gets the template settings singleton instance.
        /// </summary>
        /// <value>The template settings singleton instance.</value>
        public static TemplateSettings Template
        {
            get { return TemplateSettings.Default; }
        }

        /// <summary>
        /// Gets the byte formatting options.
        /// </summary>
        /// <remarks>
        /// Formatting options can be set in the configuration dialog, in the tab Server. If the application is running 
        /// in service mode, these options might be overridden by the Services tab.
        /// </remarks>
        /// <value>The byte formatting options.</value>
        public static FormattingOptions<ByteUnit> ByteFormattingOptions
        {
            get
            {
                if (WatchConfig.IsService == true)
                {
                    FormattingOptions<ByteUnit> svcOptions = new FormattingOptions<ByteUnit>();
                    svcOptions.Mode = Service.ValueFormatting.GeneralNumberFormattingMode;
                    svcOptions.NumberOfDecimals = Service.ValueFormatting.NumberOfDecimals;
                    svcOptions.TargetUnit = Service.ValueFormatting.TargetByteUnit;
                    svcOptions.CustomThreshold = Service.ValueFormatting.FormattingThreshold;

                    return svcOptions;
                }
                else
                {
                    FormattingOptions<ByteUnit> guiOptions = new FormattingOptions<ByteUnit>();
                    guiOptions.Mode = Gui.ValueFormatting.GeneralNumberFormattingMode;
                    guiOptions.NumberOfDecimals = Gui.ValueFormatting.NumberOfDecimals;
                    guiOptions.TargetUnit = Gui.ValueFormatting.TargetByteUnit;
                    guiOptions.CustomThreshold = Gui.ValueFormatting.FormattingThreshold;

                    return guiOptions;
                }                      
            }
        }

        /// <summary>
        /// Gets the time formatting options.
        /// </summary>
        /// <remarks>
        /// Formatting options can be set in the configuration dialog, in the tab Server. If the application is running 
        /// in service mode, these options might be overridden by the Services tab.
        /// </remarks>
        /// <value>The time formatting options.</value>
        public static FormattingOptions<TimeUnit> TimeFormattingOptions
        {
            get
            {
                if (WatchConfig.IsService == true)
                {
                    FormattingOptions<TimeUnit> svcOptions = new FormattingOptions<TimeUnit>();
                    svcOptions.Mode = Service.ValueFormatting.GeneralNumberFormattingMode;
                    svcOptions.NumberOfDecimals = Service.ValueFormatting.NumberOfDecimals;
                    svcOptions.TargetUnit = Service.ValueFormatting.TargetTimeUnit;
                    svcOptions.CustomThreshold = Service.ValueFormatting.FormattingThreshold;

                    return svcOptions;
                }
                else
                {
                    FormattingOptions<TimeUnit> guiOptions = new FormattingOptions<TimeUnit>();
                    guiOptions.Mode = Gui.ValueFormatting.GeneralNumberFormattingMode;
                    guiOptions.NumberOfDecimals = Gui.ValueFormatting.NumberOfDecimals;
                    guiOptions.TargetUnit = Gui.ValueFormatting.TargetTimeUnit;
                    guiOptions.CustomThreshold = Gui.ValueFormatting.FormattingThreshold;

                    return guiOptions;
                }
            }
        }

        /// <summary>
        /// Reloads all settings singletons.
        /// </summary>
        public static void Reload()
        {
            Database.Reset();
            Template.Reset();
            Gui.Reload();
            Service.Reload();
        }

        /// <summary>
        /// Saves all settings singletons.
        /// </summary>
        public static void Save()
        {
            Database.Save();
            Gui.Save();
            Service.Save();
            Template.Save();
        }
    }
}
