/*
 * Shows action log entries in an ObjectListView-based list. InitColumns builds seven read-only
 * columns bound to ActionLog properties. Init wires double-click and Return to a modal detail
 * dialog and sorts by creation time, newest first. PostProcessOneRow tints each row by its result
 * when colored mode is on. Refresh replaces the shown rows with whatever GetActionLogs returns for
 * a limit and time range, read through a short-lived NHibernate session, and the Initializing flag
 * lets a caller suppress Refresh while a surrounding form is being set up.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.ServerSentinel.GUI.Components;
using Cysaren.ServerSentinel.GUI.controls;
using Cysaren.ServerSentinel.GUI.Properties;
using NHibernate;

namespace Cysaren.ServerSentinel.GUI.components
{
	public class ActionListView : BaseListView<ActionLog>
	{
		/// <summary>
		/// Backing field for Initializing; while it is true, Refresh returns without touching the
		/// database or the rows.
		/// </summary>
		private bool m_Initializing;

		public bool Initializing
		{
			get { return m_Initializing; }
			set { m_Initializing = value; }
		}

		/// <summary>
		/// Runs for each displayed row after the base class has processed it. Rows whose object is
		/// not an ActionLog keep the base color, and so do all rows when ColoredListViewMode is
		/// off. Result types other than the three listed leave BackColor unchanged.
		/// </summary>
		protected override void PostProcessOneRow(int pRowIndex, int pDisplayIndex, OLVListItem pItem)
		{
			base.PostProcessOneRow(pRowIndex, pDisplayIndex, pItem);

			var logItem = pItem.RowObject as ActionLog;
			if (logItem == null)
				return;

			if (!ListViewSettings.ColoredListViewMode)
				return;

			switch (logItem.ResultType)
			{
				case ActionResultTypes.failed:
					pItem.BackColor = ListViewSettings.SensorDataColorError;
					break;
				case ActionResultTypes.notExecuted:
					pItem.BackColor = ListViewSettings.SensorDataColorWarning;
					break;
				case ActionResultTypes.successful:
					pItem.BackColor = ListViewSettings.SensorDataColorOK;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Kept as a field, unlike the other columns, because Init uses it as the primary sort
		/// column; InitColumns must assign it before Init runs, or the sort column is null.
		/// </summary>
		private OLVColumn m_ColumnTimeStamp;

		public override void InitColumns()
		{
			// Typed wrapper used only to generate aspect getters from the AspectName strings of
			// the columns added below.
			var tlv = new TypedObjectListView<ActionLog>(this);

			m_ColumnTimeStamp = new OLVColumn();
			m_ColumnTimeStamp.AspectName = "CreationTime";
			m_ColumnTimeStamp.Text = Resources.CreationTime;
			m_ColumnTimeStamp.UseInitialLetterForGroup = true;
			m_ColumnTimeStamp.IsEditable = false;
			m_ColumnTimeStamp.Width = 125;
			m_ColumnTimeStamp.MinimumWidth = 125;
			m_ColumnTimeStamp.TextAlign = HorizontalAlignment.Left;

			var columnSensor = new OLVColumn();
			columnSensor.AspectName = "SensorName";
			columnSensor.Text = Resources.SensorName;
			columnSensor.UseInitialLetterForGroup = true;
			columnSensor.IsEditable = false;
			columnSensor.Width = 200;
			columnSensor.MinimumWidth = 200;
			columnSensor.TextAlign = HorizontalAlignment.Left;

			var columnConditionName = new OLVColumn();
			columnConditionName.AspectName = "ConditionName";
			columnConditionName.Text = Resources.MatchedCondition;
			columnConditionName.UseInitialLetterForGroup = true;
			columnConditionName.IsEditable = false;
			columnConditionName.Width = 300;
			columnConditionName.MinimumWidth = 200;
			columnConditionName.TextAlign = HorizontalAlignment.Left;
			// The only column with FillsFreeSpace, so it takes up any extra width when the control
			// is wider than the sum of the column widths.
			columnConditionName.FillsFreeSpace = true;

			var columnActionName = new OLVColumn();
			columnActionName.AspectName = "ActionName";
			columnActionName.Text = Resources.ActionName;
			columnActionName.UseInitialLetterForGroup = true;
			columnActionName.IsEditable = false;
			columnActionName.Width = 200;
			columnActionName.MinimumWidth = 200;
			columnActionName.TextAlign = HorizontalAlignment.Left;

			var columnActionDescription = new OLVColumn();
			columnActionDescription.AspectName = "ActionDescription";
			columnActionDescription.Text = Resources.ActionDescription;
			columnActionDescription.UseInitialLetterForGroup = true;
			columnActionDescription.IsEditable = false;
			columnActionDescription.Width = 300;
			columnActionDescription.MinimumWidth = 200;
			columnActionDescription.TextAlign = HorizontalAlignment.Left;

			var columnType=new OLVColumn();
			columnType.AspectName = "ActionType";
			columnType.Text = Resources.ActionType;
			columnType.IsEditable = false;
			columnType.Width = 300;
			columnType.MinimumWidth = 200;
			columnType.TextAlign = HorizontalAlignment.Left;

			var columnData = new OLVColumn();
			columnData.AspectName = "ResultType";
			columnData.IsEditable = false;
			columnData.Text = Resources.Result;
			columnData.TextAlign = HorizontalAlignment.Left;
			columnData.Width = 100;
			columnData.MinimumWidth = 100;

			// Display order differs from declaration order: time stamp, result, action name,
			// description, type, sensor, condition.
			Columns.AddRange(new ColumnHeader[]{
				m_ColumnTimeStamp,
				columnData,
				columnActionName,
				columnActionDescription,
				columnType,
				columnSensor,
				columnConditionName});

			// Generation comes after AddRange so the columns already exist. The result column's
			// getter is assigned afterwards, so it shows ResultType.GetDisplayName() rather than
			// the raw enum value.
			tlv.GenerateAspectGetters();
			columnData.AspectGetter = delegate(object pRowObject)
				{
					var item = pRowObject as ActionLog;
					return item.ResultType.GetDisplayName();
				};

			// Picks the status icon shown beside the result text: green for successful, red for
			// failed, orange for notExecuted, and no image (null) for any other value.
			columnData.ImageGetter = delegate(object pRow)
				                         {
					                         var messageItem = pRow as ActionLog;
					                         var sensorDataType = messageItem.ResultType;
					                         switch (sensorDataType)
					                         {
						                         case ActionResultTypes.successful:
							                         return Resources.green;
						                         case ActionResultTypes.failed:
							                         return Resources.red;
						                         case ActionResultTypes.notExecuted:
							                         return Resources.orange;
					                         }
					                         return null;
				                         };
		}

		/// <summary>
		/// Hooks double-click and Return to the detail dialog and clears any inherited context
		/// menu. It then sorts by creation time descending so the newest entry is at the top.
		/// </summary>
		protected override void Init()
		{
			base.Init();
			DoubleClick += OnDoubleClick;
			KeyDown += OnKeyDown;
			ContextMenu = null;
			PrimarySortColumn = m_ColumnTimeStamp;
			PrimarySortOrder = SortOrder.Descending;
			Sort(PrimarySortColumn, PrimarySortOrder);
		}

		private void OnDoubleClick(object sender, EventArgs e)
		{
			OpenDetailView();
		}

		private void OnKeyDown(object pSender, KeyEventArgs pArgs)
		{
			// Only Return opens the detail view; all other keys are ignored here.
			if (pArgs.KeyCode != Keys.Return)
				return;

			OpenDetailView();
		}

		private void OpenDetailView()
		{
			// If nothing is selected, or the selection is not an ActionLog, no dialog is shown.
			var log = SelectedObject as ActionLog;
			if (log == null)
				return;

			// Modal dialog; the using block disposes it once ShowDialog returns.
			using (var detailView = new ActionLogDetailView(log))
			{
				detailView.ShowDialog();
			}
		}

		/// <summary>
		/// Refreshs this action history
		/// </summary>
		/// <param name="pLimit">The p limit.</param>
		/// <param name="pFrom">The p from.</param>
		/// <param name="pTo">The p to.</param>
		public void Refresh(int pLimit, DateTime pFrom, DateTime pTo)
		{
			// Four guards skip loading: the Initializing flag, DesignMode, a designer host
			// service, and design-time license usage. Any one of them ends the call with the list
			// unchanged.
			if (Initializing)
				return;

			if (DesignMode)
				return;

			if (GetService(typeof (IDesignerHost)) != null)
				return;

			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				return;

			System.Collections.Generic.List<ActionLog> Logs = null;

			// A session is opened for each call and disposed right after the query, so the rows
			// are filled from the list GetActionLogs already returned.
			using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
			{
				Logs = session.GetActionLogs(pLimit, pFrom, pTo);
			}

			// BeginUpdate and EndUpdate batch the clear and the re-add into one redraw; the old
			// rows are replaced, not merged.
			BeginUpdate();
			ClearObjects();
			AddObjects(Logs);
			EndUpdate();
		}
	}
}
