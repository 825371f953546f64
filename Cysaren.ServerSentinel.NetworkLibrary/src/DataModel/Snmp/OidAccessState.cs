namespace Cysaren.DataModel.Snmp
{
    /// <summary>Possible states of OID to determined if OID can be read.</summary>
    public enum OidAccessState
    {
        Unknown,
        /// <summary>OID could be read.</summary>
        OK,
        /// <summary>OID cannot be read by snmp.</summary>
        NOK,
        /// <summary>Accessibility of OID probably ok. Failure on getting data because of pwrong report interval.</summary>
        ProbablyOK
    }
}
