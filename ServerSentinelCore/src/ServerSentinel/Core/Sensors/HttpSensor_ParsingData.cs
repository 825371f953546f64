/*
 * Maps one name/value pair to an NHibernate table, along with a group id and a result. Every
 * string setter clips its value to the 1024-character column length. Members are virtual so that
 * NHibernate can proxy them.
 */
using Cysaren.DataModel;
using Cysaren.ExtensionMethods;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    [NHibernate.Mapping.Attributes.Class]
    [Compare]
    public class HttpSensor_ParsingData
    {
        string m_Name;
        string m_Value;
        int m_GroupId;
        string m_Result;
        /// <summary>
        /// -1 matches UnsavedValue, so a new instance counts as transient until saving assigns a
        /// real id.
        /// </summary>
        long m_Id = -1;

        [NHibernate.Mapping.Attributes.Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [NHibernate.Mapping.Attributes.Generator(1, Class = "native")]
        [NHibernate.Mapping.Attributes.Param(2, Name = "sequence", Content = "uid_sequence")]
        public virtual long Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        [NHibernate.Mapping.Attributes.Property(Length = 1024)]
        public virtual string Name
        {
            get { return m_Name; }
            set { m_Name = value.Truncate(1024); }
        }

        [NHibernate.Mapping.Attributes.Property(Length = 1024)]
        public virtual string Value
        {
            get { return m_Value; }
            set { m_Value = value.Truncate(1024); }
        }

        [NHibernate.Mapping.Attributes.Property]
        public virtual int GroupId
        {
            get { return m_GroupId; }
            set { m_GroupId = value; }
        }

        [NHibernate.Mapping.Attributes.Property(Length = 1024)]
        public virtual string Result
        {
            get { return m_Result; }
            set { m_Result = value.Truncate(1024); }
        }

        /// <summary>
        /// NHibernate needs this parameterless constructor to build instances when loading rows.
        /// </summary>
        public HttpSensor_ParsingData() {}

        public HttpSensor_ParsingData(string pName, string pValue)
        {
            // Assigning through the properties applies the truncation, while GroupId stays 0 and
            // Result stays null.
            Value = pValue;
            Name = pName;
        }
    }
}
