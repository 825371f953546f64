namespace Cysaren.DataModel.Actions
{
    /// <summary>
    /// The outcome of running an action (<see cref="ActionResult"/>).
    /// The other spellings used by the libraries are aliases of the same values.
    /// </summary>
    public enum ActionResultTypes
    {
        Unknown = 0,
        Successful = 1,
        Failed = 2,
        Aborted = 3,
        Inactive = 4,
        NotRequired = 5,

        Success = Successful,
        successful = Successful,
        failed = Failed,
        notExecuted = NotRequired,
    }
}
