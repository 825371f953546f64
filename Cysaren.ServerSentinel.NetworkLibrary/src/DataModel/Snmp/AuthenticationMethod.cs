namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Possible snmp authentication method.
    /// </summary>
    public enum AuthenticationMethod
    {
        /// <summary>No authentication</summary>
        None,
        /// <summary>Message-Digest algorithm 5 - used ash function with 128 bit code</summary>
        MD5,
        /// <summary>Secure Hash Algorithm 12 - used has function with 160 bit code</summary>
        SHA
    }
}
