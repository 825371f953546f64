/*
 * Helpers for the SNMP OID tree. They compute a rounded-up percentage, give a display name for an
 * OID node, walk from an OID to its parent or to the child one arc below a prefix, and wrap SNMP
 * data and action OID sets in tree data objects. GetNameOfNode sends OIDs under the management
 * node prefix to GetNameOfManagementNode and handles the rest itself. Both return a Resources text
 * or a literal for a set of known OIDs, and otherwise the given name or, if that is empty, the
 * last arc of the OID. The known OIDs are written without a leading dot, so only OIDs in that form
 * match them.
 */
using System;
using System.Collections.Generic;
using Cysaren.DataModel.Actions.Snmp;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.TreeCreation;
using Cysaren.NetworkLibrary.Snmp;

namespace Cysaren.DataModel.Sensors.Snmp
{
    public static class TreeUtils
    {
        /// <summary>
        /// Returns pValue as a percentage of pCount, rounded up: 1 of 3 gives 33.33 and returns 34,
        /// and 3 of 3 returns 100. A pValue of 0 returns 0 before dividing, so a zero pCount with a
        /// zero pValue never reaches the division.
        /// </summary>
        public static int CalculatePercent(int pValue, int pCount)
        {
            if (pValue == 0)
            {
                return 0;
            }
            return (int)Math.Ceiling((double)pValue / (double)pCount * 100);
        }

        /// <summary>
        /// Known subtrees get their Resources text or a literal. Any other OID gets pName, or, when
        /// pName is null or empty, its last arc; for example 1.3.6.1.2.1.4 with no name gives 4.
        /// </summary>
        private static string GetNameOfManagementNode(string pOid, string pName)
        {
            switch (pOid)
            {
                case "1.3.6.1.4.1.26194.1.1":
                    return Resources.ButtonHelp;
                case "1.3.6.1.2.1.1":
                    return Resources.ButtonRename;
                case "1.3.6.1.2.1.2":
                    return "Interface";
                case "1.3.6.1.2.1.25":
                    return Resources.ButtonCopy;
                case "1.3.6.1.2.1.55":
                    return Resources.ButtonConstrainedUser;
                case "1.3.6.1.2.1.88":
                    return Resources.ButtonPrintReport;
                case "1.3.6.1.2.1.99":
                    return "Text";
                case "1.3.6.1.2.1.49":
                    return Resources.ButtonCut;
                case "1.3.6.1.2.1.124":
                    return Resources.ButtonZIP;
                default:
                    if (string.IsNullOrEmpty(pName))
                    {
                        // If the OID has no dot, LastIndexOf returns -1 and the whole string is
                        // returned; the same holds for the fallback in GetNameOfNode.
                        int last = pOid.LastIndexOf('.');
                        return pOid.Substring(last + 1, pOid.Length - last - 1);
                    }
                    else
                    {
                        return pName;
                    }
            }
        }

        /// <summary>
        /// The prefix ends with a dot, so 1.3.6.1.2.1 itself does not match it and is named by the
        /// switch below, while 1.3.6.1.2.1.2 goes to GetNameOfManagementNode. The prefix test uses
        /// the current culture.
        /// </summary>
        public static string GetNameOfNode(string pOid, string pName)
        {
            if (pOid.StartsWith(SnmpConfigurations.MibObject.ManagementNode,
                StringComparison.CurrentCulture) == true)
            {
                return GetNameOfManagementNode(pOid, pName);
            }

            switch (pOid)
            {
                case "0":
                    return Resources.ButtonLocalize;
                case "0.9.9":
                    return "Database";
                case "1.3":
                    return Resources.ButtonCancel;
                case "1.3.6":
                    return Resources.ButtonCopy;
                case "1.3.6.1":
                    return Resources.ButtonConstrainedUser;
                case "1.3.6.1.4":
                    return Resources.ButtonH1;
                case "1.3.6.1.4.1":
                    return Resources.ButtonH2;
                case "1.3.6.1.4.1.26194":
                    return Resources.ButtonH3;
                case "1.3.6.1.2":
                    return "Module";
                case "1.3.6.1.2.1":
                    return Resources.ButtonRename;
                default:
                    if (string.IsNullOrEmpty(pName))
                    {
                        int last = pOid.LastIndexOf('.');
                        return pOid.Substring(last + 1, pOid.Length - last - 1);
                    }
                    else
                    {
                        return pName;
                    }
            }
        }

        public static string GetParentOid(string pTemp, string pParent)
        {
            string parent = pTemp.Substring(0, pParent.Length);
            return GetParentOid(parent);
        }

        /// <summary>
        /// Drops the last arc: 1.3.6 gives 1.3, and a single arc such as 1 gives the empty string.
        /// </summary>
        public static string GetParentOid(string pTemp)
        {
            string result = string.Empty;
            string[] tokens = pTemp.Split('.');
            if (tokens.Length == 0)
            {
                result = String.Empty;
            }
            else if (tokens.Length == 1)
            {
                result = String.Empty;
            }
            else
            {
                int pos = pTemp.LastIndexOf('.');
                result = pTemp.Substring(0, pos);
            }
            return result;
        }

        /// <summary>
        /// Returns the OID one arc deeper than the first pLength characters of pTemp, skipping the
        /// character at index pLength as the separating dot. Example: pTemp 1.3.6.1.2.1 (11
        /// characters) and pLength 5 give first 1.3.6, len 5 and second 1.2.1, which is cut to 1,
        /// so the result is 1.3.6.1.
        /// </summary>
        public static string GetChildOid(string pTemp, int pLength)
        {
            string result;

            try
            {
                result = pTemp;
                // len counts the characters after that dot. When pLength is at or past the end of
                // pTemp, len is negative and the empty string is returned.
                int len = pTemp.Length - 1 - pLength;
                if (len < 0)
                {
                    return string.Empty;
                }
                string first = pTemp.Substring(0, pLength);
                string second = pTemp.Substring(pLength + 1, len);
                int posPoint = second.IndexOf('.');
                if (posPoint != -1)
                {
                    second = second.Substring(0, posPoint);
                }
                result = first + '.' + second;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                // A negative pLength makes Substring throw, and that case also yields the empty
                // string.
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Wraps each SNMP data entry in an SnmpTreeData, keeping list order; an empty list gives
        /// an empty result.
        /// </summary>
        public static IList<SnmpTreeData> ConvertList(
            IList<SnmpSensor_SnmpData> pList)
        {
            IList<SnmpTreeData> result =
                new List<SnmpTreeData>();
            foreach (SnmpSensor_SnmpData one in pList)
            {
                result.Add(new SnmpTreeData(one));
            }
            return result;
        }

        /// <summary>
        /// Wraps each action OID set in an SnmpActionTreeData in the same way.
        /// </summary>
        public static IList<SnmpActionTreeData> ConvertList(
            IList<SnmpSensor_ActionOidSet> pList)
        {
            IList<SnmpActionTreeData> result =
                new List<SnmpActionTreeData>();
            foreach (SnmpSensor_ActionOidSet one in pList)
            {
                result.Add(new SnmpActionTreeData(one));
            }
            return result;
        }
    }
}
