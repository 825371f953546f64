using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace Cysaren.Utils.Forms
{
    /// <summary>
    /// Checked list of the event logs of a machine. <see cref="LoadLogsFromMachine"/> reads the logs
    /// (also from a worker thread), <see cref="RecreateView"/> shows them; <see cref="UpdateFromMachine(string)"/>
    /// does both.
    /// </summary>
    public class CheckedListBoxEventLog : CheckedListBox
    {
        private readonly List<EventLog> m_EventLogs = new List<EventLog>();

        public CheckedListBoxEventLog()
        {
        }

        public CheckedListBoxEventLog(IContainer pContainer) : this()
        {
            if (pContainer != null)
                pContainer.Add(this);
        }

        /// <summary>
        /// The logs shown, in item order.
        /// </summary>
        [Browsable(false)]
        public IList<EventLog> EventLogs
        {
            get { return m_EventLogs; }
        }

        /// <summary>
        /// The logs whose items are checked.
        /// </summary>
        [Browsable(false)]
        public IList<EventLog> EventLogsSelected
        {
            get
            {
                List<EventLog> lSelected = new List<EventLog>();
                foreach (int lIndex in CheckedIndices)
                {
                    if (lIndex < m_EventLogs.Count)
                        lSelected.Add(m_EventLogs[lIndex]);
                }
                return lSelected;
            }
        }

        /// <summary>
        /// Reads and shows the logs of the local machine.
        /// </summary>
        public void UpdateFromMachine()
        {
            UpdateFromMachine(".");
        }

        /// <summary>
        /// Reads and shows the logs of the machine.
        /// </summary>
        public void UpdateFromMachine(string pMachineName)
        {
            LoadLogsFromMachine(pMachineName);
            RecreateView();
        }

        /// <summary>
        /// Reads the logs of the machine without touching the items; call <see cref="RecreateView"/> to show them.
        /// </summary>
        public void LoadLogsFromMachine(string pMachineName)
        {
            EventLog[] lLogs = EventLog.GetEventLogs(string.IsNullOrEmpty(pMachineName) ? "." : pMachineName);
            lock (m_EventLogs)
            {
                m_EventLogs.Clear();
                m_EventLogs.AddRange(lLogs);
            }
        }

        /// <summary>
        /// Shows the logs read last, unchecked.
        /// </summary>
        public void RecreateView()
        {
            BeginUpdate();
            try
            {
                Items.Clear();
                lock (m_EventLogs)
                {
                    // Sorted by the shown name as a sorted list box sorts, so the item order stays the order of EventLogs.
                    m_EventLogs.Sort((pLeft, pRight) => string.Compare(DisplayName(pLeft), DisplayName(pRight), StringComparison.CurrentCulture));
                    foreach (EventLog lLog in m_EventLogs)
                        Items.Add(DisplayName(lLog));
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Removes all logs and items.
        /// </summary>
        public void ClearView()
        {
            lock (m_EventLogs)
                m_EventLogs.Clear();
            Items.Clear();
        }

        /// <summary>
        /// Checks the item of the log with the given name.
        /// </summary>
        public void SelectEventLog(string pLogName)
        {
            for (int i = 0; i < m_EventLogs.Count && i < Items.Count; i++)
            {
                if (string.Equals(m_EventLogs[i].Log, pLogName, StringComparison.OrdinalIgnoreCase))
                    SetItemChecked(i, true);
            }
        }

        private static string DisplayName(EventLog pLog)
        {
            try
            {
                string lName = pLog.LogDisplayName;
                return string.IsNullOrEmpty(lName) ? pLog.Log : lName;
            }
            catch (Exception)
            {
                return pLog.Log;
            }
        }
    }
}
