/*
 * Holds the data of one SNMP object for tree building: its OID, name, description, value, access
 * text, data type and an OID count. The constructors chain so that every instance starts with
 * empty strings before any argument is applied, and a sensor's SNMP data record can be turned into
 * a node by copying its fields. AccessState derives an enum from the free-text Access string, and
 * the DataType setter turns numeric type codes into names through SnmpUtils.
 */
using System;
using System.Globalization;

using Cysaren.DataModel.Sensors.Snmp.Controls;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Snmp;

namespace Cysaren.DataModel.TreeCreation
{
    public class SnmpTreeData : ITreeCreatorDataObject
    {
        string m_Oid = string.Empty;
        string m_Access = string.Empty;
        string m_Value = string.Empty;
        string m_DataType = string.Empty;

        /// <summary>
        /// Sets the public string properties to empty rather than leaving them null; Oid is already
        /// empty from its initializer.
        /// </summary>
        public SnmpTreeData()
        {
            this.DataType = string.Empty;
            this.Name = string.Empty;
            this.Description = string.Empty;
            this.Value = string.Empty;
            this.Access = string.Empty;
        }

        public SnmpTreeData(string pOid)
            : this()
        {
            this.Oid = pOid;
        }

        /// <summary>
        /// Runs this() and then this(pOid) first, so any argument passed as null overwrites the
        /// empty defaults.
        /// </summary>
        public SnmpTreeData(string pOid, string pDataType, string pName, string pDescription, string pValue, string pAccess)
            : this(pOid)
        {
            this.DataType = pDataType;
            this.Name = pName;
            this.Description = pDescription;
            this.Value = pValue;
            this.Access = pAccess;
        }

        /// <summary>
        /// Copies the six fields of the sensor record by position into the full constructor.
        /// </summary>
        public SnmpTreeData(SnmpSensor_SnmpData pData)
            : this(
              pData.ObjectIdentifier,
              pData.DataType,
              pData.Name,
              pData.Description,
              pData.Value,
              pData.Access)
        {
        }

        #region ITreeCreatorDataObject Members

        public string Oid
        {
            get
            {
                return m_Oid;
            }
            set
            {
                m_Oid = value;
            }
        }

        string m_Description;

        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
            }
        }

        string m_Name;

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        public string Access
        {
            get
            {
                return m_Access;
            }

            set
            {
                m_Access = value;
            }
        }

        /// <summary>
        /// Lowercases Access with the current culture and passes it through CleanupTypeString. It
        /// then compares the result with each enum member's name, lowercased the same way, so a
        /// cleaned "readwrite" gives ReadWrite.
        /// </summary>
        public AccessState AccessState
        {
            get
            {
                string s;
                s = Cysaren.DataModel.Sensors.Snmp.SnmpUtils.CleanupTypeString(this.Access.ToLower(System.Globalization.CultureInfo.CurrentCulture));
                if (s.Equals(AccessState.ReadOnly.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture)))
                    return AccessState.ReadOnly;
                else if (s.Equals(AccessState.WriteOnly.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture)))
                    return AccessState.WriteOnly;
                else if (s.Equals(AccessState.ReadWrite.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture)))
                    return AccessState.ReadWrite;
                else if (s.Equals(AccessState.NotAccessible.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture)))
                    return AccessState.NotAccessible;
                else if (s.Equals(AccessState.AccessibleForNotify.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture)))
                    return AccessState.AccessibleForNotify;
                // Any text matching none of the five names, including an empty Access, gives
                // Unknown.
                return AccessState.Unknown;
            }
        }

        public string Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }

        public string DataType
        {
            get
            {
                return m_DataType;
            }
            // A numeric string such as "4" parses, is converted again to 4 and is replaced by the
            // name MapSnmpDataTyp returns. Non-numeric text or null fails TryParse and is stored
            // unchanged.
            set
            {
                try
                {
                    int i;
                    if (int.TryParse(value, out i))
                        m_DataType = SnmpUtils.MapSnmpDataTyp(System.Convert.ToInt32(value, System.Globalization.CultureInfo.CurrentCulture));
                    else
                        m_DataType = value;
                }
                catch (NullReferenceException)
                {
                    // If a NullReferenceException is raised while mapping, the raw value is stored
                    // instead.
                    m_DataType = value;
                }
            }
        }
        /// <summary>
        /// Nothing in this class reads or sets the count; only callers assign it.
        /// </summary>
        int m_CountOID;
        public int CountOID {
            get {
                return m_CountOID;
            }
            set {
                m_CountOID = value;
            }
        }

        #endregion
    }

}
