using System;
using System.Text.RegularExpressions;

namespace Cysaren.Shell
{
    /// <summary>
    /// Path list helpers.
    /// </summary>
    public class PathCollection
    {
        /// <summary>
        /// True for a UNC path (\\server\share...).
        /// </summary>
        public static bool IsUNCPath(string pPath)
        {
            if (string.IsNullOrEmpty(pPath) || pPath.Length < 3)
                return false;
            if (Uri.TryCreate(pPath, UriKind.Absolute, out Uri vUri) && vUri.IsUnc)
                return true;
            return (pPath.StartsWith(@"\\", StringComparison.Ordinal) || pPath.StartsWith("//", StringComparison.Ordinal))
                && pPath[2] != '\\' && pPath[2] != '/' && pPath[2] != '?' && pPath[2] != '.';
        }
    }

    /// <summary>
    /// Shell helpers.
    /// </summary>
    public static class ShellBrowser
    {
        /// <summary>
        /// Matches a name against a shell wildcard pattern (* and ?, case-insensitive); several patterns may be separated by ';'.
        /// </summary>
        public static bool MatchPattern(string pInput, string pPattern)
        {
            if (pInput == null || string.IsNullOrEmpty(pPattern))
                return false;
            foreach (string vPattern in pPattern.Split(';'))
            {
                string vTrimmed = vPattern.Trim();
                if (vTrimmed.Length == 0)
                    continue;
                string vRegex = "^" + Regex.Escape(vTrimmed).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
                if (Regex.IsMatch(pInput, vRegex, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline))
                    return true;
            }
            return false;
        }
    }
}
