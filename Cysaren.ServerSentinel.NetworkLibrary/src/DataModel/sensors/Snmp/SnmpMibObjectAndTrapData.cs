using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Text;

using NHibernate.Mapping.Attributes;
using NHibernate;

using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.Sensors.Snmp.Controls;
using Cysaren.DataModel.Utils;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

namespace Cysaren.DataModel.Sensors.Snmp
{
    #region class SnmpSensor_MibObject

    [Class]
        #region class SnmpSensor_MibObject
    public class SnmpSensor_MibObject
    {
        #region properties

        #region Id

        /// <summary>
        /// Database ID Attribute
        /// </summary>
        /// 
        [Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [Generator(1, Class = "native")]
        [Param(2, Name = "sequence", Content = "uid_sequence")]
        public virtual long Id { get { return m_Id; } set { m_Id = value; } }
        private long m_Id = -1;

        #endregion

        #region Oid

        [Property]
        public virtual String Oid
        {
            get
            {
                return m_Oid ?? (m_Oid = String.Empty);
            }
            set
            {
                m_Oid = value;
            }
        }
        private string m_Oid;

        #endregion

        #region MibDescription

        [Property(Type = "StringClob")]
        public virtual string MibDescription { get { return m_Description; } set { m_Description = value; } }
        private string m_Description = String.Empty;

        #endregion

        #region MibName

        [Property(Length = 1024)]
        public virtual string MibName { get { return m_MibName; } set { m_MibName = value; } }
        private string m_MibName = string.Empty;

        #endregion

        #region SnmpDataType

        [Property(Length = 1024)]
        public virtual string SnmpDataType { get { return m_SnmpDataType; } set { m_SnmpDataType = value; } }
        private string m_SnmpDataType = string.Empty;

        #endregion

        #region MibAccess

        [Property(Length = 1024)]
        public virtual string MibAccess { get { return m_MibAccess; } set { m_MibAccess = value; } }
        private string m_MibAccess = string.Empty;

        #endregion

        #region MibStatus

        [Property(Length = 1024)]
        public virtual string MibStatus { get { return m_Status; } set { m_Status = value; } }
        private string m_Status = string.Empty;

        #endregion

        #region MibObjects

        [Property(Length = 1024)]
        public virtual string MibObjects { get { return m_MibObjects; } set { m_MibObjects = value; } }
        private string m_MibObjects = string.Empty;

        #endregion

        #region MibReference

        [Property(Length = 1024)]
        public virtual string MibReference { get { return m_MibReference; } set { m_MibReference = value; } }
        private string m_MibReference = string.Empty;

        #endregion

        #region MibType

        [Property(TypeType = typeof(MibObjectTypeType))]
        public virtual MibObjectType MibType { get { return m_MibType; } set { m_MibType = value; } }
        private MibObjectType m_MibType = MibObjectType.Unknown;

        #endregion


        #endregion

        #region constructor

        #region standard contructor

        /// <summary>
        /// Default Contructor.
        /// </summary>
        public SnmpSensor_MibObject()
        {
        }

        #endregion

        #region reduce Constructor

        public SnmpSensor_MibObject(
            string pOid,
            string pName,
            string pDescription,
            string pAccess,
            string pStatus,
            string pType)
            : this(pOid,
                   pName,
                   pDescription,
                   pAccess,
                   pStatus,
                   pType,
                   string.Empty,
                   string.Empty,
                   MibObjectType.Scalar)
        {
        }

        public SnmpSensor_MibObject(
            string pOid,
            string pName,
            string pDescription,
            string pStatus,
            string pObjects)
            : this(pOid,
                   pName,
                   pDescription,
                   string.Empty,
                   pStatus,
                   string.Empty,
                   pObjects,
                   string.Empty,
                   MibObjectType.ObjectGroup)
        {
        }

        #endregion

        /// <summary>
        /// Full Constructor with parameter to set all members
        /// </summary>
        /// <param name="pOid">OID of the snmp value</param>
        /// <param name="pName">Mib name of the object</param>
        /// <param name="pAccess">Access for the oid</param>
        /// <param name="pStatus">Mib status in mibtool</param>
        /// <param name="pType">Snmp data type</param>
        /// <param name="pObjects">Mib objects name</param>
        /// <param name="pRefer">Reference to the mib object</param>
        /// <param name="pObjectType"></param>
        /// <param name="pDescription"></param>
        public SnmpSensor_MibObject(
            string pOid,
            string pName,
            string pDescription,
            string pAccess,
            string pStatus,
            string pType,
            string pObjects,
            string pRefer,
            MibObjectType pObjectType)
        {
            var lOidList = new StringCollectionEx(pOid, new[] { "." }, true, true);
            Oid = lOidList.ToString("", true);
            MibDescription = pDescription;
            MibName = pName;
            MibAccess = pAccess;
            SnmpDataType = pType;
            MibStatus = pStatus;
            MibObjects = pObjects;
            MibType = pObjectType;
            MibReference = pRefer;
        }

        #endregion
    }
        #endregion
    #endregion

    #region class NotificationItemSnmp
    [JoinedSubclass(0, ExtendsType = typeof(NotificationItem))]
    [Key(1, Column = "NotificationItem_Id")]
    public class NotificationItemSnmp : NotificationItem
    {
        #region members

        private long m_SensorId = -1;
        private DateTime? m_Timestamp = DateTime.Now;
        private Byte[] m_ResultBytes;

        #endregion

        #region constructor
        #region standard constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationItemSnmp"/> class.
        /// </summary>
        public NotificationItemSnmp()
        {

        }

        public NotificationItemSnmp(string pResult, long pSensorId, DateTime? pTimestamp)
            : this()
        {
            ResultBytes = Encoding.Unicode.GetBytes(pResult);
            SensorId = pSensorId;
            Timestamp = pTimestamp;
        }
        #endregion
        #endregion
        #region properties

        #region SensorId

        [Property]
        public virtual long SensorId { get { return m_SensorId; } set { m_SensorId = value; } }

        #endregion

        [Visibility(Visibility.Hidden)]
        [LocalizedDescription(typeof(NotificationItemSnmp), "Result")]
        [LocalizedDisplayName(typeof(NotificationItemSnmp), "Result")]
        [ReadOnly(true)]
        [Browsable(false)]
        public virtual string Result
        {
            get
            {
                Byte[] lResultBytes = ResultBytes;
                return lResultBytes != null ? Encoding.Unicode.GetString(lResultBytes) : null;
            }
            set { ResultBytes = value != null ? Encoding.Unicode.GetBytes(value) : null; }
        }

        #region ResultBytes

        [Property(Type = "BinaryBlob")]
        [Visibility(Visibility.Hidden)]
        public virtual Byte[] ResultBytes { get { return m_ResultBytes; } set { m_ResultBytes = value; } }

        #endregion

        #region Timestamp 

        [Property(Column = "CreationTimeStamp")]
        [Browsable(false)]
        public virtual DateTime? Timestamp { get { return m_Timestamp; } protected set { m_Timestamp = value; } }

        #endregion

        #endregion
    }
    #endregion

    #region class SnmpEventInfo

    /// <summary>
    /// Transportocontainer for reporting snmp traps
    /// </summary>
    public class SnmpEventInfo
    {
        private IList<TrapData> m_result;
        private GenericTrap m_generic;
        private string m_V2specific;
        private string m_V1Enterprise;
        private string m_IPSource;
        private TrapType m_TrapTye;

        /// <summary>
        /// Gets or sets results.
        /// </summary>
        /// <value>The result list data.</value>
        public IList<TrapData> Result
        {
            get { return m_result ?? (m_result = new List<TrapData>()); }
            set { m_result = value; }
        }

        /// <summary>
        /// Gets or sets the generic.
        /// </summary>
        /// <value>The generic.</value>
        public GenericTrap Generic
        {
            get { return m_generic; }
            set { m_generic = value; }
        }

        /// <summary>
        /// Gets or sets the v2 specific.
        /// </summary>
        /// <value>The v2 specific.</value>
        public string V2Specific
        {
            get { return m_V2specific; }
            set { m_V2specific = value; }
        }
        /// <summary>
        /// Gets or sets the v1 enterprise.
        /// </summary>
        /// <value>The v1 enterprise.</value>
        public string V1Enterprise
        {
            get { return m_V1Enterprise; }
            set { m_V1Enterprise = value; }
        }

        /// <summary>
        /// Gets or sets the i p source.
        /// </summary>
        /// <value>The i p source.</value>
        public string IPSource
        {
            get { return m_IPSource; }
            set { m_IPSource = value; }
        }

        /// <summary>
        /// Gets or sets the type of the trap.
        /// </summary>
        /// <value>The type of the trap.</value>
        public TrapType TrapType
        {
            get { return m_TrapTye; }
            set { m_TrapTye = value; }
        }
        #region standard constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SnmpEventInfo()
        {
        }

        #endregion

        #region reduced constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SnmpEventInfo"/> class.
        /// </summary>
        /// <param name="pResultList">The p result list.</param>
        /// <param name="pTrapType">Type of the p trap.</param>
        /// <param name="pV1Specific">The p V1 specific.</param>
        /// <param name="pV2Specific">The p V2 specific.</param>
        /// <param name="pGeneric">The p generic.</param>
        /// <param name="pSource">The p source.</param>
        public SnmpEventInfo(IList<TrapData> pResultList, TrapType pTrapType,
                             string pV1Specific, string pV2Specific,
                             GenericTrap pGeneric, string pSource)
            : this()
        {
            Result = pResultList;
            TrapType = pTrapType;
            V1Enterprise = pV1Specific;
            V2Specific = pV2Specific;
            Generic = pGeneric;
            IPSource = pSource;
        }

        #endregion

    }
    #endregion

    #region class TrapData

    /// <summary>
    /// trap data class.
    /// </summary>
    public class TrapData
    {
        private string m_Oid;
        private string m_Value;
        private string m_Type;

        /// <summary>
        /// Gets or sets the oid.
        /// </summary>
        /// <value>The oid.</value>
        public string Oid
        {
            get { return m_Oid; }
            set { m_Oid = value; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// Gets or sets the snmp data type.
        /// </summary>
        /// <value>The type.</value>
        public string TrapType
        {
            get { return m_Type; }
            set { m_Type = value; }
        }


        #region standard constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TrapData()
        {
            TrapType = String.Empty;
            Value = String.Empty;
            Oid = String.Empty;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="TrapData"/> class.
        /// </summary>
        /// <param name="pOid">The p oid.</param>
        /// <param name="pValue">The p value.</param>
        /// <param name="pType">The p type.</param>
        public TrapData(string pOid,
                        string pValue,
                        string pType)
        {
            TrapType = pType;
            Value = pValue;
            Oid = pOid;
        }
        #endregion
    }
    #endregion
}
