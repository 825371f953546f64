namespace Cysaren.DataModel.Snmp
{
    /// <summary>States of ACCESS field from of OID in MIB file</summary>
    public enum AccessState
    {
        /// <summary>OID can only be read.</summary>
        ReadOnly,
        /// <summary>OID can be read and modified.</summary>
        ReadWrite,
        /// <summary>OID can only be written.</summary>
        WriteOnly,
        AccessibleForNotify,
        /// <summary>OID cannot be read or written.</summary>
        NotAccessible,
        /// <summary>OID has no ACCESS field within MIB file.</summary>
        Unknown
    }
}
