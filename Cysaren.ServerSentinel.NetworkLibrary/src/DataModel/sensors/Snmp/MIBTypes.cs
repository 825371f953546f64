namespace Cysaren.DataModel.Sensors.Snmp
{
    /// <summary>Possible OID types</summary>
    public enum MIBTypes
    {
        /// <summary>Scalar OID with exactly one String value.</summary>
        SCALAR = 0,
        /// <summary>OID as object group, may have multiple sub-OIDs.</summary>
        OBJECT_GROUP,
        /// <summary>OID as notification trap type, may have multiple sub-OIDs.</summary>
        NOTIFICATION_TYPE,
        /// <summary>OID acts as a parrent node of many SCALAR OIDs. Represented and Table of values.</summary>
        TABLE,
        /// <summary>Type of OID cannot be determined. May have childs.</summary>
        NODE
    }
}
