/*
 * Adds an attached DoubleClickCommand for grid rows. Setting a non-null command on a DataGridRow
 * subscribes the row's MouseDoubleClick, and clearing it unsubscribes. On a double-click the
 * handler reads the command back from the row and passes the row's Item as the parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cysaren.UI.AttachedProperties
{
	public static class Behaviours
	{
		public static void SetDoubleClickCommand(DependencyObject pDependencyObject, ICommand pValue)
		{
			pDependencyObject.SetValue(DoubleClickCommandProperty, pValue);
		}

		public static ICommand GetDoubleClickCommand(DependencyObject pDependencyObject)
		{
			return (ICommand)pDependencyObject.GetValue(DoubleClickCommandProperty);
		}

		public static readonly DependencyProperty DoubleClickCommandProperty = DependencyProperty.RegisterAttached(
			"DoubleClickCommand", typeof(ICommand), typeof(Behaviours), new PropertyMetadata(DoubleClickPropertyChanged));

		private static void DoubleClickPropertyChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pEvent)
		{
			var lDataGridRow = pDependencyObject as DataGridRow;

			// On any other element the value is stored but no handler is attached.
			if (lDataGridRow == null)
			{
				return;
			}

			if (pEvent.NewValue != null)
			{
				lDataGridRow.RemoveHandler(Control.MouseDoubleClickEvent, new RoutedEventHandler(DataGridMouseDoubleClick));
				lDataGridRow.AddHandler(Control.MouseDoubleClickEvent, new RoutedEventHandler(DataGridMouseDoubleClick));
			}
			else
			{
				// The removal matches the earlier subscription because delegates to the same
				// static method compare equal.
				lDataGridRow.RemoveHandler(Control.MouseDoubleClickEvent, new RoutedEventHandler(DataGridMouseDoubleClick));
			}
		}

		private static void DataGridMouseDoubleClick(object pSender, RoutedEventArgs pEvent)
		{
			var lDataGridRow = pSender as DataGridRow;
			if (lDataGridRow != null)
			{
				// The command is read at click time, so replacing one command with another needs
				// no resubscription.
				var lCommand = GetDoubleClickCommand(lDataGridRow);
				if (lCommand.CanExecute(lDataGridRow.Item))
				{
					lCommand.Execute(lDataGridRow.Item);
				}
			}
		}
	}
}
