/*
 * Shows sensor data rows in an ObjectListView-based list and rebuilds it whenever the shared
 * ConfiguredObjects instance reports a processed sensor data filter. A rebuild first saves the
 * column layout for the sensor shown so far. It then switches to the filter's sensor, picks the
 * concrete data type to build the column factory, and recreates the columns with that sensor's
 * stored layout. Rows are filtered through the current filter object, inserted in batches, and
 * reselected by Id. Row status appears as a background color in colored mode or as a status icon
 * otherwise, and a processing flag stops the rebuild from re-entering itself.
 */
#pragma warning disable

namespace Cysaren.ServerSentinel.GUI.Components
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Globalization;

    using BrightIdeasSoftware;

    using Cysaren.ComponentModel;
    using Cysaren.DataModel.CodeGeneration;
    using Cysaren.DataModel.Conditions;
    using Cysaren.DataModel.ListView;
    using Cysaren.DataModel.Sensors;
    using Cysaren.DataModel.Utils;
    using Cysaren.ExtensionMethods;

    using Cysaren.ServerSentinel.Core.Configuration;
    using Cysaren.ServerSentinel.Core.Sensors;
    using Cysaren.ServerSentinel.GUI.Properties;
    using Cysaren.ServerSentinel.Model;

    /// <summary>
    /// Derived list view control for the sensor data list view.
    /// </summary>
    public class SensorDataListView : BaseListView<SensorData>, INotifyPropertyChanged
    {
        /// <summary>
        /// Sensor whose data is shown; it keys the stored column layout and is replaced from
        /// SensorDataFilter during a rebuild, after the old layout has been saved under it.
        /// </summary>
        private Sensor m_CurrentSensor;
        private SensorDataItemFactory m_ListViewItemFactory;

        private ListViewColumnDataComparer m_Comparer;
        /// <summary>
        /// Replaced whenever the shared instance raises FilterObjectChanged; while it is null or
        /// inactive, every row passes ApplyFilter.
        /// </summary>
        private SensorDataFilterObject m_FilterObject;
        /// <summary>
        /// Reused by the SelectedSensorData getter, which clears and refills it on each read, so a
        /// list obtained earlier changes on the next read.
        /// </summary>
        private readonly List<SensorData> m_SelectedSensorData = new List<SensorData>();

        /// <summary>
        /// Status colors are read lazily from ListViewSettings; once a value has been read it is
        /// kept for the life of the control, and while the setting yields none it is read again on
        /// each row and a fixed fallback color is used.
        /// </summary>
        private Color? m_ColorOK;
        private Color? m_ColorError;
        private Color? m_ColorWarning;
        /// <summary>
        /// Set while OnSensorDataFilterProcessed runs; Application.DoEvents during batch insertion
        /// can deliver that event again, and the nested call then returns at once.
        /// </summary>
        private bool m_SensorDataProcessing;

        private System.ComponentModel.IContainer components;
        private ImageList m_ImageList;

        /// <summary>
        /// Initializes a new instance of the SensorDataListView class.
        /// </summary>
        public SensorDataListView()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SensorDataListView class.
        /// </summary>
        /// <param name="pContainer">The application's container component.</param>
        public SensorDataListView(System.ComponentModel.IContainer pContainer)
        {
            // Required Windows.Forms Class Composition Designer support
            if (pContainer != null)
                pContainer.Add(this);

            //
            // Required method for Designer support - do not modify
            // the contents of this method with the code editor.
            //
            this.components = new System.ComponentModel.Container();

            // Reading the property here creates the image list, so the small image list is ready
            // before any column asks for icons.
            this.SmallImageList = this.ImageList;
        }


        /// <summary>
        /// Gets the image list holding the three sensor status images.
        /// </summary>
        private ImageList ImageList
        {
            get
            {
                // Built once on first access and reused afterwards.
                if (this.m_ImageList == null)
                {
                    this.m_ImageList = new ImageList();
                    this.m_ImageList.ColorDepth = ColorDepth.Depth32Bit;
                    this.m_ImageList.ImageSize = new System.Drawing.Size(16, 16);
                    // Added in this order, the images sit at index 0 green, 1 orange and 2 red.
                    this.m_ImageList.Images.Add(Resources.green);
                    this.m_ImageList.Images.Add(Resources.orange);
                    this.m_ImageList.Images.Add(Resources.red);

                }

                return this.m_ImageList;
            }
        }

        /// <summary>
        /// Gets or sets the factory creating the list view columns.
        /// </summary>
        public SensorDataItemFactory ListViewItemFactory
        {
            // Falls back to a factory for the base SensorData type; Init and each rebuild assign a
            // factory explicitly.
            get
                { return this.m_ListViewItemFactory ?? (this.m_ListViewItemFactory = SensorDataItemFactory.GetSensorDataItemFactory(typeof(SensorData))); }
            set { this.m_ListViewItemFactory = value; }
        }

    /// <summary>
    /// Eventhandler for event SelectedSensorDataChanged. Occurs when the selected sensor data changes.
    /// </summary>
    public event EventHandler SelectedSensorDataChanged;

        /// <summary>
        /// Gets the sensor data currently selected in the list view.
        /// </summary>
        public List<SensorData> SelectedSensorData
        {
            get
            {
                this.m_SelectedSensorData.Clear();

                foreach (var lSelectedItem in this.SelectedObjects)
                {
                    var lSensorData = lSelectedItem as SensorData;
                    // Selected objects that are not SensorData are skipped rather than failing the
                    // cast.
                    if (lSensorData == null) continue;
                    this.m_SelectedSensorData.Add(lSensorData);
                }

                return this.m_SelectedSensorData;
            }
        }

        

        /// <summary>
        /// Performs custom initialization for the derived list view.
        /// <see cref="BaseListView{T}.Init"/>
        /// </summary>
        protected override void Init()
        {
            base.Init();
            MultiSelect = true;

            SpaceBetweenGroups = 5;

            this.ListViewItemFactory = SensorDataItemFactory.GetSensorDataItemFactory(typeof(SensorData));

            var lConfigObjects = ConfiguredObjects.Instance;
            // Without a configured objects instance no handlers are attached, so this control then
            // never rebuilds, never cancels column reordering and never raises
            // SelectedSensorDataChanged.
            if (lConfigObjects == null) return;
            ConfiguredObjects.Instance.SensorDataFilterProcessed += OnSensorDataFilterProcessed;
            ConfiguredObjects.Instance.FilterObjectChanged += this.OnInstanceFilterObjectChanged;

            this.ColumnReordered += OnSensorDataListViewColumnReordered;
            // Reloads rows when a PropertyChanged event raised by this control names
            // FilteredSensorDataCollection.
            this.PropertyChanged += this.SensorsAvailablePropertyChanged;

            this.ItemSelectionChanged += this.OnSensorListItemSelectionChanged;
        }


        private void OnInstanceFilterObjectChanged(object pSender, FilterObjectsChangedEventArgs pArgs)
        {
            // Only stores the new filter; it takes effect on the next rebuild or reload of rows.
            this.FilterObject = pArgs.FilterObjectChanged;
            var lSuppress = this.FilterObject.Suppress;
        }

        private void TurnOffGroups()
        {
            // Groups, existing groups and the sort column are dropped so rebuilt columns start
            // ungrouped and unsorted; the caller's group setting is restored afterwards through
            // RestoreState.
            this.ShowGroups = false;
            this.Groups.Clear();
            this.PrimarySortColumn = null;
        }

        private ListViewColumnDataComparer Comparer
        {
            get { return this.m_Comparer ?? (this.m_Comparer = new ListViewColumnDataComparer()); }
        }

        /// <summary>
        /// Performs default initialization the list view columns.
        /// </summary>
        public override void InitColumns()
        {
            // Visible columns, all columns and rows are cleared together so no row is left bound
            // to a column from the previous factory.
            this.Columns.Clear();
            this.AllColumns.Clear();
            this.Objects = null;
            this.TurnOffGroups();
            List<ListViewColumnData> lColumnData = this.ListViewItemFactory.ColumnData;
            // Sorts the list returned by ColumnData in place with the lazily created comparer, so
            // AllColumns receives the columns in comparer order.
            lColumnData.Sort(this.Comparer);
            foreach (ListViewColumnData lColumn in lColumnData)
            {
                SentinelListViewColumn lViewColumn = SensorDataItemFactory.CreateColumnHeader(lColumn);
                // Icons are attached only outside colored mode and only to columns flagged for the
                // status icon; in colored mode PostProcessOneRow marks status through the
                // background instead.
                if (!ListViewSettings.ColoredListViewMode && lViewColumn.StatusFlagIcon)
                {
                    lViewColumn.ImageGetter = (pRowObject) =>
                    {

                        // Row objects are cast directly, so every object given to this list must
                        // be SensorData.
                        var lSensorData = (SensorData)pRowObject;

                        switch (lSensorData.StatusFlag)
                        {
                            case SensorStatus.OK:
                                return Resources.green;
                            case SensorStatus.ERROR:
                                return Resources.red;
                            case SensorStatus.WARNING:
                                return Resources.orange;
                            default:
                                // Any status other than OK, ERROR or WARNING shows no icon.
                                return null;
                        }
                    };
                }

                this.AllColumns.Add(lViewColumn);
            }

            // Stored layout must be applied after AllColumns is filled and before the visible
            // columns are added, because the stored IsVisible decides which columns end up in
            // Columns.
            this.LoadColumnConfig();

            // Hidden columns stay in AllColumns so their layout is still saved by
            // SaveColumnConfig.
            this.Columns.AddRange(this.AllColumns.Where(x => x.IsVisible).ToArray());
        }


        /// <summary>
        /// Performs post processing against a row and sets its color if specified.
        /// </summary>
        /// <param name="pRowIndex">The row/book index.</param>
        /// <param name="pDisplayIndex">Index of the display.</param>
        /// <param name="pItem">The OLV item.</param>
        protected override void PostProcessOneRow(int pRowIndex, int pDisplayIndex, OLVListItem pItem)
        {
        // Pass the call through to the base class. We say which row it was.
        base.PostProcessOneRow(pRowIndex, pDisplayIndex, pItem);

        // Get the sensor data shown in this row.
        var lSensorData = pItem.RowObject as SensorData;

        // Outside colored mode rows keep their default background; inside it ERROR returns early,
        // and statuses other than the three known ones are left uncolored.
        if (ListViewSettings.ColoredListViewMode)
        {
            if (lSensorData.StatusFlag == SensorStatus.ERROR)
            {
                if (!this.m_ColorError.HasValue)
                {
                    this.m_ColorError = ListViewSettings.SensorDataColorError;
                }

                // Red is used whenever the error color setting yields no value.
                pItem.BackColor = this.m_ColorError.HasValue ? this.m_ColorError.Value : Color.Red;
                return;
            }

            if (lSensorData.StatusFlag == SensorStatus.WARNING)
            {
                if (!this.m_ColorWarning.HasValue)
                {
                    this.m_ColorWarning = ListViewSettings.SensorDataColorWarning;
                }

                pItem.BackColor = this.m_ColorWarning.HasValue ? this.m_ColorWarning.Value : Color.Orange;
            }
            else if(lSensorData.StatusFlag == SensorStatus.OK)
            {
                if (!this.m_ColorOK.HasValue)
                {
                    this.m_ColorOK = ListViewSettings.SensorDataColorOK;
                }

                pItem.BackColor = this.m_ColorOK.HasValue ? this.m_ColorOK.Value : Color.Green;
            }

        }
        }

        
        /// <summary>
        /// Gets the list view item for the passed sensor data.
        /// </summary>
        /// <param name="pValue">The sensor data.</param>
        /// <returns>The list view item.</returns>
        public ListViewItem GetItemForData(SensorData pValue)
        {
            if (pValue == null)
            {
                return null;
            }

            int lItemIndex = this.IndexOf(pValue);
            // IndexOf returns a negative index for data not in the list, and then null is
            // returned.
            return lItemIndex >= 0 ? this.Items[lItemIndex] : null;
        }

        private IList<SensorData> GetSelectedItems()
        {
            
            var lList = new List<SensorData>();
            // With 1000 or more selected rows the returned list is empty, so after a rebuild
            // nothing is reselected; for example, 1200 selected rows yield no restored selection.
            if (this.SelectedItems.Count < 1000)
            {
                foreach (var lItem in this.SelectedObjects)
                {
                    var lSensor = (SensorData)lItem;
                    if (lSensor != null)
                        lList.Add(lSensor);
                }
            }

            return lList;
        }

        private void LoadColumnConfig()
        {
         
            if (this.m_CurrentSensor == null)
                return;

            // Without a stored layout for this sensor the factory's column defaults stay in
            // effect.
            if (!Settings.Gui.View.DataViewConfigs.Contains(this.m_CurrentSensor))
                return;

            GridViewConfig lConfig = Settings.Gui.View.DataViewConfigs[this.m_CurrentSensor];
            foreach (OLVColumn lColumn in this.AllColumns)
            {
                // Columns absent from the stored layout keep their factory settings.
                if (!lConfig.Contains(lColumn.AspectName))
                    continue;

                ColumnConfig lColumnConfig = lConfig[lColumn.AspectName];
                lColumn.DisplayIndex = lColumnConfig.Index;
                lColumn.IsVisible = lColumnConfig.IsVisible;
                // The stored width is cast to int before it is applied.
                lColumn.Width = (int)lColumnConfig.Width;
            }
        }

        private void SaveColumnConfig()
        {
            
            if (this.m_CurrentSensor == null)
                return;

            // Builds a fresh layout covering every column in AllColumns, hidden ones included,
            // with their display index, visibility and width.
            var lConfig = new GridViewConfig(this.m_CurrentSensor);
            foreach (OLVColumn lColumn in this.AllColumns)
            {
                var lColumnConfig = new ColumnConfig(lColumn.AspectName) { Index = lColumn.DisplayIndex };
                lColumnConfig.IsVisible = lColumn.IsVisible;
                lColumnConfig.Width = (int)lColumn.Width;
                ColumnConfig lColumnConfigTemp = lColumnConfig;
                lConfig.Add(lColumnConfigTemp);
            }

            // The stored layout for this sensor is replaced if present and added otherwise, then
            // saved, so each rebuild writes the settings out.
            if (Settings.Gui.View.DataViewConfigs.Contains(this.m_CurrentSensor))
            {
                Settings.Gui.View.DataViewConfigs[this.m_CurrentSensor] = lConfig;
            }
            else
            {
                Settings.Gui.View.DataViewConfigs.Add(lConfig);
            }

            Settings.Gui.View.Save();
        }


        /// <summary>
        /// Selects all sensor data items in the list view.
        /// </summary>
        public override void SelectAll()
        {
            // Selection is set item by item; each change can raise ItemSelectionChanged, which
            // this control forwards as SelectedSensorDataChanged.
            foreach (ListViewItem lItem in this.Items)
            {
                lItem.Selected = true;
            }
        }

        /// <summary>
        /// Gets or sets the SensorDataFilterObject object used for filtering.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SensorDataFilterObject FilterObject
        {
            get { return this.m_FilterObject; }
            set { this.m_FilterObject = value; }
        }

        private bool ApplyFilter(SensorData pData)
        {
            bool lDone;
            if (this.FilterObject == null)
                return true;

            if (!this.FilterObject.Active)
                return true;

            var lPropValStr = string.Empty;
            try
            {
                // The filtered property is read by name as a string; a null value is compared as
                // an empty string.
                lPropValStr = ReflectiveAccess.GetProperty(pData, this.FilterObject.Property);
                if (lPropValStr == null)
                {
                    lPropValStr = string.Empty;
                }

                // For DateTime properties the string is parsed with the current culture and cut to
                // the date, so a time of 14:30 becomes midnight of that day, and those ticks are
                // compared as text with the filter value.
                if (ReflectiveAccess.GetPropertyType(pData, this.FilterObject.Property) == typeof(DateTime))
                {
                    ConditionOperator lOperator = this.FilterObject.Operator;
                    DateTime lDate = DateTime.Parse(lPropValStr, System.Globalization.CultureInfo.CurrentCulture).Date;
                    lDone = ConditionEvaluation.Evaluate(lOperator, lDate.Ticks.ToString(System.Globalization.CultureInfo.CurrentCulture), this.FilterObject.Value);
                }
                else
                {
                    lDone = ConditionEvaluation.Evaluate(this.FilterObject.Operator, lPropValStr, this.FilterObject.Value);
                }
            }
            catch (ArgumentException)
            {
                // An ArgumentException switches the filter off and lets this row through; later
                // rows then pass via the Active check.
                this.FilterObject.Active = false;
                lDone = true;
            }

            return lDone;
        }


        /// <summary>
        /// Filters the passed sensor data list.
        /// </summary>
        /// <param name="pList">The working condition list.</param>
        public List<SensorData> Filtering(SortableBindingList<SensorData> pList)
        {
            // A null list gives an empty result instead of failing.
            var lWorkingConditionList = new List<SensorData>();

            if (pList != null)
            {
                lWorkingConditionList = pList.ToList();
            }

            // UseFiltering comes from the base list view; when it is off the full copy is returned
            // unfiltered.
            if (!UseFiltering)
                return lWorkingConditionList;

            return lWorkingConditionList.FindAll(this.ApplyFilter);
        }



        internal void OnSensorDataFilterProcessed(object pSender, EventArgs pArgs)
        {

            if (this.m_SensorDataProcessing)
            {
                return;
            }

            // The selection is captured before Objects is cleared, since clearing discards it.
            IList<SensorData> lSelectedItems = this.GetSelectedItems();
            // Rows are cleared before the sensor checks, so with no sensors configured the list is
            // left empty.
            this.Objects = null;
            if (ConfiguredObjects.Instance.Sensors == null)
                return;
            if (ConfiguredObjects.Instance.Sensors.Count == 0)
                return;

            try
            {
                this.m_SensorDataProcessing = true;
                this.BeginUpdate();
                // Saving before m_CurrentSensor changes stores the layout under the sensor that
                // was displayed until now.
                this.SaveColumnConfig();

                // ShowGroups is captured here because InitColumns turns groups off; RestoreState
                // receives the earlier value.
                var lShowGroups = this.ShowGroups;

                this.m_CurrentSensor = ConfiguredObjects.Instance.SensorDataFilter;
                this.ListViewItemSorter = null;
                // Returning inside the try still runs the finally block, which clears the flag and
                // ends the update.
                if (this.m_CurrentSensor == null)
                    return;

                SortableBindingList<SensorData> lSensorDataCollection = ConfiguredObjects.Instance.SensorDataCollection;
                Type lSensorDataType = GetSensorDataType(lSensorDataCollection);
                this.ListViewItemFactory = SensorDataItemFactory.GetSensorDataItemFactory(lSensorDataType);

                this.InitColumns();

                var lListViewDataList = this.UpdateSensorListView();
                this.RestoreState(lShowGroups);
                // Rows are reselected by matching Id against the captured selection, since the
                // reloaded objects can be different instances.
                foreach (var lSensorData in from listItem in lListViewDataList join selectedItem in lSelectedItems on listItem.Id equals selectedItem.Id select listItem)
                {
                    this.SelectObject(lSensorData);
                }

                if (this.SelectedItems.Count == 0)
                    return;

                // Scrolls so the first selected row is at the top.
                this.TopItem = this.SelectedItems[0];
            }
            finally
            {

                // Runs on every exit, including early returns and exceptions, so the guard is
                // cleared and EndUpdate balances BeginUpdate.
                this.m_SensorDataProcessing = false;
                this.EndUpdate();
            }
        }

        private static Type GetSensorDataType(IList<SensorData> pSensorDataCollection)
        {
            // An empty collection gives no sample, so the type comes from a data object created by
            // the filter's sensor.
            if (pSensorDataCollection.Count == 0)
            {
                return ConfiguredObjects.Instance.SensorDataFilter.CreateSensorData().GetType();
            }

            // When the first element implements IGenerateSubClassInterface, only that element is
            // examined; its own type is used if its base type implements the interface, otherwise
            // the sensor creates a data object whose type is used.
            if (pSensorDataCollection[0] as IGenerateSubClassInterface != null)
            {
                foreach (SensorData lSensorData in pSensorDataCollection)
                {
                    if (typeof(IGenerateSubClassInterface).IsAssignableFrom(lSensorData.GetType().BaseType))
                    {
                        return lSensorData.GetType();
                    }

                    break;
                }

                return ConfiguredObjects.Instance.SensorDataFilter.CreateSensorData().GetType();
            }

            // Otherwise the first element's runtime type decides the columns for all rows.
            return pSensorDataCollection[0].GetType();
        }

        /// <summary>
        /// Do some housekeeping if ctrl + A is hold pressed and
        /// a key is lifted up.
        /// </summary>
        /// <param name="pArgs">The event arguments.</param>
        protected override void OnKeyUp(KeyEventArgs pArgs)
        {
            switch (pArgs.KeyCode)
            {
                case Keys.A:
                    if (pArgs.Control)
                    {
                        // Ctrl+A key-ups are marked handled before the base class sees them.
                        pArgs.Handled = true;
                    }
                    break;
            }

            base.OnKeyUp(pArgs);
        }


        private static void OnSensorDataListViewColumnReordered(object pSender, ColumnReorderedEventArgs pArgs)
        {
            // Reordering is cancelled only for a column whose header text is empty; columns with
            // text move freely.
            if (!string.IsNullOrEmpty(pArgs.Header.Text))
                return;

            pArgs.Cancel = true;
        }

        private List<SensorData> UpdateSensorListView()
        {

            var lSensorDataList = ConfiguredObjects.Instance.SensorDataCollection;
            // Filtering runs twice over the same collection: once for the shared
            // FilteredSensorDataCollection and once for the rows inserted here.
            ConfiguredObjects.Instance.FilteredSensorDataCollection = this.Filtering(lSensorDataList);

            List<SensorData> lSensorDataSelectedItems = this.Filtering(lSensorDataList).ToList();

            // Rows are appended in batches of 500, for example 1250 rows as 500, 500 and 250, with
            // DoEvents between batches so the window keeps processing messages during large loads.
            foreach (List<SensorData> lSensorDataCollection in lSensorDataSelectedItems.GetSplittedList(500))
            {
                // Each batch is inserted after the rows already present.
                this.InsertObjects(this.GetItemCount(), lSensorDataCollection);
                Application.DoEvents();
            }


            return lSensorDataSelectedItems;
        }



        private void SensorsAvailablePropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            // Only a change of FilteredSensorDataCollection triggers a reload; other property
            // names are ignored.
            if (nameof(ConfiguredObjects.FilteredSensorDataCollection).Equals(pArgs.PropertyName))
            {
                this.UpdateSensorListView();
            }
        }

        private void OnSensorListItemSelectionChanged(object pSender, ListViewItemSelectionChangedEventArgs pArgs)
        {
            this.OnSensorDataSelectionChanged();
        }

        private void OnSensorDataSelectionChanged()
        {
            // Raised only when a handler is attached.
            if (this.SelectedSensorDataChanged != null)
                this.SelectedSensorDataChanged(this, new EventArgs());
        }

        /// <summary>
        /// Eventhandler for event PropertyChanged. 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="pDisposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool pDisposing)
        {
            if (pDisposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // The handlers attached to the shared instance in Init are detached, since that
            // instance would otherwise keep referencing this control after disposal.
            if (pDisposing && ConfiguredObjects.Instance != null)
            {
                ConfiguredObjects.Instance.SensorDataFilterProcessed -= OnSensorDataFilterProcessed;
                ConfiguredObjects.Instance.FilterObjectChanged -= this.OnInstanceFilterObjectChanged;
            }

            base.Dispose(pDisposing);
        }

    }
}
