/*
 * Edits the settings of a WMI event-log sensor through a checked list of the event logs found on
 * the sensor's host, a property grid showing the latest sensor data, and buttons to reload the
 * logs, inspect data and set a filter. Log names are loaded on a BackgroundWorker, and the list is
 * rebuilt when that worker completes; the first sensor property change, or one named
 * REFRESH_PROPERTY_NAME, starts that load. Checking or unchecking a log rewrites the sensor's
 * '|'-separated TargetInstanceLogFiles, while changes from the sensor flow back by checking each
 * name in LogFiles. SuppressUiChangeEvents and m_IgnoreItemCheck keep these two directions from
 * triggering each other. Sensor data updates arrive through PropertySensorDataChanged and are
 * marshalled onto the UI thread before the grid shows them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;
using System.Globalization;

namespace Cysaren.SensorLibrary.SensorControls
{
	/// <summary>
	/// This UserControl implements the view to the Userinterface for the Settings
	/// of the WMI EventLog Sensor in the ServerSentinel.
	/// </summary>
	public class EditSensorWmiEventLog : EditSensorWmi
	{
		#region Constructors

		public EditSensorWmiEventLog()
		{
			InitializeComponent();
			// The filter button is hidden here, so OnFilterOptionsButtonClick is unreachable
			// unless other code makes it visible again.
			this.filterOptionsButton.Visible = false;

			this.ShowManagementPath = false;
			this.checkedListBoxEventLog1.UpdateFromMachine();
			// Makes the first OnSensorPropertyChanged call start loading the log list for the
			// sensor's host.
			m_RefreshLogs = true;
		} // EditSensorWmiEventLog.

		#endregion

		#region Event Handlers

		private void OnEventLogPropertySensorDataChanged(object pSender, EventArgs pArgs)
		{
			EventHandler lEventHandler = null;
			// BeginInvoke needs a window handle on the host, so the update is dropped while the
			// panel is unparented or its parent has no handle yet.
			if(extendedPanelWmiEventLogOptions.Parent == null) return;
			if(!extendedPanelWmiEventLogOptions.Parent.IsHandleCreated) return;
			Control lHostControl = extendedPanelWmiEventLogOptions.Parent;
			if(lEventHandler == null)
				lEventHandler = delegate
				{
					// The event may be raised off the UI thread, so the grid is updated inside the
					// marshalled delegate, and only when the sensor reports OK.
					if(SentinelObject.SensorData.StatusFlag == DataModel.Sensors.SensorStatus.OK)
						propertyGrid.SelectedObject = SentinelObject.SensorData;
				};
			lHostControl.BeginInvoke(lEventHandler);
		}	// EditSensorWmiEventLog.OnEventLogPropertySensorDataChanged

		protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
		{
			base.OnSensorPropertyChanged(pSender, pArgs);
			ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor lSensor =
				this.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;

			if(lSensor == null) return;

			try
			{
				// Runs once after construction; afterwards the log list is reloaded only for the
				// refresh property name or the refresh button.
				if(m_RefreshLogs)
				{
					UpdateLogFilesForMachine();
					m_RefreshLogs = false;
				}

				if(pArgs.PropertyName == "REFRESH_PROPERTY_NAME")
				{
					UpdateLogFilesForMachine();
					m_RefreshLogs = false;
				}

				// While this is set, OnUserChangeThroughUI returns early, so the checks applied
				// below are not written back to the sensor as user edits; the finally block always
				// clears it.
				base.SuppressUiChangeEvents = true;
				UpdateLogEntriesFromSensor();
                if (pArgs.PropertyName.Equals("TargetInstanceLogFiles"))
				{
					string lTargetInstanceLogFiles = lSensor.TargetInstanceLogFiles;

					foreach(int lIndex in this.checkedListBoxEventLog1.CheckedIndices)
					{
						this.checkedListBoxEventLog1.SetItemChecked(lIndex, false);
					}
					lSensor.TargetInstanceLogFiles = lTargetInstanceLogFiles;
					foreach(string lLogFile in lSensor.LogFiles)
					{
						this.checkedListBoxEventLog1.SelectEventLog(lLogFile);
					}
				}
			}
			finally
			{
				base.SuppressUiChangeEvents = false;
			}
		}	// EditSensorWmiEventLog.OnSensorPropertyChanged

		protected override void OnUserChangeThroughUI(object pSender)
		{
			base.OnUserChangeThroughUI(pSender);
			ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor lSensor =
				this.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;
			if(base.SuppressUiChangeEvents) return;

			if(lSensor == null) return;
			// Host, user, password and domain define which machine's logs are listed. A change to
			// any of them clears the list and the grid and calls EditorDestruct on the sensor, so
			// entries from the old connection are not kept.
			if(pSender == this.m_ComboBoxUncHost ||
				pSender == this.textBoxUsername ||
				pSender == this.textBoxPassword ||
				pSender == this.domainTextBox)
			{
				this.checkedListBoxEventLog1.ClearView();
				lSensor.EditorDestruct();
				this.propertyGrid.SelectedObject = null;
			}
			else if(pSender == this.checkedListBoxEventLog1)
			{
				UpdateLogEntriesInSensor();
			}
		}	// EditSensorWmiEventLog.OnUserChangeThroughUI

		protected override void UpdateControlsState()
		{
			base.UpdateControlsState();
			UpdateLogEntriesFromSensor();
		}	// EditSensorWmiEventLog.UpdateControlsState

		private void UpdateLogEntriesFromSensor()
		{
			ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor lSensor =
				this.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;
			if(lSensor == null) return;
			foreach(string lLogFile in lSensor.LogFiles)
            {
                checkedListBoxEventLog1.SelectEventLog(lLogFile);
            }
		}	// EditSensorWmiEventLog.UpdateLogEntriesFromSensor

		/// <summary>
		/// This method reads the list of log files from the list box and stores a
		/// '|' separated list in the TargetInstanceLogFiles property of the Sensor.
		/// </summary>
		private void UpdateLogEntriesInSensor()
		{
			// Index -1 means no pending change: every selected log is written as it stands.
			UpdateLogEntriesInSensor(-1, CheckState.Indeterminate);
		}	// EditSensorWmiEventLog.UpdateLogEntriesInSensor
		
		/// <summary>
		/// This method reads the list of log files and stores a
		/// '|' separated list in the TargetInstanceLogFiles property of the Sensor.
		/// </summary>
		/// <param name="pIndex">Index specifiying the entry to set the CheckState for.</param>
		/// <param name="pNewValue">New CheckState of the entry at Index pIndex.</param>
		private void UpdateLogEntriesInSensor(int pIndex, CheckState pNewValue)
		{
			ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor lSensor =
				this.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;
			if(lSensor == null) return;
			// ItemCheck fires before the list box changes its state, so EventLogsSelected still
			// holds the old selection and the pending change is applied by hand below.
			string lLogFile = (pIndex >= 0) ? this.checkedListBoxEventLog1.EventLogs[pIndex].Log : null;
				
			string lTargetInstanceLogFiles = string.Empty;

			foreach(EventLog lEventLog in this.checkedListBoxEventLog1.EventLogsSelected)
			{
				string lLog = lEventLog.Log;
				// Drops the log being unchecked. For example, with Application and System selected
				// and System being unchecked, the result is "Application". With index -1, lLogFile
				// is null and nothing is skipped.
				if(lLog.Equals(lLogFile) && pNewValue == CheckState.Unchecked) continue;
				if(string.IsNullOrEmpty(lTargetInstanceLogFiles))
					lTargetInstanceLogFiles += lLog;
				else
					lTargetInstanceLogFiles += '|' + lLog;
			}
			// Adds the log being checked. With Application and System selected and Security being
			// checked, the result is "Application|System|Security"; with nothing selected, it is
			// just "Security".
			if(pIndex >= 0)
			{
				if(pNewValue == CheckState.Checked)
				{
					if(string.IsNullOrEmpty(lTargetInstanceLogFiles))
						lTargetInstanceLogFiles = lLogFile;
					else
						lTargetInstanceLogFiles += '|' + lLogFile;
				}
			}
			lSensor.TargetInstanceLogFiles = lTargetInstanceLogFiles;
		}	// EditSensorWmiEventLog.UpdateLogEntriesInSensor

		/// <summary>
		/// Initiates the refill of the log file list.
		/// </summary>
		private void UpdateLogFilesForMachine()
		{
			// Skips the reload while InvokeUpdateLogFilesForMachine is filling the list
			// synchronously.
			if(m_ItemQueued) return;

			propertyGrid.SelectedObject = null;
			propertyGrid.Refresh();

			// A load already in progress is left to finish and no second run is queued; the wait
			// cursor is reset here because no completion will follow for this request.
			if(this.LoadLogsBackgroundWorker.IsBusy)
			{
				Application.UseWaitCursor = false;
				return;
			}
			this.LoadLogsBackgroundWorker.RunWorkerAsync();
		}	// EditSensorWmiEventLog.UpdateLogFilesForMachine

		#region Background thread logic

		/// <summary>
		/// Provides access to the worker thread in which listing of the event
		/// log names(directories) takes place.
		/// </summary>
		private BackgroundWorker LoadLogsBackgroundWorker
		{
			get
			{
				// Created on first use and wired to its handlers only then, so the handlers are
				// attached once per worker instance.
				if(m_LoadLogsBackgroundWorker == null)
				{
					m_LoadLogsBackgroundWorker = new BackgroundWorker();
					m_LoadLogsBackgroundWorker.WorkerSupportsCancellation = true;
					m_LoadLogsBackgroundWorker.DoWork += LoadLogsBackgroundWorkerDoWork;
					m_LoadLogsBackgroundWorker.RunWorkerCompleted += OnLoadLogsBackgroundWorkerRunWorkerCompleted;
				}
				return m_LoadLogsBackgroundWorker;
			}
			set
			{
				m_LoadLogsBackgroundWorker = value;
			}
		}	// EditSensorWmiEventLog.LoadLogsBackgroundWorker

		/// <summary>
		/// This event is fired when the background worker has done his job.
		/// </summary>
		private void OnLoadLogsBackgroundWorkerRunWorkerCompleted(
			object sender,
			RunWorkerCompletedEventArgs e)
		{
			// Completion runs after DoWork finishes or throws. An exception from DoWork arrives in
			// e.Error, and in that case the list and grid are cleared instead of rebuilt.
			Application.UseWaitCursor = false;
			Exception lErrorMessage = null;
			if(e.Error != null)
			{
				lErrorMessage = e.Error;
				checkedListBoxEventLog1.ClearView();
				propertyGrid.SelectedObject = null;
			}
			else
				checkedListBoxEventLog1.RecreateView();
			
			ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor lSensor =
				this.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;
			
			if(lSensor == null) return;
			// A message box is shown only when loading failed and the control still has a WMI
			// event-log sensor; the text uses the host name and the exception message.
			if(lErrorMessage == null) return;

			MessageBox.Show(
				string.Format(CultureInfo.CurrentCulture,
					ServerSentinel.OSLibrary.Properties.Resources.UnableToLoadTheEventLogsFrom01Reason2,
					lSensor.UncHost,
					Environment.NewLine,
					lErrorMessage.Message),
				ServerSentinel.OSLibrary.Properties.Resources.EventLogsCouldNotBeLoaded,
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}	// EditSensorWmiEventLog.OnLoadLogsBackgroundWorkerRunWorkerCompleted
		
		/// <summary>
		/// This event is fired when the background worker retrieves the
		/// work to perform.
		/// </summary>
		private void LoadLogsBackgroundWorkerDoWork(
			object sender,
			DoWorkEventArgs e)
		{
			ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor lSensor =
				this.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;

			if(lSensor == null) return;
			// Removes two leading backslashes from a UNC host, so "\\server" is passed on as
			// "server"; a null or empty host is passed unchanged.
			string lHostName = lSensor.UncHost;
			if(!string.IsNullOrEmpty(lHostName))
				if(lHostName.StartsWith("\\\\", StringComparison.CurrentCultureIgnoreCase))
					lHostName = lHostName.Substring(2);
			checkedListBoxEventLog1.LoadLogsFromMachine(lHostName);
		}	// EditSensorWmiEventLog.LoadLogsBackgroundWorkerDoWork

		#endregion

		private void SetListBoxItemCheckState(ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor pSensor)
		{
			try
			{
				// Checking items from the sensor's own LogFiles must not raise the ItemCheck
				// rewrite of TargetInstanceLogFiles; the finally block restores normal handling
				// even if a check throws.
				m_IgnoreItemCheck = true;
				foreach(string lLogFile in pSensor.LogFiles)
				{
					this.checkedListBoxEventLog1.SelectEventLog(lLogFile);
				}
			}
			finally
			{
				m_IgnoreItemCheck = false;
			}
		}	// EditSensorWmiEventLog.SetListBoxItemCheckState

		private void InvokeUpdateLogFilesForMachine()
		{
			// Stays set for the whole synchronous update, so a nested UpdateLogFilesForMachine
			// call does nothing until the finally block clears it.
			m_ItemQueued = true;
			string lUncHost = null;
			ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor lSensor =
				this.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;
			// Reads UncHost without a null check on the sensor, so this method assumes a WMI
			// event-log sensor is assigned.
			lUncHost = lSensor.UncHost;
			if(!string.IsNullOrEmpty(lUncHost))
				if(lUncHost.StartsWith("\\\\", StringComparison.CurrentCultureIgnoreCase))
					lUncHost = lUncHost.Substring(2);
			try
			{
				this.checkedListBoxEventLog1.UpdateFromMachine(lUncHost);

				SetListBoxItemCheckState(lSensor);
				UpdateLogEntriesInSensor();
			}
			catch(Exception)
			{
				// A failed update is logged at info level with the host name, and the list is left
				// as the failed call left it.
				logger.InfoFormat(CultureInfo.CurrentCulture,
					"Unable to update the event logs of {0}.",
					lUncHost);
			}
			finally
			{
				m_ItemQueued = false;
			}
		}	// EditSensorWmiEventLog.InvokeUpdateLogFilesForMachine

		#endregion
		
		#region Event Handlers of UI elements

		protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
		{
			base.OnUserChangeThroughUIControl(pSender, pArgs);
		}	// EditSensorWmiEventLog.OnUserChangeThroughUIControl

		private void OnCheckedListBoxEventLogItemCheck(object pSender, ItemCheckEventArgs pArgs)
		{
			// Returns for check changes made by this control itself, such as in
			// SetListBoxItemCheckState, and for re-entry from the update below.
			if(m_IgnoreItemCheck) return;
			try
			{
				ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor lSensor =
					this.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;
				if(lSensor == null) return;
				// The sensor is torn down before its log list changes and initialized again
				// afterwards, so it starts with the new TargetInstanceLogFiles.
				lSensor.EditorDestruct();
				m_IgnoreItemCheck = true;
				
				// Passes the pending index and state because the list box has not yet applied the
				// new check state.
				UpdateLogEntriesInSensor(pArgs.Index, pArgs.NewValue);
				
				lSensor.EditorInitialize();
			}
			finally
			{
				m_IgnoreItemCheck = false;
			}
		}	// EditSensorWmiEventLog.OnCheckedListBoxEventLogItemCheck

		private void OnButtonRefreshClick(object pSender, EventArgs pArgs)
		{
			ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor lSensor =
				this.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;
			if(lSensor == null) return;
			// The wait cursor is turned off again in the worker's completion handler, or at once
			// if a load is already running.
			Application.UseWaitCursor = true;
			lSensor.EditorDestruct();
			lSensor.EditorInitialize();

			UpdateLogFilesForMachine();
		}	// EditSensorWmiEventLog.OnButtonRefreshClick
		
		protected override void OnVisibleChanged(EventArgs pArgs)
		{
			base.OnVisibleChanged(pArgs);
			ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor lSensor = this.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;
			
			if(lSensor == null) return;
			// Removing the handler first keeps repeated visibility changes from adding it twice;
			// it is added back only while the control is visible.
			lSensor.PropertySensorDataChanged -= OnEventLogPropertySensorDataChanged;
			if(this.Visible) lSensor.PropertySensorDataChanged += OnEventLogPropertySensorDataChanged;
		}	// EditSensorWmiEventLog.OnVisibleChanged

		private void OnInspectSensorDataClick(object sender, EventArgs e)
		{
			// Nothing to show until sensor data with an OK status has been placed in the grid.
			if(propertyGrid.SelectedObject == null) return;
			using(ServerSentinel.GUI.HelperForms.SensorDataViewer lSensorDataViewer =
				new ServerSentinel.GUI.HelperForms.SensorDataViewer())
			{
				lSensorDataViewer.SensorData =
					propertyGrid.SelectedObject as ServerSentinel.Core.Sensors.SensorData;
				lSensorDataViewer.ShowDialog();
			}
		}	// EditSensorWmiEventLog.OnInspectSensorDataClick

		private void OnFilterOptionsButtonClick(object sender, EventArgs e)
		{
			Cysaren.DataModel.EventLogFilter lFilter;
			ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor lSensor;
			using(Cysaren.DataModel.sensorcontrols.EventLogFilterConfigurator lConfigurator = new Cysaren.DataModel.sensorcontrols.EventLogFilterConfigurator())
			{
				// On cancel the sensor's EventQuery is left untouched.
				if(lConfigurator.ShowDialog() != DialogResult.OK) return;
				lFilter = lConfigurator.EventLogFilter;
				lSensor = this.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;

				lSensor.EditorDestruct();
				// The query built from the chosen filter replaces EventQuery between
				// EditorDestruct and EditorInitialize, so the sensor restarts with it.
				lSensor.EventQuery = lFilter.CreateWMIQuery();
				lSensor.EditorInitialize();
			}
		}	// EditSensorWmiEventLog.OnFilterOptionsButtonClick

		#endregion

		#region Dattemsteller(Clean-up)

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorWmiEventLog));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            this.toolTipSkeleton = new System.Windows.Forms.ToolTip(this.components);
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.inspectDataButton = new System.Windows.Forms.Button();
            this.extendedPanelWmiEventLogOptions = new Forms.ExtendedPanel();
            this.filterOptionsButton = new System.Windows.Forms.Button();
            this.labelEventLogsMonitor = new System.Windows.Forms.Label();
            this.checkedListBoxEventLog1 = new Utils.Forms.CheckedListBoxEventLog(this.components);
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.labelMostRecentEvent = new System.Windows.Forms.Label();
            this.extendedPanelWmiEventLogOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRefresh
            // 
            resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
            this.buttonRefresh.BackgroundImage = Cysaren.ServerSentinel.OSLibrary.Properties.Resources.reload_16;
            this.buttonRefresh.FlatAppearance.BorderSize = 0;
            this.buttonRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonRefresh.Name = "buttonRefresh";
            this.toolTipSkeleton.SetToolTip(this.buttonRefresh, resources.GetString("buttonRefresh.ToolTip"));
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.OnButtonRefreshClick);
            // 
            // inspectDataButton
            // 
            resources.ApplyResources(this.inspectDataButton, "inspectDataButton");
            this.inspectDataButton.FlatAppearance.BorderSize = 0;
            this.inspectDataButton.Name = "inspectDataButton";
            this.toolTipSkeleton.SetToolTip(this.inspectDataButton, resources.GetString("help.ToolTip"));
            this.inspectDataButton.UseVisualStyleBackColor = true;
            this.inspectDataButton.Click += new System.EventHandler(this.OnInspectSensorDataClick);
            // 
            // extendedPanelWmiEventLogOptions
            // 
            this.extendedPanelWmiEventLogOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelWmiEventLogOptions.BufferPaintCornerStyle = Forms.CornerStyle.All;
            this.extendedPanelWmiEventLogOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelWmiEventLogOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelWmiEventLogOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelWmiEventLogOptions.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelWmiEventLogOptions, "extendedPanelWmiEventLogOptions");
            this.extendedPanelWmiEventLogOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelWmiEventLogOptions.Controls.Add(this.filterOptionsButton);
            this.extendedPanelWmiEventLogOptions.Controls.Add(this.labelEventLogsMonitor);
            this.extendedPanelWmiEventLogOptions.Controls.Add(this.checkedListBoxEventLog1);
            this.extendedPanelWmiEventLogOptions.Controls.Add(this.inspectDataButton);
            this.extendedPanelWmiEventLogOptions.Controls.Add(this.propertyGrid);
            this.extendedPanelWmiEventLogOptions.Controls.Add(this.labelMostRecentEvent);
            this.extendedPanelWmiEventLogOptions.Controls.Add(this.buttonRefresh);
            this.extendedPanelWmiEventLogOptions.cornerSquare = 13;
            this.extendedPanelWmiEventLogOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelWmiEventLogOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelWmiEventLogOptions.graphicPath = graphicsPath1;
            this.extendedPanelWmiEventLogOptions.Name = "extendedPanelWmiEventLogOptions";
            this.extendedPanelWmiEventLogOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelWmiEventLogOptions.regionPath = graphicsPath2;
            // 
            // filterOptionsButton
            // 
            resources.ApplyResources(this.filterOptionsButton, "filterOptionsButton");
            this.filterOptionsButton.Name = "filterOptionsButton";
            this.filterOptionsButton.UseVisualStyleBackColor = true;
            this.filterOptionsButton.Click += new System.EventHandler(this.OnFilterOptionsButtonClick);
            // 
            // labelEventLogsMonitor
            // 
            resources.ApplyResources(this.labelEventLogsMonitor, "labelEventLogsMonitor");
            this.labelEventLogsMonitor.Name = "labelEventLogsMonitor";
            // 
            // checkedListBoxEventLog1
            // 
            resources.ApplyResources(this.checkedListBoxEventLog1, "checkedListBoxEventLog1");
            this.checkedListBoxEventLog1.CheckOnClick = true;
            this.checkedListBoxEventLog1.FormattingEnabled = true;
            this.checkedListBoxEventLog1.Name = "checkedListBoxEventLog1";
            this.checkedListBoxEventLog1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnCheckedListBoxEventLogItemCheck);
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.propertyGrid.CommandsActiveLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.propertyGrid.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
            this.propertyGrid.CommandsLinkColor = System.Drawing.SystemColors.ActiveCaption;
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // labelMostRecentEvent
            // 
            resources.ApplyResources(this.labelMostRecentEvent, "labelMostRecentEvent");
            this.labelMostRecentEvent.Name = "labelMostRecentEvent";
            // 
            // EditSensorWmiEventLog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelWmiEventLogOptions);
            this.Name = "EditSensorWmiEventLog";
            this.Controls.SetChildIndex(this.extendedPanelWmiEventLogOptions, 0);
            this.extendedPanelWmiEventLogOptions.ResumeLayout(false);
            this.extendedPanelWmiEventLogOptions.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#region Member variables

		/// <summary>
		/// Set only during InvokeUpdateLogFilesForMachine to block a second reload.
		/// </summary>
		private bool m_ItemQueued;
		/// <summary>
		/// True from construction until the first sensor property change has started loading the
		/// log list.
		/// </summary>
		private bool m_RefreshLogs;
		/// <summary>
		/// Set while this control changes check states itself, so that ItemCheck does not rewrite
		/// the sensor.
		/// </summary>
		private bool m_IgnoreItemCheck;
		/// <summary>
		/// Cached result of SentinelControls, built on first access.
		/// </summary>
		private Control[] m_SentinelControls;
		private System.ComponentModel.BackgroundWorker m_LoadLogsBackgroundWorker;
		private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(EditSensorWmiEventLog));
		#endregion

        #region UI-elements

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTipSkeleton;
        private Forms.ExtendedPanel extendedPanelWmiEventLogOptions;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.Label labelMostRecentEvent;
        private System.Windows.Forms.Label labelEventLogsMonitor;
        private Utils.Forms.CheckedListBoxEventLog checkedListBoxEventLog1;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Button inspectDataButton;
        private System.Windows.Forms.Button filterOptionsButton;

        #endregion

		#endregion

		#region Properties

		public override Control[] SentinelControls{
			get
			{
				if(m_SentinelControls == null)
				{
					// Copies the base controls and appends the options panel; for example, 3 base
					// controls give an array of 4 with the panel last. The base list is read only
					// on the first access.
					m_SentinelControls = new Control[base.SentinelControls.Length + 1];
					Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
					m_SentinelControls[m_SentinelControls.Length - 1] = this.extendedPanelWmiEventLogOptions;
				}
				return m_SentinelControls;
			}
		}	// EditSensorWmiEventLog.SentinelControls

		public override ServerSentinel.Core.Sensors.Sensor SentinelObject
		{
			get { return base.SentinelObject; }
			set
			{
				ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor lSensor =
					base.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;
				// Unsubscribes from the previous sensor so it stops updating this control's grid
				// after being replaced.
				if(lSensor != null)
				{
					lSensor.PropertySensorDataChanged -= this.OnEventLogPropertySensorDataChanged;
				}

				base.SentinelObject = value;
				// Clears data shown for the previous sensor; the grid fills again when the new
				// sensor raises PropertySensorDataChanged with an OK status.
				propertyGrid.SelectedObject = null;
				lSensor = base.SentinelObject as ServerSentinel.OSLibrary.Sensors.WmiEventLogSensor;

				if(lSensor != null)
				{
					lSensor.PropertySensorDataChanged += OnEventLogPropertySensorDataChanged;
				}
			}
		}	// EditSensorWmiEventLog.SentinelObject
		
		#endregion
	}	// EditSensorWmiEventLog
}	// Cysaren.SensorLibrary.SensorControls
