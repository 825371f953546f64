/*
 * BER encoding (ASN.1 basic encoding rules, definite lengths) of the SNMP messages; part of the
 * replacement of the SNMP library.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SnmpSource
{
    internal static class Ber
    {
        public const byte Sequence = 0x30;

        public static byte[] Tlv(int pTag, byte[] pContent)
        {
            MemoryStream lResult = new MemoryStream();
            lResult.WriteByte((byte)pTag);
            if (pContent.Length < 0x80)
                lResult.WriteByte((byte)pContent.Length);
            else
            {
                List<byte> lLength = new List<byte>();
                for (int l = pContent.Length; l > 0; l >>= 8)
                    lLength.Insert(0, (byte)l);
                lResult.WriteByte((byte)(0x80 | lLength.Count));
                lResult.Write(lLength.ToArray(), 0, lLength.Count);
            }
            lResult.Write(pContent, 0, pContent.Length);
            return lResult.ToArray();
        }

        public static byte[] Concat(params byte[][] pParts)
        {
            MemoryStream lResult = new MemoryStream();
            foreach (byte[] lPart in pParts)
                lResult.Write(lPart, 0, lPart.Length);
            return lResult.ToArray();
        }

        public static byte[] Seq(params byte[][] pParts)
        {
            return Tlv(Sequence, Concat(pParts));
        }

        public static byte[] Integer(long pValue, int pTag = 0x02)
        {
            List<byte> lBytes = new List<byte>();
            do
            {
                lBytes.Insert(0, (byte)pValue);
                pValue >>= 8;
            }
            while (!(pValue == 0 && (lBytes[0] & 0x80) == 0) && !(pValue == -1 && (lBytes[0] & 0x80) != 0));
            return Tlv(pTag, lBytes.ToArray());
        }

        public static byte[] Unsigned(ulong pValue, int pTag)
        {
            List<byte> lBytes = new List<byte>();
            do
            {
                lBytes.Insert(0, (byte)pValue);
                pValue >>= 8;
            }
            while (pValue != 0);
            if ((lBytes[0] & 0x80) != 0)
                lBytes.Insert(0, 0);
            return Tlv(pTag, lBytes.ToArray());
        }

        public static byte[] OctetString(byte[] pValue)
        {
            return Tlv(0x04, pValue ?? new byte[0]);
        }

        public static byte[] Null()
        {
            return new byte[] { 0x05, 0x00 };
        }

        public static byte[] Oid(uint[] pOid)
        {
            MemoryStream lResult = new MemoryStream();
            if (pOid.Length < 2)
                throw new ArgumentException("An object identifier has at least two components.");
            WriteSubidentifier(lResult, pOid[0] * 40 + pOid[1]);
            for (int i = 2; i < pOid.Length; i++)
                WriteSubidentifier(lResult, pOid[i]);
            return Tlv(0x06, lResult.ToArray());
        }

        private static void WriteSubidentifier(Stream pStream, uint pValue)
        {
            List<byte> lBytes = new List<byte> { (byte)(pValue & 0x7F) };
            for (pValue >>= 7; pValue != 0; pValue >>= 7)
                lBytes.Insert(0, (byte)(0x80 | (pValue & 0x7F)));
            pStream.Write(lBytes.ToArray(), 0, lBytes.Count);
        }

        public static uint[] DecodeOid(byte[] pContent)
        {
            List<uint> lResult = new List<uint>();
            uint lValue = 0;
            foreach (byte b in pContent)
            {
                lValue = (lValue << 7) | (uint)(b & 0x7F);
                if ((b & 0x80) != 0)
                    continue;
                if (lResult.Count == 0)
                {
                    uint lFirst = Math.Min(lValue / 40, 2);
                    lResult.Add(lFirst);
                    lResult.Add(lValue - lFirst * 40);
                }
                else
                    lResult.Add(lValue);
                lValue = 0;
            }
            return lResult.ToArray();
        }

        public static long DecodeInteger(byte[] pContent)
        {
            long lValue = pContent.Length > 0 && (pContent[0] & 0x80) != 0 ? -1 : 0;
            foreach (byte b in pContent)
                lValue = (lValue << 8) | b;
            return lValue;
        }

        public static ulong DecodeUnsigned(byte[] pContent)
        {
            ulong lValue = 0;
            foreach (byte b in pContent)
                lValue = (lValue << 8) | b;
            return lValue;
        }
    }

    /// <summary>
    /// Reads TLVs one after the other from a buffer.
    /// </summary>
    internal class BerReader
    {
        private readonly byte[] m_Data;
        private int m_Position;
        private readonly int m_End;

        public BerReader(byte[] pData) : this(pData, 0, pData.Length)
        {
        }

        private BerReader(byte[] pData, int pStart, int pEnd)
        {
            m_Data = pData;
            m_Position = pStart;
            m_End = pEnd;
        }

        public bool AtEnd
        {
            get { return m_Position >= m_End; }
        }

        /// <summary>Tag of the next TLV.</summary>
        public int PeekTag()
        {
            if (AtEnd) throw new FormatException("Unexpected end of the SNMP message.");
            return m_Data[m_Position];
        }

        /// <summary>Reads the next TLV; returns its tag, content and where it starts and ends in the buffer.</summary>
        public int Read(out byte[] pContent, out int pStart, out int pContentStart)
        {
            pStart = m_Position;
            int lTag = PeekTag();
            m_Position++;
            if (m_Position >= m_End) throw new FormatException("Unexpected end of the SNMP message.");
            int lLength = m_Data[m_Position++];
            if ((lLength & 0x80) != 0)
            {
                int lCount = lLength & 0x7F;
                // Only definite lengths with one to four length bytes are read here; the
                // indefinite form that BER allows (length byte 0x80) makes this throw a
                // FormatException.
                if (lCount == 0 || lCount > 4) throw new FormatException("Unsupported BER length.");
                lLength = 0;
                for (int i = 0; i < lCount; i++)
                    lLength = (lLength << 8) | m_Data[m_Position++];
            }
            if (lLength < 0 || m_Position + lLength > m_End) throw new FormatException("BER length beyond the message.");
            pContentStart = m_Position;
            pContent = new byte[lLength];
            Array.Copy(m_Data, m_Position, pContent, 0, lLength);
            m_Position += lLength;
            return lTag;
        }

        public int Read(out byte[] pContent)
        {
            int lStart, lContentStart;
            return Read(out pContent, out lStart, out lContentStart);
        }

        public byte[] Expect(int pTag)
        {
            byte[] lContent;
            int lTag = Read(out lContent);
            if (lTag != pTag) throw new FormatException(string.Format("BER tag 0x{0:X2} where 0x{1:X2} was expected.", lTag, pTag));
            return lContent;
        }

        /// <summary>Reader over the content of the next TLV, which must be constructed with tag <paramref name="pTag"/>.</summary>
        public BerReader Enter(int pTag)
        {
            return new BerReader(Expect(pTag));
        }

        public BerReader EnterAny(out int pTag)
        {
            byte[] lContent;
            pTag = Read(out lContent);
            return new BerReader(lContent);
        }

        public long ReadInteger()
        {
            return Ber.DecodeInteger(Expect(0x02));
        }
    }
}
