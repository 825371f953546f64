using System;

namespace Cysaren.Context
{
    /// <summary>
    /// The stages <c>WatchConfig</c> passes while it starts.
    /// </summary>
    public enum StartupStage
    {
        SettingUpLogger,
        EnteringFirstInitializationStage,
        PerformingDropSchema,
        PerformingCreateSchema,
        MigrateDatabase,
        LoadingLibraries,
        EnteringSecondInitializationStage,
        MigrateDatabaseAdditional,
        InitializationDone,
    }

    /// <summary>
    /// Tells which <see cref="StartupStage"/> was reached.
    /// </summary>
    public class StartupEventArgs : EventArgs
    {
        public StartupEventArgs(StartupStage pStage)
        {
            this.Stage = pStage;
        }

        public StartupStage Stage { get; private set; }
    }
}
