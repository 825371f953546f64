/*
 * Defines the persisted SNMP sensor data for NHibernate: one SNMP variable with its MIB metadata,
 * a link from an OID to a sensor data record, a trap filter string, and a received trap. A
 * SnmpSensor_SnmpData is built from a SnmpVariable through CreateData, which fills description,
 * name and access from MIBAccess by OID. Its Name falls back to a MIB lookup on read when empty.
 * SnmpSensor_SnmpData and SnmpSensor_TrapFilter share one reflection-based equality and hash
 * scheme over their mapped, settable properties. Each class starts with Id -1, the value
 * NHibernate treats as not yet saved.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Net.Sockets;
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Cysaren.DataModel.Actions.Snmp.Controls;
using Cysaren.DataModel.Sensors.Snmp.Controls;
using Cysaren.DataModel.Actions.Snmp;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.TreeCreation;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel;


using CommonTools;
using NHibernate.Mapping.Attributes;
using SnmpSource;
using log4net;
namespace Cysaren.DataModel.Sensors.Snmp {
    /// <summary>
    /// Entity for one SNMP variable. It also acts as its own factory through CreateData, which
    /// reads only its argument and none of this instance's fields.
    /// </summary>
    [global::NHibernate.Mapping.Attributes.ClassAttribute()]
    public class SnmpSensor_SnmpData : Cysaren.DataModel.Snmp.ICreateData<SnmpSensor_SnmpData> {

        /// <summary>
        /// -1 matches the UnsavedValue on the Id mapping, so NHibernate treats a new object as
        /// unsaved until the native generator assigns an id.
        /// </summary>
        private long m_Id = -1;
        private string m_ObjectIdentifier = string.Empty;
        private string m_Description = string.Empty;
        private string m_Name = string.Empty;
        private string m_Access = string.Empty;
        private string m_Value = string.Empty;
        private string m_DataType = string.Empty;

        ///<summary>
        /// Konstruktor, der die notwendigen Initialisierungen vornimmt
        ///</summary>
        public SnmpSensor_SnmpData() {
            // Assigns through the property setters, so the empty DataType also passes the DataType
            // parsing (not an integer, stored unchanged), and the empty Name stays empty until a
            // read triggers the MIB lookup.
            ObjectIdentifier = string.Empty;
            Value = string.Empty;
            DataType = string.Empty;
            Description = string.Empty;
            Name = string.Empty;
            Access = string.Empty;
        }

        ///<summary>
        /// Konstruktor, der die notwendigen Initialisierungen vornimmt
        ///</summary>
        public SnmpSensor_SnmpData(string pOid)
            : this() {
            // Every richer constructor chains down through here, so all fields start empty before
            // the caller's arguments are applied.
            ObjectIdentifier = pOid;
        }

        ///<summary>
        /// Konstruktor, der die notwendigen Initialisierungen vornimmt
        ///</summary>
        public SnmpSensor_SnmpData(string pOid, string pValue, string pType)
            : this(pOid) {
            // Sets the OID the chained constructor already set. pType goes through the DataType
            // setter, so a numeric code such as "4" is stored as whatever SnmpUtils.MapSnmpDataTyp
            // returns for 4, not as the digits.
            ObjectIdentifier = pOid;
            Value = pValue;
            DataType = pType;
        }

        ///<summary>
        /// Konstruktor, der die notwendigen Initialisierungen vornimmt
        ///</summary>
        public SnmpSensor_SnmpData(string pOid, string pValue, string pType, string pDescription, string pName, string pAccess)
            : this(pOid, pValue, pType) {
            // An empty pName is kept here; the Name getter fills it from the MIB on first read.
            Description = pDescription;
            Name = pName;
            Access = pAccess;
        }

        #region nhibernate mapped properties


        /// <summary>
        /// Die eindeutige Id.
        /// </summary>
        [global::NHibernate.Mapping.Attributes.IdAttribute(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [global::NHibernate.Mapping.Attributes.GeneratorAttribute(1, Class = "native")]
        [global::NHibernate.Mapping.Attributes.ParamAttribute(2, Name = "sequence", Content = "uid_sequence")]
        public virtual long Id {
            get { return m_Id; }
            set {
                m_Id = value;
            }
        }


        /// <summary>
        /// Der Object Identifier (OID)
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string ObjectIdentifier {
            get { return m_ObjectIdentifier; }
            set { m_ObjectIdentifier = value; }
        }


        /// <summary>
        /// Die textuelle Beschreibung zum OID
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string Description {
            get { return m_Description; }
            set { m_Description = value; }
        }


        /// <summary>
        /// Der Name des Objektes
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string Name {
            // Reading Name can change state. An empty or null name is replaced by
            // MIBAccess.GetNameByOid for the current OID and cached, so later reads, Equals,
            // GetHashCode and saves see the looked-up name. If the lookup also returns empty,
            // every read repeats it.
            get { if (string.IsNullOrEmpty(m_Name)) { m_Name = MIBAccess.GetNameByOid(Oid); } ; return m_Name; }
            set { m_Name = value; }
        }


        /// <summary>
        /// Die Zugriffskonfiguration des Objektes
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string Access {
            get { return m_Access; }
            set { m_Access = value; }
        }


        /// <summary>
        /// Die Zugriffskonfiguration des Objektes, umgewandelt in einen DataType
        /// </summary>
        public virtual Cysaren.DataModel.Snmp.AccessState AccessState {
            get {
                // Not mapped and recomputed on every read. The Access text is lowercased with the
                // current culture and cleaned by SnmpUtils.CleanupTypeString, then compared with
                // each enum member name lowercased the same way. For example, a cleaned value of
                // "readwrite" yields ReadWrite, and text matching no member yields Unknown.
                String tempAccess = SnmpUtils.CleanupTypeString(Access.ToLower(System.Globalization.CultureInfo.CurrentCulture));

                if (tempAccess.Equals(Cysaren.DataModel.Snmp.AccessState.ReadOnly.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture))) {
                    return Cysaren.DataModel.Snmp.AccessState.ReadOnly;
                } else if (tempAccess.Equals(Cysaren.DataModel.Snmp.AccessState.WriteOnly.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture))) {
                    return Cysaren.DataModel.Snmp.AccessState.WriteOnly;
                } else if (tempAccess.Equals(Cysaren.DataModel.Snmp.AccessState.ReadWrite.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture))) {
                    return Cysaren.DataModel.Snmp.AccessState.ReadWrite;
                } else if (tempAccess.Equals(Cysaren.DataModel.Snmp.AccessState.NotAccessible.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture))) {
                    return Cysaren.DataModel.Snmp.AccessState.NotAccessible;
                } else if (tempAccess.Equals(Cysaren.DataModel.Snmp.AccessState.AccessibleForNotify.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture))) {
                    return Cysaren.DataModel.Snmp.AccessState.AccessibleForNotify;
                } else {
                    return Cysaren.DataModel.Snmp.AccessState.Unknown;
                }
            }
        }


        /// <summary>
        /// Der Inhalt des Datums
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string Value {
            get { return m_Value; }
            set { m_Value = value; }
        }


        /// <summary>
        /// Der Datentyp des Datums
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string DataType {
            get { return m_DataType; }
            set {
                try {
                    int temp;
                    // Numeric input is taken as an SNMP type code and replaced by
                    // SnmpUtils.MapSnmpDataTyp's result. Text such as "OctetString" or an empty
                    // string is stored unchanged. int.TryParse returns false for null, so null
                    // also takes the else branch.
                    if (int.TryParse(value, out temp)) {
                        m_DataType = SnmpUtils.MapSnmpDataTyp(System.Convert.ToInt32(value,
                            CultureInfo.CurrentCulture));
                    } else {
                        m_DataType = value;
                    }
                } catch (NullReferenceException) {
                    m_DataType = value;
                }
            }
        }




        #endregion nhibernate mapped properties

        #region public core functions

        /// <summary>
        /// bekommt mitgeteilt, ob noch das BW laeuft
        /// </summary>
        /// <returns></returns>
        public virtual bool WalkStopped() {
            // Keeps no state of its own and returns whatever SensorTreeViewCreator.BWStopped
            // reports at call time.
            return (SensorTreeViewCreator.BWStopped());
        }


        /// <summary>
        /// Vergleich zweier Objekte (Wert)
        /// </summary>
        /// <param name="pItem">Das zum Vergleich anstehende Objekt</param>
        /// <returns></returns>
        public override bool Equals(object pItem) {
            // Compares mapped values. Both objects must have exactly the same runtime type, so an
            // instance of a derived type never equals a base instance. Only public instance
            // properties that ReflectiveAccess reports as serializable and NHibernate-mapped, and
            // that have a public setter, are compared. This leaves out the read-only AccessState
            // and Oid.
            if (pItem == null) { return false; }
            PropertyInfo[] infos = pItem.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            if (this.GetType().Equals(pItem.GetType())) {
                bool result = true;
                foreach (PropertyInfo info in infos) {
                    if (ReflectiveAccess.IsSerializable(info) && ReflectiveAccess.IsNHibernateProperty(info)) {

                        // Reflection runs the getters, so a comparison can trigger the Name MIB
                        // lookup on either object and change its cached name.
                        Object o1 = info.GetValue(pItem, null);
                        Object o2 = info.GetValue(this, null);

                        // A property that is null on both sides is skipped. If only one side is
                        // null, the objects are unequal.
                        if (((o1 != null) || (o2 != null)) && (info.GetSetMethod() != null)) {
                            if ((o1 == null) || !o1.Equals(o2)) { return false; }
                        }
                    }
                }

                return result;
            }

            return false;
        }


        /// <summary>
        /// Ist erforderlich, wenn man checks auf Elementgleichheit in einem Dictionary haben möchte
        /// </summary>
        /// <returns>Der Hash-Wert</returns>
        public override int GetHashCode() {

            // Folds in the same properties that Equals compares, so equal objects get equal
            // hashes. It starts at 17 and applies hash*31 plus the value's hash for each non-null
            // value, wrapping on overflow. For example, one property hashing to 5 gives 17*31+5 =
            // 532. The hash follows mutable properties, so changing one while the object is a
            // dictionary key leaves it filed under the old hash.
            int hash = 17;
            foreach (PropertyInfo info in this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
                if (ReflectiveAccess.IsSerializable(info) && ReflectiveAccess.IsNHibernateProperty(info) && (info.GetSetMethod() != null)) {
                    Object o = info.GetValue(this, null);
                    if (o != null) { hash = unchecked(hash * 31 + o.GetHashCode()); }
                }
            }
            return hash;
        }

        #endregion // public core functions

        #region Implementation of ICreateData<SnmpSensor_SnmpData>

        /// <summary>
        /// Erzeugt ein SnmpData-Element aus einer SnmpVariable
        /// </summary>
        public virtual Cysaren.DataModel.Sensors.Snmp.SnmpSensor_SnmpData CreateData(SnmpSource.SnmpVariable pItem) {
            try {
                string newOID = string.Empty;
                // A null pItem or null OID raises NullReferenceException. The catch below turns
                // that into an instance whose OID, value and type are all empty.
                newOID = pItem.OID.ToString(CultureInfo.CurrentCulture);

                // An empty OID skips the MIB lookups and falls through to the default-constructed
                // instance at the end.
                if (!String.IsNullOrEmpty(newOID)) {
                    string data = string.Empty;
                    string dataType = string.Empty;

                    string description = string.Empty;
                    string name = string.Empty;
                    string access = string.Empty;
                    // Passed on as text. In the constructor, the DataType setter maps a numeric
                    // code through SnmpUtils.MapSnmpDataTyp.
                    dataType = pItem.Type.ToString(CultureInfo.CurrentCulture);
                    try {

                        // Missing data blanks only the value; the rest of the item is still
                        // converted.
                        data = pItem.Data.ToString();
                    } catch (NullReferenceException) {
                        data = String.Empty;
                    }

                    // Description, name and access all come from the MIB by the same OID. The new
                    // object's Name is therefore filled here, not on first read.
                    description = MIBAccess.GetDescriptionByOid(newOID);
                    name = MIBAccess.GetNameByOid(newOID);
                    access = MIBAccess.GetAccessByOid(newOID);
                    return new SnmpSensor_SnmpData(newOID, data, dataType, description, name, access);
                }
            } catch (NullReferenceException) {
                return new SnmpSensor_SnmpData(String.Empty, String.Empty, String.Empty);
            }
            return new SnmpSensor_SnmpData();
        }

        /// <summary>
        /// Der Object Identifier (OID)
        /// </summary>
        public virtual String Oid {
            // Read-only alias for ObjectIdentifier. The Name getter uses it for its lookup, and
            // because it has no setter it is not part of Equals or GetHashCode.
            get { return ObjectIdentifier; }
        }
        #endregion
    }

    /// <summary>
    /// Persisted link from an OID and its object type to the sensor data record whose id is in
    /// ReferencedSensorData. It has no equality override, so instances compare by reference.
    /// </summary>
    [global::NHibernate.Mapping.Attributes.ClassAttribute()]
    public class SnmpSensor_OIDReference {

        private long m_Id = -1;
        private long m_ReferencedSensorData = -1;
        private string m_ObjectIdentifier = string.Empty;
        private string m_ObjectType = string.Empty;

        ///<summary>
        /// Konstruktor, der die notwendigen Initialisierungen vornimmt
        ///</summary>
        public SnmpSensor_OIDReference() {
            ObjectIdentifier = string.Empty;
            // Starts at -1, the same value the unsaved Id uses.
            ReferencedSensorData = -1;
        }

        ///<summary>
        /// Konstruktor, der die notwendigen Initialisierungen vornimmt
        ///</summary>
        public SnmpSensor_OIDReference(string pObjectIdentifier, string pObjectType, long pReferencedSensor)
        {
            // Does not chain to the default constructor; the field initializers still give Id -1
            // and the other fields their defaults.
            ObjectIdentifier = pObjectIdentifier;
            ObjectType = pObjectType;
            ReferencedSensorData = pReferencedSensor;
        }

        #region nhibernate mapped properties


        /// <summary>
        /// Die eindeutige Id.
        /// </summary>
        [global::NHibernate.Mapping.Attributes.IdAttribute(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [global::NHibernate.Mapping.Attributes.GeneratorAttribute(1, Class = "native")]
        [global::NHibernate.Mapping.Attributes.ParamAttribute(2, Name = "sequence", Content = "uid_sequence")]
        public virtual long Id {
            get { return m_Id; }
            set {
                m_Id = value;
            }
        }


        /// <summary>
        /// Id der referenzierten Daten
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual long ReferencedSensorData {
            get { return m_ReferencedSensorData; }
            set { m_ReferencedSensorData = value; }
        }


        /// <summary>
        /// Der Object Identifier (OID)
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string ObjectIdentifier {
            get { return m_ObjectIdentifier; }
            set { m_ObjectIdentifier = value; }
        }


        /// <summary>
        /// Die Art des Objektes
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string ObjectType {
            get { return m_ObjectType; }
            set { m_ObjectType = value; }
        }


        [global::NHibernate.Mapping.Attributes.PropertyAttribute(Unique = true)]
        public virtual string UniqueConstraintColumn {
            get { return ReferencedSensorData + ObjectIdentifier; }
            set { ; }
        }


        #endregion nhibernate mapped properties
    }

    /// <summary>
    /// Persisted trap filter text, compared by value with the same reflection scheme as
    /// SnmpSensor_SnmpData.
    /// </summary>
    [global::NHibernate.Mapping.Attributes.ClassAttribute()]
    public class SnmpSensor_TrapFilter {

        private long m_Id = -1;
        private string m_Value;

        ///<summary>
        /// Konstruktor, der die notwendigen Initialisierungen vornimmt
        ///</summary>
        public SnmpSensor_TrapFilter() {
        }

        ///<summary>
        /// Konstruktor, der die notwendigen Initialisierungen vornimmt
        ///</summary>
        public SnmpSensor_TrapFilter(string pValue)
            : this() {
            Value = pValue;
        }

        #region nhibernate mapped properties


        /// <summary>
        /// Die eindeutige Id.
        /// </summary>
        [global::NHibernate.Mapping.Attributes.IdAttribute(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [global::NHibernate.Mapping.Attributes.GeneratorAttribute(1, Class = "native")]
        [global::NHibernate.Mapping.Attributes.ParamAttribute(2, Name = "sequence", Content = "uid_sequence")]
        public virtual long Id {
            get { return m_Id; }
            set {
                m_Id = value;
            }
        }


        /// <summary>
        /// Der Inhalt des Filters
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string Value {
            // Replaces null with an empty string and keeps it, so readers, Equals and GetHashCode
            // never see null. A filter built with a null value reads back as empty.
            get { if (m_Value == null) { m_Value = string.Empty; } ; return m_Value; }
            set { m_Value = value; }
        }


        #endregion nhibernate mapped properties
        #region public core functions

        /// <summary>
        /// Vergleich zweier Objekte (Wert)
        /// </summary>
        /// <param name="pItem">Das zum Vergleich anstehende Objekt</param>
        /// <returns></returns>
        public override bool Equals(object pItem) {
            // Requires an exact runtime type match. After that, every serializable,
            // NHibernate-mapped property with a public setter must be equal or null on both sides.
            if (pItem == null) { return false; }
            PropertyInfo[] infos = pItem.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            if (this.GetType().Equals(pItem.GetType())) {
                bool result = true;
                foreach (PropertyInfo info in infos) {
                    if (ReflectiveAccess.IsSerializable(info) && ReflectiveAccess.IsNHibernateProperty(info)) {

                        Object o1 = info.GetValue(pItem, null);
                        Object o2 = info.GetValue(this, null);

                        if (((o1 != null) || (o2 != null)) && (info.GetSetMethod() != null)) {
                            if ((o1 == null) || !o1.Equals(o2)) { 
                                return false; 
                            }
                        }
                    }
                }

                return result;
            }

            return false;
        }
        

        /// <summary>
        /// Ist erforderlich, wenn man checks auf Elementgleichheit in einem Dictionary haben möchte
        /// </summary>
        /// <returns>Der Hash-Wert</returns>
        public override int GetHashCode() {

            // Uses the same property filter as Equals with the 17/31 fold, so a filter's hash
            // changes whenever its Value does.
            int hash = 17;
            foreach (PropertyInfo info in this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
                if (ReflectiveAccess.IsSerializable(info) && ReflectiveAccess.IsNHibernateProperty(info) && (info.GetSetMethod() != null)) {
                    Object o = info.GetValue(this, null);
                    if (o != null) { hash = unchecked(hash * 31 + o.GetHashCode()); }
                }
            }
            return hash;
        }

        #endregion // public core functions


    }

    /// <summary>
    /// Persisted record of one received trap: its type, generic trap, version-specific fields,
    /// source, and the local date and time it was collected.
    /// </summary>
    [global::NHibernate.Mapping.Attributes.ClassAttribute()]
    public class SnmpSensor_Trap {

        private long m_Id = -1;
        private Cysaren.DataModel.Snmp.TrapType m_TrapType = Cysaren.DataModel.Snmp.TrapType.Unknown;
        /// <summary>
        /// Not initialized, so it holds the enum's default zero value until set.
        /// </summary>
        private Cysaren.DataModel.Snmp.GenericTrap m_GenericTrap;
        private string m_V1Enterprise = string.Empty;
        private string m_V2Specific = string.Empty;
        private string m_Source = string.Empty;
        private string m_CollectDate = string.Empty;
        private string m_CollectTime = string.Empty;

        ///<summary>
        /// Konstruktor, der die notwendigen Initialisierungen vornimmt
        ///</summary>
        public SnmpSensor_Trap() {
            // Every constructor chains here, so each new trap is stamped from the local clock with
            // culture-formatted short date and time strings. Setting CollectDate or CollectTime
            // afterwards, as when filling from stored rows, replaces the stamp.
            this.m_CollectDate = System.DateTime.Now.ToShortDateString();
            this.m_CollectTime = System.DateTime.Now.ToShortTimeString();
        }

        ///<summary>
        /// Konstruktor, der die notwendigen Initialisierungen vornimmt
        ///</summary>
        public SnmpSensor_Trap(Cysaren.DataModel.Snmp.TrapType pTrapType, string pSource, Cysaren.DataModel.Snmp.GenericTrap pGeneric, string pV1Enterprise, string pV2Specific)
            : this() {
            V2Specific = pV2Specific;
            V1Enterprise = pV1Enterprise;
            TrapType = pTrapType;
            Source = pSource;
            GenericTrap = pGeneric;
        }

        /// <summary>
        /// Copies the event's fields, with IPSource becoming Source, and gets the collection stamp
        /// through the chained constructors.
        /// </summary>
        public SnmpSensor_Trap(SnmpEventInfo pEntry) 
            : this(pEntry.TrapType, pEntry.IPSource, pEntry.Generic, pEntry.V1Enterprise, pEntry.V2Specific) {
        }

        #region nhibernate mapped properties


        /// <summary>
        /// Die eindeutige Id.
        /// </summary>
        [global::NHibernate.Mapping.Attributes.IdAttribute(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [global::NHibernate.Mapping.Attributes.GeneratorAttribute(1, Class = "native")]
        [global::NHibernate.Mapping.Attributes.ParamAttribute(2, Name = "sequence", Content = "uid_sequence")]
        public virtual long Id {
            get { return m_Id; }
            set {
                m_Id = value;
            }
        }


        /// <summary>
        /// Der Typ des Traps
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute(TypeType = typeof(Cysaren.DataModel.Snmp.TrapTypeType))]
        public virtual Cysaren.DataModel.Snmp.TrapType TrapType {
            // Persisted through the custom NHibernate type TrapTypeType named in the attribute,
            // and starts as Unknown.
            get { return m_TrapType; }
            set { m_TrapType = value; }
        }


        /// <summary>
        /// Der generische Trap
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute(TypeType = typeof(Cysaren.DataModel.Snmp.GenericTrapsType))]
        public virtual Cysaren.DataModel.Snmp.GenericTrap GenericTrap {
            // Persisted through the custom NHibernate type GenericTrapsType named in the
            // attribute.
            get { return m_GenericTrap; }
            set { m_GenericTrap = value; }
        }


        /// <summary>
        /// Der V1 enterprise Wert
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string V1Enterprise {
            get { return m_V1Enterprise; }
            set { m_V1Enterprise = value; }
        }


        /// <summary>
        /// Der V2spezifische Wert
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string V2Specific {
            get { return m_V2Specific; }
            set { m_V2Specific = value; }
        }


        /// <summary>
        /// Die Quelle des Traps
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string Source {
            get { return m_Source; }
            set { m_Source = value; }
        }


        /// <summary>
        /// Das Datum des EIntreffens
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string CollectDate {
            // Holds the text produced by ToShortDateString at construction, in the creating
            // machine's culture format, not a date type.
            get { return m_CollectDate; }
            set { m_CollectDate = value; }
        }


        /// <summary>
        /// Die Zeit des Eintreffens
        /// </summary>
        [global::NHibernate.Mapping.Attributes.PropertyAttribute()]
        public virtual string CollectTime {
            get { return m_CollectTime; }
            set { m_CollectTime = value; }
        }


        #endregion nhibernate mapped properties
    }
}
