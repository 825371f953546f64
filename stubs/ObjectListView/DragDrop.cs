// Stand-in for the ObjectListView library (BrightIdeasSoftware): the event data of dragging model objects
// onto a list and of expanding or collapsing a tree branch.
using System;
using System.Collections;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	/// <summary>Model objects dragged over or dropped onto a list.</summary>
	public class ModelDropEventArgs : EventArgs
	{
		public ModelDropEventArgs(ObjectListView listView, ObjectListView sourceListView, IList sourceModels, object targetModel, int keyState, DragDropEffects allowedEffects)
		{
			ListView = listView;
			SourceListView = sourceListView;
			SourceModels = sourceModels;
			TargetModel = targetModel;
			KeyState = keyState;
			AllowedEffects = allowedEffects;
			Effect = DragDropEffects.None;
		}

		/// <summary>The list the models are dropped onto.</summary>
		public ObjectListView ListView { get; private set; }

		/// <summary>The list the models are dragged from.</summary>
		public ObjectListView SourceListView { get; private set; }

		public IList SourceModels { get; private set; }

		/// <summary>The model of the row under the mouse, or null over empty space.</summary>
		public object TargetModel { get; private set; }

		public int KeyState { get; private set; }

		public DragDropEffects AllowedEffects { get; private set; }

		/// <summary>What the drop would do; None refuses it.</summary>
		public DragDropEffects Effect { get; set; }

		/// <summary>Why a drop is refused, shown while dragging.</summary>
		public string InfoMessage { get; set; }

		/// <summary>Copy with Ctrl, link with Alt, otherwise move (as far as the source allows).</summary>
		public DragDropEffects StandardDropActionFromKeys
		{
			get
			{
				DragDropEffects wanted;
				if ((KeyState & 8) != 0)
					wanted = DragDropEffects.Copy;
				else if ((KeyState & 32) != 0)
					wanted = DragDropEffects.Link;
				else
					wanted = DragDropEffects.Move;

				return (AllowedEffects & wanted) != 0 ? wanted : DragDropEffects.None;
			}
		}

		/// <summary>Shows again the dragged models and the target in both lists.</summary>
		public void RefreshObjects()
		{
			if (SourceListView != null)
				SourceListView.RefreshObjects(SourceModels);

			if (ListView != null)
			{
				if (ListView != SourceListView)
					ListView.RefreshObjects(SourceModels);
				if (TargetModel != null)
					ListView.RefreshObject(TargetModel);
			}
		}
	}

	/// <summary>A tree branch was expanded.</summary>
	public class TreeBranchExpandedEventArgs : EventArgs
	{
		public TreeBranchExpandedEventArgs(object model, OLVListItem item)
		{
			Model = model;
			Item = item;
		}

		public object Model { get; private set; }

		public OLVListItem Item { get; private set; }
	}

	/// <summary>A tree branch was collapsed.</summary>
	public class TreeBranchCollapsedEventArgs : EventArgs
	{
		public TreeBranchCollapsedEventArgs(object model, OLVListItem item)
		{
			Model = model;
			Item = item;
		}

		public object Model { get; private set; }

		public OLVListItem Item { get; private set; }
	}
}
