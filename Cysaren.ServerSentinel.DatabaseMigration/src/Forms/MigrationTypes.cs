using Cysaren.ServerSentinel.DatabaseMigration;

namespace Cysaren.ServerSentinel.DatabaseMigration.Forms
{
    /// <summary>
    /// Migration types.
    /// </summary>
    public enum MigrationTypes
    {
        /// <summary>
        /// Create (update) a new configuration with entity model 2.0.
        /// </summary>
        DatabaseMigration = 0,
        /// <summary>
        /// Migrate a node configuration joined to union to a new union configuration.
        /// </summary>
        JoinedToUnionMigration = 1,
        /// <summary>
        /// Auto detect the required action.
        /// </summary>
        Automatic = 2
    }
}
