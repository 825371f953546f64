/*
 * Sizes DataGrid columns in proportion to free width. A Width string on each column is either a
 * fixed pixel value such as "120" or a star weight such as "*" or "2*", and Enabled is set on the
 * grid. Each attached property lazily creates a behavior object and stores it in a second attached
 * property, once per column and once per grid. The grid behavior runs a pass 100 ms after creation
 * and again 100 ms after each width change, always on the dispatcher. Each pass subtracts the
 * fixed columns, columns without a Width and a 10-pixel margin, then shares the rest among star
 * columns by weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Cysaren.UI.AttachedProperties
{
	public static class DataGridColumnResize
	{
		public static readonly DependencyProperty cWidthProperty = DependencyProperty.RegisterAttached("Width", typeof(string), typeof(DataGridColumnResize), new PropertyMetadata(OnSetWidthCallback));
		public static readonly DependencyProperty cDataGridColumnResizeBehaviorProperty = DependencyProperty.RegisterAttached("DataGridColumnResizeBehavior", typeof(DataGridColumnResizeBehavior), typeof(DataGridColumnResize), null);
		public static readonly DependencyProperty cEnabledProperty = DependencyProperty.RegisterAttached("Enabled", typeof(bool), typeof(DataGridColumnResize), new PropertyMetadata(OnSetEnabledCallback));
		public static readonly DependencyProperty cDataGridViewResizeBehaviorProperty = DependencyProperty.RegisterAttached("DataGridViewResizeBehaviorProperty", typeof(DataGridViewResizeBehavior), typeof(DataGridColumnResize), null);

		public static string GetWidth(DependencyObject pDependencyObject)
		{
			return (string)pDependencyObject.GetValue(cWidthProperty);
		}

		public static void SetWidth(DependencyObject pDependencyObject, string pValue)
		{
			pDependencyObject.SetValue(cWidthProperty, pValue);
		}

		public static bool GetEnabled(DependencyObject pDependencyObject)
		{
			return (bool)pDependencyObject.GetValue(cEnabledProperty);
		}

		public static void SetEnabled(DependencyObject pDependencyObject, bool pValue)
		{
			pDependencyObject.SetValue(cEnabledProperty, pValue);
		}

		/// <summary>
		/// Targets other than DataGridColumn are only reported on standard error.
		/// </summary>
		private static void OnSetWidthCallback(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs e)
		{
			var lListViewItem = pDependencyObject as DataGridColumn;

			if (lListViewItem != null)
			{
				DataGridColumnResizeBehavior lDataGridColumnResizeBehavior = GetOrCreateBehavior(lListViewItem);
				// Stores the raw string, and every read of IsStatic, StaticWidth or Percentage
				// parses it again.
				lDataGridColumnResizeBehavior.Width = e.NewValue as string;
			}
			else
			{
				Console.Error.WriteLine("Error: Expected type DataGridColumn but found " + pDependencyObject.GetType().Name);
			}
		}

		private static void OnSetEnabledCallback(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs e)
		{
			var lListViewSelf = pDependencyObject as DataGrid;
			if (lListViewSelf != null)
			{
				DataGridViewResizeBehavior lDataGridViewResizeBehavior = GetOrCreateBehavior(lListViewSelf);
				// Enabled only gates Resize, but creating the grid behavior here also starts its
				// first timed pass.
				lDataGridViewResizeBehavior.Enabled = (bool)e.NewValue;
			}
			else
			{
				Console.Error.WriteLine("Error: Expected type ListView but found " + pDependencyObject.GetType().Name);
			}
		}

		private static DataGridViewResizeBehavior GetOrCreateBehavior(DataGrid pElement)
		{
			var lBehavior = pElement.GetValue(cDataGridViewResizeBehaviorProperty) as DataGridViewResizeBehavior;
			if (lBehavior == null)
			{
				lBehavior = new DataGridViewResizeBehavior(pElement);
				pElement.SetValue(cDataGridViewResizeBehaviorProperty, lBehavior);
			}
			return lBehavior;
		}

		private static DataGridColumnResizeBehavior GetOrCreateBehavior(DataGridColumn pElement)
		{
			DataGridColumnResizeBehavior lBehavior = pElement.GetValue(cDataGridColumnResizeBehaviorProperty) as DataGridColumnResizeBehavior;
			if (lBehavior == null)
			{
				lBehavior = new DataGridColumnResizeBehavior(pElement);
				pElement.SetValue(cDataGridColumnResizeBehaviorProperty, lBehavior);
			}
			return lBehavior;
		}

		internal class DataGridColumnResizeBehavior
		{
			private readonly DataGridColumn m_Element;

			public DataGridColumnResizeBehavior(DataGridColumn pElement)
			{
				m_Element = pElement;
			}

			public string Width { get; set; }

			/// <summary>
			/// Any string that parses as a number of zero or more is fixed; "*" and "2*" fail to
			/// parse, StaticWidth gives -1, and they count as star columns. A negative number such
			/// as "-5" is also not fixed and gets weight 1.
			/// </summary>
			public bool IsStatic { get { return StaticWidth >= 0; } }

			public double StaticWidth
			{
				get
				{
					double lValue;
					if (!Double.TryParse(Width, out lValue))
					{
						return -1;
					}
					return lValue;
				}
			}

			/// <summary>
			/// Fixed columns report 0 so they take no share, and a star column reports its weight
			/// times 100; for example "2*" gives 200.
			/// </summary>
			public double Percentage
			{
				get
				{
					if (IsStatic)
					{
						return 0;
					}
					return Mulitplier * 100;
				}
			}

			public double Mulitplier
			{
				get
				{
					// "2.5*" yields 2.5, and a star-free or unparseable value such as "abc" falls
					// back to weight 1.
					if ((Width == "*") || (Width == "1*"))
					{
						return 1;
					}

					double lValue;

					if (Width != null && Width.EndsWith("*", StringComparison.OrdinalIgnoreCase) &&
						Double.TryParse(Width.Substring(0, Width.Length - 1), out lValue))
					{
						return lValue;
					}

					return 1;
				}
			}

			/// <summary>
			/// For example, with 300 pixels free and columns "*" and "2*", the total is 300, so the
			/// widths are 300×100/300 = 100 and 300×200/300 = 200.
			/// </summary>
			public void SetWidth(double pAllowedSpace, double pTotalPercentage)
			{
				if (IsStatic)
				{
					m_Element.Width = StaticWidth;
				}
				else
				{
					var lValue = pAllowedSpace * (Percentage / pTotalPercentage);
					m_Element.Width = lValue;
				}
			}
		}

		internal class DataGridViewResizeBehavior : IDisposable
		{
			private const int cMargin = 10;
			private readonly DataGrid m_Element;
			private readonly Timer m_Timer;
			/// <summary>
			/// A period of -1 is Timeout.Infinite, so the timer fires once per Change call.
			/// </summary>
			private const long cRefreshTime = -1;
			private const long cDelay = 100;

			public DataGridViewResizeBehavior(DataGrid pElement)
			{
				if (pElement == null)
				{
					throw new ArgumentNullException("pElement");
				}

				m_Element = pElement;
				pElement.Loaded += OnLoaded;
				Action lResizeAndEnableSize = () =>
				{
					Resize();
					m_Element.SizeChanged += OnSizeChanged;
				};

				// The callback runs on a thread-pool thread, so it posts the work to the
				// application dispatcher. There the work resizes and then resubscribes
				// SizeChanged.
				m_Timer = new Timer(x => { System.Windows.Application.Current.Dispatcher.BeginInvoke(lResizeAndEnableSize); }, null, cDelay, cRefreshTime);
			}

			public bool Enabled { get; set; }

			private void OnLoaded(object pSender, RoutedEventArgs pEvent)
			{
				m_Element.SizeChanged += OnSizeChanged;
			}

			private void OnSizeChanged(object pSender, SizeChangedEventArgs pEvent)
			{
				if (pEvent.WidthChanged)
				{
					// Unsubscribing while a pass is pending stops further width changes from
					// restarting the delay. A burst of resizes therefore produces one pass 100 ms
					// after the first change.
					m_Element.SizeChanged -= OnSizeChanged;
					m_Timer.Change(cDelay, cRefreshTime);
				}
			}

			private void Resize()
			{
				if (Enabled)
				{
					var lActualWidth = m_Element.ActualWidth;
					// A grid not yet laid out has zero width and is skipped, but the dispatcher
					// action still resubscribes SizeChanged afterwards.
					if (lActualWidth == 0)
					{
						return;
					}
					DataGrid lGridView = m_Element;

					if (lGridView != null)
					{
						// For example, a 600-pixel grid with a fixed 120 column and an unmanaged
						// column 80 wide leaves 600 − 200 − 10 = 390 for star columns.
						double lAllowedSpace = lActualWidth - GetAllocatedSpace(lGridView);

						lAllowedSpace -= cMargin;

						// Fixed columns add 0, so the total is the sum of star weights times 100.
						double lTotalPercentage = DataGridColumnResizeBehaviors(lGridView).Sum(x => x.Percentage);

						foreach (var DataGridColumnResizeBehavior in DataGridColumnResizeBehaviors(lGridView))
						{
							DataGridColumnResizeBehavior.SetWidth(lAllowedSpace, lTotalPercentage);
						}
					}
				}
			}

			/// <summary>
			/// Lazily skips columns with no Width set; it is enumerated afresh each time it is
			/// used.
			/// </summary>
			private static IEnumerable<DataGridColumnResizeBehavior> DataGridColumnResizeBehaviors(DataGrid gv)
			{
				foreach (DataGridColumn lView in gv.Columns)
				{
					var DataGridColumnResizeBehavior = lView.GetValue(cDataGridColumnResizeBehaviorProperty) as DataGridColumnResizeBehavior;
					if (DataGridColumnResizeBehavior != null)
					{
						yield return DataGridColumnResizeBehavior;
					}
				}
			}

			/// <summary>
			/// Fixed columns count their declared width and columns without a behavior count their
			/// current ActualWidth. Star columns add nothing, since they share the remainder.
			/// </summary>
			private static double GetAllocatedSpace(DataGrid gv)
			{
				double lAllocatedSpace = 0;
				foreach (DataGridColumn lView in gv.Columns)
				{
					var lBehavior = lView.GetValue(cDataGridColumnResizeBehaviorProperty) as DataGridColumnResizeBehavior;
					if (lBehavior != null)
					{
						if (lBehavior.IsStatic)
						{
							lAllocatedSpace += lBehavior.StaticWidth;
						}
					}
					else
					{
						lAllocatedSpace += lView.ActualWidth;
					}
				}
				return lAllocatedSpace;
			}

			/// <summary>
			/// Disposing the timer ends its scheduling; after that the timer cannot start another
			/// pass.
			/// </summary>
			protected virtual void Dispose(bool pDisposing)
			{
				if (pDisposing)
				{
					m_Timer.Dispose();
				}
			}

			public void Dispose()
			{
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
	}
}
