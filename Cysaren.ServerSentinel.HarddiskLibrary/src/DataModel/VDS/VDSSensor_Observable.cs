/*
 * A persisted, serializable model of an observable item that can sit in a parent/child tree.
 * NHibernate mapping attributes tie each property to a column, and the string setters truncate to
 * the same 255-character column length. Assigning ParentObservable keeps the parent's
 * ChildObservables list in step. Equality and hashing use only Type and AdditionalInformation.
 * GetObjectData and the protected constructor form a matched pair for ISerializable and must use
 * the same keys.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cysaren.DataModel.VDS.COM.Enumerations;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Runtime.Serialization;
using Cysaren.ExtensionMethods;
using NHibernate.Mapping.Attributes;

namespace Cysaren.DataModel.VDS{
    using ObjectType = Cysaren.DataModel.VDS.COM.Enumerations.ObjectType;
    /// <summary>
    /// Represents an observable in a user interface
    /// </summary>
    [System.Serializable, Class]
    [System.Runtime.Serialization.KnownType(typeof(ObjectType))] // under Mono the operation's ServiceKnownType does not reach this ISerializable payload
    public class VDSSensor_Observable : ISerializable
    {
        #region Members and Constructor

        private Guid m_Guid;
        string m_Identification = String.Empty;
        string m_FriendlyName = String.Empty;

        /// <summary>
        /// The Type starts as ObjectType.Unknown and the Guid as Guid.Empty until the caller or
        /// NHibernate sets them.
        /// </summary>
        public VDSSensor_Observable()
            : base()
        {
            m_Type = ObjectType.Unknown;
            m_Guid = Guid.Empty;
            m_Identification = String.Empty;
            m_FriendlyName = String.Empty;
        }

        #endregion

        #region Properties

        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        public virtual string AdditionalInformation{
            get { return m_Identification; }
            set { m_Identification = value.Truncate(255); }
        }

        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        public virtual string FriendlyName
        {
            get { return m_FriendlyName; }
            set { m_FriendlyName = value.Truncate(255); }
        }

        private VDSSensor_Observable m_ParentObservable;
        [XmlIgnore]
        [NHibernate.Mapping.Attributes.ManyToOne(0, Name = "ParentObservable", Lazy = Laziness.Proxy, ClassType = typeof(VDSSensor_Observable), Cascade = "all")]
        public virtual VDSSensor_Observable ParentObservable
        {
            get { return m_ParentObservable; }
            // Detaches from the old parent's child list before attaching to the new one. For
            // example, moving a child from A to B removes it from A.ChildObservables and adds it
            // to B.ChildObservables. Assigning null only detaches.
            set
            {
                // Returns early when the value is unchanged, so the child is not removed and
                // re-added to the same list.
                if (m_ParentObservable == value)
                    return;
                if (m_ParentObservable != null)
                    m_ParentObservable.ChildObservables.Remove(this);
                m_ParentObservable = value;
                if (m_ParentObservable != null)
                    m_ParentObservable.ChildObservables.Add(this);
            }
        }
        private List<VDSSensor_Observable> m_ChildObservables = new List<VDSSensor_Observable>();
        /// <summary>
        /// The list is filled only through the ParentObservable setter. Nothing in this class maps
        /// or serializes it.
        /// </summary>
        public virtual List<VDSSensor_Observable> ChildObservables { get { return m_ChildObservables; } }

        private ObjectType m_Type;
        [NHibernate.Mapping.Attributes.Property(TypeType = typeof(ObjectTypeType))]
        public virtual ObjectType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public virtual Guid Guid
        {
            get { return m_Guid; }
            set { m_Guid = value; }
        }

        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        public virtual string GuidAsString
        {
            get { return this.Guid.ToString(); }
            // The Guid constructor throws on a string that is not a valid GUID. Reading and
            // writing this property goes through the Guid field, so it is a second view of the
            // same value.
            set { this.Guid = new Guid(value); }
        }

        /// <summary>
        /// The value -1 matches UnsavedValue, so NHibernate treats the object as new until an id is
        /// generated. The generator is "native", and the sequence parameter applies on databases
        /// that use sequences.
        /// </summary>
        private long m_Id = -1;
        [NHibernate.Mapping.Attributes.Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [NHibernate.Mapping.Attributes.Generator(1, Class = "native")]
        [NHibernate.Mapping.Attributes.Param(2, Name="sequence", Content="uid_sequence")]
        public virtual long Id{
            get { return m_Id; }
            set { m_Id = value; }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Guid, Id, FriendlyName and ParentObservable are ignored. Two observables with the same
        /// Type and the AdditionalInformation "disk0" are equal even if their Guids differ.
        /// </summary>
        public override bool Equals(object pSecondObject)
        {
            //Subsequent tests are unnecessary if this basic test failed and will generate overhead for no reason.
            if (pSecondObject == null)
                return false;

            VDSSensor_Observable m_SecondObservable = pSecondObject as VDSSensor_Observable;
            if (m_SecondObservable == null)
                return false;

            if (this.Type != m_SecondObservable.Type)
                return false;

            return this.AdditionalInformation.Equals(m_SecondObservable.AdditionalInformation);
        }

        public override int GetHashCode()
        {
            // Uses the same two fields as Equals, so equal objects always produce equal hash
            // codes.
            return this.Type.GetHashCode() ^ (this.AdditionalInformation == null ? 0 : this.AdditionalInformation.GetHashCode());
        }

        public override string ToString()
        {
            // Produces comma-joined fields in the order FriendlyName, Type, AdditionalInformation,
            // Guid.
            return this.FriendlyName + "," + this.Type.ToString() + "," + this.AdditionalInformation + "," + GuidAsString;
        }

        #endregion

        #region ISerializable Members

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
        {
            pInfo.AddValue("FriendlyName", this.FriendlyName);
            // AdditionalInformation is stored under the key "Identification", after its backing
            // field. The constructor below reads the same key.
            pInfo.AddValue("Identification", this.AdditionalInformation);
            pInfo.AddValue("Guid", this.Guid);
            pInfo.AddValue("ParentObservable", this.ParentObservable);
            pInfo.AddValue("Type", this.Type);
            pInfo.AddValue("Id", this.Id);
        }

        protected VDSSensor_Observable(SerializationInfo pInfo, StreamingContext pContext)
        {
            this.m_FriendlyName = pInfo.GetString("FriendlyName");
            this.m_Identification = pInfo.GetString("Identification");
            this.m_Guid = (System.Guid)pInfo.GetValue("Guid", typeof(System.Guid));
            // Sets the field directly instead of using the ParentObservable setter, so the
            // parent's ChildObservables list is not updated during deserialization.
            this.m_ParentObservable = (VDSSensor_Observable)pInfo.GetValue("ParentObservable", typeof(VDSSensor_Observable));
            this.m_Type = (ObjectType)pInfo.GetValue("Type", typeof(ObjectType));
            this.m_Id = (long)pInfo.GetValue("Id", typeof(long));
        }

        #endregion
    }
    /// <summary>
    /// Makes NHibernate store ObjectType by its enum name in a column 15 characters long, instead
    /// of storing its number.
    /// </summary>
    public class ObjectTypeType : NHibernate.Type.EnumStringType{
        public ObjectTypeType() : base(typeof(ObjectType), 15){}
    }
}
