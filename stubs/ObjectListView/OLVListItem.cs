// Stand-in for the ObjectListView library (BrightIdeasSoftware): OLVListItem, a list row bound to one model object.
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	public class OLVListItem : ListViewItem
	{
		public OLVListItem(object rowObject)
		{
			RowObject = rowObject;
		}

		/// <summary>The model object this row shows.</summary>
		public object RowObject { get; set; }
	}
}
