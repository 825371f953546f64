namespace Cysaren.ServerSentinel.DatabaseMigration
{
    /// <summary>
    /// Migration stages.
    /// </summary>
    public enum MigrationStage
    {
        /// <summary>
        /// Create confguration.
        /// </summary>
        CreateConfiguration = 0,
        /// <summary>
        /// Migrate sensor group.
        /// </summary>
        MigrateSensorGroup = 1,
        /// <summary>
        /// Migrate sensors.
        /// </summary>
        MigrateSensors = 2,
        /// <summary>
        /// Migrate actions.
        /// </summary>
        MigrateActions = 3,
        /// <summary>
        /// Migrate actionlogs.
        /// </summary>
        MigrateActionLogs = 4,
        /// <summary>
        /// Migrate sensordata.
        /// </summary>
        MigrateSensorData = 5,
        /// <summary>
        /// Migrate settings.
        /// </summary>
        MigrateSettings = 6,
    }
}
