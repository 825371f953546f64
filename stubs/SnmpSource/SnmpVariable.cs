/*
 * Replacement of the SNMP library's variable binding (the library is not served), written from its callers.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;

namespace SnmpSource
{
    /// <summary>
    /// An object identifier "1.3.6.1...".
    /// </summary>
    public class SnmpOid
    {
        public SnmpOid(string pOid)
        {
            string lText = (pOid ?? string.Empty).Trim().TrimStart('.');
            try
            {
                Components = lText.Length == 0 ? new uint[0] : lText.Split('.').Select(s => uint.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            }
            catch (FormatException)
            {
                throw new ArgumentException("Not an object identifier: " + pOid);
            }
            catch (OverflowException)
            {
                throw new ArgumentException("Not an object identifier: " + pOid);
            }
        }

        public SnmpOid(uint[] pComponents)
        {
            Components = pComponents;
        }

        public uint[] Components { get; private set; }

        /// <summary>True if this identifier lies below <paramref name="pRoot"/>.</summary>
        public bool IsBelow(SnmpOid pRoot)
        {
            if (Components.Length <= pRoot.Components.Length) return false;
            for (int i = 0; i < pRoot.Components.Length; i++)
                if (Components[i] != pRoot.Components[i]) return false;
            return true;
        }

        public override string ToString()
        {
            return string.Join(".", Components.Select(c => c.ToString(CultureInfo.InvariantCulture)).ToArray());
        }

        public string ToString(IFormatProvider pProvider)
        {
            return ToString();
        }

        public override bool Equals(object pOther)
        {
            SnmpOid lOther = pOther as SnmpOid;
            return lOther != null && lOther.Components.SequenceEqual(Components);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }

    /// <summary>
    /// A variable binding: identifier, BER type tag (<see cref="GeneralAsn1"/>) and value. Received values
    /// are int/long (INTEGER), string (OCTET STRING: text, or hex pairs if not printable; OID), IPAddress,
    /// uint (Counter32, Gauge32, TimeTicks, Unsigned32), ulong (Counter64); "noSuchObject",
    /// "noSuchInstance", "endOfMibView" for the v2 exceptions, an empty string for NULL.
    /// </summary>
    public class SnmpVariable
    {
        public SnmpVariable(string pOid)
        {
            OID = new SnmpOid(pOid);
            Type = (int)GeneralAsn1.SnmpNull;
        }

        public SnmpOid OID { get; private set; }

        /// <summary>BER tag of the value.</summary>
        public int Type { get; set; }

        public object Data { get; set; }

        /// <summary>
        /// A variable to set: <paramref name="pValue"/> is converted when the request is encoded.
        /// </summary>
        public static SnmpVariable CreateSnmpVariable(string pOid, string pValue, SnmpVarType pType)
        {
            SnmpVariable lResult = new SnmpVariable(pOid);
            lResult.Type = (int)TagOf(pType);
            lResult.Binary = pType == SnmpVarType.Binary;
            lResult.Data = pValue;
            return lResult;
        }

        private bool Binary { get; set; }

        private static GeneralAsn1 TagOf(SnmpVarType pType)
        {
            switch (pType)
            {
                case SnmpVarType.Integer: return GeneralAsn1.SnmpInteger;
                case SnmpVarType.OID: return GeneralAsn1.SnmpOid;
                case SnmpVarType.IP: return GeneralAsn1.SnmpIP;
                case SnmpVarType.Counter: return GeneralAsn1.SnmpCounter;
                case SnmpVarType.CounterLarge: return GeneralAsn1.SnmpCounter64;
                case SnmpVarType.Gauge: return GeneralAsn1.SnmpGauge;
                case SnmpVarType.UInt: return GeneralAsn1.SnmpGauge; // Unsigned32 shares the tag of Gauge32 (SMIv2)
                case SnmpVarType.TimeTicks: return GeneralAsn1.SnmpTimeTick;
                case SnmpVarType.Null: return GeneralAsn1.SnmpNull;
                default: return GeneralAsn1.SnmpOctetString;
            }
        }

        internal byte[] Encode()
        {
            return Ber.Seq(Ber.Oid(OID.Components), EncodeValue());
        }

        private byte[] EncodeValue()
        {
            if (Data == null)
                return Ber.Null();
            string lText = Convert.ToString(Data, CultureInfo.InvariantCulture);
            try
            {
                switch ((GeneralAsn1)Type)
                {
                    case GeneralAsn1.SnmpInteger:
                        return Ber.Integer(Convert.ToInt32(Data, CultureInfo.InvariantCulture));
                    case GeneralAsn1.SnmpOid:
                        return Ber.Oid(new SnmpOid(lText).Components);
                    case GeneralAsn1.SnmpIP:
                        byte[] lAddress = (Data as IPAddress ?? IPAddress.Parse(lText)).GetAddressBytes();
                        return Ber.Tlv(Type, lAddress);
                    case GeneralAsn1.SnmpCounter:
                    case GeneralAsn1.SnmpGauge:
                    case GeneralAsn1.SnmpTimeTick:
                    case GeneralAsn1.SnmpUInt:
                        return Ber.Unsigned(Convert.ToUInt32(Data, CultureInfo.InvariantCulture), Type);
                    case GeneralAsn1.SnmpCounter64:
                        return Ber.Unsigned(Convert.ToUInt64(Data, CultureInfo.InvariantCulture), Type);
                    case GeneralAsn1.SnmpNull:
                        return Ber.Null();
                    default:
                        return Ber.Tlv(Type, Binary ? ParseHex(lText) : Encoding.UTF8.GetBytes(lText));
                }
            }
            catch (FormatException ex)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "'{0}' is no value of type {1}.", lText, (GeneralAsn1)Type), ex);
            }
            catch (OverflowException ex)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "'{0}' is no value of type {1}.", lText, (GeneralAsn1)Type), ex);
            }
        }

        private static byte[] ParseHex(string pText)
        {
            string lDigits = new string(pText.Where(Uri.IsHexDigit).ToArray());
            if (lDigits.Length % 2 != 0) throw new FormatException("Odd number of hex digits.");
            return Enumerable.Range(0, lDigits.Length / 2).Select(i => Convert.ToByte(lDigits.Substring(i * 2, 2), 16)).ToArray();
        }

        internal static SnmpVariable Decode(BerReader pReader)
        {
            BerReader lBinding = pReader.Enter(Ber.Sequence);
            SnmpVariable lResult = new SnmpVariable(new SnmpOid(Ber.DecodeOid(lBinding.Expect(0x06))).ToString());
            byte[] lContent;
            lResult.Type = lBinding.Read(out lContent);
            lResult.Data = DecodeValue(lResult.Type, lContent);
            return lResult;
        }

        internal static object DecodeValue(int pType, byte[] pContent)
        {
            switch ((GeneralAsn1)pType)
            {
                case GeneralAsn1.SnmpInteger:
                    long lValue = Ber.DecodeInteger(pContent);
                    return lValue >= int.MinValue && lValue <= int.MaxValue ? (object)(int)lValue : lValue;
                case GeneralAsn1.SnmpOctetString:
                    return Printable(pContent) ? Encoding.UTF8.GetString(pContent) : string.Join(" ", pContent.Select(b => b.ToString("X2", CultureInfo.InvariantCulture)).ToArray());
                case GeneralAsn1.SnmpOid:
                    return new SnmpOid(Ber.DecodeOid(pContent)).ToString();
                case GeneralAsn1.SnmpIP:
                    return pContent.Length == 4 ? new IPAddress(pContent) : (object)string.Empty;
                case GeneralAsn1.SnmpCounter:
                case GeneralAsn1.SnmpGauge:
                case GeneralAsn1.SnmpTimeTick:
                case GeneralAsn1.SnmpUInt:
                    return (uint)Ber.DecodeUnsigned(pContent);
                case GeneralAsn1.SnmpCounter64:
                    return Ber.DecodeUnsigned(pContent);
                case GeneralAsn1.SnmpNoSuchObject:
                    return "noSuchObject";
                case GeneralAsn1.SnmpNoSuchInstance:
                    return "noSuchInstance";
                case GeneralAsn1.SnmpEndOfMibView:
                    return "endOfMibView";
                case GeneralAsn1.SnmpNull:
                    return string.Empty;
                default:
                    return string.Join(" ", pContent.Select(b => b.ToString("X2", CultureInfo.InvariantCulture)).ToArray());
            }
        }

        private static bool Printable(byte[] pContent)
        {
            foreach (byte b in pContent)
                if (b < 0x20 && b != '\r' && b != '\n' && b != '\t')
                    return false;
            try
            {
                new UTF8Encoding(false, true).GetString(pContent);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public override string ToString()
        {
            return OID + " = " + Data;
        }
    }
}
