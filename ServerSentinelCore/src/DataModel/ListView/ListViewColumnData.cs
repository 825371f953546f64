/*
 * Holds the settings for one list-view column: aspect and display names, description, alignment,
 * the reflected property, a ColumnOrder and a column definition type. Instances sort by
 * AspectName, ignoring case.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Cysaren.DataModel.ListView
{
    public class ListViewColumnData : IComparable
    {
        #region private Attributes

        private string m_AspectName;
        private string m_DisplayName;
        private string m_Description;
        private HorizontalAlignment m_Alignment;
        /// <summary>
        /// Reflected property that backs the column, stored as given.
        /// </summary>
        private PropertyInfo m_Property;
        private ColumnOrder m_Order;
        private Type m_ColumnDefinition;

        #endregion

        #region public Properties

        public string AspectName
        {
            get { return m_AspectName; }
            set { m_AspectName = value; }
        }

        public string DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public HorizontalAlignment Alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }

        public PropertyInfo Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }

        public ColumnOrder Order
        {
            get { return m_Order; }
            set { m_Order = value; }
        }

        public Type ColumnDefinition
        {
            get { return m_ColumnDefinition; }
            set { m_ColumnDefinition = value; }
        }

        #endregion

        #region IComparable

        /// <summary>
        /// Any argument that is not a ListViewColumnData, including null, compares as equal (0) and
        /// so stays unordered.
        /// </summary>
        public int CompareTo(object pData)
        {
            ListViewColumnData lData = pData as ListViewColumnData;

            if (lData == null)
                return 0;

            // Ordinal comparison ignoring case, so "Status" and "status" tie, and a null
            // AspectName sorts before any non-null one.
            return String.Compare(AspectName, lData.AspectName, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        /// <summary>
        /// All seven values are stored exactly as passed, with no validation or defaults.
        /// </summary>
        public ListViewColumnData(string pDisplayName, string pAspectName, 
            string pDescription, Type pColumnDefinition, PropertyInfo pProperty, 
            HorizontalAlignment pAlignment, ColumnOrder pOrder)
	    {
		    DisplayName = pDisplayName;
		    AspectName = pAspectName;
		    Description = pDescription;
		    Property = pProperty;
		    Alignment = pAlignment;
		    ColumnDefinition = pColumnDefinition;
            Order = pOrder;
	    }
    }
}
