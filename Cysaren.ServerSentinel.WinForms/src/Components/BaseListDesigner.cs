/*
 * Designer for list controls that strips a fixed set of property names from the design-time
 * property dictionary, then lets ControlDesigner do its own filtering. Those properties no longer
 * appear in the Properties window for a control that uses this designer, while every name not
 * listed passes through unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Cysaren.ServerSentinel.GUI.Components
{
	public class BaseListDesigner : ControlDesigner
	{
		/// <summary>
		/// The removals happen before base.PreFilterProperties. IDictionary.Remove leaves the
		/// dictionary unchanged for a name that is absent or already removed, so a repeated name
		/// has no further effect.
		/// </summary>
		protected override void PreFilterProperties(IDictionary pProperties)
		{
			pProperties.Remove("SelectedColor");
			pProperties.Remove("SelectedForeColor");
			pProperties.Remove("UnfocusedSelectedColor");
			pProperties.Remove("UnfocusedSelectedForeColor");
			pProperties.Remove("CellEditUsesWholeCell");
			pProperties.Remove("ShowImagesInCells");
			pProperties.Remove("UseCustomSelectionColors");

			// Second group: appearance and behavior settings such as the empty-list message, font,
			// hot item style and sort-column tinting.
			pProperties.Remove("EmptyListMsg");
			pProperties.Remove("Font");
			pProperties.Remove("HotItemStyle");
			pProperties.Remove("TintSortColumn");
			pProperties.Remove("UseCompatibleStateImageBehavior");
			pProperties.Remove("UseSubItemCheckBoxes");
			pProperties.Remove("UseSubItemCheckBoxes");

			pProperties.Remove("Font");
			pProperties.Remove("HotItemStyle");
			// Third group: row selection, grid lines, header styling, image lists, hot tracking
			// and the last sort state.
			pProperties.Remove("FullRowSelect");
			pProperties.Remove("GridLines");
			pProperties.Remove("GroupImageList");
			pProperties.Remove("HeaderBackColor");
			pProperties.Remove("HeaderForeColor");
			pProperties.Remove("HeaderFormatStyle");
			pProperties.Remove("HeaderStyle");
			pProperties.Remove("HeaderUsesThemes");
			pProperties.Remove("HideSelection");
			pProperties.Remove("HotTracking");
			pProperties.Remove("HoverSelection");
			pProperties.Remove("LargeImageList");
			pProperties.Remove("LastSortColumn");
			pProperties.Remove("LastSortOrder");
			pProperties.Remove("OwnerDraw");
			pProperties.Remove("RenderNonEditableCheckboxesAsDisabled");
			pProperties.Remove("SelectedForeColor");
			pProperties.Remove("SelectedIndices");
			pProperties.Remove("SmallImageList");
			pProperties.Remove("SpaceBetweenGroups");
			pProperties.Remove("StateImageList");
			pProperties.Remove("TriStateCheckBoxes");

			base.PreFilterProperties(pProperties);
		}
	}
}
