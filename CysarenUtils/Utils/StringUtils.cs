using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Cysaren.Utils
{
    /// <summary>
    /// String helpers of the support library.
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// Replaces every occurrence of <paramref name="pOld"/> (ordinal) in <paramref name="pText"/>.
        /// </summary>
        public static string Replace(string pText, string pOld, string pNew)
        {
            if (string.IsNullOrEmpty(pText) || string.IsNullOrEmpty(pOld)) return pText;
            var vResult = new StringBuilder();
            int vStart = 0, vIndex;
            while ((vIndex = pText.IndexOf(pOld, vStart, StringComparison.Ordinal)) >= 0)
            {
                vResult.Append(pText, vStart, vIndex - vStart).Append(pNew);
                vStart = vIndex + pOld.Length;
            }
            return vResult.Append(pText, vStart, pText.Length - vStart).ToString();
        }
    

        private static readonly Regex cEmailAddress = new Regex(
            @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@([A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?\.)+[A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?$",
            RegexOptions.CultureInvariant);

        private static readonly Regex cDomainLabel = new Regex(@"^[A-Za-z0-9_]([A-Za-z0-9_-]{0,61}[A-Za-z0-9_])?$", RegexOptions.CultureInvariant);

        /// <summary>
        /// True when the text is a syntactically valid mail address (local part @ domain name).
        /// </summary>
        public static bool ValidateEmailAddress(string pAddress)
        {
            return !string.IsNullOrEmpty(pAddress) && pAddress.Length <= 254 && cEmailAddress.IsMatch(pAddress.Trim());
        }

        /// <summary>
        /// True when the text is a valid host or domain name (labels of letters, digits and hyphens, at most 255 characters) or an IP address.
        /// </summary>
        public static bool ValidateDomainName(string pName)
        {
            if (string.IsNullOrEmpty(pName))
                return false;
            string vName = pName.Trim().TrimEnd('.');
            System.Net.IPAddress vAddress;
            if (System.Net.IPAddress.TryParse(vName, out vAddress))
                return true;
            if (vName.Length == 0 || vName.Length > 255)
                return false;
            foreach (string vLabel in vName.Split('.'))
                if (!cDomainLabel.IsMatch(vLabel))
                    return false;
            return true;
        }
    }
}
