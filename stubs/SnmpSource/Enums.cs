/*
 * Replacement of the SNMP library's enumerations (the library is not served), written from the callers.
 * Values carry every spelling the callers use; the values are the ones SNMP puts on the wire.
 */
using System;

namespace SnmpSource
{
    /// <summary>Protocol version (the value is the message's version field).</summary>
    public enum SnmpVersion
    {
        v1 = 0,
        One = v1,
        Version1 = v1,
        v2 = 1,
        Two = v2,
        Ver2 = v2,
        Version2c = v2,
        v3 = 3,
        Three = v3,
        V3 = v3,
        Version3 = v3
    }

    /// <summary>USM security level; the values combine as bits (no [Flags]: Mono formats the aliases of 0 into every name).</summary>
    public enum SnmpV3AuthenticationEncryptionFlags
    {
        None = 0,
        noAuthNoPriv = None,
        NoAuthenticationNoEncryption = None,
        Authentication = 1,
        AuthNoPriv = Authentication,
        AuthenticationNoEncryption = Authentication,
        Encryption = 2,
        AuthPriv = Authentication | Encryption,
        AuthenticationEncryption = AuthPriv
    }

    /// <summary>USM authentication protocol (HMAC-MD5-96, HMAC-SHA-96).</summary>
    public enum SnmpV3AuthenticationMethods
    {
        MD5 = 0,
        SHA = 1,
        SHA1 = SHA
    }

    /// <summary>USM privacy protocol: DES-CBC, AES (CFB-128 with a 128-bit key, RFC 3826).</summary>
    public enum SnmpV3EncryptionMethods
    {
        DES = 0,
        AES = 1,
        AES256 = AES
    }

    /// <summary>Type of a value to set.</summary>
    public enum SnmpVarType
    {
        Integer,
        String,
        Binary,
        OID,
        IP,
        Counter,
        CounterLarge,
        Gauge,
        TimeTicks,
        UInt,
        Null
    }

    /// <summary>
    /// PDU type (the value is the BER tag). <see cref="Walk"/> is one GetNext step: the response holds
    /// the variable that follows the requested one.
    /// </summary>
    public enum EnumPduType
    {
        Get = 0xA0,
        GetNext = 0xA1,
        Walk = GetNext,
        Response = 0xA2,
        Set = 0xA3,
        TrapV1 = 0xA4,
        GetBulk = 0xA5,
        Inform = 0xA6,
        TrapV2 = 0xA7,
        Report = 0xA8
    }

    /// <summary>The trap PDU types.</summary>
    public static class TrapPDU
    {
        public const EnumPduType TRAP_V1 = EnumPduType.TrapV1;
        public const EnumPduType TRAP_V2 = EnumPduType.TrapV2;
    }

    /// <summary>BER tags of the SNMP value types (<see cref="SnmpVariable.Type"/>).</summary>
    public enum GeneralAsn1
    {
        SnmpInteger = 0x02,
        SnmpOctetString = 0x04,
        SnmpNull = 0x05,
        SnmpOid = 0x06,
        SnmpIP = 0x40,
        SnmpCounter = 0x41,
        SnmpGauge = 0x42,
        SnmpTimeTick = 0x43,
        SnmpOpaque = 0x44,
        SnmpCounter64 = 0x46,
        SnmpUInt = 0x47,
        /// <summary>v2c/v3 answer: the agent has no such object.</summary>
        SnmpNoSuchObject = 0x80,
        /// <summary>v2c/v3 answer: the agent has no such instance.</summary>
        SnmpNoSuchInstance = 0x81,
        /// <summary>v2c/v3 answer to GetNext past the last object.</summary>
        SnmpEndOfMibView = 0x82
    }

    /// <summary>Generic trap of a v1 trap.</summary>
    public enum SnmpV1TrapType
    {
        ColdStart = 0,
        WarmStart = 1,
        LinkDown = 2,
        LinkUp = 3,
        AuthenticationFailure = 4,
        EGPNeighborLoss = 5,
        EnterpriseSpecific = 6
    }
}
