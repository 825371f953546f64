namespace Cysaren.DataModel.Sensors
{
    /// <summary>
    /// The status of a sensor check (persisted by name through <see cref="SensorStatusType"/>).
    /// </summary>
    public enum SensorStatus
    {
        OK = 0,
        WARNING = 1,
        ERROR = 2,
    }
}
