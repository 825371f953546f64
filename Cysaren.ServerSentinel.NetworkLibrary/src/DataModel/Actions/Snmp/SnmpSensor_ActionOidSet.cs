/*
 * One OID the SNMP action writes: the identifier, its data type, the value to set and what the MIB
 * and the agent told about it (name, description, current value, whether it can be written).
 * Written from its callers (ActionSnmp, the assistant steps, SnmpMethods, TreeUtils); persisted
 * like SnmpSensor_SnmpData, behind the action's many-to-many list.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.TreeCreation;
using SnmpSource;

namespace Cysaren.DataModel.Actions.Snmp
{
    [global::NHibernate.Mapping.Attributes.ClassAttribute()]
    public class SnmpSensor_ActionOidSet : ICreateData<SnmpSensor_ActionOidSet>
    {
        private long m_Id = -1;
        private string m_Oid = string.Empty;
        private string m_DataType = string.Empty;
        private string m_NewValue = string.Empty;
        private string m_Name = string.Empty;
        private string m_Description = string.Empty;
        private string m_Value = string.Empty;
        private OidAccessState m_Accessibility = OidAccessState.Unknown;

        #region nhibernate mapped properties

        /// <summary>
        /// Die eindeutige Id.
        /// </summary>
        [global::NHibernate.Mapping.Attributes.IdAttribute(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [global::NHibernate.Mapping.Attributes.GeneratorAttribute(1, Class = "native")]
        [global::NHibernate.Mapping.Attributes.ParamAttribute(2, Name = "sequence", Content = "uid_sequence")]
        public virtual long Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        /// Der zu setzende Object Identifier (OID).
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string Oid
        {
            get { return m_Oid; }
            set { m_Oid = value ?? string.Empty; }
        }

        /// <summary>
        /// Der Datentyp des Wertes (Name wie von <see cref="SnmpUtils.MapSnmpDataTyp"/>).
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string DataType
        {
            get { return m_DataType; }
            set
            {
                int lType;
                m_DataType = value != null && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out lType) ? SnmpUtils.MapSnmpDataTyp(lType) : value ?? string.Empty;
            }
        }

        /// <summary>
        /// Der Wert, den die Aktion setzt.
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string NewValue
        {
            get { return m_NewValue; }
            set { m_NewValue = value ?? string.Empty; }
        }

        /// <summary>
        /// Der Name des Objektes.
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string Name
        {
            get { return m_Name; }
            set { m_Name = value ?? string.Empty; }
        }

        /// <summary>
        /// Die textuelle Beschreibung zum OID.
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string Description
        {
            get { return m_Description; }
            set { m_Description = value ?? string.Empty; }
        }

        #endregion nhibernate mapped properties

        /// <summary>
        /// Der zuletzt vom Agenten gelesene Wert.
        /// </summary>
        public virtual string Value
        {
            get { return m_Value; }
            set { m_Value = value ?? string.Empty; }
        }

        /// <summary>
        /// Ob der OID geschrieben werden kann (aus dem MIB geschätzt, durch Schreiben geprüft).
        /// </summary>
        [XmlIgnore]
        public virtual OidAccessState Accessibility
        {
            get { return m_Accessibility; }
            set { m_Accessibility = value; }
        }

        #region Implementation of ICreateData<SnmpSensor_ActionOidSet>

        /// <summary>
        /// Erzeugt ein Element aus einer SnmpVariable, mit Name, Beschreibung und Zugriff aus dem MIB.
        /// </summary>
        public virtual SnmpSensor_ActionOidSet CreateData(SnmpVariable pItem)
        {
            return SnmpMethods.ConvertSnmpDataToActionData(new SnmpSensor_SnmpData().CreateData(pItem));
        }

        /// <summary>
        /// Ob der Walk der Aktion abgebrochen wurde.
        /// </summary>
        public virtual bool WalkStopped()
        {
            return ActionTreeViewCreator.BWStopped();
        }

        #endregion
    }
}
