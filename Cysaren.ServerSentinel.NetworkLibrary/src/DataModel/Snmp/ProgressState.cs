namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Starte of job possible.
    /// </summary>
    public enum ProgressState
    {
        None,
        Done,
        Progress,
        Error
    }
}
