/*
 * Replacement of the GSMComm library's PDU part (the library is not served), written from its callers:
 * the GSM 03.38 default alphabet (7-bit) and the SMS-SUBMIT PDU that AT+CMGS takes in PDU mode.
 */
using System;
using System.Globalization;
using System.Text;

namespace GsmComm.PduConverter
{
    /// <summary>
    /// Conversions between text and the GSM default alphabet. A "7-bit string" holds one char per septet
    /// (its code in the GSM alphabet; extension chars are ESC followed by their code).
    /// </summary>
    public static class TextDataConverter
    {
        private const char cEscape = (char)0x1B;

        private const string cAlphabet =
            "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\u001bÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?" +
            "¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";

        private const string cExtensionChars = "\f^{}\\[~]|€";
        private const string cExtensionCodes = "\u000a\u0014\u0028\u0029\u002f\u003c\u003d\u003e\u0040\u0065";

        public static string StringTo7Bit(string pText)
        {
            bool lConverted;
            return StringTo7Bit(pText, false, out lConverted);
        }

        /// <summary>
        /// Converts <paramref name="pText"/> into the GSM alphabet.
        /// </summary>
        /// <param name="pThrowExceptions">True: a char the alphabet does not hold throws; false: it becomes '?'.</param>
        /// <param name="pCharsetConverted">True if a char had to be replaced.</param>
        public static string StringTo7Bit(string pText, bool pThrowExceptions, out bool pCharsetConverted)
        {
            pCharsetConverted = false;
            StringBuilder lResult = new StringBuilder();
            foreach (char c in pText ?? string.Empty)
            {
                int lCode = c == cEscape ? -1 : cAlphabet.IndexOf(c);
                int lExtension = cExtensionChars.IndexOf(c);
                if (lCode >= 0)
                    lResult.Append((char)lCode);
                else if (lExtension >= 0)
                    lResult.Append(cEscape).Append(cExtensionCodes[lExtension]);
                else if (pThrowExceptions)
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The character '{0}' is not in the GSM alphabet.", c));
                else
                {
                    pCharsetConverted = true;
                    lResult.Append((char)cAlphabet.IndexOf('?'));
                }
            }
            return lResult.ToString();
        }

        /// <summary>
        /// Converts a 7-bit string back into text.
        /// </summary>
        public static string SevenBitToString(string pSeptets)
        {
            StringBuilder lResult = new StringBuilder();
            for (int i = 0; i < pSeptets.Length; i++)
            {
                int lCode = pSeptets[i] & 0x7F;
                if (lCode == cEscape && i + 1 < pSeptets.Length)
                {
                    int lExtension = cExtensionCodes.IndexOf((char)(pSeptets[++i] & 0x7F));
                    lResult.Append(lExtension >= 0 ? cExtensionChars[lExtension] : ' ');
                }
                else
                    lResult.Append(cAlphabet[lCode]);
            }
            return lResult.ToString();
        }

        /// <summary>
        /// Packs the septets of a 7-bit string into octets.
        /// </summary>
        public static byte[] SeptetsToOctets(string pSeptets)
        {
            byte[] lResult = new byte[(pSeptets.Length * 7 + 7) / 8];
            for (int i = 0; i < pSeptets.Length; i++)
            {
                int lBit = i * 7;
                int lValue = pSeptets[i] & 0x7F;
                lResult[lBit / 8] |= (byte)(lValue << (lBit % 8));
                if (lBit % 8 > 1)
                    lResult[lBit / 8 + 1] |= (byte)(lValue >> (8 - lBit % 8));
            }
            return lResult;
        }

        /// <summary>
        /// Packs the septets of a 7-bit string into octets, as hex text.
        /// </summary>
        public static string SeptetsToOctetsHex(string pSeptets)
        {
            return ToHex(SeptetsToOctets(pSeptets));
        }

        /// <summary>
        /// Unpacks octets into a 7-bit string (a trailing fill of less than 7 bits is dropped).
        /// </summary>
        public static string OctetsToSeptetsStr(byte[] pOctets)
        {
            StringBuilder lResult = new StringBuilder();
            int lCount = pOctets.Length * 8 / 7;
            for (int i = 0; i < lCount; i++)
            {
                int lBit = i * 7;
                int lValue = pOctets[lBit / 8] >> (lBit % 8);
                if (lBit % 8 > 1 && lBit / 8 + 1 < pOctets.Length)
                    lValue |= pOctets[lBit / 8 + 1] << (8 - lBit % 8);
                lResult.Append((char)(lValue & 0x7F));
            }
            return lResult.ToString();
        }

        internal static string ToHex(byte[] pOctets)
        {
            StringBuilder lResult = new StringBuilder();
            foreach (byte b in pOctets)
                lResult.Append(b.ToString("X2", CultureInfo.InvariantCulture));
            return lResult.ToString();
        }
    }

    /// <summary>
    /// An SMS-SUBMIT PDU (GSM 03.40) with 7-bit text, relative validity of 4 days.
    /// </summary>
    public class SmsSubmitPdu
    {
        public SmsSubmitPdu(string pUserDataText, string pDestinationAddress, string pSmscAddress)
        {
            UserDataText = pUserDataText;
            DestinationAddress = pDestinationAddress;
            SmscAddress = pSmscAddress;
            string lSeptets = TextDataConverter.StringTo7Bit(pUserDataText);
            if (lSeptets.Length > 160)
                throw new ArgumentException("The text does not fit into one message.");
            string lDigits = Digits(pDestinationAddress);
            Tpdu = "1100" + lDigits.Length.ToString("X2", CultureInfo.InvariantCulture) + AddressType(pDestinationAddress) + SemiOctets(lDigits)
                + "0000AA" + lSeptets.Length.ToString("X2", CultureInfo.InvariantCulture) + TextDataConverter.SeptetsToOctetsHex(lSeptets);
            string lSmscDigits = Digits(pSmscAddress);
            Smsc = lSmscDigits.Length == 0 ? "00" : ((SemiOctets(lSmscDigits).Length / 2) + 1).ToString("X2", CultureInfo.InvariantCulture) + AddressType(pSmscAddress) + SemiOctets(lSmscDigits);
        }

        public string UserDataText { get; private set; }

        public string DestinationAddress { get; private set; }

        public string SmscAddress { get; private set; }

        /// <summary>The SMSC part (hex), "00" for the SIM's SMSC.</summary>
        public string Smsc { get; private set; }

        /// <summary>The TPDU (hex), its octet count is what AT+CMGS takes.</summary>
        public string Tpdu { get; private set; }

        public int ActualLength
        {
            get { return Tpdu.Length / 2; }
        }

        public override string ToString()
        {
            return Smsc + Tpdu;
        }

        private static string Digits(string pNumber)
        {
            StringBuilder lResult = new StringBuilder();
            foreach (char c in pNumber ?? string.Empty)
                if (char.IsDigit(c)) lResult.Append(c);
            return lResult.ToString();
        }

        private static string AddressType(string pNumber)
        {
            return pNumber.TrimStart().StartsWith("+", StringComparison.Ordinal) ? "91" : "81";
        }

        private static string SemiOctets(string pDigits)
        {
            if (pDigits.Length % 2 == 1)
                pDigits += "F";
            StringBuilder lResult = new StringBuilder();
            for (int i = 0; i < pDigits.Length; i += 2)
                lResult.Append(pDigits[i + 1]).Append(pDigits[i]);
            return lResult.ToString();
        }
    }
}
