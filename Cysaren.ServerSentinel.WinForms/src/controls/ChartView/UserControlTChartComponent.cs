/*
 * Hosts a chart of the sensor data selected in ConfiguredObjects and wires the toolbar, context
 * menu, mouse and keyboard to it. RefreshChartView builds a TChartPresenter from a content factory
 * chosen by the data's runtime type, loads the series, applies saved per-sensor series visibility
 * and redraws; most toolbar handlers then flip a flag on that presenter and ask it to redraw
 * regions or the zero baseline. Mouse moves snap to data points, write the values under the cursor
 * to the application status line and record the index that SensorDataUnderCursor and the context
 * menu use. Print, clipboard copy and image export all wrap output in SetExportPreferences and
 * RestoreFromExport, which share saved header and gradient state through fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Cysaren.ComponentModel;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.Model;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Export;
using Steema.TeeChart.Printing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using Brush = System.Drawing.Brush;


namespace Cysaren.ServerSentinel.GUI.Controls.ChartView
{
	public partial class UserControlTChartComponent : UserControl, IDisplayChart
	{
		#region Fields

		Sensor m_CurrentSensor;
		bool m_HeaderVisible;
		/// <summary>
		/// Holds the panel gradient visibility from before SetExportPreferences, so
		/// RestoreFromExport can put it back; together with m_HeaderVisible it is only meaningful
		/// between those two calls.
		/// </summary>
		bool m_GradientVisible;
		/// <summary>
		/// Position recorded on mouse down; OnChartMouseUp compares against it to tell a click from
		/// a drag.
		/// </summary>
		Point m_MouseDownPoint;
		/// <summary>
		/// Index into the first series of the point last snapped to under the mouse; -1 means no
		/// point, which makes SensorDataUnderCursor return null.
		/// </summary>
		int m_DataIndexUnderCursor = -1;
		TChartPresenter m_ChartPresenter;
		CursorTool m_CursorTool;
		SensorDataChartContentFactoryTChart m_ChartContentFactory;
		/// <summary>
		/// One dialog instance reused across refreshes, so the Visible check in RefreshChartView
		/// can stop a second copy opening while one is shown.
		/// </summary>
		RemindMeLater dialog = new RemindMeLater();

		#endregion Fields

		#region Properties

		protected TChartPresenter ChartPresenter
		{
		    get { return m_ChartPresenter; }
		}

		protected CursorTool CursorTool
		{
		    get
		    {
                // Created on first access, then attached to the chart as a vertical cursor that
                // follows the mouse across all series; reading this property is enough to add the
                // tool.
                if (m_CursorTool == null)
                {
                    m_CursorTool = new CursorTool();
                    tChart1.Tools.Add(m_CursorTool);
                    m_CursorTool.FollowMouse = true;
                    m_CursorTool.Style = CursorToolStyles.Vertical;
                    m_CursorTool.ScopeStyle = ScopeCursorStyle.AllSeries;
                }
                return m_CursorTool;
		    }
		}

		protected SensorDataChartContentFactoryTChart ChartContentFactory
		{
		    get { return m_ChartContentFactory; }
		}

        public TChart Chart
        {
            get { return tChart1; }
        }

        /// <summary>
        /// Shared, unfiltered collection from ConfiguredObjects; RefreshChartView feeds it to the
        /// presenter and compares its count against the row limit.
        /// </summary>
        private static SortableBindingList<SensorData> SensorDataCollection
        {
            get { return ConfiguredObjects.Instance.SensorDataCollection; }
        }

        protected int DataIndexUnderCursor
        {
            get { return m_DataIndexUnderCursor; }
            set { m_DataIndexUnderCursor = value; }
        }

        #endregion Properties

        #region Construction

        public UserControlTChartComponent()
        {
            InitializeComponent();
            
            // Both the chart and the control get the wheel handler, so scrolling zooms whichever
            // of the two has focus.
            if (SystemInformation.NativeMouseWheelSupport)
            {
                tChart1.MouseWheel += OnChartMouseWheel;
                MouseWheel += OnChartMouseWheel;
            }
            tChart1.Legend.Color = Color.Transparent;
            tChart1.Legend.Transparent = true;

        }

        #endregion Construction

        /// <summary>
        /// Shared by both zoom buttons and the Ctrl shortcuts: the sender picks the percentage, 110
        /// for zoom in, 90 for zoom out, and any other sender gives 100. Zoom is horizontal only,
        /// after which the zero-baseline setting is pushed to the presenter again and reapplied.
        /// </summary>
        void OnToolStripButtonZoomClick(object pSender, EventArgs pArgs)
        {
            if (ChartPresenter == null)
                return;
            Zoom activeZoom = tChart1.Zoom;
            activeZoom.Direction = ZoomDirections.Horizontal;
            int zoomPercent = 100;
            if (pSender == toolStripButtonZoomOut)
                zoomPercent -= 10;
            else if (pSender == toolStripButtonZoomIn)
                zoomPercent += 10;
            activeZoom.ZoomPercent(zoomPercent);
            ChartPresenter.ShowZeroAsMinimum = toolStripButtonZero.Checked;

            ChartPresenter.UpdateZeroAsMinimum();
        }

        void OnToolStripButtonZoomUndoClick(object pSender, EventArgs pArgs)
        {
            tChart1.Zoom.Undo();
        }

        void OnToolStripButtonView3DClick(object pSender, EventArgs pArgs)
        {
            tChart1.Aspect.View3D = toolStripButtonView3D.Checked;
        }

        void OnToolStripButtonOptionsClick(object pSender, EventArgs pArgs)
        {
            ShowChartOptions();
        }

        /// <summary>
        /// The button toggles its own Checked state here, then the presenter is told whether the
        /// value axis should start at zero.
        /// </summary>
        void OnToolStripButtonZeroClick(object pSender, EventArgs pArgs)
        {
            if (ChartPresenter == null) return;
            toolStripButtonZero.Checked = !toolStripButtonZero.Checked;
            ChartPresenter.ShowZeroAsMinimum = toolStripButtonZero.Checked;
            ChartPresenter.UpdateZeroAsMinimum();
        }

        /// <summary>
        /// Toggles the button by hand and has the presenter redraw its rectangle regions with or
        /// without error regions; the same redraw serves the weekend toggle below.
        /// </summary>
        void OnToolStripButtonShowErrorRegionsClick(object pSender, EventArgs pArgs)
        {
            if (ChartPresenter == null) return;
            toolStripButtonShowErrorRegions.Checked = !toolStripButtonShowErrorRegions.Checked;
            ChartPresenter.ShowErrorRegions = toolStripButtonShowErrorRegions.Checked;
            ChartPresenter.UpdateRectangleRegions();
        }

        void OnToolStripButtonShowWeekendsClick(object pSender, EventArgs pArgs)
        {
            if (ChartPresenter == null) return;
            toolStripButtonShowWeekends.Checked = !toolStripButtonShowWeekends.Checked;
            ChartPresenter.ShowWeekends = toolStripButtonShowWeekends.Checked;
            ChartPresenter.UpdateRectangleRegions();
        }

        void OnChartSaveClick(object pSender, EventArgs pArgs)
        {
            // When WatchConfig reports initialization finished, both save controls are disabled
            // and nothing is exported; otherwise the save dialog and export run.
            if (WatchConfig.Instance.InitializationFinished)
            {
                toolStripButtonSaveChart.Enabled = chartSaveToolStripMenuItem.Enabled = false;
                return;
            }
            ExportChartAsImage();
        }

        void OnCopyChartToClipboardClick(object sender, EventArgs e)
        {
            if (WatchConfig.Instance.InitializationFinished)
            {
                toolStripButtonCopyChartToClipboard.Enabled = chartCopyToClipboardToolStripMenuItem.Enabled = false;
                return;
            }
            // Header text and white background are applied only for the copy and reverted straight
            // after, so the on-screen chart keeps its look.
            Sensor sensorFilter = ConfiguredObjects.Instance.SensorDataFilter;
            SetExportPreferences(tChart1, sensorFilter, DetermineTimePeriod());
            tChart1.Export.Image.Bitmap.CopyToClipboard();
            RestoreFromExport(tChart1);
        }

        void OnMenuPrintClick(object pSender, EventArgs pArgs)
        {
            Print();
        }

        void OnChartShowInRawViewToolStripMenuItemClick(object pSender, EventArgs pArgs)
        {
            // Does nothing when no data point is under the cursor; otherwise raises
            // SwitchToRawDataView with the matching record.
            if (SensorDataUnderCursor == null)
                return;
            OnSwitchToRawDataView(this, SensorDataUnderCursor);
        }

        void OnContextMenuSensorDataChartViewOpening(object pSender, CancelEventArgs pArgs)
        {
            // Without a selected sensor the menu is cancelled and not shown; otherwise the
            // raw-view entry is enabled only when the cursor is over a known record.
            if (ConfiguredObjects.Instance.SensorDataFilter == null)
            {
                pArgs.Cancel = true;
                return;
            }
            chartShowInRawViewToolStripMenuItem.Enabled = SensorDataUnderCursor != null;
        }

        static void ShowChartOptions()
        {
        }

        #region Events

        public event SwitchToRawDataViewEventHandler SwitchToRawDataView;

        #endregion Events

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between check
        /// and call can't cause a null invocation.
        /// </summary>
        void OnSwitchToRawDataView(object pSender, SensorData pArgs)
        {
            SwitchToRawDataViewEventHandler handler = SwitchToRawDataView;
            if (handler != null)
                handler(pSender, pArgs);
        }

        public SensorData SensorDataUnderCursor
        {
            // Maps the cursor index to an x value of the first series, converts it to a DateTime
            // and returns the first record in the shared collection whose CheckTime equals it
            // exactly; an index past the end of the x values is caught and gives null.
            get
            {
                if (DataIndexUnderCursor < 0) 
                    return null;
                DateTime time;
                try
                {
                    time = Steema.TeeChart.Utils.DateTime(tChart1.Series[0].XValues[DataIndexUnderCursor]);
                    foreach (SensorData data in ConfiguredObjects.Instance.SensorDataCollection)
                    {
                        if (data.CheckTime.Equals(time))
                            return data;
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Legend checkboxes toggle series visibility, so each legend click persists the new
        /// visibility and redraws regions to match the visible series.
        /// </summary>
        void OnChartClickLegend(object pSender, MouseEventArgs pArgs)
        {
            SaveChartDataConfig();
            ChartPresenter.UpdateRectangleRegions();
        }

        void OnChartMouseClick(object pSender, MouseEventArgs pArgs)
        {
        }

        /// <summary>
        /// The cursor tool is detached while a button is held and added back in OnChartMouseUp.
        /// </summary>
        void OnChartMouseDown(object pSender, MouseEventArgs pArgs)
        {
            m_MouseDownPoint = pArgs.Location;
            tChart1.Tools.Remove(CursorTool);
        }

        void OnChartMouseUp(object pSender, MouseEventArgs pArgs)
        {
            // Straight-line drag distance in pixels; under 2 counts as a click. A move of (1,1)
            // gives about 1.41 and opens the menu on right click, while (2,0) gives exactly 2 and
            // does not.
            Point drag = new Point(pArgs.Location.X - m_MouseDownPoint.X, pArgs.Location.Y - m_MouseDownPoint.Y);
            double dist = Math.Sqrt(drag.X * drag.X + drag.Y * drag.Y);
            if (dist < 2)
            {
                if (pArgs.Button == MouseButtons.Right)
                    contextMenuSensorDataChartView.Show(tChart1, pArgs.Location);
            }
            tChart1.Tools.Add(CursorTool);
        }

        /// <summary>
        /// Each wheel notch zooms horizontally by 5 percent: a positive Delta gives 105, zero or
        /// negative gives 95. Empty charts are skipped, then the zero-baseline setting is reapplied
        /// as with the buttons.
        /// </summary>
        void OnChartMouseWheel(object pSender, MouseEventArgs pArgs)
        {
            if (tChart1.Series.Count == 0)
                return;

            Zoom activeZoom = tChart1.Zoom;
            activeZoom.Direction = ZoomDirections.Horizontal;
            double percentZoom = 100 + (pArgs.Delta > 0 ? 1 : -1) * 5;
            activeZoom.ZoomPercent(percentZoom);
            ChartPresenter.ShowZeroAsMinimum = toolStripButtonZero.Checked;

            ChartPresenter.UpdateZeroAsMinimum();
        }

        void OnChartMouseMove(object pSender, MouseEventArgs pArgs)
        {
            // Right-button moves and positions outside the plot area, bounded by the left axis,
            // the bottom axis end, the top axis and the bottom axis, leave the status text and
            // cursor index unchanged.
            if (pArgs.Button == MouseButtons.Right)
                return;

            if (tChart1.Series.Count == 0)
                return;

            Axes axes = tChart1.Axes;
            if (pArgs.X < axes.Left.Position)
                return;
            if (pArgs.X > axes.Bottom.IEndPos)
                return;
            if (pArgs.Y < axes.Top.Position)
                return;
            if (pArgs.Y > axes.Bottom.Position)
                return;

            StringBuilder legend = new StringBuilder();
            // Snap is forced on so SnapToPoint returns the nearest point index, and the previous
            // setting is put back after the loop.
            bool snap = CursorTool.Snap;
            CursorTool.Snap = true;

            Series series = tChart1.Series[0];
            bool first = true;
            for (int i = 0; i < tChart1.Series.Count; i++)
            {
                series = tChart1.Series[i];
                if (series == null)
                    continue;
                if (!series.Active)
                    continue;
                // Each active series is snapped in turn; series with no point near the cursor or
                // not of type FormattedLineTChart add nothing to the status text.
                CursorTool.Series = series;
                int index = CursorTool.SnapToPoint();
                if (index < 0)
                    continue;

                FormattedLineTChart line = series as FormattedLineTChart;
                if (line == null)
                    continue;
                if (line != null)
                    line.ShowUnitAtSeriesIndex = line.FirstDisplayedIndex() + 4 * i;
                // Only the first contributing series adds the time prefix and sets
                // DataIndexUnderCursor; later series are joined with a comma, giving text like
                // time, then name: value unit, name: value unit.
                if (first)
                {
                    index = CursorTool.SnapToPoint();
                    if (index >= 0 && index < series.Count)
                    {
                        legend.Append(string.Format(CultureInfo.CurrentCulture, Resources.UserControlAnalyzeSensorDataValuesUnderCursor1, DateTime.FromOADate(series[index].X)));
                        DataIndexUnderCursor = index;
                        legend.Append(" ");
                    }
                    else
                    {
                        DataIndexUnderCursor = -1;
                        legend.Append(Resources.UserControlAnalyzeSensorDataValuesUnderCursor2);
                    }
                }
                else
                {
                    legend.Append(", ");
                }
                first = false;
                string unit = string.Empty;
                if (line.PropertyInfo != null)
                    unit = ChartViewHelper.GetUnit(line.PropertyInfo);
                legend.Append(line.PropertyInformation.ToString());
                legend.Append(": ");
                legend.Append(series[index].Y);
                legend.Append(unit);
            }

            CursorTool.Snap = snap;
            ApplicationStatus.Instance.Message = legend.ToString();
        }

        void SetExportPreferences(TChart pImageChart, Sensor pSensor, string pTimePeriod)
        {
            // Remembers header and gradient visibility in fields before switching on a three-line
            // header of sensor name, description and time period on a white background;
            // RestoreFromExport must be called afterwards.
            m_HeaderVisible = pImageChart.Header.Visible;
            m_GradientVisible = pImageChart.Panel.Gradient.Visible;
            pImageChart.Header.Visible = true; // for title
            pImageChart.Header.Color = Color.White;
            pImageChart.Header.Transparent = false;
            pImageChart.Header.Font.Bold = false;
            pImageChart.Header.Font.Brush.Color = Color.Black;
            pImageChart.Header.Font.Size = 10;
            pImageChart.Header.Lines = new[] {pSensor.Name, pSensor.Description, pTimePeriod};
            pImageChart.Panel.Gradient.Visible = true;
            pImageChart.Panel.Gradient.EndColor = Color.White;
            pImageChart.Panel.Gradient.StartColor = Color.White;
        }

        void RestoreFromExport(TChart pImageChart)
        {
            // Only header visibility, gradient visibility and header lines are put back; the
            // header colours, font and gradient colours set for export stay as set.
            pImageChart.Header.Visible = m_HeaderVisible;
            pImageChart.Panel.Gradient.Visible = m_GradientVisible;
            pImageChart.Header.Lines = new string[]{};
        }

        string DetermineTimePeriod()
        {
            // Formats the visible time span into the export header; if reading the x values throws
            // IndexOutOfRangeException, an empty string is used instead.
            DateTime earliest, latest;
            try
            {
                DetermineEarliestAndLatestVisibleTime(out earliest, out latest);
                return string.Format(CultureInfo.CurrentCulture, Resources.UserControlAnalyzeSensorExportImageDataFromTo, earliest, latest);
            }
            catch (IndexOutOfRangeException)
            {
                return string.Empty;
            }
        }

        void DetermineEarliestAndLatestVisibleTime(out DateTime pEarliest, out DateTime pLatest)
        {
            // With no active series the loop finds nothing, so series 0 is used with both indexes
            // 0 and the period collapses to its first time; with no series at all both times are
            // now.
            int earliest = 0;
            int latest = 0;
            Series firstActiveSeries;
            if (tChart1.Series.Count == 0)
            {
                pLatest = DateTime.Now;
                pEarliest = DateTime.Now;
                return;
            }
            firstActiveSeries = tChart1.Series[0];
            foreach (Series series in tChart1.Series)
            {
                if (!series.Active)
                    continue;
                earliest = series.FirstVisibleIndex;
                latest = series.LastVisibleIndex;
                firstActiveSeries = series;
                break;
            }
            pEarliest = Steema.TeeChart.Utils.DateTime(firstActiveSeries.XValues[earliest]);
            pLatest = Steema.TeeChart.Utils.DateTime(firstActiveSeries.XValues[latest]);
        }

        void LoadChartDataConfig()
        {
            // Only properties found in the saved config for this sensor change visibility; series
            // for properties missing from it keep their current Active state.
            if (m_CurrentSensor == null) 
                return;

            if (!Settings.Gui.View.ChartViewConfigs.Contains(m_CurrentSensor))
                return;

            ChartViewConfig config = Settings.Gui.View.ChartViewConfigs[m_CurrentSensor];
            foreach (FormattedLineTChart series in tChart1.Series.OfType<FormattedLineTChart>())
            {
                if (config.Contains(series.PropertyInfo.Name))
                    series.Active = config[series.PropertyInfo.Name].IsVisible;
            }
        }

        public void Print()
        {
            if (WatchConfig.Instance.InitializationFinished)
            {
                chartPrintToolStripMenuItem.Enabled = false;
                toolStripButtonPrintChart.Enabled = false;
                return;
            }
            // Same export wrapping as the clipboard copy, but shows the print preview while the
            // export header is applied.
            Sensor sensorFilter = ConfiguredObjects.Instance.SensorDataFilter;
            SetExportPreferences(tChart1, sensorFilter, DetermineTimePeriod());
            tChart1.Printer.Preview();
            RestoreFromExport(tChart1);
        }

        /// <summary>
        /// CursorSwitch wraps the whole refresh, including the optional limit dialog. With no
        /// sensors configured, or none selected, the series are cleared and the method returns
        /// early; only the second case also sets the status message and disables the export
        /// buttons.
        /// </summary>
        public void RefreshChartView(DateTime? pDateBefore, DateTime? pDateAfter, int pLimit)
        {
            using (new CursorSwitch(this))
            {
                if (ConfiguredObjects.Instance.Sensors == null || ConfiguredObjects.Instance.Sensors.Count == 0)
                {
                    tChart1.Series.Clear();
                    toolStrip.Enabled = false;
                    return;
                }

                m_CurrentSensor = ConfiguredObjects.Instance.SensorDataFilter;
                toolStripButtonSaveChart.Enabled = toolStripButtonPrintChart.Enabled = toolStripButtonCopyChartToClipboard.Enabled = m_CurrentSensor != null;
                if (m_CurrentSensor == null)
                {
                    tChart1.Series.Clear();
                    ApplicationStatus.Instance.SetMessage(false, Resources.UserControlAnalyzeSensorData_NoDataAvailable);
                    return;
                }
                ApplicationStatus.Instance.SetMessage(false, Resources.UserControlAnalyzeSensorData_SelectedDatasets, ConfiguredObjects.Instance.FilteredSensorDataCollection.Count);

                // The limit notice appears only for a date-bounded query whose result count equals
                // the limit exactly, and only when the dialog isn't already on screen; its "do not
                // ask again" choice is kept under the registry key set below.
                if (pDateAfter.HasValue && SensorDataCollection.Count == pLimit && (dialog == null || !dialog.Visible))
                {
                    int height = 200;
                    int width = 500;
                    dialog.Caption = Resources.UserControlFilterSensorDataLimitOperationCaption;
                    dialog.TextDoNotAskAgain = Resources.UserControlFilterSensorDataLimitOperationDontShowAgain;
                    dialog.Text = string.Format(CultureInfo.CurrentCulture, Resources.UserControlFilterSensorDataLimitOperationText,
                        pDateAfter.Value.ToString("g", CultureInfo.CurrentCulture),
                        (pDateBefore ?? DateTime.Now).ToString("g", CultureInfo.CurrentCulture),
                        pLimit);
                    dialog.RegistryReminderKey = RegistrySettings.ServerSentinelRegistryBase + "ChartViewLimitReminder";
                    dialog.MessageIcon = SystemIcons.Information;
                    dialog.MinimumSize = new Size(width, height);
                    dialog.Size = new Size(width, height);
                    dialog.ButtonCancel.Visible = false;
                    dialog.ButtonOk.Text = Resources.LimitOperationCloseWindow;
                    dialog.ShowDialog();
                }

                Type dataType;
                // The first record's class, looked through its NHibernate proxy, decides which
                // content factory builds the series; with no records the sensor creates an empty
                // record just to get its type.
                if (SensorDataCollection.Count > 0)
                    dataType = NHibernate.Proxy.NHibernateProxyHelper.GuessClass(SensorDataCollection[0]);
                else
                    dataType = m_CurrentSensor.CreateSensorData().GetType();
                m_ChartContentFactory = SensorDataChartContentFactoryTChart.GetSensorDataListViewItemFactory(dataType);
                // Repainting is off while series, labels, saved visibility and regions are
                // rebuilt. Regions are updated after LoadChartDataConfig so they match the
                // restored visibility, and Zoom.Undo drops any zoom left from the previous data
                // before a single refresh.
                tChart1.AutoRepaint = false;
                m_ChartPresenter = new TChartPresenter(this, ChartContentFactory, toolStripButtonShowErrorRegions.Checked, toolStripButtonShowWeekends.Checked, toolStripButtonZero.Checked);
                m_ChartPresenter.RefreshSeries(SensorDataCollection);
                m_ChartPresenter.DefineBottomLabel();
                LoadChartDataConfig();
                m_ChartPresenter.UpdateRectangleRegions();
                tChart1.Zoom.Undo();
                tChart1.AutoRepaint = true;
                tChart1.Refresh();
                toolStrip.Enabled = true;
            }
        }

        void SaveChartDataConfig()
        {
            if (m_CurrentSensor == null)
                return;
            // Rebuilds the whole config from the current series, one entry per property with its
            // Active flag, replacing any stored entry for this sensor, and writes the settings at
            // once.
            ChartViewConfig config = new ChartViewConfig(m_CurrentSensor);
            foreach (FormattedLineTChart series in tChart1.Series.OfType<FormattedLineTChart>())
            {
                ChartDataConfig dataConfig = new ChartDataConfig(series.PropertyInfo.Name);
                dataConfig.IsVisible = series.Active;
                config.Add(dataConfig);
            }
            if (Settings.Gui.View.ChartViewConfigs.Contains(m_CurrentSensor))
                Settings.Gui.View.ChartViewConfigs[m_CurrentSensor] = config;
            else
                Settings.Gui.View.ChartViewConfigs.Add(config);
            // Save
            Settings.Gui.View.Save();
        }

        public void ExportChartAsImage()
        {
            string filename;
            Sensor sensorFilter = ConfiguredObjects.Instance.SensorDataFilter;
            using (SaveFileDialog saveDialog = new SaveFileDialog())
            {
                saveDialog.AddExtension = true;
                List<string> filters = new List<string>();
                filters.Add(Resources.FileFilter_PNG);
                filters.Add(Resources.FileFilter_Bitmap);
                filters.Add(Resources.FileFilter_EPS);
                filters.Add(Resources.FileFilter_GIF);
                filters.Add(Resources.FileFilter_JPG);
                filters.Add(Resources.FileFilter_PDF);
                filters.Add(Resources.FileFilter_SVG);
                filters.Add(Resources.FileFilter_TIF);
                // The filter entries are ordered alphabetically before becoming the dialog filter
                // string, so the first listed format depends on the localized resource text.
                saveDialog.Filter = filters.OrderBy(x => x).ToString("|");
                saveDialog.Title = Resources.SaveFileFormatsImageTitleText;
                filename = string.Format(CultureInfo.CurrentCulture, Resources.SaveFileFormatsImageFilenameTemplate, sensorFilter.Name, sensorFilter.Description);
                saveDialog.FileName = filename.CleanFileName('_');
                if (saveDialog.ShowDialog() != DialogResult.OK)
                    return;
                filename = saveDialog.FileName;
            }
            string ext = Path.GetExtension(filename);
            var format = ExportFormats.png;
            try
            {
                // The extension without its dot picks the format: ".JPEG" becomes "jpeg", is
                // mapped to "jpg" and parsed case-insensitively. An extension with no enum match,
                // or no extension at all (Substring throws ArgumentOutOfRangeException, which is
                // an ArgumentException), leaves PNG selected and appends ".png".
                string formatName = ext.Substring(1).ToLowerInvariant();
                if (formatName == "jpeg")
                    formatName = "jpg";
                else if (formatName == "tiff")
                    formatName = "tif";
                format = (ExportFormats)Enum.Parse(typeof(ExportFormats), formatName, true);
            }
            catch (ArgumentException)
            {
                Trace.WriteLine("FIXME: ChartPanel, unknown extension");
                filename += ".png";
            }
            
            // The export draws from the on-screen chart itself, so the export header is applied to
            // it and removed after saving.
            TChart imageChart = tChart1;
            string timePeriod = DetermineTimePeriod();
            SetExportPreferences(imageChart, sensorFilter, timePeriod);
            ImageExport selectedFormat = imageChart.Export.Image;
            ImageExportFormat exporter;
            switch (format)
            {
                case ExportFormats.bmp:
                    exporter = selectedFormat.Bitmap;
                    break;
                case ExportFormats.eps:
                    exporter = selectedFormat.EPS;
                    break;
                case ExportFormats.gif:
                    exporter = selectedFormat.GIF;
                    break;
                case ExportFormats.jpg:
                    exporter = selectedFormat.JPEG;
                    break;
                case ExportFormats.pdf:
                    exporter = selectedFormat.PDF;
                    break;
                case ExportFormats.png:
                    exporter = selectedFormat.PNG;
                    break;
                case ExportFormats.svg:
                    exporter = selectedFormat.SVG;
                    break;
                case ExportFormats.tif:
                    exporter = selectedFormat.TIFF;
                    break;
                default:
                    exporter = selectedFormat.PNG;
                    break;
            }

            // Output size is fixed at 1024 by 768 whatever the control's size on screen.
            exporter.Width = 1024;
            exporter.Height = 768;
            exporter.Save(filename);
            RestoreFromExport(imageChart);
        }

        #region IDisplayChart Members

        /// <summary>
        /// Mirrors the no-sensor branch of RefreshChartView: removing the series also disables the
        /// toolbar until the next successful refresh.
        /// </summary>
        public void Clear()
        {
            tChart1.Series.Clear();
            toolStrip.Enabled = false;
        }

        public void AddLine(IFormattedLine pLine)
        {
            // Only FormattedLineTChart lines can be shown; any other IFormattedLine, or null,
            // raises ArgumentException.
            FormattedLineTChart chartLine = pLine as FormattedLineTChart;
            if (chartLine != null)
                Chart.Series.Add(chartLine);
            else
                throw new ArgumentException(Resources.UserControlTChartComponent_ExceptionMessageLineExpected, "line");
        }

        public ICollection Series
        {
            get { return tChart1.Series; }
        }

        #endregion

        /// <summary>
        /// Ctrl with plus zooms in, Ctrl with minus zooms out, both through the zoom button handler
        /// with the matching button as sender, and Ctrl+0 undoes the zoom; other keys are ignored.
        /// </summary>
        void OnUserControlTChartComponentKeyDown(object pSender, KeyEventArgs pArgs)
        {
            if (pArgs.Control)
            {
                if (pArgs.KeyCode == Keys.Oemplus || pArgs.KeyCode == Keys.Add)
                {
                    OnToolStripButtonZoomClick(toolStripButtonZoomIn, null);
                }
                else if (pArgs.KeyCode == Keys.OemMinus || pArgs.KeyCode == Keys.Subtract)
                {
                    OnToolStripButtonZoomClick(toolStripButtonZoomOut, null);
                }
                else if (pArgs.KeyCode == Keys.D0 || pArgs.KeyCode == Keys.NumPad0)
                {
                    tChart1.Zoom.Undo();
                }
            }
        }
    }
}
