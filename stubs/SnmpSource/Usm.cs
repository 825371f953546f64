/*
 * SNMPv3 messages with the user-based security model (RFC 3412, 3414, 3826): key localisation,
 * HMAC-MD5-96 / HMAC-SHA-96 authentication, DES-CBC and AES-128-CFB privacy; part of the replacement
 * of the SNMP library.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SnmpSource
{
    internal static class Usm
    {
        private const int cMaxSize = 65507;
        private static readonly Dictionary<string, Tuple<int, int, DateTime>> sEngineClocks = new Dictionary<string, Tuple<int, int, DateTime>>();
        private static int sSaltCounter = new Random().Next();

        private static bool Authenticated(SnmpPdu pPdu)
        {
            return (pPdu.V3AuthenticationEncryptionFlags & SnmpV3AuthenticationEncryptionFlags.Authentication) != 0;
        }

        private static bool Private(SnmpPdu pPdu)
        {
            return Authenticated(pPdu) && (pPdu.V3AuthenticationEncryptionFlags & SnmpV3AuthenticationEncryptionFlags.Encryption) != 0;
        }

        public static byte[] EncodeMessage(SnmpPdu pPdu, byte[] pScopedPdu)
        {
            byte[] lEngineId = pPdu.V3AuthoritativeEngineID ?? new byte[0];
            int lBoots = pPdu.V3AuthoritativeEngineBoots, lTime = pPdu.V3AuthoritativeEngineTime;
            Tuple<int, int, DateTime> lClock;
            lock (sEngineClocks)
                if (sEngineClocks.TryGetValue(Convert.ToBase64String(lEngineId), out lClock))
                {
                    lBoots = lClock.Item1;
                    lTime = lClock.Item2 + (int)(DateTime.UtcNow - lClock.Item3).TotalSeconds;
                }
            bool lAuth = Authenticated(pPdu) && lEngineId.Length > 0, lPriv = lAuth && Private(pPdu);
            byte[] lPrivParams = new byte[0];
            byte[] lData = pScopedPdu;
            if (lPriv)
            {
                byte[] lKey = LocalizedKey(pPdu.V3EncryptionPassword, pPdu.V3AuthenticationMethod, lEngineId);
                lData = Ber.OctetString(Encrypt(pPdu.V3EncryptionMethod, lKey, lBoots, lTime, pScopedPdu, out lPrivParams));
            }
            byte[] lMarker = new byte[12];
            new Random().NextBytes(lMarker);
            byte[] lSecurity = Ber.Seq(Ber.OctetString(lEngineId), Ber.Integer(lBoots), Ber.Integer(lTime),
                Ber.OctetString(Encoding.UTF8.GetBytes(pPdu.V3UserName ?? string.Empty)), Ber.OctetString(lAuth ? lMarker : new byte[0]), Ber.OctetString(lPrivParams));
            byte lFlags = (byte)((lAuth ? 1 : 0) | (lPriv ? 2 : 0) | 4);
            byte[] lMessage = Ber.Seq(Ber.Integer(3), Ber.Seq(Ber.Integer(pPdu.V3MessageID), Ber.Integer(cMaxSize), Ber.OctetString(new[] { lFlags }), Ber.Integer(3)),
                Ber.OctetString(lSecurity), lData);
            if (lAuth)
            {
                int lAt = IndexOf(lMessage, lMarker);
                Array.Clear(lMessage, lAt, 12);
                Array.Copy(Digest(pPdu, lEngineId, lMessage), 0, lMessage, lAt, 12);
            }
            return lMessage;
        }

        public static void DecodeMessage(byte[] pRaw, BerReader pMessage, SnmpPdu pResult, SnmpPdu pRequest)
        {
            BerReader lGlobal = pMessage.Enter(Ber.Sequence);
            pResult.V3MessageID = (int)lGlobal.ReadInteger();
            lGlobal.ReadInteger();
            byte lFlags = lGlobal.Expect(0x04)[0];
            BerReader lSecurity = new BerReader(pMessage.Expect(0x04)).Enter(Ber.Sequence);
            pResult.V3AuthoritativeEngineID = lSecurity.Expect(0x04);
            pResult.V3AuthoritativeEngineBoots = (int)lSecurity.ReadInteger();
            pResult.V3AuthoritativeEngineTime = (int)lSecurity.ReadInteger();
            pResult.V3UserName = Encoding.UTF8.GetString(lSecurity.Expect(0x04));
            byte[] lAuthParams = lSecurity.Expect(0x04);
            byte[] lPrivParams = lSecurity.Expect(0x04);
            if (pResult.V3AuthoritativeEngineID.Length > 0)
                lock (sEngineClocks)
                    sEngineClocks[Convert.ToBase64String(pResult.V3AuthoritativeEngineID)] = Tuple.Create(pResult.V3AuthoritativeEngineBoots, pResult.V3AuthoritativeEngineTime, DateTime.UtcNow);
            pResult.V3AuthenticationEncryptionFlags = (SnmpV3AuthenticationEncryptionFlags)(lFlags & 3);
            if ((lFlags & 1) != 0 && pRequest != null)
            {
                byte[] lCopy = (byte[])pRaw.Clone();
                int lAt = IndexOf(lCopy, new byte[] { 0x04, 0x0C }.Concat(lAuthParams).ToArray()) + 2;
                Array.Clear(lCopy, lAt, 12);
                if (lAuthParams.Length != 12 || !Digest(pRequest, pResult.V3AuthoritativeEngineID, lCopy).Take(12).SequenceEqual(lAuthParams))
                    throw new SnmpRequestException("The answer's authentication is wrong.", 0, 0);
            }
            BerReader lScoped;
            if ((lFlags & 2) != 0)
            {
                if (pRequest == null)
                    throw new SnmpRequestException("An encrypted message needs the user's keys.", 0, 0);
                byte[] lKey = LocalizedKey(pRequest.V3EncryptionPassword, pRequest.V3AuthenticationMethod, pResult.V3AuthoritativeEngineID);
                byte[] lPlain = Decrypt(pRequest.V3EncryptionMethod, lKey, pResult.V3AuthoritativeEngineBoots, pResult.V3AuthoritativeEngineTime, lPrivParams, pMessage.Expect(0x04));
                lScoped = new BerReader(lPlain).Enter(Ber.Sequence);
            }
            else
                lScoped = pMessage.Enter(Ber.Sequence);
            pResult.V3ContextEngineID = lScoped.Expect(0x04);
            pResult.V3ContextName = Encoding.UTF8.GetString(lScoped.Expect(0x04));
            pResult.DecodePdu(lScoped);
        }

        private static byte[] Digest(SnmpPdu pPdu, byte[] pEngineId, byte[] pMessage)
        {
            byte[] lKey = LocalizedKey(pPdu.V3AuthenticationPassword, pPdu.V3AuthenticationMethod, pEngineId);
            using (HMAC lHmac = pPdu.V3AuthenticationMethod == SnmpV3AuthenticationMethods.MD5 ? (HMAC)new HMACMD5(lKey) : new HMACSHA1(lKey))
                return lHmac.ComputeHash(pMessage);
        }

        /// <summary>Password to key and localisation with the engine ID (RFC 3414 A.2).</summary>
        private static byte[] LocalizedKey(string pPassword, SnmpV3AuthenticationMethods pMethod, byte[] pEngineId)
        {
            byte[] lPassword = Encoding.UTF8.GetBytes(pPassword ?? string.Empty);
            if (lPassword.Length == 0)
                throw new SnmpRequestException("SNMPv3 authentication and encryption need a password.", 0, 0);
            using (HashAlgorithm lHash = pMethod == SnmpV3AuthenticationMethods.MD5 ? (HashAlgorithm)MD5.Create() : SHA1.Create())
            {
                byte[] lExpanded = new byte[1048576];
                for (int i = 0; i < lExpanded.Length; i++)
                    lExpanded[i] = lPassword[i % lPassword.Length];
                byte[] lKu = lHash.ComputeHash(lExpanded);
                return lHash.ComputeHash(lKu.Concat(pEngineId).Concat(lKu).ToArray());
            }
        }

        private static byte[] Encrypt(SnmpV3EncryptionMethods pMethod, byte[] pKey, int pBoots, int pTime, byte[] pPlain, out byte[] pSalt)
        {
            int lCounter = System.Threading.Interlocked.Increment(ref sSaltCounter);
            if (pMethod == SnmpV3EncryptionMethods.DES)
            {
                pSalt = BigEndian(pBoots).Concat(BigEndian(lCounter)).ToArray();
                byte[] lPadded = new byte[(pPlain.Length + 7) / 8 * 8];
                Array.Copy(pPlain, lPadded, pPlain.Length);
                using (DES lDes = DES.Create())
                {
                    lDes.Mode = CipherMode.CBC;
                    lDes.Padding = PaddingMode.None;
                    return lDes.CreateEncryptor(pKey.Take(8).ToArray(), DesIv(pKey, pSalt)).TransformFinalBlock(lPadded, 0, lPadded.Length);
                }
            }
            pSalt = BigEndian(lCounter).Concat(BigEndian(Environment.TickCount)).ToArray();
            return AesCfb(pKey, BigEndian(pBoots).Concat(BigEndian(pTime)).Concat(pSalt).ToArray(), pPlain, true);
        }

        private static byte[] Decrypt(SnmpV3EncryptionMethods pMethod, byte[] pKey, int pBoots, int pTime, byte[] pSalt, byte[] pCipher)
        {
            if (pMethod == SnmpV3EncryptionMethods.DES)
            {
                using (DES lDes = DES.Create())
                {
                    lDes.Mode = CipherMode.CBC;
                    lDes.Padding = PaddingMode.None;
                    return lDes.CreateDecryptor(pKey.Take(8).ToArray(), DesIv(pKey, pSalt)).TransformFinalBlock(pCipher, 0, pCipher.Length - pCipher.Length % 8);
                }
            }
            return AesCfb(pKey, BigEndian(pBoots).Concat(BigEndian(pTime)).Concat(pSalt).ToArray(), pCipher, false);
        }

        private static byte[] DesIv(byte[] pKey, byte[] pSalt)
        {
            return Enumerable.Range(0, 8).Select(i => (byte)(pKey[8 + i] ^ pSalt[i])).ToArray();
        }

        private static byte[] AesCfb(byte[] pKey, byte[] pIv, byte[] pInput, bool pEncrypt)
        {
            byte[] lOutput = new byte[pInput.Length];
            using (Aes lAes = Aes.Create())
            {
                lAes.Mode = CipherMode.ECB;
                lAes.Padding = PaddingMode.None;
                using (ICryptoTransform lBlock = lAes.CreateEncryptor(pKey.Take(16).ToArray(), null))
                {
                    byte[] lFeedback = (byte[])pIv.Clone();
                    byte[] lStream = new byte[16];
                    for (int lAt = 0; lAt < pInput.Length; lAt += 16)
                    {
                        lBlock.TransformBlock(lFeedback, 0, 16, lStream, 0);
                        int lCount = Math.Min(16, pInput.Length - lAt);
                        for (int i = 0; i < lCount; i++)
                            lOutput[lAt + i] = (byte)(pInput[lAt + i] ^ lStream[i]);
                        Array.Copy(pEncrypt ? lOutput : pInput, lAt, lFeedback, 0, lCount);
                    }
                }
            }
            return lOutput;
        }

        private static byte[] BigEndian(int pValue)
        {
            return new[] { (byte)(pValue >> 24), (byte)(pValue >> 16), (byte)(pValue >> 8), (byte)pValue };
        }

        private static int IndexOf(byte[] pData, byte[] pPattern)
        {
            for (int i = 0; i + pPattern.Length <= pData.Length; i++)
            {
                int j = 0;
                while (j < pPattern.Length && pData[i + j] == pPattern[j]) j++;
                if (j == pPattern.Length) return i;
            }
            throw new FormatException("Authentication parameters not found in the message.");
        }
    }
}
