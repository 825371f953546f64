/*
 * The other half of MIBUtils, written from its callers: finds the element of an OID in the
 * parsed MIB (the MIB reader writes each object with the attributes name and oid).
 */
using System.Xml;

namespace Cysaren.DataModel.Sensors.Snmp
{
	public static partial class MIBUtils
	{
		/// <summary>
		/// The element of <paramref name="pOid"/> in <see cref="ParsedMib"/>; null if there is no
		/// parsed MIB or the OID is not in it.
		/// </summary>
		private static XmlNode GetNodeByOidFromXml(string pOid)
		{
			SnmpSource.Mib.MibXmlDoc lDoc = ParsedMib;
			if (lDoc == null || lDoc.DocumentElement == null || string.IsNullOrEmpty(pOid) || pOid.IndexOf('\'') >= 0)
			{
				return null;
			}
			return lDoc.DocumentElement.SelectSingleNode("*[@oid='" + pOid.TrimStart('.') + "']");
		}
	}
}
