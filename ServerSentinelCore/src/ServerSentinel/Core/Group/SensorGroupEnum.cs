namespace Cysaren.ServerSentinel.Core.Group
{
    /// <summary>
    /// The category a sensor type is listed under (see <c>SentinelObjectAttribute.Group</c>).
    /// The other spellings used by the libraries are aliases of the same values.
    /// </summary>
    public enum SensorGroupEnum
    {
        NoGroup = 0,
        General = 1,
        Network = 2,
        Harddisk = 3,
        Hardware = 4,
        OperatingSystem = 5,
        Mail = 6,
        SNMP = 7,
        USBSensors = 8,

        None = NoGroup,
        NetworkSensor = Network,
        Storage = Harddisk,
        Email = Mail,
        MailSingleServiceCheckSensors = Mail,
        System = OperatingSystem,
        Wmi = OperatingSystem,
        Process = OperatingSystem,
        Performance = OperatingSystem,
        OsEventLog = OperatingSystem,
    }
}
