// Stand-in for the ObjectListView library (BrightIdeasSoftware): TreeListView, an ObjectListView whose model
// objects are the roots of a tree. CanExpandGetter and ChildrenGetter describe the tree; expanded branches show
// their children indented below them, with a +/- box to expand or collapse them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	public class TreeListView : ObjectListView
	{
		private const int cIndent = 16;
		private const int cGlyphSize = 9;

		private readonly HashSet<object> m_Expanded = new HashSet<object>();
		private readonly Dictionary<object, IList> m_Children = new Dictionary<object, IList>();
		private readonly Dictionary<object, int> m_Levels = new Dictionary<object, int>();
		private readonly Dictionary<int, Rectangle> m_Glyphs = new Dictionary<int, Rectangle>();
		private Tree m_TreeModel;

		public TreeListView()
		{
			// The rows of a tree stand in tree order, never in groups.
			ShowGroups = false;
		}

		public delegate bool CanExpandGetterDelegate(object model);

		public delegate IEnumerable ChildrenGetterDelegate(object model);

		/// <summary>Says whether a model has children.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CanExpandGetterDelegate CanExpandGetter { get; set; }

		/// <summary>Gives the children of a model; asked once per branch until the branch is rebuilt.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChildrenGetterDelegate ChildrenGetter { get; set; }

		public event EventHandler<TreeBranchExpandedEventArgs> Expanded;

		public event EventHandler<TreeBranchCollapsedEventArgs> Collapsed;

		/// <summary>The tree behind the list.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Tree TreeModel
		{
			get { return m_TreeModel ?? (m_TreeModel = new Tree(this)); }
		}

		/// <summary>The models whose branches are expanded.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable ExpandedObjects
		{
			get { return new ArrayList(m_Expanded.ToList()); }
			set
			{
				m_Expanded.Clear();
				if (value != null)
				{
					foreach (object model in value)
						m_Expanded.Add(model);
				}
				BuildList(true);
			}
		}

		public bool IsExpanded(object model)
		{
			return model != null && m_Expanded.Contains(model);
		}

		public bool CanExpand(object model)
		{
			return model != null && CanExpandGetter != null && CanExpandGetter(model);
		}

		/// <summary>Shows the children of the model's branch.</summary>
		public void Expand(object model)
		{
			if (InvokeRequired && IsHandleCreated)
			{
				Invoke((MethodInvoker)(() => Expand(model)));
				return;
			}

			if (model == null || !m_Levels.ContainsKey(model) || IsExpanded(model) || !CanExpand(model))
				return;

			m_Expanded.Add(model);
			BuildList(true);

			EventHandler<TreeBranchExpandedEventArgs> handler = Expanded;
			if (handler != null)
				handler(this, new TreeBranchExpandedEventArgs(model, ModelToItem(model)));
		}

		/// <summary>Hides the children of the model's branch.</summary>
		public void Collapse(object model)
		{
			if (InvokeRequired && IsHandleCreated)
			{
				Invoke((MethodInvoker)(() => Collapse(model)));
				return;
			}

			if (model == null || !m_Expanded.Remove(model))
				return;

			BuildList(true);

			EventHandler<TreeBranchCollapsedEventArgs> handler = Collapsed;
			if (handler != null)
				handler(this, new TreeBranchCollapsedEventArgs(model, ModelToItem(model)));
		}

		/// <summary>Expands every branch of the tree.</summary>
		public void ExpandAll()
		{
			var visited = new HashSet<object>();
			var pending = new Stack<object>(ModelList);
			while (pending.Count > 0)
			{
				object model = pending.Pop();
				if (model == null || !visited.Add(model) || !CanExpand(model))
					continue;

				m_Expanded.Add(model);
				foreach (object child in GetChildren(model))
					pending.Push(child);
			}

			BuildList(true);
		}

		private IList GetChildren(object model)
		{
			IList children;
			if (m_Children.TryGetValue(model, out children))
				return children;

			children = new ArrayList();
			IEnumerable fetched = ChildrenGetter == null ? null : ChildrenGetter(model);
			if (fetched != null)
			{
				foreach (object child in fetched)
					children.Add(child);
			}

			m_Children[model] = children;
			return children;
		}

		/// <summary>Forgets the children of the model so they are asked for again, and shows them again.</summary>
		private void RebuildChildren(object model)
		{
			if (InvokeRequired && IsHandleCreated)
			{
				Invoke((MethodInvoker)(() => RebuildChildren(model)));
				return;
			}

			if (model == null)
				return;

			m_Children.Remove(model);
			if (m_Levels.ContainsKey(model))
				BuildList(true);
		}

		/// <summary>The roots, each followed by the rows of its expanded branch; siblings are sorted by the sort column.</summary>
		protected override IList GetModelsInDisplayOrder(bool sort)
		{
			m_Levels.Clear();
			var rows = new ArrayList();
			IComparer<object> comparer = null;
			if (sort)
				comparer = CustomSorter != null ? CustomComparer() : new ColumnComparer(PrimarySortColumn, PrimarySortOrder);
			AddBranch(rows, ModelList, 0, comparer);
			return rows;
		}

		/// <summary>Lets the custom sorter set ListViewItemSorter and uses it on the siblings of each level, so the tree keeps its shape.</summary>
		private IComparer<object> CustomComparer()
		{
			CustomSorter(PrimarySortColumn, PrimarySortOrder);
			IComparer rowComparer = ListViewItemSorter;
			ListViewItemSorter = null;
			if (rowComparer == null)
				return null;

			return Comparer<object>.Create((x, y) => rowComparer.Compare(new OLVListItem(x), new OLVListItem(y)));
		}

		protected override bool SortsModelsItself
		{
			get { return true; }
		}

		private void AddBranch(ArrayList rows, IEnumerable siblings, int level, IComparer<object> comparer)
		{
			IEnumerable<object> ordered = siblings.Cast<object>();
			if (comparer != null)
				ordered = ordered.OrderBy(m => m, comparer);

			foreach (object model in ordered.ToList())
			{
				if (model == null || m_Levels.ContainsKey(model))
					continue;

				rows.Add(model);
				m_Levels.Add(model, level);
				if (IsExpanded(model) && CanExpand(model))
					AddBranch(rows, GetChildren(model), level + 1, comparer);
			}
		}

		protected override bool KeepsModelOrder
		{
			get { return false; }
		}

		/// <summary>New roots: every branch asks again for its children; expanded branches stay expanded.</summary>
		public override void SetObjects(IEnumerable collection, bool preserveState)
		{
			if (InvokeRequired && IsHandleCreated)
			{
				Invoke((MethodInvoker)(() => SetObjects(collection, preserveState)));
				return;
			}

			m_Children.Clear();
			base.SetObjects(collection, preserveState);
		}

		public override void RemoveObjects(ICollection modelObjects)
		{
			if (InvokeRequired && IsHandleCreated)
			{
				Invoke((MethodInvoker)(() => RemoveObjects(modelObjects)));
				return;
			}

			if (modelObjects == null)
				return;

			foreach (object model in modelObjects)
			{
				ModelList.Remove(model);
				if (model != null)
					m_Children.Remove(model);
			}

			BuildList(true);
		}

		protected override void OnListCleared()
		{
			m_Glyphs.Clear();
		}

		protected override Rectangle DrawTreePart(Graphics g, Rectangle content, OLVListItem item)
		{
			int level;
			m_Levels.TryGetValue(item.RowObject, out level);

			int x = content.X + level * cIndent;
			if (CanExpand(item.RowObject))
			{
				var glyph = new Rectangle(x + 2, content.Y + (content.Height - cGlyphSize) / 2, cGlyphSize - 1, cGlyphSize - 1);
				g.FillRectangle(SystemBrushes.Window, glyph);
				g.DrawRectangle(SystemPens.ControlDark, glyph);
				int middleY = glyph.Y + glyph.Height / 2;
				int middleX = glyph.X + glyph.Width / 2;
				g.DrawLine(SystemPens.ControlText, glyph.X + 2, middleY, glyph.Right - 2, middleY);
				if (!IsExpanded(item.RowObject))
					g.DrawLine(SystemPens.ControlText, middleX, glyph.Y + 2, middleX, glyph.Bottom - 2);

				m_Glyphs[item.Index] = glyph;
			}
			else
			{
				m_Glyphs.Remove(item.Index);
			}

			int used = x + cIndent - content.X;
			content.X += used;
			content.Width -= used;
			return content;
		}

		/// <summary>A click on a +/- box expands or collapses its branch.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				var item = GetItemAt(e.X, e.Y) as OLVListItem;
				Rectangle glyph;
				if (item != null && m_Glyphs.TryGetValue(item.Index, out glyph))
				{
					glyph.Inflate(3, 3);
					if (glyph.Contains(e.Location))
					{
						ToggleExpansion(item.RowObject);
						return;
					}
				}
			}

			base.OnMouseDown(e);
		}

		/// <summary>Right expands and left collapses the focused branch.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			var item = FocusedItem as OLVListItem;
			if (item != null && (e.KeyCode == Keys.Right || e.KeyCode == Keys.Left))
			{
				if (e.KeyCode == Keys.Right && !IsExpanded(item.RowObject) && CanExpand(item.RowObject))
				{
					Expand(item.RowObject);
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.Left && IsExpanded(item.RowObject))
				{
					Collapse(item.RowObject);
					e.Handled = true;
				}
			}

			base.OnKeyDown(e);
		}

		private void ToggleExpansion(object model)
		{
			if (IsExpanded(model))
				Collapse(model);
			else
				Expand(model);
		}

		/// <summary>The tree of a TreeListView: lets a branch be asked again for its children.</summary>
		public class Tree
		{
			private readonly TreeListView m_TreeView;

			public Tree(TreeListView treeView)
			{
				m_TreeView = treeView;
			}

			public void RebuildChildren(object model)
			{
				m_TreeView.RebuildChildren(model);
			}
		}
	}
}
