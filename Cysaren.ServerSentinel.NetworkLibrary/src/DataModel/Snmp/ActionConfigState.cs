namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// State of door SNMP action config page. Used to differ what kind of controls
    /// are shown.
    /// </summary>
    public enum ActionConfigState
    {
        /// <summary>Controls with general device info shown.</summary>
        DeviceConfig,
        /// <summary>Control with version 3 security setting shown.</summary>
        Version3,
        /// <summary>Contols with OID setting shown.</summary>
        OidConfig
    }
}
