/*
 * Shows two observable collections, NodeList for NODE items and GroupList for GROUP items, in a
 * TreeListView and keeps the view in step with them. Each collection, on first access, subscribes
 * OnItemCollectionChanged, which sends added, removed and replaced items to ItemAdd, ItemAddGroup
 * and ItemRemove and rebuilds the whole object list on Reset. Those helpers marshal to the UI
 * thread through Invoke when the handle exists. Every NODE put into the view gets its
 * PropertyChanged hooked so that its row refreshes itself. While SuppressCollectionChanged is
 * true, collection changes reach the lists but not the view, which is how AddSubNode and
 * AddSubGroup update entries by Id. The constructor runs Localize, then the InitColumns hook, then
 * Init, which applies the stored ListViewSettings.
 */
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Utils;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI.components
{
    using System.Collections.Generic;
    using System.Linq;
    using BrightIdeasSoftware;
    using Cysaren.ServerSentinel.GUI.Controls.ChartView;
    using Cysaren.ServerSentinel.GUI.Components;
    using Cysaren.ServerSentinel.GUI.Properties;
    using Cysaren.ServerSentinel.GUI.UserControls;
    using HotItemsStyle = Cysaren.DataModel.Settings.HotItemsStyle;

    [Designer(typeof(BaseListDesigner))]
    public class BaseTreeView<NODE, GROUP> : TreeListView, INotifyPropertyChanged
        where NODE : class, INotifyPropertyChanged, IActivatable, IGroupSensor
        where GROUP : class, IGroupSensor
    {
        /// <summary>
        /// Backing list for NODE items; created and subscribed to the shared collection handler by
        /// the NodeList getter on first access.
        /// </summary>
        private ObservableCollectionEx<NODE> m_NodeList;
        /// <summary>
        /// Backing list for GROUP items, exposed through GroupList and created lazily in the same
        /// way.
        /// </summary>
        private ObservableCollectionEx<GROUP> m_FolderList;
        /// <summary>
        /// Cached by ItemCollectionChangedHandler so that both lists subscribe one delegate
        /// instance.
        /// </summary>
        private NotifyCollectionChangedEventHandler m_ItemCollectionChangedHandler;
        /// <summary>
        /// When true, OnItemCollectionChanged returns at once, so list edits neither update the
        /// view nor change PropertyChanged subscriptions.
        /// </summary>
        private bool m_SuppressCollectionChanged;

        #region properties
        public bool IsInDesignMode
        {
            // True if any of three design-time signals is present: the DesignMode flag, a designer
            // host service, or LicenseManager reporting design-time usage.
            get { return DesignMode || GetService(typeof(IDesignerHost)) != null || LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public ObservableCollectionEx<NODE> NodeList
        {
            get
            {
                // Lazy creation ensures the collection handler is attached before anything can be
                // added through this property.
                if ( m_NodeList == null )
                {
                    m_NodeList = new ObservableCollectionEx<NODE>();
                    m_NodeList.CollectionChanged += ItemCollectionChangedHandler;
                }

                return m_NodeList;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public ObservableCollectionEx<GROUP> GroupList
        {
            get
            {
                // Same lazy creation as NodeList; both lists share one handler, which tells nodes
                // and groups apart by type.
                if ( m_FolderList == null )
                {
                    m_FolderList = new ObservableCollectionEx<GROUP>();
                    m_FolderList.CollectionChanged += ItemCollectionChangedHandler;
                }

                return m_FolderList;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public IGroupSensor SelectedSensor
        {
            get
            {
                // Yields null when nothing is selected or the selected model is not an
                // IGroupSensor.
                return SelectedObject as IGroupSensor;
            }
            set { SelectedObject = value; }
        }

        /// <summary>
        /// Property name that ItemsAvailablePropertyChanged looks for; raising PropertyChanged with
        /// it makes the control run UpdateListView.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public const String cPropertyItemList = "ItemList";
        #endregion properties

        #region events
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Creates the delegate on first use and caches it. Being virtual, a subclass can supply
        /// its own handler, which both lists then subscribe on their first access.
        /// </summary>
        protected virtual NotifyCollectionChangedEventHandler ItemCollectionChangedHandler => m_ItemCollectionChangedHandler ?? (m_ItemCollectionChangedHandler = OnItemCollectionChanged);
        public event EventHandler SelectedValueChanged;
        #region event processing
        /// <summary>
        /// Raises SelectedValueChanged with empty arguments; protected so that subclasses decide
        /// when a selection counts as changed.
        /// </summary>
        protected void OnValueSelectionChanged()
        {
            SelectedValueChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Raises this control's own PropertyChanged; the constructor subscribes
        /// ItemsAvailablePropertyChanged, so passing cPropertyItemList triggers a full refresh.
        /// </summary>
        private void OnPropertyChanged( String pPropertyName )
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(pPropertyName));
        }
        #endregion event processing
        #endregion events

        #region basic things
        /// <summary>
        /// Parameterless form for the designer; chains with a null container, which skips
        /// registration.
        /// </summary>
        public BaseTreeView()
          :this(null)
        {
        }

        /// <summary>
        /// Order matters: Init looks up the stored sort column in AllColumns, so the columns added
        /// by InitColumns must already exist. InitColumns is virtual and called from here, so an
        /// override runs before the body of the derived constructor.
        /// </summary>
        public BaseTreeView(IContainer pContainer)
        {
            // Registers the control with the container so the container can dispose it.
            pContainer?.Add(this);
            PropertyChanged += ItemsAvailablePropertyChanged;
            Localize();
            InitColumns();
            Init();
        }

        /// <summary>
        /// Sets fixed list options first, then appearance taken from ListViewSettings. The group
        /// count formats are built as resource prefix + "sensor" (the Sensor type name in lower
        /// case) + resource suffix.
        /// </summary>
        protected virtual void Init()
        {
            AllowColumnReorder = true;
            AllowDrop = true;
            CheckedAspectName = "State";
            FullRowSelect = true;
            GroupWithItemCountFormat = StringResources.cGroupWithItemCountFormat + typeof(Sensor).Name.ToLowerInvariant() + StringResources.cGroupWithItemCountFormat2;
            GroupWithItemCountSingularFormat = StringResources.cGroupWithItemCountSingularFormat + typeof(Sensor).Name.ToLowerInvariant() + StringResources.cGroupWithItemCountSingularFormat2;

            HeaderUsesThemes = true;
            HeaderWordWrap = false;
            HideSelection = false;
            Name = "BaseTreeView";
            OwnerDraw = true;
            ShowCommandMenuOnRightClick = true;
            ShowGroups = false;
            ShowHeaderInAllViews = false;
            ShowImagesOnSubItems = true;
            ShowItemCountOnGroups = true;
            ShowItemToolTips = true;
            SpaceBetweenGroups = 10;
            TabIndex = 0;
            MultiSelect = false;

            UseCompatibleStateImageBehavior = false;
            UseFiltering = true;
            UseHotItem = true;
            UseAlternatingBackColors = true;
            DoubleBuffered = true;
            UseOverlays = false;
            SortGroupItemsByPrimaryColumn = false;
            IsSimpleDragSource = true;
            IsSimpleDropSink = true;
            // Starts with collection changes mirrored into the view.
            SuppressCollectionChanged = false;
            VirtualMode = true;
            UseSubItemCheckBoxes = true;
            UseTranslucentHotItem = true;
            AlternateRowBackColor = ListViewSettings.AlternateBackgroundColor;
            BackColor = ListViewSettings.BackgroundColor;
            // ChangeHotItemStyle first resets UseTranslucentHotItem, UseHotItem, FullRowSelect and
            // UseExplorerTheme, so the stored hot item setting decides their final values.
            ChangeHotItemStyle(ListViewSettings.HotItemStyle);
            // A stored Tile view is turned into Details and written back to the settings.
            ChangeListViewStyle(ListViewSettings.ListViewStyle);
            Sorting = ListViewSettings.SortOrder;

            // Picks the first column whose AspectName equals the stored sort column name, using
            // exact, case-sensitive matching; with no match PrimarySortColumn is set to null.
            OLVColumn lPrimarySortColumn = null;
            String lPrimarySortColumnName = ListViewSettings.SortColumn;
            foreach ( OLVColumn lCol in AllColumns )
            {
                if (lCol.AspectName.Equals(lPrimarySortColumnName))
                {
                    lPrimarySortColumn = lCol;
                    break;
                }
            }

            PrimarySortColumn = lPrimarySortColumn;
        }

        /// <summary>
        /// Replaces the built-in menu labels with localized resources. The FilterMenuBuilder labels
        /// are static, so they change the filter menus of every list in the process.
        /// </summary>
        private void Localize()
        {
            MenuLabelGroupBy = OlvResources.GroupBy;
            MenuLabelLockGroupingOn = OlvResources.LockGroupingOn;
            MenuLabelUnlockGroupingOn = OlvResources.UnlockGroupingOn;
            MenuLabelTurnOffGroups = OlvResources.TurnOffGroups;
            MenuLabelUnsort = OlvResources.Unsort;
            MenuLabelColumns = OlvResources.Columns;
            MenuLabelSelectColumns = OlvResources.SelectColumns;
            MenuLabelSortAscending = OlvResources.SortAscending;
            MenuLabelSortDescending = OlvResources.SortDescending;
            FilterMenuBuilder.APPLY_LABEL = OlvResources.Apply;
            FilterMenuBuilder.CLEAR_ALL_FILTERS_LABEL = OlvResources.ClearAllFilters;
            FilterMenuBuilder.FILTERING_LABEL = OlvResources.Filtering;
            FilterMenuBuilder.SELECT_ALL_LABEL = OlvResources.SelectAll;
        }
        #endregion basic things

        /// <summary>
        /// Hook for subclasses to create their columns; empty here, and called from the constructor
        /// just before Init.
        /// </summary>
        public virtual void InitColumns()
        {
        }

        /// <summary>
        /// Callers can set this to batch list edits that should not touch the view; AddSubNode and
        /// AddSubGroup set it back to false, not to its earlier value.
        /// </summary>
        public bool SuppressCollectionChanged
        {
            get { return m_SuppressCollectionChanged; }
            set { m_SuppressCollectionChanged = value; }
        }

        #region collection changed handling
        /// <summary>
        /// Mirrors one collection change into the view. Items that are neither NODE nor GROUP are
        /// ignored in single-item adds, removes and replaces.
        /// </summary>
        protected virtual void OnItemCollectionChanged(Object pSender, NotifyCollectionChangedEventArgs pArgs)
        {
            if (SuppressCollectionChanged)
            {
                return;
            }

            switch (pArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // For a multi-item add, the first item decides the type of the whole batch:
                    // [nodeA, nodeB] goes to ItemAdd once. A mixed batch makes Cast throw, and
                    // that is rethrown as ArgumentException.
                    if (pArgs.NewItems.Count > 1)
                    {
                        NODE lFirstNode = pArgs.NewItems[0] as NODE;
                        if (lFirstNode != null)
                        {
                            try
                            {
                                List<NODE> lNode = pArgs.NewItems.Cast<NODE>().ToList();

                                if (lNode != null)
                                {
                                    ItemAdd(lNode);
                                }
                            }
                            catch (InvalidCastException lEx)
                            {
                                throw new ArgumentException(StringResources.TypeCastInvalidNode, lEx);
                            }
                        }
                        else
                        {
                            try
                            {
                                List<GROUP> lGroup = pArgs.NewItems.Cast<GROUP>().ToList();
                                if (lGroup != null)
                                {
                                    ItemAddGroup(lGroup);
                                }
                            }
                            catch (InvalidCastException lEx)
                            {
                                throw new ArgumentException(StringResources.TypeCastInvalidNode, lEx);
                            }
                        }
                    }
                    else
                    {
                        // A single added item is tried as NODE first, then as GROUP.
                        NODE lNode = pArgs.NewItems[0] as NODE;
                        if (lNode != null)
                        {
                            ItemAdd(lNode);
                        }
                        else
                        {
                            GROUP lGroup = pArgs.NewItems[0] as GROUP;
                            if (lGroup != null)
                            {
                                ItemAddGroup(lGroup);
                            }
                        }
                    }

                    break;

                case NotifyCollectionChangedAction.Remove:
                    // Each removed node is unhooked and removed from the view; UpdateObjects then
                    // refreshes and redraws every remaining row.
                    foreach (Object lOldItem in pArgs.OldItems)
                    {
                        NODE lOldNode = lOldItem as NODE;
                        if (lOldNode != null)
                        {
                            ItemRemove(lOldNode);
                        }
                        else
                        {
                            GROUP lOldGroup = lOldItem as GROUP;
                            if (lOldGroup != null)
                            {
                                ItemRemove(lOldGroup);
                            }
                        }
                    }

                    UpdateObjects();
                    break;

                // Raised by indexer assignment, as in ReplaceNode. Only the first old item and the
                // first new item are handled: the old one is removed from the view, then the new
                // one is added.
                case NotifyCollectionChangedAction.Replace:
                    {
                        Object loldItem = pArgs.OldItems[0];
                        NODE lNodeRemove = loldItem as NODE;
                        if (lNodeRemove != null)
                        {
                            ItemRemove(lNodeRemove);
                        }
                        else
                        {
                            GROUP lGroupRemove = loldItem as GROUP;
                            if (lGroupRemove != null)
                            {
                                ItemRemove(lGroupRemove);
                            }
                        }

                        Object lNewItem = pArgs.NewItems[0];
                        NODE lNodeAdd = lNewItem as NODE;
                        if (lNodeAdd != null)
                        {
                            ItemAdd(lNodeAdd);
                        }
                        else
                        {
                            GROUP lGroupAdd = lNewItem as GROUP;
                            if (lGroupAdd != null)
                            {
                                ItemAddGroup(lGroupAdd);
                            }
                        }

                        break;
                    }

                // Moves are ignored, so the order in the view stays as it was.
                case NotifyCollectionChangedAction.Move:
                    break;

                // Reset rebuilds the view from both lists.
                case NotifyCollectionChangedAction.Reset:
                    ResetObjects();
                    break;
            }
        }

        /// <summary>
        /// Runs itself again on the UI thread when called from another thread and the handle
        /// exists; without a handle it runs on the calling thread.
        /// </summary>
        private void ResetObjects()
        {
            if (InvokeRequired && IsHandleCreated)
            {
                Invoke((MethodInvoker)ResetObjects);
                return;
            }

            if (Objects != null)
            {
                // Unhooks every NODE currently shown so that items dropped from NodeList stop
                // refreshing rows.
                foreach (NODE lOldNode in Objects.OfType<NODE>().ToList())
                {
                    lOldNode.PropertyChanged -= OnPropertyChangedEvent;
                }
            }

            foreach (NODE lNode in NodeList)
            {
                // Removing before adding leaves each node with exactly one subscription, even if
                // it was already hooked.
                lNode.PropertyChanged -= OnPropertyChangedEvent;
                lNode.PropertyChanged += OnPropertyChangedEvent;
            }

            // The new object list holds all nodes first, followed by all groups; groups get no
            // PropertyChanged subscription.
            SetObjects(NodeList.Cast<Object>().Concat(GroupList).ToList());
        }


        #endregion collection changed handling
        /// <summary>
        /// Refreshes every row on the UI thread. From another thread it goes through Invoke only
        /// when the handle exists; otherwise nothing happens.
        /// </summary>
        private void UpdateObjects()
        {
            MethodInvoker lCallback = null;
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                {
                    if (lCallback == null)
                    {
                        lCallback = delegate 
                        {
                            // Once NodeList is empty the items are cleared, so the loop below has
                            // no rows to visit.
                            if ( NodeList.Count == 0 )
                            {
                                Items.Clear();
                            }

                            // Refreshes each row's model by index and redraws that row alone.
                            for ( int i = 0; i < Items.Count; ++i )
                            {
                                RefreshObject(GetModelObject(i));
                                RedrawItems(i, i, false);
                            }
                        };
                    }
                    Invoke(lCallback);
                }
            }
            else
            {
                if ( NodeList.Count == 0 )
                {
                    Items.Clear();
                }

                for ( int i = 0; i < Items.Count; ++i )
                {
                    RefreshObject(GetModelObject(i));
                    RedrawItems(i, i, false);
                }
            }
        }

        /// <summary>
        /// Hooks PropertyChanged before adding, so later changes to the node refresh its row.
        /// Invoke is synchronous, so the node is in the view when this returns; a null node is
        /// ignored.
        /// </summary>
        private void ItemAdd(NODE pContent)
        {
            MethodInvoker lCallback = null;
            if (pContent != null)
            {
                pContent.PropertyChanged += OnPropertyChangedEvent;
                if (InvokeRequired)
                {
                    if (IsHandleCreated)
                    {
                        if (lCallback == null)
                        {
                            lCallback = delegate { AddObject(pContent); };
                        }
                        Invoke(lCallback);
                        return;
                    }
                }

                AddObject(pContent);
            }
        }

        /// <summary>
        /// Batch form: hooks each non-null node, then makes a single AddObjects call, marshalled
        /// the same way as the single-item form.
        /// </summary>
        private void ItemAdd(List<NODE> pContent)
        {
            MethodInvoker lCallback = null;
            if (pContent != null)
            {
                foreach (NODE lNode in pContent)
                {
                    if (lNode != null)
                    {
                        lNode.PropertyChanged += OnPropertyChangedEvent;
                    }
                }
                if (InvokeRequired)
                {
                    if (IsHandleCreated)
                    {
                        if (lCallback == null)
                        {
                            lCallback = delegate { AddObjects(pContent); };
                        }
                        Invoke(lCallback);
                        return;
                    }
                }

                AddObjects(pContent);
            }
        }

        /// <summary>
        /// Adding to NodeList raises the collection change that puts the node into the view (unless
        /// suppressed); only then is it selected and its index set.
        /// </summary>
        public void AddNode(NODE pNewSensor)
        {
            NodeList.Add(pNewSensor);
            SelectedSensor = pNewSensor;
            SelectedIndex = IndexOf(pNewSensor);
        }

        /// <summary>
        /// Adds through AddRange; how the view hears of it depends on the change events the
        /// collection raises. The selection is not changed.
        /// </summary>
        public void AddNode(List<NODE> pNewSensor)
        {
            NodeList.AddRange(pNewSensor);
        }

        /// <summary>
        /// Unhooks the node before removing it, so its later changes no longer refresh a row.
        /// </summary>
        protected void ItemRemove(NODE pContent)
        {
            if (pContent != null)
            {
                pContent.PropertyChanged -= OnPropertyChangedEvent;

                RemoveObject(pContent);
            }
        }

        /// <summary>
        /// Same thread handling as ItemAdd, but groups get no PropertyChanged subscription, since
        /// GROUP need not implement INotifyPropertyChanged.
        /// </summary>
        private void ItemAddGroup(GROUP pContent)
        {
            MethodInvoker lCallback = null;
            if (pContent != null)
            {
                if (InvokeRequired)
                {
                    if (IsHandleCreated)
                    {
                        if (lCallback == null)
                        {
                            lCallback = delegate { AddObject(pContent); };
                        }
                        Invoke(lCallback);
                        return;
                    }
                }

                AddObject(pContent);
            }
        }

        /// <summary>
        /// Batch group add calls AddObjects directly on the calling thread, with no Invoke.
        /// </summary>
        private void ItemAddGroup(List<GROUP> pContent)
        {
            if (pContent != null)
            {
                AddObjects(pContent);
            }
        }

        /// <summary>
        /// Group counterpart of AddNode: the group enters the view through the collection handler,
        /// then it is selected.
        /// </summary>
        public void AddGroup(GROUP pNewSensorGroup)
        {
            GroupList.Add(pNewSensorGroup);
            SelectedSensor = pNewSensorGroup;
            SelectedIndex = IndexOf(pNewSensorGroup);
        }

        /// <summary>
        /// Replaces or adds by Id with the view detached from the change. With NodeList Ids [3, 7],
        /// content with Id 7 replaces index 1, and Id 9 is appended. The finally block clears the
        /// flag even if the list throws.
        /// </summary>
        protected void AddSubNode(NODE pContent)
        {
            if (pContent != null)
            {
                try
                {
                    SuppressCollectionChanged = true;
                    Int32 lReplaceIndex = -1;
                    for (Int32 i = 0; i < NodeList.Count; ++i)
                    {
                        NODE lNode = NodeList[i];
                        if (lNode.Id == pContent.Id)
                        {
                            lReplaceIndex = i;
                            break;
                        }
                    }

                    if (lReplaceIndex != -1)
                    {
                        NodeList[lReplaceIndex] = pContent;
                    }
                    else
                    {
                        NodeList.Add(pContent);
                    }
                }
                finally
                {
                    SuppressCollectionChanged = false;
                }
            }
        }

        /// <summary>
        /// Same Id-based replace-or-add as AddSubNode, applied to GroupList.
        /// </summary>
        protected void AddSubGroup( GROUP pContent )
        {
            if (pContent != null)
            {
                try
                {
                    SuppressCollectionChanged = true;
                    Int32 lReplaceIndex = -1;
                    for (Int32 i = 0; i < GroupList.Count; ++i)
                    {
                        GROUP lGroup = GroupList[i];
                        if (lGroup.Id == pContent.Id)
                        {
                            lReplaceIndex = i;
                            break;
                        }
                    }

                    if (lReplaceIndex != -1)
                    {
                        GroupList[lReplaceIndex] = pContent;
                    }
                    else
                    {
                        GroupList.Add(pContent);
                    }
                }
                finally
                {
                    SuppressCollectionChanged = false;
                }
            }
        }

        /// <summary>
        /// Unlike the node form, this calls Refresh every time, even for a null group.
        /// </summary>
        protected void ItemRemove(GROUP pContent)
        {
            if (pContent != null)
            {
                RemoveObject(pContent);
            }

            Refresh();
        }

        /// <summary>
        /// Does nothing if either node is null. A node inside a group is swapped within that group;
        /// a node at the top level is swapped in NodeList.
        /// </summary>
        public void ReplaceNode(NODE pReplacedSensor, NODE pReplaceSensor)
        {
            if (pReplacedSensor == null || pReplaceSensor == null)
            {
                return;
            }

            if (pReplacedSensor.ParentGroup != null)
            {
                // Asks the parent for the group that holds the node; if that is not a GROUP, every
                // group in GroupList with the parent's Id does the replacement instead.
                GROUP lGroup = pReplacedSensor.ParentGroup.GetGroup(pReplacedSensor) as GROUP;
                
                if ( lGroup != null )
                {
                    lGroup.ReplaceItem(pReplacedSensor, pReplaceSensor);
                }
                else
                {
                    foreach ( GROUP lSubGroup in GroupList )
                    {
                        if ( lSubGroup.Id == pReplacedSensor.ParentGroup.Id )
                        {
                            lSubGroup.ReplaceItem(pReplacedSensor, pReplaceSensor);
                        }
                    }
                }
            }
            else
            {
                // The indexer assignment raises a Replace change, which removes the old node from
                // the view and adds the new one.
                NodeList[NodeList.IndexOf(pReplacedSensor)] = pReplaceSensor;
            }
        }

        /// <summary>
        /// Handler attached to every node in the view; redraws the changed node's row.
        /// </summary>
        private void OnPropertyChangedEvent(Object pSender, PropertyChangedEventArgs pArgs)
        {
            NODE lNodeThanThatWasChanged = pSender as NODE;
            RefreshObject(lNodeThanThatWasChanged);
        }

        /// <summary>
        /// Tile view is not applied: it is turned into Details and the stored setting is
        /// overwritten to match.
        /// </summary>
        protected void ChangeListViewStyle( View pItem )
        {
            switch (pItem)
            {
                case View.Tile:
                    {
                        ListViewSettings.ListViewStyle = View.Details;
                        View = View.Details;
                        break;
                    }
                default:
                    {
                        View = pItem;
                        break;
                    }
            }

            // Headers stay hidden outside Details view whatever style was chosen.
            ShowHeaderInAllViews = false;
        }

        /// <summary>
        /// Resets the four hot-item flags to a baseline first, so that changing style leaves
        /// nothing behind from the previous one.
        /// </summary>
        protected void ChangeHotItemStyle( HotItemsStyle pItem )
        {
            UseTranslucentHotItem = false;
            UseHotItem = true;
            FullRowSelect = true;
            UseExplorerTheme = false;

            switch ( pItem )
            {
                case HotItemsStyle.None:
                {
                    UseHotItem = false;
                    break;
                }
                case HotItemsStyle.Translucent:
                {
                    UseTranslucentHotItem = true;
                    break;
                }
                case HotItemsStyle.DarkTranslucent:
                {
                    BrightIdeasSoftware.HotItemStyle lStyle = new BrightIdeasSoftware.HotItemStyle 
                    {
                        ForeColor = System.Drawing.Color.AliceBlue,
                        BackColor = System.Drawing.Color.FromArgb( 255, 64, 64, 64 )
                    };

                    HotItemStyle = lStyle;

                    break;
                }
                case HotItemsStyle.RoundRectangle:
                {
                    RowBorderDecoration lRowDecoration = new RowBorderDecoration();
                    lRowDecoration.BorderPen = new System.Drawing.Pen( System.Drawing.Color.SeaGreen, 2 );
                    lRowDecoration.FillBrush = null;
                    lRowDecoration.CornerRounding = 4.0f;

                    BrightIdeasSoftware.HotItemStyle lStyle = new BrightIdeasSoftware.HotItemStyle();
                    lStyle.Decoration = lRowDecoration;

                    HotItemStyle = lStyle;
                    break;
                }
                // Any style not listed above, including one added later, gets the light-box
                // decoration.
                default:
                {
                    BrightIdeasSoftware.HotItemStyle lStyle = new BrightIdeasSoftware.HotItemStyle();
                    lStyle.Decoration = new BrightIdeasSoftware.LightBoxDecoration();

                    HotItemStyle = lStyle;
                    break;
                }
            }

            // Repaints so the new hot-item style shows at once.
            Invalidate();
        }

        /// <summary>
        /// Reapplies view style, hot-item style and colours when user settings change; each colour
        /// is set only when the setting holds a value. Sort settings are not reapplied.
        /// </summary>
        public void OnUserSettingsSettingsChanged( Object pSender, EventArgs pArgs )
        {
            ChangeListViewStyle(ListViewSettings.ListViewStyle);
            ChangeHotItemStyle(ListViewSettings.HotItemStyle);

            Nullable<System.Drawing.Color> lBackgroundColor = ListViewSettings.AlternateBackgroundColor;
            if ( lBackgroundColor != null )
            {
                AlternateRowBackColor = lBackgroundColor.Value;
            }

            lBackgroundColor = ListViewSettings.BackgroundColor;
            if (lBackgroundColor != null)
            {
                BackColor = lBackgroundColor.Value;
            }
        }

        /// <summary>
        /// Listens to this control's own PropertyChanged and refreshes only when the name is
        /// cPropertyItemList.
        /// </summary>
        private void ItemsAvailablePropertyChanged(Object pSender, PropertyChangedEventArgs pArgs)
        {
            if (cPropertyItemList.Equals(pArgs.PropertyName))
            {
                UpdateListView();
            }
        }

        /// <summary>
        /// Returns at once when there are no objects. Otherwise it refreshes every object, then
        /// expands the expanded ones again; foreach casts each expanded object to SensorGroup.
        /// </summary>
        public void UpdateListView()
        {
            if (Objects == null)
            {
                return;
            }

            foreach ( Object lObject in Objects )
            {
                RefreshObject(lObject);
            }

            foreach ( SensorGroup lGroup in ExpandedObjects )
            {
                Expand(lGroup);
            }
        }
    }
}
