// Stand-in for the ObjectListView library (BrightIdeasSoftware): the delegate types the project assigns
// to columns, lists and trees, and the static labels of the filter menu.
using System.Collections;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	/// <summary>Returns the value a column shows for a model object.</summary>
	public delegate object AspectGetterDelegate(object rowObject);

	/// <summary>Writes a new value of a column back into a model object.</summary>
	public delegate void AspectPutterDelegate(object rowObject, object newValue);

	/// <summary>Turns a column value into the text that is shown.</summary>
	public delegate string AspectToStringConverterDelegate(object value);

	/// <summary>Returns the image of a cell: an index or key into the list's image list, or an Image.</summary>
	public delegate object ImageGetterDelegate(object rowObject);

	/// <summary>Sorts the list by the given column; replaces the list's own sorting.</summary>
	public delegate void SortDelegate(OLVColumn column, SortOrder sortOrder);

	/// <summary>Labels of the column filter menu.</summary>
	public class FilterMenuBuilder
	{
		public static string APPLY_LABEL = "Apply";
		public static string CLEAR_ALL_FILTERS_LABEL = "Clear All Filters";
		public static string FILTERING_LABEL = "Filtering";
		public static string SELECT_ALL_LABEL = "Select All";
	}
}
