namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Possible SNMP object types.
    /// </summary>
    public enum MibObjectType
    {
        /// <summary>Scalar OID with exactly one value.</summary>
        Scalar,
        /// <summary>OID is notification.</summary>
        Notification,
        /// <summary>OID is object group.</summary>
        ObjectGroup,
        /// <summary>OID is table with ore ore oids stored like a table.</summary>
        Table,
        /// <summary>OID can have child OIDs.</summary>
        Node,
        /// <summary>Type of OID cannot be determined.</summary>
        Unknown
    }
}
