using System;
using System.Text;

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
    }
}
