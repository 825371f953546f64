/*
 * Adds an Add overload to ICollection<XPath> that takes a name and an expression and stores them
 * as a new XPath in the collection.
 */
using System.Collections.Generic;
using System.Xml.XPath;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    #region "XPathExtensionMethods"
    public static class XPathExtensionMethods
    {
        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴀ(object pContext, int pKey, int pLength, object pState)
        {
            return string.Empty;
        }

        public static void Add(this ICollection<XPath> pSource, string pName, string pExpression)
        {
            pSource.Add(new XPath(pName, pExpression));
        }
    }
    #endregion
}
