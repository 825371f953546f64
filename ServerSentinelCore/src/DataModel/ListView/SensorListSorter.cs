/*
 * Compares ObjectListView rows by one column in the given sort order. In custom mode the column
 * text is ranked by sensor status: Error 1, Warning 2, Ok 3, anything else 4, so an ascending sort
 * puts errors first. Otherwise it delegates to the library's ColumnComparer.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Properties;
using System.Collections.Generic;
using BrightIdeasSoftware;

namespace Cysaren.DataModel.ListView
{
    public class SensorListSorter : IComparer, IComparer<OLVListItem>
    {
        private OLVColumn m_Column;
        private SortOrder m_SortOrder;
        private bool m_CustomSort;

        public SensorListSorter(OLVColumn pColumn, SortOrder pOrder, bool pCustomSort)
        {
            m_Column = pColumn;
            m_SortOrder = pOrder;
            m_CustomSort = pCustomSort;
        }

        public int Compare(object pX, object pY)
        {
            // Non-generic entry point; both arguments must be OLVListItem, or the cast throws.
            return Compare((OLVListItem)pX, (OLVListItem)pY);
        }

        public int Compare(OLVListItem pX, OLVListItem pY)
        {
            if (m_CustomSort)
            {
                // The column value must not be null here, because ToString is called on it
                // directly.
                string lA = m_Column.GetValue(pX.RowObject).ToString();
                string lB = m_Column.GetValue(pY.RowObject).ToString();

                int lAIndex = IndexOfStatus(lA);
                int lBIndex = IndexOfStatus(lB);
                int lResult = 0;

                if (lAIndex == lBIndex)
                    lResult = 0;
                else if (lAIndex > lBIndex)
                    lResult = 1;
                else if (lAIndex < lBIndex)
                    lResult = -1;

                // Descending flips the sign: Error against Ok gives -1 ascending and 1 descending.
                if (m_SortOrder == SortOrder.Descending)
                    lResult *= -1;

                return lResult;
            }
            else
            {
                // A new ColumnComparer is built for every single comparison.
                ColumnComparer lComparer = new ColumnComparer(m_Column, m_SortOrder);

                return lComparer.Compare(pX, pY);
            }
        }

        /// <summary>
        /// Case-sensitive exact match against the localized resource texts; a null value throws.
        /// </summary>
        public static int IndexOfStatus(string pValue)
        {
            if (pValue.Equals(Cysaren.ServerSentinel.Core.Properties.Resources.Sensor_StatusError))
            {
                return 1;
            }
            else if (pValue.Equals(Cysaren.ServerSentinel.Core.Properties.Resources.Sensor_StatusWarning))
            {
                return 2;
            }
            else if (pValue.Equals(Cysaren.ServerSentinel.Core.Properties.Resources.Sensor_StatusOk))
            {
                return 3;
            }

            return 4;
        }
    }
}
