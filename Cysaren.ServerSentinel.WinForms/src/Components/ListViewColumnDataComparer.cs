using System.Collections.Generic;
using Cysaren.DataModel.ListView;

namespace Cysaren.ServerSentinel.GUI.Components
{
    /// <summary>
    /// Orders the column data of a sensor data list: by their <see cref="ColumnOrder"/> first, then by aspect name.
    /// </summary>
    public class ListViewColumnDataComparer : IComparer<ListViewColumnData>
    {
        public int Compare(ListViewColumnData pFirst, ListViewColumnData pSecond)
        {
            if (ReferenceEquals(pFirst, pSecond))
                return 0;
            if (pFirst == null)
                return -1;
            if (pSecond == null)
                return 1;

            int lResult = pFirst.Order.CompareTo(pSecond.Order);
            return lResult != 0 ? lResult : pFirst.CompareTo(pSecond);
        }
    }
}
