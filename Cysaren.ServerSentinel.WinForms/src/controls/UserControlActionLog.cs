/*
 * Filters an action log by an optional date range and a row limit, then reloads the list view.
 * Setting DateFromValid, DateToValid or Limit calls OnFilterChanged, which reloads through
 * RefreshList. DateFrom and DateTo only store rounded bounds and clamp the opposite picker, so
 * changing a date alone does not reload. RefreshList swaps any unchecked bound for a wide default
 * before calling actionListView.Refresh. The constructor applies the default filters while
 * actionListView.Initializing is true, and OnLoad does the first real load unless the control is
 * in the designer.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.Utils;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.GUI.controls
{
    public partial class UserControlActionLog : UserControl
    {
        /// <summary>
        /// Backing field for whether the upper date bound applies; when false, RefreshList uses
        /// DateTime.MaxValue instead of DateTo.
        /// </summary>
        private bool m_DateToValid;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DateToValid
        {
            get { return m_DateToValid; }
            set
            {
                // Every set reloads the list, even when the value is unchanged.
                m_DateToValid = value;
                if (m_DateToValid)
                    datePickerTo.Enabled = true;
                else
                    datePickerTo.Enabled = false;

                OnFilterChanged();
            }
        }


        private bool m_DateFromValid;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DateFromValid
        {
            get { return m_DateFromValid; }
            set
            {
                m_DateFromValid = value;
                if (m_DateFromValid)
                    datePickerFrom.Enabled = true;
                else
                    datePickerFrom.Enabled = false;

                OnFilterChanged();
            }
        }

        private DateTime m_DateTo;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime DateTo
        {
            get { return m_DateTo; }
            set 
            { 
                // Stores the last tick of the chosen day so the whole day is included, e.g. 14:00
                // on a day becomes 23:59:59.9999999 of that same day.
                m_DateTo = value.Date.AddDays(1).AddTicks(-1);

                // Keeps the From picker from going past the end date; no reload happens here.
                datePickerFrom.MaxDate = m_DateTo;
            }
        }

        private DateTime m_DateFrom;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime DateFrom
        {
            get { return m_DateFrom; }
            set 
            { 
                // Truncates to midnight so the whole first day is included.
                m_DateFrom = value.Date; 

                datePickerTo.MinDate = m_DateFrom;
            }
        }

        public bool IsInDesignMode
        {
            get
            {
                // DesignMode is false inside the constructor and in nested controls, so the
                // designer host service and LicenseManager are checked as well.
                if (this.DesignMode)
                    return true;

                if (GetService(typeof(System.ComponentModel.Design.IDesignerHost)) != null)
                    return true;

                return System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime;
            }
        }

        private int m_Limit;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Limit
        {
            get { return m_Limit; }
            set 
            { 
                // A value of -1 stands for unlimited, as set by the combo handler and tested in
                // OnLoad.
                m_Limit = value;
                OnFilterChanged();
            }
        }

        public UserControlActionLog()
        {
            try
            {
                InitializeComponent();

                // Marks the view as initializing while defaults are applied; the finally block
                // resets it even if setup throws.
                actionListView.Initializing = true;

                enumComboBoxLimit.EnumType = typeof(ActionLogLimit);
                enumComboBoxLimit.RemoteResource = RemoteResourceHelper.RemoteResourceInstance;

                //
                // Initialize view with default values.
                datePickerTo.MaxDate = DateTime.Now;
                // Setting Value fires OnDatePickerToValueChanged, so DateTo becomes the end of
                // today.
                datePickerTo.Value = datePickerTo.MaxDate;

                datePickerFrom.MaxDate = DateTime.Now;
                // The From bound defaults to midnight 30 days before today.
                datePickerFrom.Value = DateTime.Now.Date.AddDays(-30);

                // Selecting the default fires SelectedIndexChanged, which sets Limit.
                enumComboBoxLimit.SelectedEnum = ActionLogLimit.Hundred;
            }
            finally
            {
                actionListView.Initializing = false;
            }
        }

        private void OnButtonRefreshClick(object sender, EventArgs e)
        {
            using (new CursorSwitch())
            {
                RefreshList();
            }
        }

        private void OnEnumComboBoxLimitSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            // Numeric text becomes Limit directly. Non-numeric text only sets -1 when Unlimited is
            // selected; otherwise Limit stays unchanged.
            int limit = -1;
            if (!int.TryParse(enumComboBoxLimit.Text , out limit))
            {
                if (((ActionLogLimit)enumComboBoxLimit.SelectedEnum) == ActionLogLimit.Unlimited)
                    Limit = -1;
            }
            else
                Limit = limit;
        }

        private void OnFilterLimitComboBoxKeyUp(object pSender, KeyEventArgs pArgs)
        {
            // Return commits a typed number and ignores non-numeric text; Escape puts the text
            // back to the current Limit.
            if (pArgs.KeyCode == Keys.Return)
            {
                int limit = -1;
                if (int.TryParse(enumComboBoxLimit.Text, out limit))
                    Limit = limit;
            }

            if (pArgs.KeyCode == Keys.Escape)
            {
                enumComboBoxLimit.Text = Limit.ToString(CultureInfo.CurrentCulture);
            }
        }

        private void OnEnumComboBoxLimitKeyDown(object pSender, KeyEventArgs pArgs)
        {
            // Remove the ding if the keys is 'numeric' otherwiese allow them to ding.
            if (RegexHelper.IsKeyNumeric(pArgs.KeyCode))
                pArgs.SuppressKeyPress = false;
            else
                pArgs.SuppressKeyPress = true;
        }


        private void OnDatePickerFromValueChanged(object sender, EventArgs e)
        {
            // Only stores the bound; this picker has no CloseUp handler, so the list reloads on
            // the next filter change, Refresh click or F5.
            DateFrom = datePickerFrom.Value;
        }

        private void OnDatePickerToValueChanged(object pSender, EventArgs pArgs)
        {
            DateTo = datePickerTo.Value;
        }

        private void OnCheckBoxDateFromCheckedChanged(object pSender, EventArgs pArgs)
        {
            // DateFromValid reloads first, then the To picker's lower limit follows the From date,
            // or drops to 1970 when unchecked.
            DateFromValid = checkBoxDateFrom.Checked;
            if (checkBoxDateFrom.Checked)
                datePickerTo.MinDate = datePickerFrom.Value;
            else
                datePickerTo.MinDate = new DateTime(1970, 1,1);
        }

        private void OnCheckBoxDateToCheckedChanged(object pSender, EventArgs pArgs)
        {
            // When unchecked, the From picker may again go up to the current time.
            DateToValid = checkBoxDateTo.Checked;
            if (checkBoxDateTo.Checked)
                datePickerFrom.MaxDate = datePickerTo.Value;
            else
                datePickerFrom.MaxDate = DateTime.Now;
        }

        private void OnFilterChanged()
        {
            using (new CursorSwitch())
            {
                RefreshList();
            }
        }
        private void RefreshList()
        {
            try
            {
                // Disables the filter bar so nothing can change mid-load; the finally block
                // re-enables it even if Refresh throws.
                tableLayoutPanelBotttom.Enabled = false;

                DateTime from = DateFrom;
                if (!DateFromValid)
                    from = ApplicationSettings.DatabaseDateTimeMinValue;

                DateTime to = DateTo;
                if (!DateToValid)
                    to = DateTime.MaxValue;

                using (new CursorSwitch())
                {
                    actionListView.Refresh(Limit, from, to);
                }
            }
            finally
            {
                tableLayoutPanelBotttom.Enabled = true;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                RefreshList();
            }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            if (IsInDesignMode)
                return;

            // With an unlimited limit the user is asked to confirm. Answering No sets Limit to
            // 10000, which reloads on its own, so RefreshList below then loads the list a second
            // time.
            if (Limit == -1)
            {
                if (MessageBox.Show(Resources.LimitToHigh, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                    Limit = 10000;
            }

            RefreshList();
        }

        private void OnDatePickerCloseUp(object sender, EventArgs e)
        {
            // Closing the To picker's calendar reloads with the date just chosen.
            OnFilterChanged();
        }
    }
}
