namespace Cysaren.ServerSentinel.DatabaseMigration.Controls
{
    /// <summary>
    /// ProgressList item states.
    /// </summary>
    public enum ProgressListItemStates
    {
        /// <summary>
        /// Idle.
        /// </summary>
        Idle = 0,
        /// <summary>
        /// Successfull.
        /// </summary>
        Successful = 1,
        /// <summary>
        /// Failed.
        /// </summary>
        Failed = 2
    }
}
