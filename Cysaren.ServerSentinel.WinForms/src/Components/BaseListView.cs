/*
 * Shows a bound list of change-notifying items in an ObjectListView and keeps the rows in step
 * with that list. Assigning ItemList hooks a collection-changed handler. Each add, remove, replace
 * or reset is moved onto the UI thread and turned into AddObject or RemoveObject calls, and each
 * added item's PropertyChanged refreshes its own row. The constructor calls Localize, the virtual
 * InitializeComponent and InitColumns, then Init, so subclass columns exist before Init looks up
 * the saved sort column. MakeGroups and Sort remember the last grouping and sort, which
 * RestoreState later maps back onto current columns and reapplies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.GUI.Controls;
using Cysaren.ServerSentinel.GUI.Controls.ChartView;
using Cysaren.ServerSentinel.GUI.Properties;

using BrightIdeasSoftware;
using log4net;

namespace Cysaren.ServerSentinel.GUI.Components
{
	[Designer(typeof(BaseListDesigner))]
	public class BaseListView< T > : ObjectListView, INotifyPropertyChanged where T : class, INotifyPropertyChanged, IActivatable
	{
		/// <summary>
		/// Static in a generic class, so there is one logger per closed type T; ClearItems logs
		/// caught exceptions through it.
		/// </summary>
		internal static readonly ILog logger = LogManager.GetLogger(typeof(BaseListView< T >));

		/// <summary>
		/// Property name raised by the ItemList setter; ItemsAvailablePropertyChanged compares
		/// incoming names against it to decide whether to refresh.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable(false)]
		public const string cPropertyItemList = "ItemList";

		private IList< T > m_ItemList = null;

		/// <summary>
		/// Created once by ItemCollectionChangedHandler, so registering and later unregistering
		/// hand over the same delegate instance.
		/// </summary>
		private NotifyCollectionChangedEventHandler m_ItemCollectionChangedHandler;

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable(false)]
		public IList< T > ItemList
		{
			get { return m_ItemList; }
			set
			{
				// Assigning the same reference again does nothing, so there is no second
				// registration and no PropertyChanged event.
				if( m_ItemList != value )
				{
					// The old list, the new list and the handler go to
					// CollectionEvent.Registration, and its return value becomes the stored list.
					// The PropertyChanged raised next reaches ItemsAvailablePropertyChanged, which
					// refreshes the rows already held in Objects.
					m_ItemList = CollectionEvent.Registration< T >( m_ItemList, value, ItemCollectionChangedHandler );

					OnPropertyChanged( cPropertyItemList );
				}
			}
		}

		/// <summary>
		/// Written only by OnListItemSelectionChanged in this class; the auto-property setter
		/// raises no event itself.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable(false)]
		public T	SelectedValue { get; set; }

		public event PropertyChangedEventHandler		PropertyChanged;
		public event EventHandler						SelectedValueChanged;

		/// <summary>
		/// Virtual so a subclass can supply another handler; the default is created lazily and then
		/// cached.
		/// </summary>
		protected virtual NotifyCollectionChangedEventHandler ItemCollectionChangedHandler
		{
			get
			{
				if( m_ItemCollectionChangedHandler == null )
					m_ItemCollectionChangedHandler = OnItemCollectionChanged;

				return m_ItemCollectionChangedHandler;
			}
		}

		protected virtual void OnItemCollectionChanged( object pSender, NotifyCollectionChangedEventArgs pArgs )
		{
			// Calls from a worker thread are re-run synchronously on the UI thread; without a
			// window handle the notification is dropped.
			if( InvokeRequired )
			{
				if( IsHandleCreated )
					Invoke( (MethodInvoker)delegate { OnItemCollectionChanged( pSender, pArgs ); } );

				return;
			}

			switch( pArgs.Action )
			{
			case NotifyCollectionChangedAction.Add:
				// New items that are not a T are written to Trace through a resource format and
				// skipped.
				foreach( object o in pArgs.NewItems )
				{
					T x = o as T;

					if( x != null )
					{
						ItemAdd( x );

						continue;
					}

					Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, Resources.ApplicationFormExceptionObjectType, typeof(T).FullName, o.GetType().FullName));
				}
				break;
			case NotifyCollectionChangedAction.Remove:
				foreach( var o in pArgs.OldItems )
				{
					var x = o as T;

					if( x != null )
					{
						ItemRemove( x );
					}
				}
	
				break;
			case NotifyCollectionChangedAction.Replace:
				// Old and new items are paired by index, up to the shorter count. A failed cast
				// gives null: ItemReplace then skips the removal, and ItemAdd ignores a null new
				// item.
				for( int i = 0; i < pArgs.OldItems.Count && i < pArgs.NewItems.Count; i++ )
					ItemReplace( pArgs.OldItems[ i ] as T, pArgs.NewItems[ i ] as T );

				break;
			case NotifyCollectionChangedAction.Reset:
				// Current rows are unhooked before being cleared, so discarded items stop
				// triggering refreshes; the view is then rebuilt from ItemList.
				DetachObjects();
				ClearObjects();

				foreach( T x in ItemList )
					ItemAdd( x );

				break;
			// Move and any other action return here without the UpdateObjects pass.
			default:
				return;
			}

			UpdateObjects();
		}

		private void UpdateObjects()
		{
			// With 3 items but only 2 rows present, items 0 to 2 are refreshed, and only rows 0
			// and 1 are redrawn.
			if( ItemList.Count == 0 )
				base.Items.Clear();

			for( int i = 0; i < ItemList.Count; i++ )
			{
				RefreshObject( ItemList[ i ] );

				if( i < base.Items.Count )
					base.RedrawItems( i, i, false );
			}
		}

		/// <summary>
		/// Adds one item to the view, hooking its PropertyChanged so later changes refresh its row;
		/// null is ignored.
		/// </summary>
		public void ItemAdd( T pContent )
		{
			MethodInvoker someMethodInvoker = null;

			if( pContent == null )
				return;
			
			// The handler is attached before the thread check, so it stays attached even when no
			// handle exists and AddObject is not reached.
			pContent.PropertyChanged += OnPropertyChangedEvent;

			if( InvokeRequired )
			{
				if( someMethodInvoker == null )
					someMethodInvoker = delegate { AddObject( pContent ); };

				if( IsHandleCreated )
					Invoke( someMethodInvoker );

				return;
			}

			AddObject( pContent );
		}

		protected void ItemRemove( T pContent )
		{
			if( pContent != null )
				pContent.PropertyChanged -= OnPropertyChangedEvent;

			RemoveObject( pContent );
		}

		/// <summary>
		/// The old item is unhooked and removed before the new item is hooked and added.
		/// </summary>
		protected void ItemReplace( T pOldContent, T pNewContent )
		{
			if( pOldContent != null )
				ItemRemove( pOldContent );

			ItemAdd( pNewContent );
		}

		private void DetachObjects()
		{
			// Unhooks every T currently in Objects; non-T objects are left alone.
			if( Objects == null )
				return;

			foreach( object o in Objects )
			{
				T x = o as T;

				if( x != null )
					x.PropertyChanged -= OnPropertyChangedEvent;
			}
		}

		private void OnPropertyChangedEvent( object pSender, PropertyChangedEventArgs pArgs )
		{
			// The cast assumes a T sender, which holds because this handler is only attached to T
			// instances in ItemAdd.
			T tValue = (T)pSender;
			RefreshObject( tValue );
		}

		protected void OnListItemSelectionChanged( object pSender, ListViewItemSelectionChangedEventArgs pArgs )
		{
			// Init sets MultiSelect to false, so at most one object is selected. If the selected
			// row's model is null, SelectedValue is left unchanged and no event is raised.
			if( SelectedObjects.Count > 0 )
			{
				T tValue = (T)SelectedObject;

				if( tValue != null )
				{
					SelectedValue = tValue;

					OnValueSelectionChanged();
				}

				return;
			}

			// With no selection, SelectedValue is cleared and listeners are told.
			SelectedValue = null;

			OnValueSelectionChanged();
		}

		protected void ClearItems()
		{
			MethodInvoker someMethodInvoker = null;

			// From another thread, both clears run inside Invoke, and any exception is logged
			// rather than thrown. On the UI thread, the same clears run with no try block.
			if( InvokeRequired )
			{
				if( IsHandleCreated )
				{
					if( someMethodInvoker == null )
						someMethodInvoker = delegate
							{
								try
								{
									if( base.Items != null )
										base.Items.Clear();

									if( ItemList != null )
										ItemList.Clear();
								}
								catch(  Exception pException )
								{
									logger.ErrorFormat( "{0}", pException.Message );
								}
							};

					Invoke( someMethodInvoker );
				}

				return;
			}

			if( base.Items != null )
				base.Items.Clear();

			if( ItemList != null )
				ItemList.Clear();
		}

		/// <summary>
		/// Only re-reads and redraws the objects already shown; it neither adds nor removes rows.
		/// </summary>
		public void UpdateListView()
		{
			if (Objects == null)
				return;

			foreach( object o in Objects )
				RefreshObject( o );
		}
		
		//-------------------------------------------------------------------------
		/// <summary>
		/// This initializes the interface
		/// </summary>
		//-------------------------------------------------------------------------
		protected virtual void InitializeComponent( )
		{
		}
	
	
		#region Constructor/Destructor
	
		//-------------------------------------------------------------------------
		/// <summary>
		/// Constructor for this class
		/// </summary>
		//-------------------------------------------------------------------------
		public BaseListView() : this( null ) { }

		//-------------------------------------------------------------------------
		/// <summary>
		/// Constructor for this class
		/// </summary>
		/// <param name="pContainer">collection of components that eventually contains
		/// this object </param>
		//-------------------------------------------------------------------------
		public BaseListView( IContainer pContainer )
		{
			// Adding the control to the container ties its disposal to the container's.
			if( pContainer != null )
				pContainer.Add( this );

			// Subscribes to its own event, so replacing ItemList triggers UpdateListView.
			PropertyChanged += ItemsAvailablePropertyChanged;

			// InitializeComponent and InitColumns are virtual and called from this base
			// constructor, so subclass overrides run before the subclass constructor body does.
			Localize();
			InitializeComponent();

			InitColumns();
			Init();
		}

		protected  virtual void Init()
		{
			AllowDrop = true;

			AllowColumnReorder = true;
			CheckedAspectName = ExceptionResourceKeys.MainFormException;
			FullRowSelect = true;
			// The lowercased type name sits between resource strings; a T named Server would
			// contribute "server".
			GroupWithItemCountFormat = Resources.GroupCount + typeof(T).Name.ToLowerInvariant() + Resources.GroupCount1;
			GroupWithItemCountSingularFormat = Resources.GroupCount + typeof(T).Name.ToLowerInvariant() + ExceptionResourceKeys.GroupCount;
			
			HeaderUsesThemes = true;
			HeaderWordWrap = false;
			HideSelection = false;

			Name = ExceptionResourceKeys.TActionProcedureListView;

			OwnerDraw = true;
			ShowCommandMenuOnRightClick = true;
			ShowGroups = false;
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
			View = System.Windows.Forms.View.Details;

			UseOverlays = false;
			SortGroupItemsByPrimaryColumn = false;

			// Saved colours are applied only when a value is configured; otherwise the control
			// defaults stay.
			Color? alternateColor = ListViewSettings.AlternateBackgroundColor;
			if( alternateColor.HasValue )
				AlternateRowBackColor = alternateColor.Value;

			Color? col = ListViewSettings.BackgroundColor;
			if( col.HasValue )
				BackColor = col.Value;

			ChangeHotItemStyle( ListViewSettings.HotItemStyle );
			ChangeListViewStyle( ListViewSettings.ListViewStyle );
			Sorting = ListViewSettings.SortOrder;

			// The first column whose Name equals the saved SortColumn becomes the primary sort; if
			// none matches, PrimarySortColumn is set to null.
			OLVColumn lSortColumn = null;
			var lSortColumnName = ListViewSettings.SortColumn;

			foreach( var lColumn in AllColumns )
			{
				if( lColumn.Name.Equals( lSortColumnName ) )
				{
					lSortColumn = lColumn;
					break;
				}
			}

			PrimarySortColumn = lSortColumn;
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// This method localizes all the strings
		/// </summary>
		//-------------------------------------------------------------------------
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

			// FilterMenuBuilder labels are static, so these assignments affect every filter menu
			// in the process, not only this control.
			FilterMenuBuilder.APPLY_LABEL = OlvResources.Apply;
			FilterMenuBuilder.CLEAR_ALL_FILTERS_LABEL = OlvResources.ClearAllFilters;

			FilterMenuBuilder.FILTERING_LABEL = OlvResources.Filtering;
			FilterMenuBuilder.SELECT_ALL_LABEL = OlvResources.SelectAll;
		}

		#endregion

		#region Filtering


		protected override IList<OLVGroup> MakeGroups( GroupingParameters parms )
		{
			// Grouping parameters are recorded for RestoreState. If no primary sort is given, the
			// first column is used when at least one exists.
			m_LastGroupByColumn = parms.GroupByColumn;
			m_LastGroupByOrder = parms.GroupByOrder;

			if( parms.PrimarySort == null )
			{
				if( AllColumns != null )
				{
					if( AllColumns.Count > 0 )
						parms.PrimarySort = AllColumns[ 0 ];
				}
			}

			return base.MakeGroups( parms );
		}


		#endregion

		#region Sorting


		/// <summary>
		/// Records the column and order so RestoreState can reapply them after columns are rebuilt.
		/// </summary>
		public override void Sort( OLVColumn columnToSort, SortOrder order )
		{
			m_LastSortColumn = columnToSort;
			m_LastSortOrder = order;

			base.Sort( columnToSort, order );
		}


		#endregion

		#region Restoration


		/// <summary>
		/// Maps a remembered column onto the current AllColumns by AspectName, returning the first
		/// match or null.
		/// </summary>
		private OLVColumn FindColumn( OLVColumn pColumn )
		{
			if( pColumn == null )
				return null;

			foreach (OLVColumn lTestColumn in AllColumns)
			{
				if( lTestColumn.AspectName.Equals( pColumn.AspectName ) )
				{
					return lTestColumn;
				}
			}

			return null;
		}



		/// <summary>
		/// When groups are requested and the remembered group column still exists, groups are
		/// shown, the list is rebuilt and the method returns early. That path skips the Sort call
		/// and the sort indicator below.
		/// </summary>
		public void RestoreState( bool pShowGroups )
		{
			if( pShowGroups )
			{
				m_LastGroupByColumn = FindColumn( m_LastGroupByColumn );

				if( m_LastGroupByColumn != null )
				{
					ShowGroups = true;

					PrimarySortColumn = m_LastGroupByColumn;
					PrimarySortOrder = m_LastGroupByOrder;

					BuildList();

					return;
				}
			}
			else
			{
				m_LastSortColumn = FindColumn( m_LastSortColumn );

				if( m_LastSortColumn != null )
				{
					PrimarySortColumn = m_LastSortColumn;
					PrimarySortOrder = m_LastSortOrder;
				}
			}

			// Fallback when nothing was restored: the first column whose AspectName equals a
			// resource key is sorted descending.
			if( PrimarySortColumn == null )
			{
				foreach( OLVColumn lColumn in AllColumns )
				{
					if( lColumn.AspectName.Equals(ExceptionResourceKeys.DataModelException ) )
					{
						m_LastSortColumn = lColumn;
						PrimarySortColumn = lColumn;
						PrimarySortOrder = System.Windows.Forms.SortOrder.Descending;

						break;
					}
				}
			}

			if( PrimarySortColumn != null )
				Sort( PrimarySortColumn, PrimarySortOrder );

			ShowSortIndicator();
		}


		#endregion

		#region Event Handlers


		///-------------------------------------------------------------------------
		/// <summary>
		/// Raises this list's ValueSelectionChanged event
		/// </summary>
		///-------------------------------------------------------------------------
		protected void OnValueSelectionChanged()
		{
			// The event is copied nowhere, so a handler detached on another thread between check
			// and call could still be invoked.
			if( SelectedValueChanged != null )
				SelectedValueChanged( this, new EventArgs() );
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Invokes our PropertyChanged event
		/// </summary>
		/// <param name="pPropertyName">name of property that changed on List</param>
		//-------------------------------------------------------------------------
		private void OnPropertyChanged( string pPropertyName )
		{
			if( PropertyChanged != null )
				PropertyChanged( this, new PropertyChangedEventArgs( pPropertyName ) );
		}

		/// <summary>
		/// Reacts only to ItemList changes; any other property name is ignored.
		/// </summary>
		private void ItemsAvailablePropertyChanged( object pSender, PropertyChangedEventArgs pArgs )
		{
			if( cPropertyItemList.Equals( pArgs.PropertyName ) )
			{
				UpdateListView();
			}
		}
		

		/// <summary>
		/// Written by MakeGroups and Sort, read and replaced by RestoreState; null until the first
		/// grouping or sort.
		/// </summary>
		private OLVColumn	m_LastGroupByColumn;
		
		private SortOrder	m_LastGroupByOrder;
		private OLVColumn	m_LastSortColumn;
		private SortOrder	m_LastSortOrder;

		#endregion
		
		//-------------------------------------------------------------------------
		/// <summary>
		/// Initialize the columns to be displayed in the list.
		/// </summary>
		//-------------------------------------------------------------------------
		public virtual void InitColumns()
		{
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		/// This method changes the active hot item style
		/// </summary>
		//--------------------------------------------------------------------------------
		protected void ChangeHotItemStyle(Cysaren.DataModel.Settings.HotItemsStyle pItem)
		{
			// Resets to a baseline first, so each case below changes only what differs from it;
			// unknown values keep the baseline.
			UseTranslucentHotItem = false;
			UseHotItem = true;
			FullRowSelect = true;
			UseExplorerTheme = false;

			switch( pItem )
			{
			case Cysaren.DataModel.Settings.HotItemsStyle.None:
				{
					UseHotItem = false;

					break;
				}

			case Cysaren.DataModel.Settings.HotItemsStyle.FullRowSelect:
				{
					var decoration = new BrightIdeasSoftware.HotItemStyle
					{
						ForeColor = Color.AliceBlue,
						BackColor = Color.FromArgb(255, 64, 64, 64)
					};
					
					HotItemStyle = decoration;
					decoration.Dispose();

					break;
				}
			
			case Cysaren.DataModel.Settings.HotItemsStyle.Border:
				{
					// Border style draws a 2-pixel SeaGreen outline with no fill and corners
					// rounded by 4.
					var decoration = new RowBorderDecoration()
					{
						BorderPen = new Pen(Color.SeaGreen, 2),
						FillBrush = null
					};
					decoration.CornerRounding = 4.0f;
					HotItemStyle = new HotItemStyle()
					{
						Decoration = decoration
					};

					break;
				}
			case Cysaren.DataModel.Settings.HotItemsStyle.TransparentBlue:
				{
					UseTranslucentHotItem = true;
					break;
				}
			case Cysaren.DataModel.Settings.HotItemsStyle.TransparentDarkBlue:
				{
					HotItemStyle = new HotItemStyle() { Decoration = new LightBoxDecoration() };
					break;
				}
			default:
				{
					break;
				}
			}
			// Repaints so the new hot-item settings show at once.
			Invalidate();
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		/// This method changes the ListView style
		/// </summary>
		//--------------------------------------------------------------------------------
		public void ChangeListViewStyle( System.Windows.Forms.View pItem )
		{
			// Sets the view and turns off column headers outside the Details view.
			View = pItem;
			ShowHeaderInAllViews = false;
		}
	}

}
