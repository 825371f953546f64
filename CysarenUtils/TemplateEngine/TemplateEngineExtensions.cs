using System.Text.RegularExpressions;

namespace Cysaren.TemplateEngine
{
    /// <summary>
    /// Template text extensions.
    /// </summary>
    public static class TemplateEngineExtensions
    {
        private static readonly Regex cVariable = new Regex(@"\[\$\s*(?<name>[^\[\]$]+?)\s*\$\]", RegexOptions.Compiled);

        /// <summary>
        /// Replaces each template variable <c>[$Category.Name$]</c> of the text by the name of its property (<c>Name</c>).
        /// </summary>
        public static string ReplacePropertyConstants(this string pValue)
        {
            if (string.IsNullOrEmpty(pValue))
                return pValue;
            return cVariable.Replace(pValue, m =>
            {
                string vName = m.Groups["name"].Value;
                int vDot = vName.LastIndexOf('.');
                return vDot >= 0 ? vName.Substring(vDot + 1) : vName;
            });
        }
    }
}
