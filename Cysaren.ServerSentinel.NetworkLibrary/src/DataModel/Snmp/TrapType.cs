namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Possible SNMP trap types.
    /// </summary>
    public enum TrapType
    {
        /// <summary>Trap V1 to send/receive.</summary>
        TrapV1,
        /// <summary>TrapV2 / Notification to send/receive.</summary>
        TrapV2,
        /// <summary>No trap receive to send type to set.</summary>
        Unknown,
        V1_V2c = TrapV1,
        Generic = TrapV1
    }
}
