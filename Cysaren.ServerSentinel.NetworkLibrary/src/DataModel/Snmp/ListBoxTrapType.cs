namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Possible SNMP trap types.
    /// </summary>
    public enum ListBoxTrapType
    {
        /// <summary>No trap receive/ to send set.</summary>
        Unknown = 0,
        /// <summary>SNMP trap version 1</summary>
        V1Generic = 1,
        /// <summary>SNMP trap version 1</summary>
        V1Specific = 2,
        /// <summary>SNMP trap version 2 or 3</summary>
        V2 = 3
    }
}
