namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// The outcome of a deferred <see cref="DatabaseOperation"/>.
    /// </summary>
    public enum State
    {
        Completed,
        Handled,
        Reenqueue,
        EnqueueScheduled,
        Loaded,
    }
}
