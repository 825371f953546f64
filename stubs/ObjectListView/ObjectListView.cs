// Stand-in for the ObjectListView library (BrightIdeasSoftware): ObjectListView, a WinForms ListView that shows
// a list of model objects through its OLVColumns, sorts and groups them, keeps rows and models in step, and lets
// model objects be dragged between lists. Only the members the project calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	public partial class ObjectListView : ListView, ISupportInitialize
	{
		private List<object> m_Objects = new List<object>();
		private List<OLVColumn> m_AllColumns = new List<OLVColumn>();
		private readonly Dictionary<object, OLVListItem> m_ItemsByModel = new Dictionary<object, OLVListItem>();
		private OLVColumn m_PrimarySortColumn;
		private SortOrder m_PrimarySortOrder = SortOrder.None;
		private HotItemStyle m_HotItemStyle;
		private HotItemStyle m_TranslucentHotItemStyle;
		private bool m_Filling;
		private bool m_Resizing;

		public ObjectListView()
		{
			View = View.Details;
			FullRowSelect = true;
			HideSelection = false;
			SpaceBetweenGroups = 0;
			GroupWithItemCountFormat = "{0} [{1} items]";
			GroupWithItemCountSingularFormat = "{0} [{1} item]";
			MenuLabelGroupBy = "Group by '{0}'";
			MenuLabelLockGroupingOn = "Lock grouping on '{0}'";
			MenuLabelUnlockGroupingOn = "Unlock grouping from '{0}'";
			MenuLabelTurnOffGroups = "Turn off groups";
			MenuLabelUnsort = "Unsort";
			MenuLabelColumns = "Columns";
			MenuLabelSelectColumns = "Select Columns...";
			MenuLabelSortAscending = "Sort ascending by '{0}'";
			MenuLabelSortDescending = "Sort descending by '{0}'";
			OverlayImage = new ImageOverlay();
			OverlayText = new TextOverlay();
			UseOverlays = true;
			ShowImagesOnSubItems = false;
			UseAlternatingBackColors = false;
			AlternateRowBackColor = Color.Empty;
		}

		#region Columns

		/// <summary>Every column the list knows, shown or not. Filled from Columns when left empty.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<OLVColumn> AllColumns
		{
			get
			{
				TakeOverShownColumns();
				return m_AllColumns;
			}
			set { m_AllColumns = value ?? new List<OLVColumn>(); }
		}

		private void TakeOverShownColumns()
		{
			if (m_AllColumns.Count > 0)
				return;

			foreach (ColumnHeader column in Columns)
			{
				var olvColumn = column as OLVColumn;
				if (olvColumn != null)
					m_AllColumns.Add(olvColumn);
			}
		}

		/// <summary>The shown column at the given index of Columns.</summary>
		public OLVColumn GetColumn(int index)
		{
			return (OLVColumn)Columns[index];
		}

		/// <summary>Gives the columns that fill free space the width the other columns leave.</summary>
		public void ResizeFreeSpaceFillingColumns()
		{
			if (m_Resizing || View != View.Details)
				return;

			var fillers = Columns.OfType<OLVColumn>().Where(c => c.FillsFreeSpace).ToList();
			if (fillers.Count == 0)
				return;

			m_Resizing = true;
			try
			{
				int free = ClientSize.Width;
				foreach (ColumnHeader column in Columns)
				{
					var olvColumn = column as OLVColumn;
					if (olvColumn == null || !olvColumn.FillsFreeSpace)
						free -= column.Width;
				}

				// The free width is split equally here, with integer division dropping the
				// remainder (301 pixels over two fillers gives each 150), and each share is then
				// clamped by ClampWidth. In this the stub differs from the ObjectListView library,
				// which weights each filler's share by its FreeSpaceProportion and gives the last
				// filler all the width that is left.
				int share = Math.Max(0, free / fillers.Count);
				foreach (OLVColumn column in fillers)
					column.Width = column.ClampWidth(share);
			}
			finally
			{
				m_Resizing = false;
			}
		}

		#endregion

		#region Model objects

		/// <summary>The model objects of the list, in the order they were given.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable Objects
		{
			get { return new ArrayList(m_Objects); }
			set { SetObjects(value); }
		}

		public void SetObjects(IEnumerable collection)
		{
			SetObjects(collection, false);
		}

		/// <summary>Shows the given model objects instead of the current ones.</summary>
		public virtual void SetObjects(IEnumerable collection, bool preserveState)
		{
			if (InvokeRequired && IsHandleCreated)
			{
				Invoke((MethodInvoker)(() => SetObjects(collection, preserveState)));
				return;
			}

			m_Objects = collection == null ? new List<object>() : collection.Cast<object>().ToList();
			BuildList(preserveState);
		}

		public void AddObject(object modelObject)
		{
			AddObjects(new[] { modelObject });
		}

		public void AddObjects(ICollection modelObjects)
		{
			InsertObjects(m_Objects.Count, modelObjects);
		}

		/// <summary>Inserts model objects at the given index of the model list.</summary>
		public virtual void InsertObjects(int index, ICollection modelObjects)
		{
			if (InvokeRequired && IsHandleCreated)
			{
				Invoke((MethodInvoker)(() => InsertObjects(index, modelObjects)));
				return;
			}

			if (modelObjects == null)
				return;

			index = Math.Max(0, Math.Min(index, m_Objects.Count));
			var added = modelObjects.Cast<object>().ToList();
			m_Objects.InsertRange(index, added);

			if (!KeepsModelOrder)
			{
				BuildList(true);
				return;
			}

			// Rows stand in model order, so the new rows go in at the same index.
			BeginUpdate();
			try
			{
				int displayIndex = Math.Min(index, Items.Count);
				foreach (object model in added)
					Items.Insert(displayIndex++, MakeListItem(model));

				PostProcessRows();
			}
			finally
			{
				EndUpdate();
			}
		}

		public void RemoveObject(object modelObject)
		{
			RemoveObjects(new[] { modelObject });
		}

		public virtual void RemoveObjects(ICollection modelObjects)
		{
			if (InvokeRequired && IsHandleCreated)
			{
				Invoke((MethodInvoker)(() => RemoveObjects(modelObjects)));
				return;
			}

			if (modelObjects == null)
				return;

			BeginUpdate();
			try
			{
				foreach (object model in modelObjects)
				{
					m_Objects.Remove(model);

					OLVListItem item = ModelToItem(model);
					if (item == null)
						continue;

					m_ItemsByModel.Remove(model);
					Items.Remove(item);
				}

				PostProcessRows();
			}
			finally
			{
				EndUpdate();
			}
		}

		public void ClearObjects()
		{
			SetObjects(null);
		}

		/// <summary>Shows the current values of the model object in its row.</summary>
		public virtual void RefreshObject(object modelObject)
		{
			RefreshObjects(new[] { modelObject });
		}

		public virtual void RefreshObjects(IList modelObjects)
		{
			if (InvokeRequired && IsHandleCreated)
			{
				Invoke((MethodInvoker)(() => RefreshObjects(modelObjects)));
				return;
			}

			if (modelObjects == null)
				return;

			foreach (object model in modelObjects)
			{
				OLVListItem item = ModelToItem(model);
				if (item == null)
					continue;

				FillItem(item);
				PostProcessOneRow(item.Index, item.Index, item);
				if (IsHandleCreated && item.Index >= 0)
					Invalidate(item.Bounds);
			}
		}

		/// <summary>Rebuilds every row from the model objects, keeping the selection.</summary>
		public void BuildList()
		{
			BuildList(true);
		}

		public virtual void BuildList(bool shouldPreserveState)
		{
			if (InvokeRequired && IsHandleCreated)
			{
				Invoke((MethodInvoker)(() => BuildList(shouldPreserveState)));
				return;
			}

			IList selected = shouldPreserveState ? SelectedObjects : null;
			object focused = shouldPreserveState && FocusedItem is OLVListItem ? ((OLVListItem)FocusedItem).RowObject : null;

			BeginUpdate();
			try
			{
				Items.Clear();
				Groups.Clear();
				m_ItemsByModel.Clear();
				m_CellCheckBoxes.Clear();
				m_RowCheckBoxes.Clear();
				OnListCleared();

				OLVColumn groupColumn = ShowGroups ? (PrimarySortColumn ?? (Columns.Count > 0 ? GetColumn(0) : null)) : null;
				if (groupColumn != null)
				{
					SortOrder groupOrder = PrimarySortOrder == SortOrder.None ? SortOrder.Ascending : PrimarySortOrder;
					OLVColumn itemColumn = SortGroupItemsByPrimaryColumn && Columns.Count > 0 ? GetColumn(0) : null;
					IList<OLVGroup> groups = MakeGroups(new GroupingParameters(this, groupColumn, groupOrder, itemColumn, groupOrder));
					var items = new List<ListViewItem>();
					foreach (OLVGroup group in groups)
					{
						group.ListViewGroup = new ListViewGroup(GroupHeader(group));
						Groups.Add(group.ListViewGroup);
						foreach (object model in group.Contents)
						{
							OLVListItem item = MakeListItem(model);
							item.Group = group.ListViewGroup;
							items.Add(item);
						}
					}

					Items.AddRange(items.ToArray());
				}
				else
				{
					bool sorted = PrimarySortColumn != null && PrimarySortOrder != SortOrder.None;
					Items.AddRange(GetModelsInDisplayOrder(sorted).Cast<object>().Select(m => (ListViewItem)MakeListItem(m)).ToArray());

					if (sorted && CustomSorter != null && !SortsModelsItself)
					{
						CustomSorter(PrimarySortColumn, PrimarySortOrder);
						if (ListViewItemSorter != null)
							base.Sort();
					}
				}

				PostProcessRows();

				if (selected != null && selected.Count > 0)
					SelectedObjects = selected;

				if (focused != null)
				{
					OLVListItem item = ModelToItem(focused);
					if (item != null)
						item.Focused = true;
				}
			}
			finally
			{
				EndUpdate();
			}

			ResizeFreeSpaceFillingColumns();
		}

		/// <summary>Rebuilds the groups (and with them the rows) of the list.</summary>
		public void BuildGroups()
		{
			BuildList(true);
		}

		/// <summary>The model objects in the order of their rows; a custom sorter sorts the rows afterwards instead.</summary>
		protected virtual IList GetModelsInDisplayOrder(bool sort)
		{
			if (!sort || CustomSorter != null)
				return new ArrayList(m_Objects);

			return m_Objects.OrderBy(m => m, new ColumnComparer(PrimarySortColumn, PrimarySortOrder)).ToList();
		}

		/// <summary>True when GetModelsInDisplayOrder applies the custom sorter itself (a tree sorts each level).</summary>
		protected virtual bool SortsModelsItself
		{
			get { return false; }
		}

		/// <summary>Called when every row has been removed, before the rows are made again.</summary>
		protected virtual void OnListCleared()
		{
		}

		/// <summary>True when new rows can be put in at the index of their models without rebuilding the list.</summary>
		protected virtual bool KeepsModelOrder
		{
			get { return !ShowGroups && CustomSorter == null && (PrimarySortColumn == null || PrimarySortOrder == SortOrder.None); }
		}

		/// <summary>The model list itself, for subclasses.</summary>
		protected List<object> ModelList
		{
			get { return m_Objects; }
		}

		public int GetItemCount()
		{
			return Items.Count;
		}

		/// <summary>The row index of the model object, or -1.</summary>
		public int IndexOf(object modelObject)
		{
			OLVListItem item = ModelToItem(modelObject);
			return item == null ? -1 : item.Index;
		}

		public OLVListItem ModelToItem(object modelObject)
		{
			if (modelObject == null)
				return null;

			OLVListItem item;
			return m_ItemsByModel.TryGetValue(modelObject, out item) && item.ListView == this ? item : null;
		}

		public object GetModelObject(int index)
		{
			if (index < 0 || index >= Items.Count)
				return null;

			var item = Items[index] as OLVListItem;
			return item == null ? null : item.RowObject;
		}

		private OLVListItem MakeListItem(object model)
		{
			var item = new OLVListItem(model);
			FillItem(item);
			if (model != null && !m_ItemsByModel.ContainsKey(model))
				m_ItemsByModel.Add(model, item);
			return item;
		}

		/// <summary>Puts the texts, image and check state of the model into its row.</summary>
		protected virtual void FillItem(OLVListItem item)
		{
			object model = item.RowObject;
			int count = Columns.Count;

			m_Filling = true;
			try
			{
				item.Text = count > 0 ? GetColumn(0).GetStringValue(model) : string.Empty;
				while (item.SubItems.Count < Math.Max(1, count))
					item.SubItems.Add(string.Empty);
				while (item.SubItems.Count > Math.Max(1, count))
					item.SubItems.RemoveAt(item.SubItems.Count - 1);
				for (int i = 1; i < count; i++)
					item.SubItems[i].Text = GetColumn(i).GetStringValue(model);

				if (count > 0)
				{
					object image = GetColumn(0).GetImage(model);
					if (image is int)
						item.ImageIndex = (int)image;
					else if (image is string)
						item.ImageKey = (string)image;
				}

				if (CheckBoxes && !string.IsNullOrEmpty(CheckedAspectName))
				{
					object value = Munger.GetValue(model, CheckedAspectName);
					if (value is bool)
						item.Checked = (bool)value;
				}
			}
			finally
			{
				m_Filling = false;
			}
		}

		protected override void OnItemChecked(ItemCheckedEventArgs e)
		{
			var item = e.Item as OLVListItem;
			if (!m_Filling && item != null && !string.IsNullOrEmpty(CheckedAspectName))
				Munger.PutValue(item.RowObject, CheckedAspectName, item.Checked);

			base.OnItemChecked(e);
		}

		/// <summary>The models whose check box is ticked.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList CheckedObjects
		{
			get
			{
				var list = new ArrayList();
				foreach (ListViewItem item in Items)
				{
					if (item.Checked && item is OLVListItem)
						list.Add(((OLVListItem)item).RowObject);
				}
				return list;
			}
			set
			{
				var wanted = new HashSet<object>(value == null ? Enumerable.Empty<object>() : value.Cast<object>());
				foreach (ListViewItem item in Items)
				{
					var olvItem = item as OLVListItem;
					if (olvItem != null)
						olvItem.Checked = wanted.Contains(olvItem.RowObject);
				}
			}
		}

		/// <summary>The property of the model that holds its check state.</summary>
		[DefaultValue(null)]
		public string CheckedAspectName { get; set; }

		#endregion

		#region Selection

		/// <summary>The model of the one selected row; null when none or several rows are selected.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedObject
		{
			get
			{
				IList<int> selected = SelectedRows();
				return selected.Count == 1 ? GetModelObject(selected[0]) : null;
			}
			set { SelectObject(value, false); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList SelectedObjects
		{
			get
			{
				var list = new ArrayList();
				foreach (int index in SelectedRows())
				{
					object model = GetModelObject(index);
					if (model != null)
						list.Add(model);
				}
				return list;
			}
			set
			{
				var wanted = new HashSet<object>(value == null ? Enumerable.Empty<object>() : value.Cast<object>().Where(o => o != null));
				foreach (ListViewItem item in Items)
				{
					var olvItem = item as OLVListItem;
					bool select = olvItem != null && wanted.Contains(olvItem.RowObject);
					if (item.Selected != select)
						item.Selected = select;
				}
			}
		}

		/// <summary>The indexes of the selected rows; before the control has a handle they are read from the rows themselves.</summary>
		private IList<int> SelectedRows()
		{
			var rows = new List<int>();
			if (IsHandleCreated)
			{
				foreach (int index in SelectedIndices)
					rows.Add(index);
				return rows;
			}

			for (int i = 0; i < Items.Count; i++)
			{
				if (Items[i].Selected)
					rows.Add(i);
			}
			return rows;
		}

		/// <summary>Selects the row of the model object alone.</summary>
		public void SelectObject(object modelObject)
		{
			SelectObject(modelObject, false);
		}

		public void SelectObject(object modelObject, bool setFocus)
		{
			SelectedObjects = modelObject == null ? null : new[] { modelObject };

			OLVListItem item = ModelToItem(modelObject);
			if (item == null)
				return;

			item.Focused = true;
			if (IsHandleCreated)
				item.EnsureVisible();
			if (setFocus)
				Focus();
		}

		/// <summary>The index of the one selected row, or -1.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get
			{
				IList<int> selected = SelectedRows();
				return selected.Count == 1 ? selected[0] : -1;
			}
			set
			{
				SelectedObjects = null;
				if (value < 0 || value >= Items.Count)
					return;

				Items[value].Selected = true;
				Items[value].Focused = true;
				if (IsHandleCreated)
					EnsureVisible(value);
			}
		}

		public virtual void SelectAll()
		{
			BeginUpdate();
			try
			{
				foreach (ListViewItem item in Items)
					item.Selected = true;
			}
			finally
			{
				EndUpdate();
			}
		}

		#endregion

		#region Sorting

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OLVColumn PrimarySortColumn
		{
			get { return m_PrimarySortColumn; }
			set { m_PrimarySortColumn = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SortOrder PrimarySortOrder
		{
			get { return m_PrimarySortOrder; }
			set { m_PrimarySortOrder = value; }
		}

		/// <summary>The order of the primary sort; the list sorts itself, not the underlying ListView.</summary>
		[DefaultValue(SortOrder.None)]
		public new SortOrder Sorting
		{
			get { return PrimarySortOrder; }
			set { PrimarySortOrder = value; }
		}

		/// <summary>When set, sorts the list instead of the column values (typically by setting ListViewItemSorter).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SortDelegate CustomSorter { get; set; }

		/// <summary>Sorts again by the primary sort column.</summary>
		public new void Sort()
		{
			if (PrimarySortColumn == null)
			{
				BuildList(true);
				return;
			}

			Sort(PrimarySortColumn, PrimarySortOrder == SortOrder.None ? SortOrder.Ascending : PrimarySortOrder);
		}

		public virtual void Sort(OLVColumn columnToSort, SortOrder order)
		{
			if (InvokeRequired && IsHandleCreated)
			{
				Invoke((MethodInvoker)(() => Sort(columnToSort, order)));
				return;
			}

			PrimarySortColumn = columnToSort;
			PrimarySortOrder = order;
			BuildList(true);
			ShowSortIndicator();
		}

		/// <summary>Shows which column the list is sorted by (drawn in the column header).</summary>
		public void ShowSortIndicator()
		{
			if (IsHandleCreated)
				Invalidate();
		}

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			base.OnColumnClick(e);

			OLVColumn column = GetColumn(e.Column);
			SortOrder order = column == PrimarySortColumn && PrimarySortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
			Sort(column, order);
		}

		#endregion

		#region Groups

		/// <summary>Puts the models into groups by the group column, sorts the groups and the models inside each.</summary>
		protected virtual IList<OLVGroup> MakeGroups(GroupingParameters parms)
		{
			var groups = new List<OLVGroup>();
			var byKey = new Dictionary<object, OLVGroup>();
			object nullKey = new object();

			foreach (object model in GetModelsInDisplayOrder(false))
			{
				object key = parms.GroupByColumn.GetGroupKey(model);
				OLVGroup group;
				if (!byKey.TryGetValue(key ?? nullKey, out group))
				{
					group = new OLVGroup(key, parms.GroupByColumn.ConvertGroupKeyToTitle(key));
					byKey.Add(key ?? nullKey, group);
					groups.Add(group);
				}

				group.Contents.Add(model);
			}

			int direction = parms.GroupByOrder == SortOrder.Descending ? -1 : 1;
			groups = groups.OrderBy(g => g.Key, Comparer<object>.Create((a, b) => direction * ColumnComparer.CompareValues(a, b))).ToList();

			var itemComparer = new ColumnComparer(parms.PrimarySort ?? parms.GroupByColumn, parms.PrimarySortOrder == SortOrder.None ? SortOrder.Ascending : parms.PrimarySortOrder);
			foreach (OLVGroup group in groups)
			{
				var sorted = group.Contents.Cast<object>().OrderBy(m => m, itemComparer).ToList();
				group.Contents.Clear();
				foreach (object model in sorted)
					group.Contents.Add(model);
			}

			return groups;
		}

		private string GroupHeader(OLVGroup group)
		{
			if (!ShowItemCountOnGroups)
				return group.Header;

			int count = group.Contents.Count;
			string format = count == 1 ? GroupWithItemCountSingularFormat : GroupWithItemCountFormat;
			if (string.IsNullOrEmpty(format))
				return group.Header;

			try
			{
				return string.Format(format, group.Header, count);
			}
			catch (FormatException)
			{
				return group.Header;
			}
		}

		[DefaultValue(false)]
		public bool ShowItemCountOnGroups { get; set; }

		public string GroupWithItemCountFormat { get; set; }

		public string GroupWithItemCountSingularFormat { get; set; }

		[DefaultValue(0)]
		public int SpaceBetweenGroups { get; set; }

		[DefaultValue(true)]
		public bool HasCollapsibleGroups { get; set; }

		/// <summary>Rows inside a group are sorted by the first column instead of the group column.</summary>
		[DefaultValue(true)]
		public bool SortGroupItemsByPrimaryColumn { get; set; }

		#endregion

		#region Rows

		private void PostProcessRows()
		{
			for (int i = 0; i < Items.Count; i++)
			{
				var item = Items[i] as OLVListItem;
				if (item != null)
					PostProcessOneRow(i, i, item);
			}
		}

		/// <summary>Gives the row its colours after its values were filled in: alternating back colours.</summary>
		protected virtual void PostProcessOneRow(int rowIndex, int displayIndex, OLVListItem olvi)
		{
			if (UseAlternatingBackColors && View == View.Details)
				olvi.BackColor = displayIndex % 2 == 1 ? AlternateRowBackColorOrDefault : BackColor;
		}

		[DefaultValue(false)]
		public bool UseAlternatingBackColors { get; set; }

		public Color AlternateRowBackColor { get; set; }

		[Browsable(false)]
		public Color AlternateRowBackColorOrDefault
		{
			get { return AlternateRowBackColor.IsEmpty ? Color.LemonChiffon : AlternateRowBackColor; }
		}

		/// <summary>Rows are kept in memory, never fetched on demand: the flag is only remembered.</summary>
		[DefaultValue(false)]
		public new bool VirtualMode { get; set; }

		#endregion

		#region Settings kept for the project (menus, filters, overlays)

		public bool ShowCommandMenuOnRightClick { get; set; }
		public bool ShowHeaderInAllViews { get; set; }
		public bool ShowImagesOnSubItems { get; set; }
		public bool UseSubItemCheckBoxes { get; set; }
		public bool UseFiltering { get; set; }
		public bool UseOverlays { get; set; }
		public bool UseExplorerTheme { get; set; }
		public bool HeaderUsesThemes { get; set; }
		public bool HeaderWordWrap { get; set; }
		public bool IsSearchOnSortColumn { get; set; }
		public bool TintSortColumn { get; set; }
		public string EmptyListMsg { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageOverlay OverlayImage { get; private set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TextOverlay OverlayText { get; private set; }

		public string MenuLabelGroupBy { get; set; }
		public string MenuLabelLockGroupingOn { get; set; }
		public string MenuLabelUnlockGroupingOn { get; set; }
		public string MenuLabelTurnOffGroups { get; set; }
		public string MenuLabelUnsort { get; set; }
		public string MenuLabelColumns { get; set; }
		public string MenuLabelSelectColumns { get; set; }
		public string MenuLabelSortAscending { get; set; }
		public string MenuLabelSortDescending { get; set; }

		#endregion

		#region Hot item

		[DefaultValue(false)]
		public bool UseHotItem { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HotItemStyle HotItemStyle
		{
			get { return m_HotItemStyle; }
			set
			{
				m_HotItemStyle = value;
				if (IsHandleCreated)
					Invalidate();
			}
		}

		/// <summary>The hot row gets a translucent border in the highlight colour.</summary>
		[DefaultValue(false)]
		public bool UseTranslucentHotItem
		{
			get { return m_TranslucentHotItemStyle != null && HotItemStyle == m_TranslucentHotItemStyle; }
			set
			{
				if (value)
				{
					m_TranslucentHotItemStyle = new HotItemStyle
					{
						Decoration = new RowBorderDecoration
						{
							BorderPen = new Pen(Color.FromArgb(154, SystemColors.Highlight)),
							FillBrush = new SolidBrush(Color.FromArgb(48, SystemColors.Highlight)),
							CornerRounding = 6.0f
						}
					};
					HotItemStyle = m_TranslucentHotItemStyle;
				}
				else if (UseTranslucentHotItem)
				{
					HotItemStyle = null;
				}
			}
		}

		#endregion

		#region ISupportInitialize

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			TakeOverShownColumns();
		}

		#endregion

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ResizeFreeSpaceFillingColumns();
		}

		protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
		{
			var column = Columns[e.ColumnIndex] as OLVColumn;
			if (column != null && column.ClampWidth(e.NewWidth) != e.NewWidth)
				e.NewWidth = column.ClampWidth(e.NewWidth);

			base.OnColumnWidthChanging(e);
		}

		protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
		{
			base.OnColumnWidthChanged(e);

			var column = Columns[e.ColumnIndex] as OLVColumn;
			if (column != null && !column.FillsFreeSpace)
				ResizeFreeSpaceFillingColumns();
		}
	}
}
