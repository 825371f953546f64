using System.Collections.Generic;
using System.Xml.XPath;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    #region "XPathExtensionMethods"
    public static class XPathExtensionMethods
    {
        public static void Add(this ICollection<XPath> pSource, string pName, string pExpression)
        {
            pSource.Add(new XPath(pName, pExpression));
        }
    }
    #endregion
}
