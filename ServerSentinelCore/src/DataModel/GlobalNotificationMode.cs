namespace Cysaren.DataModel
{
    /// <summary>
    /// Which sensors a global notification (the signal light) follows.
    /// </summary>
    public enum GlobalNotificationMode
    {
        AllSensors,
        IncludeSpecific,
    }
}
