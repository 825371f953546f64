/*
 * Marks a property with list-view column settings that are read through reflection. It carries a
 * column definition type fixed by the constructor, plus a name and a ColumnOrder that can be set
 * afterwards. The static finder returns whatever ReflectionUtils.GetAttribute yields for this
 * attribute type.
 */
using System;
using Cysaren.Utils;
using System.Reflection;

namespace Cysaren.DataModel.ListView
{
    /// <summary>
    /// Atribute for ListViewColumns
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public sealed class ListViewDisplayAttribute : System.Attribute
    {
        private Type m_ColumnDefinion;

        private string m_Name;

        private ColumnOrder m_Order;

        public Type ColumnDefinition
        {
            get { return m_ColumnDefinion; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public ColumnOrder Order
        {
            get{return m_Order;}
            set{m_Order = value;}
        }

        /// <summary>
        /// The column type is the only constructor argument and has no setter, so it cannot change
        /// after the attribute is created.
        /// </summary>
        public ListViewDisplayAttribute(Type ColumnDefinition)
        {
            m_ColumnDefinion = ColumnDefinition;
        }

        public static ListViewDisplayAttribute FindListViewDisplayAttribute(ICustomAttributeProvider pCustomAttributeProvider)
        {
          return ReflectionUtils.GetAttribute<ListViewDisplayAttribute>(pCustomAttributeProvider);
        }
    }
}
