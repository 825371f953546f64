/*
 * Edits an EventLogFilter in a dialog: InitializeView copies the filter into the checkboxes, lists
 * and comma-separated text boxes, and Save copies the controls back when OK is clicked. Checking
 * or unchecking a log reloads the event source list from the filter's host, with a select-all row
 * at index 0 that toggles every other source. Assigning a new filter clears the controls with
 * ResetView before filling them again. If event IDs cannot be parsed, the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using Cysaren.Diagnostics;
using Cysaren.ExtensionMethods;

namespace Cysaren.DataModel.sensorcontrols
{
	public partial class EventLogFilterConfigurator : Form
	{
		private EventLogFilter m_EventLogFilter;

		public EventLogFilter EventLogFilter
		{
			get
			{
				return m_EventLogFilter;
			}
			set
			{
				// Assigning the same filter again returns early, so the user's current edits are
				// kept.
				if (m_EventLogFilter == value)
					return;

				m_EventLogFilter = value;
				ResetView();
				InitializeView();
			}
		}

		public bool IsInDesignMode
		{
			get
			{
				return (DesignMode || GetService(typeof(System.ComponentModel.Design.IDesignerHost)) != null || LicenseManager.UsageMode == LicenseUsageMode.Designtime);
			}
		}

		/// <summary>
		/// The getter lists the checked levels in a fixed order: FailureAudit, Error, Warning,
		/// Information, SuccessAudit. The setter only ever checks boxes and never unchecks them, so
		/// ResetView must run first to drop earlier state. A value that does not equal one of the
		/// five cases is ignored.
		/// </summary>
		private IList<EventLogEntryType> SelectedEventTypes
		{
			get
			{
				List<EventLogEntryType> ListReturn = new List<EventLogEntryType>();

				if (eventLevelSecurityAuditFailureCheckBox.Checked)
					ListReturn.Add(EventLogEntryType.FailureAudit);

				if (eventLevelErrorCheckBox.Checked)
					ListReturn.Add(EventLogEntryType.Error);

				if (eventLevelWarningCheckBox.Checked)
					ListReturn.Add(EventLogEntryType.Warning);

				if (eventLevelInformationCheckBox.Checked)
					ListReturn.Add(EventLogEntryType.Information);

				if (eventLevelSecurityAuditSuccessCheckBox.Checked)
					ListReturn.Add(EventLogEntryType.SuccessAudit);

				return ListReturn;
			}
			set
			{
				foreach (var eventLogEntryType in value)
				{
					switch (eventLogEntryType)
					{
						case EventLogEntryType.Information:
							eventLevelInformationCheckBox.Checked = true;
							break;
						case EventLogEntryType.Warning:
							eventLevelWarningCheckBox.Checked = true;
							break;
						case EventLogEntryType.Error:
							eventLevelErrorCheckBox.Checked = true;
							break;
						case EventLogEntryType.SuccessAudit:
							eventLevelSecurityAuditSuccessCheckBox.Checked = true;
							break;
						case EventLogEntryType.FailureAudit:
							eventLevelSecurityAuditFailureCheckBox.Checked = true;
							break;
					}
				}
			}
		}

		private readonly string cSelectAll = Cysaren.ServerSentinel.OSLibrary.Properties.Resources.AllEventSources;

		/// <summary>
		/// With no filter given, the dialog starts from an empty filter and lists the logs of the
		/// local machine, ".".
		/// </summary>
		public EventLogFilterConfigurator()
		{
			InitializeComponent();

			this.m_EventLogFilter = new EventLogFilter();

			this.eventLogCheckedListBox.UpdateFromMachine(".");
		}

		public EventLogFilterConfigurator(EventLogFilter pFilter)
		{
			InitializeComponent();

			// In the designer no filter is stored, so m_EventLogFilter stays null and the view is
			// left as designed.
			if (IsInDesignMode)
				return;

			this.m_EventLogFilter = pFilter;
			InitializeView();
		}

		/// <summary>
		/// Logs are loaded and selected before sources are listed, because sources come only from
		/// the selected logs. Sources saved in the filter but not found by exact text are dropped.
		/// </summary>
		private void InitializeView()
		{
			if (this.m_EventLogFilter == null)
				return;

			excludeRadioButton.Checked = m_EventLogFilter.Exclude;

			this.eventLogCheckedListBox.UpdateFromMachine(m_EventLogFilter.Host);
			foreach (var item in this.m_EventLogFilter.EventLogs)
			{
				eventLogCheckedListBox.SelectEventLog(item);
			}

			UpdateEventSourcesList(this.m_EventLogFilter.EventLogs);
			foreach (var item in this.m_EventLogFilter.EventSources)
			{
				ListViewItem sourceItem = eventSourcesListView.Items.OfType<ListViewItem>().FirstOrDefault(x => x.Text == item);
				if (sourceItem != null)
					sourceItem.Checked = true;
			}

			this.SelectedEventTypes = this.m_EventLogFilter.EventTypes;
			this.eventIdTextBox.Text = this.m_EventLogFilter.EventIDs.ToString(@",");
			this.eventCategoryTextBox.Text = this.m_EventLogFilter.EventCategories.ToString(@",");
			this.userTextBox.Text = this.m_EventLogFilter.Usernames.ToString(@",");
			this.computerTextBox.Text = this.m_EventLogFilter.Computers.ToString(@",");
		}

		private void ResetView()
		{
			this.eventLogCheckedListBox.ClearView();
			this.eventSourcesListView.Items.Clear();
			this.eventIdTextBox.Clear();
			this.eventCategoryTextBox.Clear();
			this.userTextBox.Clear();
			eventLevelSecurityAuditFailureCheckBox.Checked = eventLevelErrorCheckBox.Checked = eventLevelWarningCheckBox.Checked = eventLevelInformationCheckBox.Checked = eventLevelSecurityAuditSuccessCheckBox.Checked = false;
		}

		private void Save()
		{
			// Event IDs are parsed before any field is assigned, so a FormatException leaves the
			// filter unchanged. For example, "4624, 4625,," gives [4624, 4625], while "abc"
			// throws.
			List<int> eventIds = this.eventIdTextBox.Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Int32.Parse(x.Trim(), CultureInfo.CurrentCulture)).ToList();
			this.m_EventLogFilter.Exclude = this.excludeRadioButton.Checked;
			this.m_EventLogFilter.EventLogs = this.eventLogCheckedListBox.EventLogsSelected.Select(x => x.Log).ToList();
			this.m_EventLogFilter.EventSources = eventSourcesListView.CheckedItems.OfType<ListViewItem>().Select(x => x.Text).ToList();
			this.m_EventLogFilter.EventTypes = this.SelectedEventTypes;
			this.m_EventLogFilter.EventIDs = eventIds;
			this.m_EventLogFilter.EventCategories = this.eventCategoryTextBox.Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
			this.m_EventLogFilter.Usernames = this.userTextBox.Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
			this.m_EventLogFilter.Computers = this.computerTextBox.Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
		}

		/// <summary>
		/// An empty log list clears the view without querying. A null or empty host falls back to
		/// ".". The select-all row is added only when at least one source is found.
		/// </summary>
		private void UpdateEventSourcesList(IList<string> pLogList)
		{
			eventSourcesListView.BeginUpdate();
			eventSourcesListView.Items.Clear();

			if (pLogList.Count > 0)
			{
				IList<string> sources = EventLogEx.GetSources(String.IsNullOrEmpty(this.m_EventLogFilter == null ? null : this.m_EventLogFilter.Host) ? "." : this.m_EventLogFilter.Host, pLogList.ToArray());

				if (sources.Count > 0)
				{
					eventSourcesListView.Items.Add(cSelectAll);
					foreach (String sParam in sources)
						eventSourcesListView.Items.Add(sParam);
				}
			}
			eventSourcesListView.EndUpdate();
		}

		/// <summary>
		/// Setting Checked on the other rows raises ItemChecked again for each of them. Their index
		/// is never 0, so this does not recurse further.
		/// </summary>
		private void OnEventSourcesListViewItemChecked(object pSender, ItemCheckedEventArgs pEventArgs)
		{
			eventSourcesListView.BeginUpdate();
			if (pEventArgs.Item.Index == 0)
			{
				int lIndex = 1;
				while (lIndex < eventSourcesListView.Items.Count)
				{
					eventSourcesListView.Items[lIndex].Checked = pEventArgs.Item.Checked;
					lIndex++;
				}
			}
			eventSourcesListView.EndUpdate();
		}

		/// <summary>
		/// ItemCheck is raised before the new state is applied, so the handler adds or removes the
		/// toggled log itself. For example, with A checked, checking B lists sources for [A, B].
		/// </summary>
		private void OnLogCheckedListBoxItemCheck(object pSender, ItemCheckEventArgs pEventArgs)
		{
			IList<EventLog> list = this.eventLogCheckedListBox.EventLogsSelected;
			List<string> sList = new List<string>();
			foreach (EventLog item in list)
			{
				sList.Add(item.Log);
			}

			if (pEventArgs.NewValue == CheckState.Checked)
				sList.Add(eventLogCheckedListBox.EventLogs[pEventArgs.Index].Log);

			else if (pEventArgs.NewValue == CheckState.Unchecked)
				sList.Remove(eventLogCheckedListBox.EventLogs[pEventArgs.Index].Log);

			UpdateEventSourcesList(sList);
		}

		/// <summary>
		/// The OK button's DialogResult would close the form. Resetting it to None after a parse
		/// error keeps the dialog open so the IDs can be corrected.
		/// </summary>
		private void OnOkButtonClick(object sender, EventArgs e)
		{
			try
			{
				this.Save();
			}
			catch (FormatException)
			{
				MessageBox.Show(this, "Event IDs must be whole numbers separated by commas.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.DialogResult = DialogResult.None;
			}
		}
	}
}
