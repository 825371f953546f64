/*
 * Exposes a data grid's multiple selection as a bindable property. Each selection change copies
 * the grid's own selected-items list into a dependency property, and a OneWayToSource binding
 * pushes that value to the model.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Cysaren.UI.Controls
{
	/// <summary>
	/// Multi-select data grid that supports binding using the 'Mode=OneWayToSource' attribute.
	/// </summary>
	/// <example>
	/// 	<code lang="XAML" source="..\Documentation\Code\BindableMultiSelectDataGridExample_1.cs" />
	/// 	<code lang="CS" source="..\Documentation\Code\BindableMultiSelectDataGridExample_2.cs" />
	/// </example>
	public partial class BindableMultiSelectDataGrid : DataGrid
	{
		/// <summary>
		/// property that is used to bind SelectedItems to a model.
		/// </summary>
		public static readonly DependencyProperty cSelectedItemsProperty = 
			DependencyProperty.Register("SelectedItems",
				typeof(IList), typeof(BindableMultiSelectDataGrid), new PropertyMetadata(null));

		/// <summary>
		/// same as DataGrid::SelectedItems, but with readonly support, so this can be used to bind.
		/// Using binding on dependency property as readonly property.
		/// </summary>
		public new IList SelectedItems
		{
			// Stays null until the first selection change, because the property's default value is
			// null.
			get { return (IList)GetValue(cSelectedItemsProperty); }
			// The exception only affects code that assigns the property directly. A binding
			// reaches the value through the dependency property, not through this setter.
			set { throw new System.Exception("This property is read-only. To bind to it you must use 'Mode=OneWayToSource'."); }
		}

		/// <summary>
		/// Selection changed event
		/// </summary>
		protected override void OnSelectionChanged(SelectionChangedEventArgs pEvent)
		{
			base.OnSelectionChanged(pEvent);
			// This runs after the base handler, so the list already reflects the new selection.
			// Writing through SetValue rather than the throwing setter is what lets the value
			// reach the binding.
			SetValue(cSelectedItemsProperty, base.SelectedItems);
		}
	}
}
