/*
 * Pairs a name with an XPath expression for an XmlSensor, with value equality on both strings.
 */
using System;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    /// <summary>
    /// A named XPath expression of an <see cref="XmlSensor"/> (stored as a composite element of the sensor).
    /// </summary>
    [Serializable]
    public class XPath
    {
        public XPath()
        {
        }

        public XPath(string pName, string pExpression)
        {
            this.Name = pName;
            this.Expression = pExpression;
        }

        public virtual string Name { get; set; }

        public virtual string Expression { get; set; }

        public override bool Equals(object pObj)
        {
            var other = pObj as XPath;
            // Compares case-sensitively, and two null names or expressions count as equal.
            return other != null && string.Equals(this.Name, other.Name, StringComparison.Ordinal) && string.Equals(this.Expression, other.Expression, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            // Hashes null as empty, consistent with Equals; XOR lets ("a","b") and ("b","a")
            // collide, which is allowed for unequal values.
            return (this.Name ?? string.Empty).GetHashCode() ^ (this.Expression ?? string.Empty).GetHashCode();
        }
    }
}
