// Stand-in for the ObjectListView library (BrightIdeasSoftware): ColumnComparer, which orders rows or model
// objects by the values of one column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	public class ColumnComparer : IComparer, IComparer<OLVListItem>, IComparer<object>
	{
		private readonly OLVColumn m_Column;
		private readonly SortOrder m_SortOrder;

		public ColumnComparer(OLVColumn col, SortOrder order)
		{
			m_Column = col;
			m_SortOrder = order;
		}

		public int Compare(object x, object y)
		{
			var itemX = x as OLVListItem;
			var itemY = y as OLVListItem;
			if (itemX != null && itemY != null)
				return Compare(itemX, itemY);

			return CompareModels(x, y);
		}

		public int Compare(OLVListItem x, OLVListItem y)
		{
			return CompareModels(x.RowObject, y.RowObject);
		}

		/// <summary>Compares two model objects by this comparer's column; a descending order reverses the result.</summary>
		public int CompareModels(object x, object y)
		{
			if (m_SortOrder == SortOrder.None || m_Column == null)
				return 0;

			int result = CompareValues(m_Column.GetValue(x), m_Column.GetValue(y));
			return m_SortOrder == SortOrder.Descending ? -result : result;
		}

		/// <summary>Nulls first, strings without case, comparable values by their own order, anything else by its text.</summary>
		public static int CompareValues(object x, object y)
		{
			if (x == null || x == DBNull.Value)
				return (y == null || y == DBNull.Value) ? 0 : -1;
			if (y == null || y == DBNull.Value)
				return 1;

			var stringX = x as string;
			if (stringX != null)
				return string.Compare(stringX, y as string ?? y.ToString(), StringComparison.CurrentCultureIgnoreCase);

			var comparable = x as IComparable;
			if (comparable != null && x.GetType() == y.GetType())
				return comparable.CompareTo(y);

			return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCultureIgnoreCase);
		}
	}
}
