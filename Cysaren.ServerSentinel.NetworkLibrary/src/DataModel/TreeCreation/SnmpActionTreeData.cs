using Cysaren.DataModel.Actions.Snmp;
using Cysaren.DataModel.Sensors.Snmp.Controls;
using Cysaren.DataModel.Snmp;

namespace Cysaren.DataModel.TreeCreation
{
    /// <summary>
    /// Helpers for SNMP trees, used to move action tree passed by <see cref="EditSensorSnmp"/>.
    /// </summary>
    public class SnmpActionTreeData : ITreeCreatorDataObject
    {
        /// <summary>
        /// OID from action.
        /// </summary>
        private string m_Oid;
        /// <summary>
        /// Data type default.
        /// </summary>
        private string m_DataType;
        /// <summary>
        /// Accessability level of OID.
        /// </summary>
        private OidAccessState m_Accessibility;
        /// <summary>
        /// Name if device has entered. Optional.
        /// </summary>
        private string m_Name;
        /// <summary>
        /// Description if comment for OID has entered. Optional.
        /// </summary>
        private string m_Description;
        /// <summary>
        /// Value to set.
        /// </summary>
        private string m_NewValue;
        /// <summary>
        /// Value of OID.
        /// </summary>
        private string m_Value;

        /// <summary>Oid from action tree</summary>
        public string Oid
        {
            get { return m_Oid; }
            set { m_Oid = value; }
        }
        /// <summary>Oid DataType from action tree</summary>
        public string DataType
        {
            get { return m_DataType; }
            set { m_DataType = value; }
        }
        /// <summary>Oid Accessibility from action tree</summary>
        public OidAccessState Accessibility
        {
            get { return m_Accessibility; }
            set { m_Accessibility = value; }
        }
        /// <summary>Oid Name from action tree</summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        /// <summary>Oid Description from action tree</summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }
        /// <summary>Oid NewValue from action tree</summary>
        public string NewValue
        {
            get { return m_NewValue ?? (m_NewValue = string.Empty); }
            set { m_NewValue = value; }
        }
        /// <summary>Oid Value from action tree</summary>
        public string Value
        {
            get { return m_Value ?? (m_Value = string.Empty); }
            set { m_Value = value; }
        }

        /// <summary>
        /// Default contructor. Init all members.
        /// </summary>
        public SnmpActionTreeData()
        {
            DataType = string.Empty;
            Name = string.Empty;
            Description = string.Empty;
            Value = string.Empty;
            NewValue = string.Empty;
            Accessibility = OidAccessState.Unknown;
        }

        /// <summary>
        /// Constructor taking OID
        /// </summary>
        /// <param name="pOid">Oid as string</param>
        public SnmpActionTreeData(string pOid)
            : this()
        {
            Oid = pOid;
        }

        /// <summary>
        /// Constructor taking OID, DataType, Name, Value, NewValue, Description and Access level.
        /// </summary>
        /// <param name="pOid">Oid to set.</param>
        /// <param name="pDataType">Oid data type</param>
        /// <param name="pName">Oid name</param>
        /// <param name="pValue">Oid value</param>
        /// <param name="pNewValue">Oid new value</param>
        /// <param name="pDescription">Oid description</param>
        /// <param name="pAccess">Access level of OID</param>
        public SnmpActionTreeData(string pOid, string pDataType, string pName, string pValue, string pNewValue, string pDescription, OidAccessState pAccess)
            : this(pOid)
        {
            DataType = pDataType;
            Name = pName;
            Description = pDescription;
            Value = pValue;
            NewValue = pNewValue;
            Accessibility = pAccess;
        }

        /// <summary>
        /// Constructor taking OID, DataType, Name and Access level.
        /// </summary>
        /// <param name="pOid">Oid to set.</param>
        /// <param name="pDataType">Oid data type</param>
        /// <param name="pName">Oid name</param>
        /// <param name="pAccess">Access level of OID</param>
        public SnmpActionTreeData(string pOid, string pDataType, OidAccessState pAccess, string pName)
            : this(pOid, pDataType, pName, string.Empty, string.Empty, string.Empty, pAccess)
        {
            Name = pName;
        }

        /// <summary>
        /// Constructor taking OID and Access level
        /// </summary>
        /// <param name="pOid">Oid to set.</param>
        /// <param name="pAccess">Access level of OID</param>
        public SnmpActionTreeData(string pOid, OidAccessState pAccess)
            : this(pOid, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, pAccess)
        {

        }

        /// <summary>
        /// Constructor taking <see cref="SnmpSensor_ActionOidSet"/>.
        /// </summary>
        /// <param name="pData"><see cref="SnmpSensor_ActionOidSet"/> used to copy values.</param>
        public SnmpActionTreeData(SnmpSensor_ActionOidSet pData)
            : this(pData.Oid, pData.DataType, pData.Name, pData.Value, pData.NewValue, pData.Description, pData.Accessibility)
        {

        }
    }
}
