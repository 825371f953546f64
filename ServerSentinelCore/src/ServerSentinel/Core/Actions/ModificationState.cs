namespace Cysaren.ServerSentinel.Core.Actions
{
    /// <summary>
    /// The editing state of an action in the configured objects.
    /// The other spellings are aliases of the same values.
    /// </summary>
    public enum ModificationState
    {
        Unchanged = 0,
        New = 1,
        Removed = 2,

        NEW = New,
        Deleted = Removed,
    }
}
