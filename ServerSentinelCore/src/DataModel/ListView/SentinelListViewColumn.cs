/*
 * Extends OLVColumn with four plain stored flags: grouping and sorting start enabled, while
 * locking and the status-flag icon start disabled.
 */
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace Cysaren.DataModel.ListView
{
    public class SentinelListViewColumn : OLVColumn
    {
        private bool m_AllowGrouping = true;
        private bool m_AllowLocking;
        private bool m_AllowSorting = true;
        private bool m_StatusFlagIcon;

        public bool AllowGrouping
        {
            get { return m_AllowGrouping; }
            set { m_AllowGrouping = value; }
        }

        public bool AllowLocking
        {
            get { return m_AllowLocking; }
            set { m_AllowLocking = value; }
        }

        public bool AllowSorting
        {
            get { return m_AllowSorting; }
            set { m_AllowSorting = value; }
        }

        public bool StatusFlagIcon
        {
            get { return m_StatusFlagIcon; }
            set { m_StatusFlagIcon = value; }
        }
    }
}
