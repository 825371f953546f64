using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Cysaren.Utils;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// String extensions.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The string cut to at most <paramref name="pMaxLength"/> characters (null stays null).
        /// </summary>
        public static string Truncate(this string pValue, int pMaxLength)
        {
            if (pValue == null || pValue.Length <= pMaxLength)
                return pValue;
            return pMaxLength <= 0 ? string.Empty : pValue.Substring(0, pMaxLength);
        }

        /// <summary>
        /// <see cref="string.Format(IFormatProvider, string, object[])"/> with the current culture.
        /// </summary>
        public static string FormatString(this string pFormat, params object[] pArgs)
        {
            return string.Format(CultureInfo.CurrentCulture, pFormat, pArgs);
        }

        /// <summary>
        /// <see cref="string.Format(IFormatProvider, string, object[])"/> with the given culture.
        /// </summary>
        public static string FormatString(this string pFormat, IFormatProvider pProvider, params object[] pArgs)
        {
            return string.Format(pProvider, pFormat, pArgs);
        }

        /// <summary>
        /// <see cref="string.Format(IFormatProvider, string, object[])"/> with the invariant culture.
        /// </summary>
        public static string FormatStringInv(this string pFormat, params object[] pArgs)
        {
            return string.Format(CultureInfo.InvariantCulture, pFormat, pArgs);
        }

        public static bool IsNullOrEmpty(this string pValue)
        {
            return string.IsNullOrEmpty(pValue);
        }

        public static bool IsNotNullOrEmpty(this string pValue)
        {
            return !string.IsNullOrEmpty(pValue);
        }

        /// <summary>
        /// True when the text is a valid host or domain name or an IP address.
        /// </summary>
        public static bool ValidateDomainName(this string pValue)
        {
            return StringUtils.ValidateDomainName(pValue);
        }

        private const string cPassPhrase = "Cysaren.ExtensionMethods.TripleDES";

        private static TripleDES CreateTripleDES()
        {
            var vAlgorithm = TripleDES.Create();
            using (var vMd5 = MD5.Create())
            {
                byte[] vHash = vMd5.ComputeHash(Encoding.UTF8.GetBytes(cPassPhrase));
                byte[] vKey = new byte[24];
                Array.Copy(vHash, 0, vKey, 0, 16);
                Array.Copy(vHash, 0, vKey, 16, 8);
                vAlgorithm.Key = vKey;
            }
            vAlgorithm.Mode = CipherMode.ECB;
            vAlgorithm.Padding = PaddingMode.PKCS7;
            return vAlgorithm;
        }

        /// <summary>
        /// The text encrypted with Triple DES (UTF-8, base64 result).
        /// </summary>
        public static string EncryptTripleDES(this string pValue)
        {
            if (pValue == null)
                return null;
            byte[] vPlain = Encoding.UTF8.GetBytes(pValue);
            using (var vAlgorithm = CreateTripleDES())
            using (var vEncryptor = vAlgorithm.CreateEncryptor())
                return Convert.ToBase64String(vEncryptor.TransformFinalBlock(vPlain, 0, vPlain.Length));
        }

        /// <summary>
        /// The text of <see cref="EncryptTripleDES"/>; throws <see cref="FormatException"/> or <see cref="CryptographicException"/> for other input.
        /// </summary>
        public static string DecryptTripleDES(this string pValue)
        {
            if (pValue == null)
                return null;
            byte[] vCipher = Convert.FromBase64String(pValue);
            using (var vAlgorithm = CreateTripleDES())
            using (var vDecryptor = vAlgorithm.CreateDecryptor())
                return Encoding.UTF8.GetString(vDecryptor.TransformFinalBlock(vCipher, 0, vCipher.Length));
        }
    }
}
