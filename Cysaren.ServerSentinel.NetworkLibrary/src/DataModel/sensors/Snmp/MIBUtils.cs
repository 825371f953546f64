/*
 * Reads MIB object definitions from a shared parsed XML document and turns them into
 * SnmpSensor_MibObject instances. Each per-OID getter goes through GetValueFromXml, which finds
 * the OID's node and returns the text of one named child element. StartParsing creates a parser
 * and starts its thread at the configured interval, unless ParsingStarted is already true.
 * ExtractInfos walks ParsedMib one tag kind at a time. It builds an object per element, writes
 * each one to the MIB database and returns them all, so ParsedMib must be set first.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Cysaren.DataModel;
using Cysaren.DataModel.Snmp;
using Cysaren.ServerSentinel.Core.Configuration;
using SnmpSource.Mib;

namespace Cysaren.DataModel.Sensors.Snmp
{
	public static partial class MIBUtils
	{
		#region Private Member

		private static MibParser m_Parser;
		private static bool m_ParsingStarted;
		private static MibXmlDoc m_ParsedMib;

		#endregion

		#region Properties

		public static bool ParsingStarted
		{
			get { return m_ParsingStarted; }
			set { m_ParsingStarted = value; }
		}

		public static MibXmlDoc ParsedMib
		{
			get { return m_ParsedMib; }
			set { m_ParsedMib = value; }
		}

		#endregion

		/// <summary>
		/// Each of the eight lookups searches for the node again. A missing node or element does
		/// not throw here: it yields empty strings and a MibType of Unknown. Any
		/// NullReferenceException raised during the lookups is rethrown as an SnmpException.
		/// </summary>
		public static SnmpSensor_MibObject GetMibObjectByOidFromXml(string pOid)
		{
			try
			{
				SnmpSensor_MibObject mibObject = new SnmpSensor_MibObject();
				mibObject.SnmpDataType = GetSyntaxByOidFromXml(pOid);
				mibObject.MibStatus = GetStatusByOidFromXml(pOid);
				mibObject.MibAccess = GetAccessByOidFromXml(pOid);
				mibObject.MibReference = GetReferenceByOidFromXml(pOid);
				mibObject.MibName = GetNameByOidFromXml(pOid);
				mibObject.MibObjects = GetObjectsByOidFromXml(pOid);
				mibObject.MibType = ConvertMibType(GetTypeByOidFromXml(pOid));
				mibObject.MibDescription = GetDescriptionByOidFromXml(pOid);
				return mibObject;
			}
			catch (NullReferenceException)
			{
				throw new SnmpException("OID was not found in Xml");
			}
		}

		/// <summary>
		/// Both the node lookup and the child lookup fall back to an empty string, so callers never
		/// receive null from this method.
		/// </summary>
		private static string GetValueFromXml(string pOid, string pValueName)
		{
			XmlNode localnode = GetNodeByOidFromXml(pOid);

			if (localnode == null)
			{
				return string.Empty;
			}

			XmlElement localvalue = localnode[pValueName];

			if (localvalue == null)
			{
				return string.Empty;
			}

			return localvalue.InnerText;
		}

		public static string GetSyntaxByOidFromXml(string pOid)
		{
			return GetValueFromXml(pOid, "SYNTAX");
		}

		public static string GetStatusByOidFromXml(string pOid)
		{
			return GetValueFromXml(pOid, "STATUS");
		}

		public static string GetAccessByOidFromXml(string pOid)
		{
			return GetValueFromXml(pOid, "ACCESS");
		}

		public static string GetReferenceByOidFromXml(string pOid)
		{
			return GetValueFromXml(pOid, "REFERENCE");
		}

		public static string GetNameByOidFromXml(string pOid)
		{
			return GetValueFromXml(pOid, "NAME");
		}

		public static string GetObjectsByOidFromXml(string pOid)
		{
			return GetValueFromXml(pOid, "OBJECTS");
		}

		public static string GetTypeByOidFromXml(string pOid)
		{
			return GetValueFromXml(pOid, "TYPE");
		}

		public static string GetDescriptionByOidFromXml(string pOid)
		{
			return SnmpUtils.RemoveQuotesFromString(GetValueFromXml(pOid, "DESCRIPTION"));
		}

		public static void GetNameAndDescriptionByOidFromXml(string pOid, out string pName, out string pDescription)
		{
			pDescription = GetDescriptionByOidFromXml(pOid);
			pName = GetNameByOidFromXml(pOid);
		}

		/// <summary>
		/// Once ParsingStarted is true, later calls return early and no second parser is created.
		/// Because the property is publicly settable, resetting it to false lets a later call
		/// create another parser.
		/// </summary>
		public static void StartParsing()
		{
			if (ParsingStarted)
			{
				return;
			}

			m_Parser = new MibParser();
			m_Parser.StartParsingThread(Cysaren.ServerSentinel.Core.Configuration.Settings.Service.General.MibParserInterval);
			ParsingStarted = true;
		}

		private static IList<SnmpSensor_MibObject> ExtractInfosByTagName(MibXmlDoc pXmlDoc, MIBTypes pTag)
		{
			IList<SnmpSensor_MibObject> objecttype = new List<SnmpSensor_MibObject>();
			// Enum names are mapped to tag names by replacing underscores with hyphens. For
			// example, OBJECT_GROUP searches for "OBJECT-GROUP" and NOTIFICATION_TYPE for
			// "NOTIFICATION-TYPE".
			XmlNodeList nodelist = pXmlDoc.GetElementsByTagName(pTag.ToString().Replace('_', '-'));

			// One array is reused for every node. Slots follow the comments below: id, oid, name,
			// parent, type, sys_name, sys_desc, description. Each slot is reset per node so values
			// from the previous element cannot leak into the next object.
			string[] dbValues = new string[8];
			SnmpSensor_MibObject dbObject = null;

			foreach (XmlNode node in nodelist)
			{
				dbValues[0] = dbValues[1] = string.Empty; // id, oid
				dbValues[2] = dbValues[3] = dbValues[4] = string.Empty; // name, parent, type
				dbValues[5] = dbValues[6] = dbValues[7] = string.Empty; // sys_name, sys_desc, description

				switch (pTag)
				{
					case MIBTypes.SCALAR:
						{
							// Fields are read by position: attribute 1 is the id and attribute 0
							// the OID. The children are sys_name, parent, name and type, in that
							// order. An element with fewer attributes or children throws.
							dbValues[0] = node.Attributes[1].Value;
							dbValues[1] = node.Attributes[0].Value;
							dbValues[5] = node.ChildNodes[0].InnerText;
							dbValues[3] = node.ChildNodes[1].InnerText;
							dbValues[2] = node.ChildNodes[2].InnerText;
							dbValues[4] = node.ChildNodes[3].InnerText;
							dbObject = new SnmpSensor_MibObject(dbValues[0], dbValues[1], dbValues[2], dbValues[3], dbValues[4], dbValues[5]);
							break;
						}
					case MIBTypes.OBJECT_GROUP:
						{
							dbValues[0] = node.Attributes[1].Value;
							dbValues[1] = node.Attributes[0].Value;
							dbValues[2] = node.ChildNodes[0].InnerText;
							dbValues[6] = node.ChildNodes[1].InnerText;
							dbValues[4] = node.ChildNodes[2].InnerText;
							// Object groups use the five-argument constructor, which takes the
							// description from child 1 in place of a parent.
							dbObject = new SnmpSensor_MibObject(dbValues[0], dbValues[1], dbValues[2], dbValues[4], dbValues[6]);
							break;
						}
					case MIBTypes.NOTIFICATION_TYPE:
						{
							dbValues[0] = node.Attributes[1].Value;
							dbValues[1] = node.Attributes[0].Value;
							dbValues[2] = node.ChildNodes[0].InnerText;
							dbValues[6] = node.ChildNodes[1].InnerText;
							dbValues[4] = node.ChildNodes[2].InnerText;
							dbValues[7] = node.ChildNodes[3].InnerText;

							// Notifications leave parent and sys_name empty and take their
							// description from child 3.
							dbObject = new SnmpSensor_MibObject(dbValues[0], dbValues[1], dbValues[2], dbValues[3], dbValues[4], dbValues[5],
																dbValues[6], dbValues[7], MibObjectType.Notification);
							break;
						}
					case MIBTypes.TABLE:
						{
							dbValues[0] = node.Attributes[1].Value;
							dbValues[1] = node.Attributes[0].Value;
							dbValues[5] = node.ChildNodes[0].InnerText;
							dbValues[3] = node.ChildNodes[1].InnerText;
							dbValues[2] = node.ChildNodes[2].InnerText;
							dbValues[4] = node.ChildNodes[3].InnerText;
							dbObject = new SnmpSensor_MibObject(dbValues[0], dbValues[1], dbValues[2], dbValues[3], dbValues[4], dbValues[5],
																dbValues[6], dbValues[7], MibObjectType.Table);
							break;
						}
					case MIBTypes.NODE:
						{
							dbValues[0] = node.Attributes[1].Value;
							dbValues[1] = node.Attributes[0].Value;
							// Plain nodes carry only id and OID; every other field is passed as an
							// empty string.
							dbObject = new SnmpSensor_MibObject(dbValues[0], dbValues[1], dbValues[2], dbValues[3], dbValues[4], dbValues[5],
																dbValues[6], dbValues[7], MibObjectType.Node);
							break;
						}
				}

				// A SnmpTestEnvironmentException is swallowed, so the object is still added to the
				// result. Any other exception from the write stops the extraction.
				try
				{
					MIBDatabase.WriteEntryInDB(dbObject);
				}
				catch (SnmpTestEnvironmentException)
				{ }

				objecttype.Add(dbObject);
			}

			return objecttype;
		}

		public static List<SnmpSensor_MibObject> ExtractInfos()
		{
			List<SnmpSensor_MibObject> objecttype = new List<SnmpSensor_MibObject>();
			// Results are ordered by kind: scalars, object groups, notifications, tables, then
			// nodes.
			objecttype.AddRange(ExtractInfosByTagName(ParsedMib, MIBTypes.SCALAR));
			objecttype.AddRange(ExtractInfosByTagName(ParsedMib, MIBTypes.OBJECT_GROUP));
			objecttype.AddRange(ExtractInfosByTagName(ParsedMib, MIBTypes.NOTIFICATION_TYPE));
			objecttype.AddRange(ExtractInfosByTagName(ParsedMib, MIBTypes.TABLE));
			objecttype.AddRange(ExtractInfosByTagName(ParsedMib, MIBTypes.NODE));
			return objecttype;
		}

		/// <summary>
		/// Matching is exact and case-sensitive against the enum member names. For example, "Table"
		/// gives Table, while "TABLE" or an empty string falls through to Unknown.
		/// </summary>
		private static MibObjectType ConvertMibType(string pValue)
		{
			if (pValue.Equals(MibObjectType.Node.ToString()))
			{
				return MibObjectType.Node;
			}

			if (pValue.Equals(MibObjectType.Notification.ToString()))
			{
				return MibObjectType.Notification;
			}

			if (pValue.Equals(MibObjectType.ObjectGroup.ToString()))
			{
				return MibObjectType.ObjectGroup;
			}

			if (pValue.Equals(MibObjectType.Scalar.ToString()))
			{
				return MibObjectType.Scalar;
			}

			if (pValue.Equals(MibObjectType.Table.ToString()))
			{
				return MibObjectType.Table;
			}

			return MibObjectType.Unknown;
		}
	}
}
