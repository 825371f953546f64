// Stand-in for the ObjectListView library (BrightIdeasSoftware): the groups of a list (OLVGroup) and the
// parameters they are made from (GroupingParameters).
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	/// <summary>One group of rows: its key, header and the model objects in it.</summary>
	public class OLVGroup
	{
		public OLVGroup(object key, string header)
		{
			Key = key;
			Header = header;
			Contents = new ArrayList();
		}

		public object Key { get; set; }

		public string Header { get; set; }

		/// <summary>The model objects in this group, in the order they are shown.</summary>
		public IList Contents { get; private set; }

		/// <summary>The WinForms group made for this group when the list was built.</summary>
		public ListViewGroup ListViewGroup { get; internal set; }
	}

	/// <summary>What the groups of a list are made from: the column the rows are grouped by and the order of groups and rows.</summary>
	public class GroupingParameters
	{
		public GroupingParameters(ObjectListView olv, OLVColumn groupByColumn, SortOrder groupByOrder, OLVColumn primarySort, SortOrder primarySortOrder)
		{
			ListView = olv;
			GroupByColumn = groupByColumn;
			GroupByOrder = groupByOrder;
			PrimarySort = primarySort;
			PrimarySortOrder = primarySortOrder;
		}

		public ObjectListView ListView { get; private set; }

		public OLVColumn GroupByColumn { get; set; }

		public SortOrder GroupByOrder { get; set; }

		/// <summary>The column the rows inside a group are sorted by; null sorts them by the group column.</summary>
		public OLVColumn PrimarySort { get; set; }

		public SortOrder PrimarySortOrder { get; set; }
	}
}
