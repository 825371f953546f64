namespace Cysaren.DataModel.Sensors.Snmp {
    using System;

    using Cysaren.DataModel.Snmp;

    /// <summary>
    /// This class represents the access to MIBDatbase
    /// </summary>
    public static class MIBAccess {
        /// <summary>
        /// Returns the name of Node by Oid
        /// </summary>
        /// <param name="pOid">
        /// OID <see cref="System.String"/>
        /// </param>
        /// <returns>
        /// Name of Oid In MIB <see cref="System.String"/>
        /// </returns>
        public static string GetNameByOid(string pOid) {
            var oid = SnmpUtils.RemoveZero(pOid);
            var name = MIBUtils.GetNameByOidFromXml(SnmpUtils.RemoveZero(pOid));
            return string.IsNullOrEmpty(name)
                       ? MIBDatabase.GetNameByOid(oid)
                       : name;
        }

        /// <summary>
        /// Returns the status of Node by Oid
        /// </summary>
        /// <param name="pOid">
        /// <see cref="System.String"/>
        /// </param>
        /// <returns>
        /// Status of Oid <see cref="System.String"/>
        /// </returns>
        public static string GetStatusByOid(string pOid) {
            var oid = SnmpUtils.RemoveZero(pOid);
            var status = MIBUtils.GetStatusByOidFromXml(oid);
            return string.IsNullOrEmpty(status)
                       ? MIBDatabase.GetStatusByOid(oid)
                       : status;
        }

        /// <summary>
        /// Returns the reference of Node by Oid
        /// </summary>
        /// <param name="pOid">
        /// <see cref="System.String"/>
        /// </param>
        /// <returns>
        /// Reference of Oid <see cref="System.String"/>
        /// </returns>
        public static string GetReferenceByOid(string pOid) {
            var oid = SnmpUtils.RemoveZero(pOid);
            var reference = MIBUtils.GetReferenceByOidFromXml(oid);
            return string.IsNullOrEmpty(reference)
                       ? MIBDatabase.GetReferenceByOid(oid)
                       : reference;
        }

        /// <summary>
        /// Returns the Description of Node by Oid from SNMP MIB
        /// </summary>
        /// <param name="pOid">
        /// <see cref="System.String"/>
        /// </param>
        /// <param name="pName">
        /// <see cref="System.String"/>
        /// </param>
        /// <param name="pDescription">
        /// <see cref="System.String"/>
        /// </param>
        public static void GetNameAndDescriptionByOid(string pOid, out string pName, out string pDescription) {
            string oid = SnmpUtils.RemoveZero(pOid);
            string newName;
            string description;
            MIBUtils.GetNameAndDescriptionByOidFromXml(oid, out newName, out description);
            if (string.IsNullOrEmpty(newName)) {
                MIBDatabase.GetNameAndDescriptionByOid(oid, out newName, out description);
            }
            if (string.IsNullOrEmpty(description)) {
                var parentOId = string.Empty;
                parentOId = pOid.Substring(0, pOid.LastIndexOf('.'));
                GetNameAndDescriptionByOidFromParent(parentOId, out pName, out pDescription);
                return;
            } else {
                pName = newName;
            }
            pDescription = SnmpUtils.RemoveQuotesFromString(description);
        }

        /// <summary>
        /// Returns the Description of Node by Oid from SNMP MIB
        /// </summary>
        /// <param name="pOid">
        /// <see cref="System.String"/>
        /// </param>
        /// <param name="pName">
        /// <see cref="System.String"/>
        /// </param>
        /// <param name="pDescription">
        /// <see cref="System.String"/>
        /// </param>
        public static void GetNameAndDescriptionByOidFromParent(string pOid, out string pName, out string pDescription) {
            string oid = SnmpUtils.RemoveZero(pOid);
            string newName;
            string description;
            MIBUtils.GetNameAndDescriptionByOidFromXml(oid, out newName, out description);
            if (!string.IsNullOrEmpty(newName)) {
                pName = newName;
                pDescription = SnmpUtils.RemoveQuotesFromString(description);
            } else {
                MIBDatabase.GetNameAndDescriptionByOid(oid, out pName, out pDescription);
            }
        }

        /// <summary>
        /// Simple Accessor for Object Value from Xml or DB if nothing in Xml
        /// </summary>
        /// <param name="pOid">
        /// <see cref="string"/>
        /// </param>
        /// <returns>
        /// <see cref="string"/>
        /// </returns>
        public static string GetObjectByOid(string pOid) {
            var oid = SnmpUtils.RemoveZero(pOid);
            string objects = null;
            try {
                objects = MIBUtils.GetObjectsByOidFromXml(oid);
                if (!string.IsNullOrEmpty(objects)) {
                    return objects;
                }
            }
            catch (NullReferenceException) {
            }

            // XML Value is Empty - Get Value from overhang DB
            return MIBDatabase.GetObjectsByOid(oid);
        }

        /// <summary>
        /// Simple Accessor for Description from Xml or DB if nothing in Xml
        /// </summary>
        /// <param name="pOid">
        /// <see cref="string"/>
        /// </param>
        /// <returns>
        /// <see cref="string"/>
        /// </returns>
        public static string GetDescriptionByOid(string pOid) {
            string tobj = null;
            var oid = SnmpUtils.RemoveZero(pOid);
            try {
                tobj = MIBUtils.GetDescriptionByOidFromXml(oid);
                if (!string.IsNullOrEmpty(tobj)) {
                    tobj = SnmpUtils.RemoveQuotesFromString(tobj);

                    return tobj;
                }
            }
            catch (NullReferenceException) {
            }

            // XML Value is Empty - Get Value from overhang DB
            return SnmpUtils.RemoveQuotesFromString(MIBDatabase.GetDescriptionByOid(oid));
        }

        /// <summary>
        /// Simple Accessor for Access from Xml or DB if nothing in Xml
        /// </summary>
        /// <param name="pOid">
        /// <see cref="string"/>
        /// </param>
        /// <returns>
        /// <see cref="string"/>
        /// </returns>
        public static string GetAccessByOid(string pOid) {
            string tobj = null;
            var oid = SnmpUtils.RemoveZero(pOid);

            try {
                tobj = MIBUtils.GetAccessByOidFromXml(oid);
                if (!string.IsNullOrEmpty(tobj)) {
                    return tobj;
                }
            }
            catch (NullReferenceException) {
            }

            // XML Value is Empty - Get Value from overhang DB
            return MIBDatabase.GetAccessByOid(oid);
        }

        /// <summary>
        /// Simple Accessor for Type from Xml or DB if nothing in Xml
        /// </summary>
        /// <param name="pOid">
        /// <see cref="string"/>
        /// </param>
        /// <returns>
        /// <see cref="string"/>
        /// </returns>
        public static string GetTypeByOid(string pOid) {
            string mibType = null;
            var oid = SnmpUtils.RemoveZero(pOid);

            try {
                mibType = MIBUtils.GetTypeByOidFromXml(oid);
                if (!string.IsNullOrEmpty(mibType)) {
                    return mibType;
                }
            }
            catch (NullReferenceException) {
            }

            // XML Value is Empty - Get Value from overhang DB
            return MIBDatabase.GetTypeByOid(oid);
        }

        /// <summary>
        /// Returns a Mib Object by Oid
        /// </summary>
        /// <param name="pOid">
        /// <see cref="string"/>
        /// </param>
        /// <param name="pNodeType">
        /// <see cref="Jam.DataModel.Snmp.TreeNodeType"/>
        /// </param>
        /// <returns>
        /// <see cref="SnmpSensor_MibObject"/>
        /// </returns>
        public static SnmpSensor_MibObject GetMibObjectByOid(string pOid, TreeNodeType pNodeType) {
            var strOid = SnmpUtils.RemoveZero(pOid);
            SnmpSensor_MibObject mib = MIBUtils.GetMibObjectByOidFromXml(strOid);
            if (!string.IsNullOrEmpty(mib.MibName)) {
                return mib;
            }

            mib = MIBDatabase.GetMibObjectByOid(strOid);
            if (mib != null) {
                return mib;
            }

            if (pNodeType == TreeNodeType.Scalar || pNodeType == TreeNodeType.Selected) {
                strOid = strOid.Substring(0, strOid.LastIndexOf('.'));
                mib = MIBUtils.GetMibObjectByOidFromXml(strOid);
                if (!string.IsNullOrEmpty(mib.MibName)) {
                    return mib;
                }

                mib = MIBDatabase.GetMibObjectByOid(strOid);
                if (mib != null) {
                    return mib;
                }
            }

            return new SnmpSensor_MibObject();
        }
    }
}
