namespace Cysaren.DataModel.Snmp
{
    /// <summary>States of progress done. Used to show to user what happens at the moment.</summary>
    public enum DisplayState
    {
        /// <summary>Job is in progress</summary>
        Progress,
        /// <summary>Job is complete and done</summary>
        Done,
        /// <summary>Job has error</summary>
        Error,
        /// <summary>Job has no state</summary>
        None,
        /// <summary>Information about running job.</summary>
        Info,
        Warning,
        Activity = Progress
    }
}
