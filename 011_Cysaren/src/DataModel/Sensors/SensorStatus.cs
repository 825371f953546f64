namespace Cysaren.DataModel.Sensors
{
    /// <summary>
    /// The status of a sensor check (persisted by name through <see cref="SensorStatusType"/>).
    /// The other spellings used by the libraries are aliases of the same values.
    /// </summary>
    public enum SensorStatus
    {
        OK = 0,
        WARNING = 1,
        ERROR = 2,

        Ok = OK,
        Okay = OK,
        Good = OK,
        Normal = OK,
        Successful = OK,
        Warning = WARNING,
        WARN = WARNING,
        AttentionRequired = WARNING,
        UnSure = WARNING,
        Error = ERROR,
        Failed = ERROR,
        Critical = ERROR,
        CheckFailed = ERROR,
        ConfigError = ERROR,
        UNREACH = ERROR,
        Unavailable = ERROR,
        Invalid = ERROR,
        Unknown = ERROR,
        Unchecked = ERROR,
    }
}
