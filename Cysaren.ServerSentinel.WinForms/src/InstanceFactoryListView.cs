/*
 * Lists types, one row per TypeWrapper, with a name column showing an icon and display name and a
 * description column, all looked up through ResourceHelper from the wrapped Type. The type
 * collection is created on first access and bound as the list's ItemList, and setting the type
 * filter clears the rows before handing the filter to that collection. Each collection change
 * auto-sizes the columns to their content, and a width change of any column makes the description
 * column take the rest of the control's width.
 */
using System ;
using System . Collections . Generic ;
using System . Collections . Specialized ;
using System . ComponentModel ;
using System . Diagnostics ;
using System . Linq ;
using System . Text ;
using System . Windows . Forms ;
using BrightIdeasSoftware ;
using Cysaren . DataModel . ListView ;
using Cysaren . ServerSentinel . Core . Utils ;
using Cysaren . ServerSentinel . GUI . UserControls ;

namespace Cysaren . ServerSentinel . GUI . Components
{

/// <summary>
/// A listview that displays the types that can be instantiated, together with their icon, name and description.
/// </summary>
public class InstanceFactoryListView : BaseListView < TypeWrapper >
{
	#region Consts

	/// <summary>
	/// In WinForms a column width of -1 sizes the column to its longest item.
	/// </summary>
	private const int cNameColumnWidth = - 1 ;
	private const int cDescriptionColumnWidth = 415 ;
	#endregion

	#region Data Members

	private SentinelListViewColumn m_ColumnName ;
	private SentinelListViewColumn m_ColumnDescription ;

	private ActionContextMenu m_ActionContextMenu ;
	
	#endregion

	#region Properties

	/// <summary>
	/// The context menu of the list; setting it also sets the ContextMenuStrip.
	/// </summary>
	protected ActionContextMenu ActionContextMenu
	{
		get
		{
			return m_ActionContextMenu ;
		}
		set
		{
			// Assigning ContextMenuStrip as well lets OnMouseUp find and show this menu on a right
			// click.
			ContextMenuStrip = m_ActionContextMenu = value ;
		}
	}
	/// <summary>
	/// Returns the type of the selected item, or null if nothing is selected.
	/// </summary>
	public Type SelectedType
	{
		get
		{
			if ( SelectedValue == null )
			{
				return null ;
			}
			return SelectedValue . Type ;
		}
	}
	#endregion

	#region Member
	private InstanceFactoryTypeCollection m_InstanceFactoryTypeCollection ;

	/// <summary>
	/// Returns the ItemCollection
	/// </summary>
	public InstanceFactoryTypeCollection InstanceFactoryTypeCollection
	{
		get
		{
			if ( m_InstanceFactoryTypeCollection == null )
			{
				m_InstanceFactoryTypeCollection = new InstanceFactoryTypeCollection ( ) ;
				// The new collection is bound as ItemList only here, so every later access reuses
				// the same bound instance.
				ItemList = m_InstanceFactoryTypeCollection ;
			}
			return m_InstanceFactoryTypeCollection ;
		}
	}

	[ DesignerSerializationVisibility ( DesignerSerializationVisibility . Hidden ),
	  Browsable ( false ) ]
	public Type [ ] InstantiableTypeFilter
	{
		get
		{
			return InstanceFactoryTypeCollection . InstantiableTypeFilter ;
		}

		set
		{
			// Existing rows are removed before the collection gets the new filter.
			ClearItems ( ) ;
			InstanceFactoryTypeCollection . InstantiableTypeFilter = value ;
		}
	}

	#endregion

	#region Init

	public InstanceFactoryListView ( ) : this ( null )
	{
	}

	protected override void InitializeComponent ( )
	{
		base . InitializeComponent ( ) ;

		ItemSelectionChanged += 
			new ListViewItemSelectionChangedEventHandler ( OnListItemSelectionChanged ) ;
	}

	public InstanceFactoryListView ( IContainer pContainer ) : base ( pContainer )
	{
		//
		// Required for Windows.Forms Class Composition Designer support
		//
		InitializeComponent ( ) ;
		

		ColumnWidthChanged += 
			new ColumnWidthChangedEventHandler ( OnInstanceFactoryListViewColumnWidthChanged ) ;
	}

	public override void InitColumns ( )
	{
		TypedObjectListView < TypeWrapper > typedList = new TypedObjectListView < TypeWrapper > ( this ) ;
		typedList . GenerateAspectGetters ( ) ;

		//
		// Set up the Name column
		//
		m_ColumnName = new SentinelListViewColumn ( ) ;
		// Both columns name the Type aspect, but the getters set in DefineColumnAspectGetters
		// decide what each cell shows.
		m_ColumnName . AspectName = "Type" ;
		m_ColumnName . Text = Properties . Resources . InstanceFactoryListView_Column_Name ;
		m_ColumnName . UseInitialLetterForGroup = true ;
		m_ColumnName . IsEditable = false ;
		m_ColumnName . Width = cNameColumnWidth ;
		m_ColumnName . TextAlign = HorizontalAlignment . Left ;

		//
		// Set up the description column
		m_ColumnDescription = new SentinelListViewColumn ( ) ;
		m_ColumnDescription . AspectName = "Type" ;
		m_ColumnDescription . Text = Properties . Resources . InstanceFactoryListView_Column_Description ;
		m_ColumnDescription . UseInitialLetterForGroup = true ;
		m_ColumnDescription . IsEditable = false ;
		m_ColumnDescription . FillsFreeSpace = true ;
		m_ColumnDescription . Width = cDescriptionColumnWidth ;
		m_ColumnDescription . TextAlign = HorizontalAlignment . Left ;

		//
		// Add columns to list.
		//
		AllColumns . Add ( m_ColumnName ) ;
		AllColumns . Add ( m_ColumnDescription ) ;

		Columns . AddRange (
			new ColumnHeader [ ]
			{
				m_ColumnName ,
				m_ColumnDescription
			} ) ;

		// The getters are attached here, after both column fields exist, because they are set on
		// those fields.
		DefineColumnAspectGetters ( ) ;
	}
	private void DefineColumnAspectGetters ( )
	{
		m_ColumnName . ImageGetter =
			pRow =>
		    	{
					TypeWrapper wrapper = ( TypeWrapper ) pRow ;
					return ResourceHelper . GetIconSmall ( wrapper . Type ) ;
			    } ;

		m_ColumnName . AspectGetter =
			pRow =>
				{
					TypeWrapper wrapper = ( TypeWrapper ) pRow ;
					return ResourceHelper . GetDisplayName ( wrapper . Type ) ;
				} ;

		m_ColumnDescription . AspectGetter =
			pRow =>
				{
					TypeWrapper wrapper = ( TypeWrapper ) pRow ;
					return ResourceHelper . GetDescription ( wrapper . Type ) ;
				} ;
		
	}
	#endregion

	#region State Change Handlers

	protected override void OnItemCollectionChanged ( object pSender , NotifyCollectionChangedEventArgs pArgs )
	{
		base . OnItemCollectionChanged ( pSender , pArgs ) ;
		SuspendLayout ( ) ;

		// Columns are resized to fit their content after each add, remove or reset, so name
		// lengths from a new filter are taken into account.
		AutoResizeColumns ( ColumnHeaderAutoResizeStyle . ColumnContent ) ;

		ResumeLayout ( true ) ;
	}

#endregion

	/// <summary>
	/// Raises the <see cref="M:System.Windows.Forms.Control.OnMouseUp(System.Windows.Forms.MouseEventArgs)"></see> event.
	/// </summary>
	/// <param name="pArgs">A <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data.</param>
	/// <Filterpriority>2</Filterpriority>
	protected override void OnMouseUp ( MouseEventArgs pArgs )
	{
		if ( pArgs . Button == MouseButtons . Right )
		{
			if ( ContextMenuStrip != null )
			{
				// Location is in the control's client coordinates, which is what Show with this
				// control as owner expects.
				ContextMenuStrip . Show ( this , pArgs . Location . X , pArgs . Location . Y ) ;
			}
		}
		base . OnMouseUp ( pArgs ) ;

	}

	public void ResizeColumns ( int pWidth )
	{
		// Setting the description width raises ColumnWidthChanged, whose handler calls back into
		// this method; the flag stops that recursion.
		if ( m_SuppressEvents )
		{
			return ;
		}
		m_SuppressEvents = true ;

		if ( m_ColumnDescription != null )
		{
			if ( m_ColumnName != null )
			{
				// The description column takes what the name column leaves, less 5 pixels; for
				// example, a width of 500 with a 120 wide name column gives 375. Nothing changes
				// until InitColumns has created both columns.
				m_ColumnDescription . Width = pWidth - m_ColumnName . Width - 5 ;
			}
		}
		m_SuppressEvents = false ;

	}

	public void OnInstanceFactoryListViewColumnWidthChanged ( object pSender , ColumnWidthChangedEventArgs pArgs )
	{
		if ( m_SuppressEvents )
		{
			return ;
		}
		// Uses the control's own width, so the description column keeps filling the space left
		// after the user drags the name column.
		ResizeColumns ( Width ) ;
	}

	/// <summary>
	/// Shared by ResizeColumns and the width-changed handler and set only while the description
	/// width is being assigned.
	/// </summary>
	private bool m_SuppressEvents = false ;
}
}
