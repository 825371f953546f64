namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Possible encryption for SNMP protocol
    /// </summary>
    public enum EncryptionsMethod
    {
        None,
        /// <summary>Advanced Encryption Standard - encryption in the AES ratio block cipher and symmetrice key with 128 bit.</summary>
        AES,
        /// <summary>Data Encryption Standard - encryption with AES ratio block cipher and symmetrice key with 56 bit.</summary>
        DES
    }
}
