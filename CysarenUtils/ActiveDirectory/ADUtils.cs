/*
 * Finds a user account of the current domain by its account name with an LDAP search and collects
 * its addresses from the mail attribute and from proxy addresses that carry an smtp prefix.
 * Results go into a collection set to refuse duplicates and to compare case-insensitively, so an
 * address found in both attributes should appear once. A listed directory failure is caught, and
 * the method returns what was gathered up to that point.
 */
using System;
using System.DirectoryServices;
using Cysaren.Utils;

namespace Cysaren.ActiveDirectory
{
    /// <summary>
    /// Active Directory helpers.
    /// </summary>
    public static class ADUtils
    {
        /// <summary>
        /// The mail addresses (mail and SMTP proxy addresses) of a user account of the current domain; empty when there is
        /// no directory or no such user.
        /// </summary>
        public static StringCollectionEx GetMailAddressesOfUser(string pUser)
        {
            var vResult = new StringCollectionEx { AllowDuplicates = false, StringComparisonType = StringComparison.OrdinalIgnoreCase };
            if (string.IsNullOrEmpty(pUser))
                return vResult;
            string vAccount = pUser.Contains("\\") ? pUser.Substring(pUser.IndexOf('\\') + 1) : pUser;
            try
            {
                using (var vSearcher = new DirectorySearcher())
                {
                    // The account name is escaped so that characters in it stay literal text
                    // inside the filter.
                    vSearcher.Filter = "(&(objectCategory=person)(objectClass=user)(sAMAccountName=" + Escape(vAccount) + "))";
                    vSearcher.PropertiesToLoad.Add("mail");
                    vSearcher.PropertiesToLoad.Add("proxyAddresses");
                    SearchResult vFound = vSearcher.FindOne();
                    if (vFound == null)
                        return vResult;
                    foreach (object vMail in vFound.Properties["mail"])
                        vResult.Add(vMail.ToString());
                    foreach (object vProxy in vFound.Properties["proxyAddresses"])
                    {
                        string vText = vProxy.ToString();
                        // The prefix check ignores case, so both "SMTP:" and "smtp:" entries are
                        // taken, and the five-character prefix is cut off.
                        if (vText.StartsWith("smtp:", StringComparison.OrdinalIgnoreCase))
                            vResult.Add(vText.Substring(5));
                    }
                }
            }
            catch (Exception e) when (e is System.Runtime.InteropServices.COMException || e is NotImplementedException || e is NotSupportedException
                || e is PlatformNotSupportedException || e is InvalidOperationException || e is TypeInitializationException || e is ArgumentException)
            {
                // no directory reachable from this machine
            }
            // After a caught failure this holds whatever was added before it, which may be
            // nothing.
            return vResult;
        }

        private static string Escape(string pValue)
        {
            // Backslashes are replaced first, so the backslashes added by the later replacements
            // are not escaped again; for example "a*(b" becomes "a\2a\28b".
            return pValue.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }
    }
}
