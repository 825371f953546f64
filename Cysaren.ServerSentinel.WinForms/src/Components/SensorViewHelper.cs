/*
 * Static helper behind the sensor list. It builds the sensor columns of an ObjectListView,
 * restores and saves their layout, and carries out user commands on sensors and groups: delete,
 * duplicate, configure, create a group, add a sensor, and write a sensor's filter settings.
 * InitColumns stores the list view and columns in static fields, so it must run before
 * SaveColumnConfig. DuplicateSensor stores the view for the SensorModified handler, and
 * FilterObject holds the filter that SaveFilter copies. Editing goes through the shared
 * SensorEditor instance and the pending action and condition lists on ConfiguredObjects, which are
 * cleared after each editor run. Each database step opens its own NHibernate session.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Service;
using System.Data;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.ListView;
using BrightIdeasSoftware;
using Cysaren.DataModel.Group;
using log4net;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.Forms;
using NHibernate;
using NHibernate.Linq;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.CodeGeneration;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Cysaren.DataModel;
using System.Dynamic;
using Cysaren.ServerSentinel.GUI.HelperForms;
namespace Cysaren.ServerSentinel.GUI.components
{
	public static class SensorViewHelper
	{
		#region Enumeration
		/// <summary>
		/// Each default width is used both as a column's starting width and as its minimum width,
		/// so a saved layout cannot make a column narrower than this by dragging.
		/// </summary>
		public	const	Int32	cDefaultNameColumnWidth					= 100;
		public	const	Int32	cDefaultInformationColumnWidth			= 100;
		private	const	Int32	cDefaultCheckIntervalColumnWidth		= 80;
		private	const	Int32	cDefaultTypeColumnWidth					= 110;
		private	const	Int32	cDefaultLastCheckedColumnWidth			= 120;
		private const	Int32	cDefaultActiveColumnWidth				= 60;
		private const	Int32	cDefaultLastResultColumnWidth			= 75;
		private const	Int32	cDefaultAvailabilityColumnWidth			= 90;
		private const	Int32	cDefaultTargetColumnWidth				= 120;
		/// <summary>
		/// These column names are the AspectName values of the columns. They are also the keys
		/// under which column layouts are stored in the sensor view configuration.
		/// </summary>
		public	const	String	cNameColumn								= "Name";
		public	const	String	cDisplayCheckIntervalColumn				= "DisplayCheckInterval";
		public	const	String	cInformationColumn						= "Information";
		public	const	String	cTypeFullnameColumn						= "TypeFullname";
		public	const	String	cActiveColumn							= "ActiveState";
		public	const	String	cLastCheckTimeStringColumn				= "LastCheckTimeString";
		public	const	String	cLastStatusColumn						= "LastStatus";
		public	const	String	cAvailabilityColumn						= "Availability";
		public	const	String	cTargetColumn							= "Target";
		#endregion

		#region Fields
		internal static readonly ILog				logger						= LogManager.GetLogger( typeof( SensorViewHelper ) );
		/// <summary>
		/// The columns and list view below are created or stored by InitColumns. Until it runs they
		/// are null, and the other members that use them fail.
		/// </summary>
		private	static			SentinelListViewColumn	m_ColumnName;
		private	static			SentinelListViewColumn	m_ColumnInformation;
		private	static			SentinelListViewColumn	m_ColumnInterval;
		private	static			SentinelListViewColumn	m_ColumnType;
		private	static			SentinelListViewColumn	m_ColumnLastCheck;
		private static			SentinelListViewColumn	m_ColumnLastResult;
		private	static			SentinelListViewColumn	m_ColumnActive;
		private	static			SentinelListViewColumn	m_ColumnAvailability;
		private static			SentinelListViewColumn	m_ColumnTarget;
		private	static			ObjectListView			m_ListView;
		/// <summary>
		/// Filter that SaveFilter copies into a sensor. It stays null until a caller sets
		/// FilterObject, and while it is null SaveFilter does nothing.
		/// </summary>
		private static			Cysaren.ServerSentinel.Model.SensorDataFilterObject		m_FilterObject		= null;
		/// <summary>
		/// View remembered by DuplicateSensor, so that OnSensorModified can add the duplicated
		/// sensor to it later.
		/// </summary>
		private static			IDisplaySensors					m_View								= null;
		#endregion

		#region Properties
		public static SentinelListViewColumn ColumnInformation
		{
			get { return m_ColumnInformation; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Builds the nine columns, registers them on the list view, applies the saved layout,
		/// shows only the visible ones and attaches the getters. The order matters:
		/// LoadColumnConfig walks m_ListView.AllColumns, so the list view must be stored and the
		/// columns added before it runs. Columns.AddRange reads IsVisible, so the saved layout must
		/// be applied first.
		/// </summary>
		public static void InitColumns( ObjectListView pListView )
		{
			// Stored for LoadColumnConfig and SaveColumnConfig, which have no parameter for the
			// list view.
			m_ListView = pListView;

			TypedObjectListView<Sensor> lSensorView = new TypedObjectListView<Sensor>( pListView );
			lSensorView.GenerateAspectGetters();

			#region Column Name
			m_ColumnName = new SentinelListViewColumn();
			m_ColumnName.AspectName = cNameColumn;
			m_ColumnName.Text = Properties.Resources.SensorListView_Column_Name;
			m_ColumnName.UseInitialLetterForGroup = true;
			m_ColumnName.IsEditable = false;
			m_ColumnName.Width = cDefaultNameColumnWidth;
			m_ColumnName.MinimumWidth = cDefaultNameColumnWidth;
			m_ColumnName.TextAlign = HorizontalAlignment.Left;
			#endregion
			#region Column CheckInterval
			m_ColumnInterval = new SentinelListViewColumn();
			m_ColumnInterval.AspectName = cDisplayCheckIntervalColumn;
			m_ColumnInterval.IsEditable = false;
			m_ColumnInterval.Text = Properties.Resources.SensorListView_Column_CheckInterval;
			m_ColumnInterval.TextAlign = HorizontalAlignment.Right;
			m_ColumnInterval.Width = cDefaultCheckIntervalColumnWidth;
			m_ColumnInterval.IsTileViewColumn = true;
			m_ColumnInterval.MinimumWidth = cDefaultCheckIntervalColumnWidth;
			#endregion
			#region Column Information
			m_ColumnInformation = new SentinelListViewColumn();
			m_ColumnInformation.AspectName = cInformationColumn;
			m_ColumnInformation.Text = Properties.Resources.SensorListView_Column_Information;
			m_ColumnInformation.UseInitialLetterForGroup = true;
			m_ColumnInformation.IsEditable = false;
			m_ColumnInformation.Width = cDefaultInformationColumnWidth;
			m_ColumnInformation.MinimumWidth = cDefaultInformationColumnWidth;
			m_ColumnInformation.TextAlign = HorizontalAlignment.Left;
			#endregion
			#region Column Type
			m_ColumnType = new SentinelListViewColumn();
			m_ColumnType.AspectName = cTypeFullnameColumn;
			m_ColumnType.IsEditable = false;
			m_ColumnType.Text = Properties.Resources.SensorListView_Column_Type;
			m_ColumnType.Width = cDefaultTypeColumnWidth;
			m_ColumnType.MinimumWidth = cDefaultTypeColumnWidth;
			m_ColumnType.TextAlign = HorizontalAlignment.Left;
			m_ColumnType.IsTileViewColumn = true;
			#endregion
			#region Column Active
			m_ColumnActive = new SentinelListViewColumn();
			m_ColumnActive.AspectName = cActiveColumn;
			// Shows the active state as a checkbox. Edits go through the AspectPutter set in
			// DefineColumnAspectGetters.
			m_ColumnActive.CheckBoxes = true;
			m_ColumnActive.Text = Properties.Resources.SensorListView_Column_Active;
			m_ColumnActive.TextAlign = HorizontalAlignment.Center;
			m_ColumnActive.Width = cDefaultActiveColumnWidth;
			m_ColumnActive.MinimumWidth = cDefaultActiveColumnWidth;
			#endregion
			#region Column LastCheckTime
			m_ColumnLastCheck = new SentinelListViewColumn();

			m_ColumnLastCheck.AspectName = cLastCheckTimeStringColumn;
			m_ColumnLastCheck.IsEditable = false;
			m_ColumnLastCheck.Text = Properties.Resources.SensorListView_Column_LastChecked;
			m_ColumnLastCheck.TextAlign = HorizontalAlignment.Right;
			m_ColumnLastCheck.Width = cDefaultLastCheckedColumnWidth;
			m_ColumnLastCheck.MinimumWidth = cDefaultLastCheckedColumnWidth;
			m_ColumnLastCheck.IsTileViewColumn = true;
			#endregion
			#region Column LastResult
			m_ColumnLastResult = new SentinelListViewColumn();
			m_ColumnLastResult.AspectName = cLastStatusColumn;
			m_ColumnLastResult.IsEditable = false;
			m_ColumnLastResult.Text = Properties.Resources.SensorListView_Column_LastResult;
			m_ColumnLastResult.TextAlign = HorizontalAlignment.Left;
			m_ColumnLastResult.Width = cDefaultLastResultColumnWidth;
			m_ColumnLastResult.MinimumWidth = cDefaultLastResultColumnWidth;
			#endregion
			#region Column Availability
			m_ColumnAvailability = new SentinelListViewColumn();
			m_ColumnAvailability.AspectName = cAvailabilityColumn;
			m_ColumnAvailability.Text = Properties.Resources.SensorListView_Column_Availability;
			m_ColumnAvailability.IsEditable = false;
			m_ColumnAvailability.TextAlign = HorizontalAlignment.Center;
			m_ColumnAvailability.Width = cDefaultAvailabilityColumnWidth;
			m_ColumnAvailability.MinimumWidth = cDefaultAvailabilityColumnWidth;
			// Availability is drawn as a progress bar instead of text.
			m_ColumnAvailability.Renderer = new ProgressBarItemRenderer();
			#endregion
			#region Column Target
			m_ColumnTarget = new SentinelListViewColumn();
			m_ColumnTarget.AspectName = cTargetColumn;
			m_ColumnTarget.Text = Properties.Resources.SensorListView_Column_Target;
			m_ColumnTarget.IsEditable = false;
			m_ColumnTarget.TextAlign = HorizontalAlignment.Left;
			m_ColumnTarget.Width = cDefaultTargetColumnWidth;
			m_ColumnTarget.MinimumWidth = cDefaultTargetColumnWidth;
			m_ColumnTarget.IsTileViewColumn = true;
			#endregion
			//
			// Adding columns to allcolums
			//
			pListView.AllColumns.Add( m_ColumnName		);
			// The order of the adds is the default column order. LoadColumnConfig may override it
			// per column with a stored DisplayIndex.
			pListView.AllColumns.Add( ColumnInformation	);
			pListView.AllColumns.Add( m_ColumnTarget	);
			pListView.AllColumns.Add( m_ColumnInterval	);
			pListView.AllColumns.Add( m_ColumnType		);
			pListView.AllColumns.Add( m_ColumnLastCheck	);
			pListView.AllColumns.Add( m_ColumnAvailability );
			pListView.AllColumns.Add( m_ColumnLastResult );
			pListView.AllColumns.Add( m_ColumnActive	);

			LoadColumnConfig();
			//
			// Update displayed columns
			//
			pListView.Columns.AddRange( pListView.AllColumns.Where( x => x.IsVisible ).ToArray() );

			// The list view is passed as IDisplaySensors, so the getters can use its image lists,
			// view mode and group list.
			DefineColumnAspectGetters( pListView as IDisplaySensors );
		}

		/// <summary>
		/// Applies stored index, visibility and width only to columns whose AspectName has an entry
		/// in the configuration. Columns without an entry keep the defaults set in InitColumns. The
		/// stored width is cast to int.
		/// </summary>
		private static void LoadColumnConfig()
		{
			GridViewConfig lConfig = Settings.Gui.View.SensorViewConfig;

			foreach ( OLVColumn lColumn in m_ListView.AllColumns) 
			{
				if ( lConfig.Contains( lColumn.AspectName ) )
				{
					ColumnConfig lColConfig = lConfig[ lColumn.AspectName ];
					lColumn.DisplayIndex = lColConfig.Index;
					lColumn.IsVisible = lColConfig.IsVisible;
					lColumn.Width = (int)lColConfig.Width;
				}
			}
		}

		/// <summary>
		/// Builds a new configuration from every column, hidden ones included, so their index and
		/// width survive. It then replaces the stored sensor view configuration and saves the GUI
		/// settings at once.
		/// </summary>
		public static void SaveColumnConfig()
		{
			GridViewConfig lConfig = new GridViewConfig();

			foreach (OLVColumn lColumn in m_ListView.AllColumns)
			{
				ColumnConfig lColConfig = new ColumnConfig(lColumn.AspectName);
				lColConfig.Index = lColumn.DisplayIndex;
				lColConfig.IsVisible = lColumn.IsVisible;
				lColConfig.Width = lColumn.Width;

				lConfig.Add(lColConfig);
			}

			Settings.Gui.View.SensorViewConfig = lConfig;
			Settings.Gui.View.Save();
		}

        /// <summary>
        /// Attaches the delegates that turn a row object into icons, values and display text, and
        /// the grouping rules for the interval column.
        /// </summary>
        private static void DefineColumnAspectGetters(IDisplaySensors pListView)
        {
            #region NameColumn
            // Caches one icon per sensor class, keyed by the class's simple type name, in the
            // image list that matches the current view mode. The returned index points into that
            // list.
            m_ColumnName.ImageGetter = delegate( object pRow )
            {
                Sensor lSensor = pRow as Sensor;
                if ( lSensor == null )
                {
                    return null;
                }
                String lKey = lSensor.GetType().Name;
                if ( pListView.View == System.Windows.Forms.View.LargeIcon )
                {
                    // The icon is read from the sensor only the first time its type is seen. Later
                    // rows of the same type reuse the cached image.
                    if ( !pListView.LargeImageList.Images.ContainsKey( lKey ) )
                    {
                        System.Drawing.Image lLargeIcon = lSensor.LargeIcon;
                        if ( lLargeIcon != null )
                        {
                            pListView.LargeImageList.Images.Add( lKey, lLargeIcon );
                        }
                    }
                    // If the sensor has no large icon, nothing is added and IndexOfKey returns -1,
                    // so the row shows no image.
                    return pListView.LargeImageList.Images.IndexOfKey( lKey );
                }
                if ( !pListView.SmallImageList.Images.ContainsKey( lKey ) )
                {
                    System.Drawing.Image lIcon = lSensor.Icon;
                    if ( lIcon != null )
                    {
                        pListView.SmallImageList.Images.Add( lKey, lIcon );
                    }
                }
                return pListView.SmallImageList.Images.IndexOfKey( lKey );
            };
            #endregion
            #region LastResultColumn
            // Only IGroupSensor rows have a last result. Any other row object shows an empty cell.
            m_ColumnLastResult.AspectGetter = delegate(object pRow)
            {
                if (pRow is IGroupSensor)
                {
                    return ((IGroupSensor)pRow).LastResultString;
                }
                return null;
            };
            #endregion
            #region ActiveColumn
            // Maps the three states to the checkbox. ParentInactive is shown unchecked, like
            // Inactive. Any other state, or a row that is not an IGroupSensor, yields null.
            m_ColumnActive.AspectGetter = delegate(object pRow)
            {
                if (pRow is IGroupSensor)
                {
                    switch (((IGroupSensor)pRow).ActiveState)
                    {
                        case ActiveStates.ParentInactive: return false;
                        case ActiveStates.Active: return true;
                        case ActiveStates.Inactive: return false;
                    }
				}
				return null;
			};
		
			// Called when the user toggles the checkbox. The new value is cast straight to bool,
			// and the sensor becomes Active or Inactive. ParentInactive is never set from here.
			m_ColumnActive.AspectPutter = ( pRow, pNewValue ) =>
			{
                IGroupSensor lSensor = pRow as IGroupSensor;
                if ( lSensor == null )
                {
                    return;
                }
                bool lNewValue = ( bool )pNewValue;
                if ( lNewValue == true )
                {
                    lSensor.ActiveState = ActiveStates.Active;
                }
                else
                {
                    lSensor.ActiveState = ActiveStates.Inactive;
                }
                // The parent is looked up by Id in the view's group list, and each listed group
                // with that Id recomputes its active state. Without this, a group's checkbox could
                // stay out of step with its children.
                if (lSensor.ParentGroup != null)
                {
                    // Refresh Parents
                    foreach (SensorGroup lGroup in pListView.GroupList)
                    {
                        if (lGroup.Id == lSensor.ParentGroup.Id)
                        {
                            lGroup.RefreshActive( true );
                        }
                    }
                }
            };
            #endregion
            #region ImageLastResultColumn
            m_ColumnLastResult.ImageGetter = delegate( object pRow )
            {
                if ( ( pRow == null ) || !( pRow is IGroupSensor ) )
                {
                    return null;
                }
                else
                {
                    return ( ( IGroupSensor )pRow ).LastResultImage;
                }
            };
            #endregion

            #region Column Type
            // A null cell, or one whose text is empty, is shown as the common undefined-value
            // text.
            m_ColumnType.AspectToStringConverter = delegate( object pCellValue ) 
            { 
                if ( pCellValue == null  || String.IsNullOrEmpty( pCellValue.ToString() ) )
                {
                    return Resources.CommonUndefinedValue;
                }
                return pCellValue.ToString(); 
            };
            #endregion
            #region Column Target
            m_ColumnTarget.AspectToStringConverter = delegate(object pCellValue)
            {
                if (pCellValue == null || String.IsNullOrEmpty(pCellValue.ToString()))
                {
                    return Resources.CommonUndefinedValue;
                }
                return pCellValue.ToString();
            };
            #endregion
            #region Group check intervals
            // The interval column shows an interval of zero as undefined. Any other value, even
            // text that does not parse as a number, is formatted by
            // SensorHelper.FormatCheckInterval. A null value is also shown as undefined.
            m_ColumnInterval.AspectToStringConverter = delegate( Object pCellValue )
            {
                Int64 lCheckInterval = 0L;
                if ( pCellValue != null )
                {
                    if ( Int64.TryParse( pCellValue.ToString(), out lCheckInterval ) && lCheckInterval == 0L )
                    {
                        return Resources.CommonUndefinedValue;
                    }
                    return SensorHelper.FormatCheckInterval( pCellValue );
                }
                return Resources.CommonUndefinedValue;
            };
            //Request that ObjectListView group the interval values like Milliseconds, seconds, minutes ...
            Int64[] lGroupRange = { 0, 60000, 10 * 60000, 60 * 60000, 24 * 60 * 60000 };
            String[] lGroupHeader = { Resources.SensorListViewCheckInterval_0min,
                                      Resources.SensorListViewCheckInterval_1min,
                                      Resources.SensorListViewCheckInterval_10min,
                                      Resources.SensorListViewCheckInterval_60min,
                                      Resources.SensorListViewCheckInterval_1Day,
                                      Resources.SensorListViewCheckInterval_More
                                    };
            // The five boundaries are in milliseconds: zero, one minute, ten minutes, one hour and
            // one day. The six headers include one for intervals at or past a day. For example, a
            // five-minute interval (300000) lies between the 60000 and 600000 boundaries and is
            // grouped under the ten-minute header.
            m_ColumnInterval.MakeGroupies( lGroupRange, lGroupHeader );
            #endregion
        }
        #endregion
        #region Filter
        /// <summary>
        /// Hidden from the designer and property grid. It is a plain static slot for the filter
        /// that SaveFilter copies into sensors.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden) ]
        [Browsable(false)]
        public static Cysaren.ServerSentinel.Model.SensorDataFilterObject FilterObject
        {
            get
            {
                return m_FilterObject;
            }
            set
            {
                m_FilterObject = value;
            }
        }

        /// <summary>
        /// Save filter object into database
        /// </summary>
        public static void SaveFilter( IGroupSensor pGroupSensor )
        {
            // Only active objects of type Sensor are saved, and only when a filter is set. Groups,
            // inactive sensors and a null FilterObject return without any change.
            Sensor lSensor = pGroupSensor as Sensor;
            if ( lSensor == null )
            {
                return;
            }
            if ( !lSensor.Active )
            {
                return;
            }
            if ( FilterObject == null )
            {
                return;
            }
            // Each of the four filter fields is copied only when it differs, and a database write
            // happens only if at least one changed. This way an unchanged filter costs no round
            // trip.
            Boolean lSaveNeeded = false;
            if ( lSensor.FilterActive != FilterObject.Active )
            {
                lSensor.FilterActive = FilterObject.Active;
                lSaveNeeded = true;
            }
            if ( lSensor.FilterOperator != FilterObject.Operator )
            {
                lSensor.FilterOperator = FilterObject.Operator;
                lSaveNeeded = true;
            }
            if ( lSensor.FilterProperty != FilterObject.Property )
            {
                lSensor.FilterProperty = FilterObject.Property;
                lSaveNeeded = true;
            }
            if ( lSensor.FilterValue != FilterObject.Value )
            {
                lSensor.FilterValue = FilterObject.Value;
                lSaveNeeded = true;
            }
            if ( lSaveNeeded )
            {
                try
                {
                    // The sensor is written in its own session and read-committed transaction.
                    // This method is also passed as the filter callback to
                    // DatabaseOperationSaveSensor in ConfigureSensor.
                    using ( ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession() )
                    {
                        using ( ITransaction lTransaction = lSession.BeginTransaction( IsolationLevel.ReadCommitted ) )
                        {
                            lSession.SaveOrUpdate( lSensor );
                            lTransaction.Commit();
                        }
                    }
                }
                catch ( TransactionException )
                {
                    // The connection handler runs without its interactive flag. The exception is
                    // rethrown only if the handler reports no error while the connection is still
                    // flagged as lost. Otherwise the save is abandoned quietly.
                    DBConnectionErrorData lErrorObject = ExceptionHandler.HandleDatabaseConnectionError( false );
                    if ( !lErrorObject.ErrorOccured && WatchConfig.DatabaseConnectionLostObject.ConnectionLost )
                    {
                        throw;
                    }
                    return;
                }
                catch ( NHibernate.Exceptions.GenericADOException lException )
                {
                    // After the user confirms the database problem message with OK, an
                    // ApplicationRestartException is thrown. Any other dialog result returns
                    // without saving.
                    DialogResult lResult = System.Windows.Forms.MessageBox.Show( Resources.SevereDatabaseProblemReason + System.Environment.NewLine + lException.Message, Resources.DatabaseProblem, MessageBoxButtons.OK );
                    while (lResult == DialogResult.OK)
                    {
                        throw new ApplicationRestartException("Severe database problem. Application will be restarted in a few moments.");
                    }
                    return;
                }
                catch ( StaleObjectStateException )
                {
                }
                catch ( Exception lExc )
                {
                    // Any other failure is only logged, so a failed filter save never reaches the
                    // caller.
                    logger.ErrorFormat( "Problem on save env. Reason: {0}", lExc.Message );
                }
            }
        }
		#endregion

		#region Public interface
		/// <summary>
		/// Extension that tells a concrete Sensor apart from a group or any other IGroupSensor.
		/// </summary>
		public static Boolean IsSensor(this IGroupSensor pItem )
		{
			if ( pItem is Sensor )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Dispatches deletion by runtime type. A sensor returns right after DeleteSensor without
		/// calling UpdateListView. A group, or any other item, is followed by a list update.
		/// </summary>
		public static void Delete( this IGroupSensor pSensor, IDisplaySensors pListView, Boolean pDeletionConfirmed )
		{
			Sensor lSensor = pSensor as Sensor;
			if ( lSensor != null )
			{
				if ( DeleteSensor( lSensor, pListView, pDeletionConfirmed ) )
                {
                    // The sensor's stored data view settings are dropped and saved only when
                    // DeleteSensor reports that the deletion went ahead.
                    Settings.Gui.View.DataViewConfigs.Remove( lSensor );
                    Settings.Gui.View.Save();
                }
                return;
            }
			else
			{
				SensorGroup lGroup = pSensor as SensorGroup;
				if ( lGroup != null )
				{
					DeleteGroup( lGroup, pListView );
				}
			}
			pListView.UpdateListView();
		}
		/// <summary>
		/// Dispatches to the sensor or group copy. An item that is neither is ignored.
		/// </summary>
		public static void Duplicate( IGroupSensor pSensor, IDisplaySensors pView )
		{

			Sensor lSensor = pSensor as Sensor;
			if ( lSensor != null )
			{
				DuplicateSensor( lSensor, pView );
				return;
			}
			SensorGroup lGroup = pSensor as SensorGroup;
			if ( lGroup != null )
			{
				DuplicateSensorGroup( lGroup, pView );
				return;
			}
		}

		#endregion

		#region Helper Methods
        /// <summary>
        /// Returns true if the sensor was removed. When other sensors depend on this one, a
        /// question listing them is always shown, and its answer decides, whatever
        /// pDeletionConfirmed says. Without dependents, pDeletionConfirmed set to true skips the
        /// plain confirmation dialog.
        /// </summary>
        private static Boolean DeleteSensor( this Sensor pSensor, IDisplaySensors pListView, Boolean pDeletionConfirmed )
		{
			if ( pSensor == null )
			{
				return false;
			}
			Boolean lEscape							= pDeletionConfirmed;
			System.Int32 lCurrentSensorItemIndex	= -1;

			Int64[] lAffectedSensorsIdArray;
			// Fills the id array with the sensors that depend on pSensor. The message text names
			// them for the dialog.
			String lMessage = WatchConfig.Instance.HibernateConfigurator.GetInfoAffectedSensorsFor( pSensor, out lAffectedSensorsIdArray );
			if ( lAffectedSensorsIdArray.Length > 0 )
			{
				// Show message box
				DialogResult lRes = System.Windows.Forms.MessageBox.Show( String.Format( CultureInfo.CurrentCulture, Resources.MainForm_DeleteSensor, lMessage ),
					  Resources.MainForm_DeleteSensorCaption, 
					  MessageBoxButtons.YesNo, MessageBoxIcon.Question );
				if ( DialogResult.Yes == lRes )
				{
					lEscape = true;
				}
				else
				{
					lEscape = false;
				}

				if ( lEscape )
				{
					// Each dependent sensor's link to the deleted sensor is cleared and persisted
					// before the removal. No remaining sensor is left pointing at it.
					foreach ( Int64 lSensorId in lAffectedSensorsIdArray )
					{
						Sensor lSensor = ConfiguredObjects.Instance.SensorsDictionary[ lSensorId ];
						lSensor.DependsOnSensor = null;
						ConfiguredObjects.Instance.PersistSensor( lSensor );
					}
				}
			}
			else if ( !lEscape )
			{
				lEscape = ( DialogResult.Yes == StaticUtils.DialogDeleteSensor( pSensor ) );
			}

			if ( lEscape )
            {
                // The selection is read before removal, so the index still refers to the list as
                // it was.
                lCurrentSensorItemIndex = pListView.SelectedIndex;
                // An Id of -1 marks a sensor that has no database row yet, such as a fresh
                // duplicate. It is removed by reference. Stored sensors are matched by Id instead,
                // since the list may hold a different instance.
                if ( pSensor.Id == -1L )
                {
                    ConfiguredObjects.Instance.Sensors.Remove( pSensor );
                }
                else
                {
                    foreach ( Sensor lSensor in ConfiguredObjects.Instance.Sensors )
                    {
                        if ( lSensor.Id == pSensor.Id )
                        {
                            ConfiguredObjects.Instance.Sensors.Remove( lSensor );
                            break;
                        }
                    }
                    // Remove reference from parent
                    SensorGroup lGroup = pSensor.ParentGroup;
                    if ( lGroup != null ) 
                    {
                        // The group instance shown in the view is looked up by Id so that the
                        // displayed group is the one updated. If none matches, the sensor's own
                        // ParentGroup object is used.
                        foreach ( SensorGroup lListGroup in pListView.GroupList )
                        {
                            if ( lListGroup.Id == lGroup.Id )
                            {
                                lGroup = lListGroup;
                                break;
                            }
                        }
                        lGroup.RemoveItem( pSensor );
                        // A group that the removal leaves with no sensors and no subgroups is
                        // collapsed before it is refreshed.
                        if ( lGroup.SensorGroups.Count == 0 && lGroup.Sensors.Count == 0 )
                        {
                            pListView.CollapseGroup( lGroup );
                        }
                        pListView.RefreshGroup( lGroup, false );
                    }
                    else
                    {
                        pListView.NodeList.Remove( pSensor );
                    }
                }
                pListView.Focus();
                // Set the active item to the prior sensor. 
                // -1 because one item has been deleted in the prior line
                if (lCurrentSensorItemIndex > 1)
                {
                    // Moves the selection one row up. For example, a selected index of 5 becomes
                    // 4. An index of 1 or 0 goes to the first row, 0.
                    pListView.SelectedIndex = lCurrentSensorItemIndex - 1;
                }
                else
                {
                    pListView.SelectedIndex = 0;
                }
            }
            return lEscape;
        }

        /// <summary>
        /// The dialog is told whether the group has children, so it can offer a choice. Recursive
        /// removes everything and then shares the cleanup after the switch. RootOnly handles its
        /// own parent refresh and returns. Any other result leaves everything unchanged.
        /// </summary>
        private static void DeleteGroup( SensorGroup pSensorGroup, IDisplaySensors pListView )
		{
			using ( DeleteGroupMessageBox lMessageBox = new DeleteGroupMessageBox( pSensorGroup.Sensors.Count > 0 || pSensorGroup.SensorGroups.Count > 0 ) )
			{
				lMessageBox.ShowDialog();
				switch ( lMessageBox.Result )
				{
					case Cysaren.DataModel.Management.DeleteGroupOption.Recursive:
                        // After this, execution continues below the switch: the parent is
                        // refreshed, the group leaves the view's list, and its database delete is
                        // queued.
                        pSensorGroup.DeleteSensorsAndSubgroups();
						break;
					case Cysaren.DataModel.Management.DeleteGroupOption.RootOnly:
						// RootOnly returns inside this case, so it never reaches the queued
						// database delete after the switch.
						pSensorGroup.DeleteGroup();
						if ( pSensorGroup.ParentGroup != null )
						{
							pSensorGroup.ParentGroup.RemoveItem( pSensorGroup );
							pListView.RefreshGroup( pSensorGroup.ParentGroup, true );
						}
						else
						{
							// A group without a parent is a top-level node, so the whole view is
							// rebuilt instead of refreshing a parent.
							pListView.InitializeView();
						}
						pListView.GroupList.Remove( pSensorGroup );
						return;
					default:
						return;
				}

				if ( pSensorGroup.ParentGroup != null )
				{
					SensorGroup lParentGroupToDisplay = null;
					// As in DeleteSensor, the parent is matched by Id to find the instance the
					// view displays. If no displayed parent matches, that parent's refresh is
					// skipped.
					foreach ( SensorGroup lGroup in pListView.GroupList )
					{
						if ( lGroup.Id == pSensorGroup.ParentGroup.Id )
						{
							lParentGroupToDisplay = lGroup;
							break;
						}
					}
					if ( lParentGroupToDisplay != null )
					{
						lParentGroupToDisplay.RemoveItem( pSensorGroup );
						if ( lParentGroupToDisplay.SensorGroups.Count == 0 && lParentGroupToDisplay.Sensors.Count == 0 )
						{
							pListView.CollapseGroup( lParentGroupToDisplay );
						}
						pListView.RefreshGroup( lParentGroupToDisplay, false );
					}
				}
				pListView.GroupList.Remove( pSensorGroup );
				// The group's database delete is queued on ConfiguredObjects rather than run here.
				ConfiguredObjects.Instance.QueueDatabaseOperation( new DatabaseOperationDeleteSensorGroup( pSensorGroup ) );
			}
		}

        /// <summary>
        /// Extension that opens the right editor. A SensorGroup needs the view to be a
        /// SensorTreeView and is passed the view cast to that type. Any other item returns
        /// DialogResult.Ignore without showing a dialog.
        /// </summary>
        public static DialogResult Configure( this IGroupSensor pSensor, IDisplaySensors pListView )
		{
			if ( pSensor is Sensor )
			{
				return ConfigureSensor( pSensor as Sensor, pListView );
			}
			if ( pSensor is SensorGroup )
			{
				return ConfigureGroup( pSensor as SensorGroup, pListView as SensorTreeView );
			}
			return DialogResult.Ignore;
		}
		/// <summary>
		/// Returns Abort if the database is unreachable, the sensor is null, the evaluation has
		/// expired, or saving fails with a connection error. Otherwise it returns the editor's
		/// result. The editor works on a copy, and the original is swapped out only after OK.
		/// </summary>
		private static DialogResult ConfigureSensor( Sensor pSensor, IDisplaySensors pListView )
		{
            // Prevent editing of sensors when db connection is lost.
            if ( WatchConfig.DatabaseConnectionLostObject.ConnectionLost )
            {
                // The handler gets one chance to restore the connection. Editing is refused only
                // if the connection is still flagged as lost afterwards.
                ExceptionHandler.HandleDatabaseConnectionError( false );
                if ( WatchConfig.DatabaseConnectionLostObject.ConnectionLost )
                {
                    return DialogResult.Abort;
                }
            }
            if ( pSensor == null )
            {
                return DialogResult.Abort;
            }
			if ( EvaluationHelper.Expired )
			{
				return DialogResult.Abort;
			}
			// The sensor is wrapped in an ExcludedObjects scope for the whole edit and disposed
			// when the method leaves.
			using ( ExcludedObjects lExclude = new ExcludedObjects( pSensor ) )
			{
				#region Prepare Layout
	            try
	            {
	                using ( ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession() )
	                {
	                    using ( ITransaction lTransaction = lSession.BeginTransaction( IsolationLevel.ReadCommitted ) )
	                    {
	                        // The sensor, each of its rules and each rule's actions are reloaded
	                        // so that the editor starts from database state.
	                        lSession.Refresh( pSensor );
	                        foreach ( Condition lRule in pSensor.Rules )
	                        {
	                            lSession.Refresh( lRule );
	                            foreach ( Cysaren.ServerSentinel.Core.Actions.Action lAction in lRule.AssociatedActions )
	                            {
	                                lSession.Refresh( lAction );
	                            }
	                        }
	                    }
	                }
	            }
	            catch ( Exception )
	            {
	                // The interactive connection handler decides. A connection error aborts, and
	                // any other exception is rethrown.
	                DBConnectionErrorData lErrorObject = ExceptionHandler.HandleDatabaseConnectionError( true );
	                if ( lErrorObject.ErrorOccured )
	                {
	                    return DialogResult.Abort;
	                }
	                throw;
	            }
				// Serializing and deserializing gives a separate copy. Edits touch only lSensor
				// until the user confirms with OK.
				Sensor lSensor = Exporter.DeserializeSensor( Exporter.Serialize( pSensor ) );
				Sensor lNewSensor = null;
				try
				{
					using ( CursorSwitch lCurs = new CursorSwitch() )
					{
						// Sensors whose data implements IGenerateSubClassInterface are checked
						// once before editing. A failure only writes a debug log entry, and the
						// editor still opens.
						if ( lSensor.SensorData is IGenerateSubClassInterface )
						{
							lSensor.Check();
						}
					}
				}
				catch ( Exception lExc )
				{
					logger.Debug( "Corrupt rule detected", lExc );
				}

				SensorEditor.Instance.Sensor = lSensor;

				#endregion

				// The editor is owned by the first open form of the application.
				DialogResult lResult = SensorEditor.Instance.ShowDialog( System.Windows.Forms.Application.OpenForms[0]);
				if ( DialogResult.OK == lResult )
				{
					try
					{
						// Update matched consecutively in runtime object
						foreach ( Condition lRule in lSensor.Rules )
						{
							Condition lCondNew = lRule;
							Condition lConditionDatabase = null;
							using ( ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession() )
							{
								using ( ITransaction lTransaction = lSession.BeginTransaction( IsolationLevel.ReadCommitted ) )
								{
									IQueryable<Condition>   lCondQuery = lSession.Query<Condition>().Where( cond => cond.Id == lCondNew.Id );
									List<Condition> lConditions = lCondQuery.ToList<Condition>();									
									if ( lConditions != null )
									{
										if ( lConditions.Count > 0 )
										{
											lConditionDatabase = lConditions[ 0 ];
										}
									}
								}
							}
							if ( lConditionDatabase == null )
							{
								continue;
							}
							if ( lConditionDatabase.MatchedConsecutively == 0 && lCondNew.MatchedConsecutively == 0 )
							{
								continue;
							}
							// If the rule is unchanged, it keeps the counter stored in the
							// database. If it was changed, the stored counter is reset to zero and
							// saved, so the edited rule starts counting afresh.
							if ( lCondNew.Equals( lConditionDatabase ) )
							{
								lCondNew.MatchedConsecutively = lConditionDatabase.MatchedConsecutively;
							}
							else
							{
								lConditionDatabase.MatchedConsecutively = 0;
								using ( ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession() )
								{
									using ( ITransaction lTransaction = lSession.BeginTransaction( IsolationLevel.ReadCommitted ) )
									{
										lSession.SaveOrUpdate( lConditionDatabase );
										lTransaction.Commit();
									}
								}
							}
						}
	                    // Take over these settings of parent sensor
	                    lNewSensor = lSensor;
						// The copy takes over the runtime state of the original (availability,
						// last status and last check time) and its parent group. Only the
						// configuration comes from the editor.
						lNewSensor.Availability = pSensor.Availability;
						lNewSensor.LastStatus = pSensor.LastStatus;
						lNewSensor.LastCheckTime = pSensor.LastCheckTime;
						lNewSensor.Timestamp = System.DateTime.Now;
	                    lNewSensor.ParentGroup = pSensor.ParentGroup;
						#region Save new Actions to database
						// Actions created in the editor are saved one by one and added to the
						// action list. An action whose Id is above zero is already stored and is
						// skipped. The pending list is then emptied.
						foreach ( Cysaren.ServerSentinel.Core.Actions.Action lAction in ConfiguredObjects.Instance.NewActions )
						{
							if ( lAction.Id > 0L )
							{
								// Action is already in the Set
								continue;
							}
							DatabaseOperationSaveAction lDbOpAction = new DatabaseOperationSaveAction( lAction, true );
							using (ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
							{
								lDbOpAction.PerformOperation( lSession );
							}
							ConfiguredObjects.Instance.Actions.Add(lAction);
						}
					    ConfiguredObjects.Instance.NewActions.Clear();
						#endregion
	                    // When the editor removed actions, the edited sensor is saved first. Only
	                    // then are the removable actions deleted from the database and the action
	                    // list, and the original sensor's conditions refreshed.
	                    if ( SensorEditor.Instance.DeletedAction )
	                    {
							DatabaseOperationSaveSensor lPreSaveOperation = new DatabaseOperationSaveSensor( lNewSensor, ConfiguredObjects.Instance.SensorsDictionary, SaveFilter);
	                        using (ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
	                        {
	                            lPreSaveOperation.PerformOperation( lSession );
	                        }
							// ... and now remove obsolete Actions from the database
							foreach ( Cysaren.ServerSentinel.Core.Actions.Action lAction in ConfiguredObjects.Instance.RemovableActions )
							{
								DatabaseOperationDeleteAction lOp = new DatabaseOperationDeleteAction( lAction, ConfiguredObjects.Instance.ActionsDictionary );
								using (ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
								{
									lOp.PerformOperation( lSession );
								}
								ConfiguredObjects.Instance.Actions.Remove(lAction);
							}
							ConfiguredObjects.RefreshConditionsOf( pSensor );
	                    }
	                    ConfiguredObjects.Instance.RemovableActions.Clear();
	                    ConfiguredObjects.Instance.AvailableActions.Clear();
						// The original is replaced by the edited copy in the configured objects
						// before the copy is saved. SaveFilter is passed to the save operation as
						// its filter callback.
						ConfiguredObjects.Instance.ReplaceSensor( pSensor, lNewSensor );
						#region Save new Sensor to database
						DatabaseOperationSaveSensor lSaveOperation = new DatabaseOperationSaveSensor( lNewSensor, ConfiguredObjects.Instance.SensorsDictionary, SaveFilter);
	                    using (ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
	                    {
	                        lSaveOperation.PerformOperation( lSession );
	                    }
						#endregion
						#region Save removable conditions
						// Conditions marked for removal are deleted only if a row with their Id
						// still exists. Conditions never saved are simply dropped when the list is
						// cleared.
						foreach ( Condition lCondition in ConfiguredObjects.Instance.RemovableCondtions )
						{
							Condition lRemovableCondition = lCondition;
							using ( ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession() )
							{
								using ( ITransaction lTransaction = lSession.BeginTransaction( IsolationLevel.ReadCommitted ) )
								{
									IQueryable<Condition> lCondQuery = lSession.Query<Condition>().Where( cond => cond.Id == lRemovableCondition.Id );
									List<Condition> lConditions = lCondQuery.ToList<Condition>();
									if ( lConditions != null && lConditions.Count > 0 )
									{
										DatabaseOperationDeleteCondition lOp = new DatabaseOperationDeleteCondition( lConditions[ 0 ] );
										lOp.PerformOperation( lSession );
									}
								}
							}
						}
	                    ConfiguredObjects.Instance.RemovableCondtions.Clear();
						#endregion
						// Replace sensor on page.
						pListView.ReplaceNode( pSensor, lNewSensor );
						if ( lNewSensor.ParentGroup != null )
						{
							pListView.RefreshGroup( lNewSensor.ParentGroup, true );
						}
						pListView.SelectedSensor = lNewSensor;
	                    using ( ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession() )
	                    {
	                        using ( ITransaction lTransaction = lSession.BeginTransaction( IsolationLevel.ReadCommitted ) )
	                        {
	                            // The original sensor object is reloaded from the database after
	                            // it has been replaced.
	                            lSession.Refresh( pSensor );
	                        }
	                    }
	                    try
	                    {
	                        pListView.BeginUpdate();
	                        pListView.UpdateListView();
	                        // SuppressSaveFilter is set before Sort. BeginUpdate and EndUpdate
	                        // bracket the repaint, and EndUpdate runs even if one of these calls
	                        // throws.
	                        pListView.SuppressSaveFilter = true;
							pListView.Sort();
							pListView.Focus();
	                    }
	                    finally
	                    {
	                        pListView.EndUpdate();
	                    }
					}
					catch ( Exception )
					{
						// Any failure during the save path goes to the interactive connection
						// handler. A connection error returns Abort, and any other exception is
						// rethrown.
						DBConnectionErrorData lErrorObject = ExceptionHandler.HandleDatabaseConnectionError( true );
						if ( lErrorObject.ErrorOccured )
						{
							return DialogResult.Abort;
						}
						throw;
					}
                }
                else
				{
					#region Cancel: Remove Actions from the two local lists

					// Remove newly create Actions from stack. Don't save them
                    ConfiguredObjects.Instance.RemovableActions.Clear();
                    ConfiguredObjects.Instance.NewActions.Clear();
	                ConfiguredObjects.Instance.AvailableActions.Clear();
	                ConfiguredObjects.Instance.RemovableCondtions.Clear();

					foreach (Cysaren.ServerSentinel.Core.Actions.Action lAction in ConfiguredObjects.Instance.Actions)
					{
						lAction.ModificationState = ModificationState.Unchanged;
					}
					#endregion
				}
				return lResult;
			}
		}
		/// <summary>
		/// The name and information are remembered before the dialog opens and written back on any
		/// result other than OK. On OK with a working connection, the new values are applied inside
		/// a TreeViewRecreate scope. Abort is returned if the connection check reports an error.
		/// </summary>
		private static DialogResult ConfigureGroup( SensorGroup pSensorGroup, SensorTreeView pListView )
		{
			String lTemporaryName = pSensorGroup.Name;
			String lTemporaryInformation = pSensorGroup.Information;
			using ( CreateSensorGroupForm lCreateGroup = new CreateSensorGroupForm( pSensorGroup, pSensorGroup.ParentGroup ) )
			{
				DialogResult lResult = lCreateGroup.ShowDialog();
				if ( lResult == DialogResult.OK )
				{
					DBConnectionErrorData lErrorObject = ExceptionHandler.HandleDatabaseConnectionError( true );
					if ( lErrorObject.ErrorOccured )
					{
						return DialogResult.Abort;
					}

					using ( TreeViewRecreate lTreeViewRecreate = new TreeViewRecreate( pListView ) )
					{
						// The values are assigned inside the TreeViewRecreate scope, whose
						// disposal follows the rename.
						pSensorGroup.Name = lCreateGroup.CreatedGroup.Name;
						pSensorGroup.Information = lCreateGroup.CreatedGroup.Information;
					}
				}
				else
				{
					pSensorGroup.Name = lTemporaryName;
					pSensorGroup.Information = lTemporaryInformation;
				}
				return lResult;
			}
		}

		/// <summary>
		/// Top-level entry for group copies. The copy is placed beside the original, under the same
		/// parent or as a new root group of the view, and returned.
		/// </summary>
		private static SensorGroup DuplicateSensorGroup( SensorGroup pSensorGroup, IDisplaySensors pView )
		{
			if ( pSensorGroup == null )
			{
				throw new ArgumentNullException( System.Reflection.MethodBase.GetCurrentMethod().GetParameters()[ 0 ].Name );
			}
			SensorGroup lCloned = DuplicateSensorGroup( pSensorGroup, pSensorGroup.ParentGroup, pView );

			// Refresh display.
			lCloned.Refresh();
            pSensorGroup.Refresh();
			if ( pSensorGroup.ParentGroup != null )
			{
				// The copy is added to the parent's SensorGroups. Without a parent, the view adds
				// it as a root group.
				pSensorGroup.ParentGroup.SensorGroups.Add( lCloned );
			}
			else
			{
				pView.AddGroup( lCloned );
			}
			return lCloned;
		}
		/// <summary>
		/// Recursive copy. The new group has the same runtime type, name and information, Id -1 and
		/// a fresh GUID. It is saved before its children are copied, and each sensor and subgroup
		/// is then duplicated with the new group as parent.
		/// </summary>
		private static SensorGroup DuplicateSensorGroup( SensorGroup pSensorGroup, SensorGroup pNewParentGroup, IDisplaySensors pView )
		{
			if ( pSensorGroup == null )
			{
				throw new ArgumentNullException( System.Reflection.MethodBase.GetCurrentMethod().GetParameters()[ 0 ].Name );
			}
			SensorGroup lClone = DataOperation.InstantiateType<SensorGroup>( pSensorGroup.GetType() );
			lClone.Name			= pSensorGroup.Name;
			lClone.Information	= pSensorGroup.Information;
			lClone.ParentGroup	= pNewParentGroup;
			lClone.Id			= -1;
			lClone.GUID			= System.Guid.NewGuid();
			Int32 lCounter = 0;
			// Counts the groups in the view whose names look like copies, either ending in the
			// copy word or in " - " plus the copy word and a number.
			Regex lRegex = new Regex( Resources.MainForm_Copy + @"[^ ]*$" + @"| - " + Resources.MainForm_Copy + " [0-9]*$" );
			foreach ( SensorGroup lCurrent in pView.GroupList )
			{
				if ( lRegex.IsMatch( lCurrent.Name ) )
				{
					lCounter++;
					continue;
				}
			}
			// With no copies found, the name becomes the original name followed by " - " and the
			// copy word. Otherwise the count plus one is appended. For example, two matching
			// groups give the copy word followed by 3.
			lClone.Name = ( lCounter > 0 ) ? String.Format( CultureInfo.CurrentCulture, "{0} - {1} {2}", pSensorGroup.Name, Resources.MainForm_Copy,lCounter + 1 ) : 
				String.Format( CultureInfo.CurrentCulture, "{0} - {1}", pSensorGroup.Name, Resources.MainForm_Copy );
			DatabaseOperationSaveSensorGroup lDbOpSenegGroup = new DatabaseOperationSaveSensorGroup( lClone );
			using ( ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession() )
			{
				lDbOpSenegGroup.PerformOperation( lSession );
			}
			foreach ( Sensor lSensor in pSensorGroup.Sensors )
			{
				DuplicateSensor( lSensor, lClone, pView );
			}
			foreach ( SensorGroup lSensor in pSensorGroup.SensorGroups )
			{
				DuplicateSensorGroup( lSensor, lClone, pView );
			}
			return lClone;
		}
		#region DuplicateSensor
		/// <summary>
		/// The remembered view as a WinForms control. This is null when the view is not a Control,
		/// and OnSensorModified then does nothing.
		/// </summary>
		private static System.Windows.Forms.Control m_ControlView
		{
			get
			{
				return m_View as System.Windows.Forms.Control;
			}
		}
		/// <summary>
		/// Copies the sensor into its own parent group, or at top level if it has none.
		/// </summary>
		private static Sensor DuplicateSensor( Sensor pSensor, IDisplaySensors pView )
		{
			return DuplicateSensor( pSensor, pSensor.ParentGroup, pView );
		}
		/// <summary>
		/// Builds an inactive copy of the sensor under pNewGroup, named with the same copy-counting
		/// rule as groups. This time the count runs over all configured sensors instead of the
		/// view's groups.
		/// </summary>
		private static Sensor DuplicateSensor( Sensor pSensor, SensorGroup pNewGroup, IDisplaySensors pView )
		{
			if ( pSensor == null )
			{
				throw new ArgumentNullException( System.Reflection.MethodBase.GetCurrentMethod().GetParameters()[ 0 ].Name );
			}
			Sensor lNewSensor = DataOperation.InstantiateType<Sensor>( pSensor.GetType() );
			// The copy takes the conditions and their actions: load them, as the check does.
			using ( ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession() )
			{
				lSession.Refresh( pSensor );
				// The sensor is reloaded in an open session before CopyTo, so that its rules and
				// their actions can be read while they are copied.
				pSensor.CopyTo( lNewSensor );
			}
			// CleanUp runs on the copy after CopyTo has filled it.
			lNewSensor.CleanUp();
			m_View = pView;
			Int32 lCounter = 0;
			Regex lRegex = new Regex( Resources.MainForm_Copy + @"[^ ]*$" + @"| - " + Resources.MainForm_Copy + " [0-9]*$" );
			foreach ( Sensor lCurrent in ConfiguredObjects.Instance.Sensors )
			{
				if ( lRegex.IsMatch( lCurrent.Name ) )
				{
					lCounter++;
					continue;
				}
			}
			lNewSensor.Name = ( lCounter > 0 ) ? String.Format( CultureInfo.CurrentCulture, "{0} - {1} {2}", pSensor.Name, Resources.MainForm_Copy, lCounter + 1 ) : 
				String.Format( CultureInfo.CurrentCulture, "{0} - {1}", pSensor.Name, Resources.MainForm_Copy );
			// A copy starts inactive so that it does not run checks until the user turns it on.
			lNewSensor.Active = false;
			if ( pNewGroup != null )
			{
				// Inside a group, the copy is appended and the group is refreshed and expanded so
				// the copy is visible at once.
				pNewGroup.AppendSensor( lNewSensor, true );
				pNewGroup.Refresh();
				pNewGroup.ExpandState = true;
				pView.ExpandGroup( pNewGroup );
			}
			else
			{
	            // At top level, the handler is subscribed before the sensor is added. A
	            // SensorModified event raised after the add can then put the node into the
	            // remembered view.
	            ConfiguredObjects.Instance.SensorModified += new EventHandler<SensorEventArgs>( OnSensorModified );
	            ConfiguredObjects.Instance.Sensors.Add( lNewSensor );
			}

			return lNewSensor;
		}

		/// <summary>
		/// The handling of this event is needed because in rare cases the database operation DatabaseOperationSaveSensorGroup
		/// takes so much time so that the UI will not show the duplicated sensor.
		/// </summary>
		private static void OnSensorModified( Object pSender, SensorEventArgs pArgs )
		{
			// Without a remembered control, nothing happens and the handler stays subscribed.
			if ( m_ControlView == null )
			{
				return;
			}
			// Called from another thread with a live window handle, it re-enters itself on the UI
			// thread through Invoke and waits. Otherwise the node is added on the current thread.
			if ( m_ControlView.InvokeRequired && m_ControlView.IsHandleCreated )
			{
				m_ControlView.Invoke( new MethodInvoker( delegate
				{
					// This code must be done in the main thread
					OnSensorModified( pSender, pArgs );
				} ) );
			}
			else
			{
				try
				{
					// The node is added between BeginUpdate and EndUpdate. EndUpdate runs even if
					// AddNode throws.
					m_View.BeginUpdate();
					m_View.AddNode( pArgs.Sensor );
				}
				finally
				{
					m_View.EndUpdate();
				}
			}
			// Unsubscribing with a new delegate works because delegates compare by target and
			// method. After an Invoke, both the inner and the outer call unsubscribe, and removing
			// a handler that is not subscribed has no effect.
			ConfiguredObjects.Instance.SensorModified -= new EventHandler<SensorEventArgs>( OnSensorModified );
		}
		#endregion
		#region CreateNewGroup
		/// <summary>
		/// If the selected item is a group, the new group becomes its child. Otherwise it becomes a
		/// root group of the view. Nothing changes unless the dialog returns OK.
		/// </summary>
		public static void CreateNewGroup( SensorTreeView pView )
		{
			SensorGroup lParentGroup = pView.SelectedSensor as SensorGroup;
			using ( CreateSensorGroupForm lCreateGroup = new CreateSensorGroupForm( null, lParentGroup ) )
			{
				DialogResult lResult = lCreateGroup.ShowDialog();
				if ( lResult == DialogResult.OK )
				{
					// The group is attached inside a TreeViewRecreate scope, whose disposal
					// follows the change.
					using ( TreeViewRecreate lRecreate = new TreeViewRecreate( pView ) )
					{
						if ( lParentGroup == null )
						{
							pView.AddGroup( lCreateGroup.CreatedGroup );
						}
						else
						{
							lParentGroup.AppendSensorGroup( lCreateGroup.CreatedGroup );
						}
					}
				}
			}
		}
		#endregion
		#region AddNewSensor
		/// <summary>
		/// Occurs if the user chooses to add a freshly created sensor.
		/// </summary>
		public static void AddSensor( Sensor pSensor, IDisplaySensors pView )
		{
			try
			{
				// Setup editor
				Condition lNewCondition = pSensor.CreateDefaultCondition();
				// Some sensor types return no default condition, and then the sensor starts with
				// no rules.
				if ( lNewCondition != null )
	            {
			        pSensor.Rules.Add( lNewCondition );
	            }
			    pSensor.Active = true;
	            // Very important to set sensor (after adding the inital condition), because the editor considers 
	            // the add operation as a modification to the sensor and so the application wants to save the action.
				SensorEditor.Instance.Sensor = pSensor;
				// The expiry check comes after the editor has been given the sensor. Returning
				// here still runs the finally block.
				if ( EvaluationHelper.Expired )
				{
					return;
				}
				DialogResult lDlgRes = SensorEditor.Instance.ShowDialog();
				if ( DialogResult.OK == lDlgRes)
				{
					if ( SensorEditor.Instance.DeletedAction == true )
					{
						// Removable actions are only taken out of the in-memory action list here,
						// and the editor's sensor has its conditions refreshed.
						foreach ( Cysaren.ServerSentinel.Core.Actions.Action lAction  in ConfiguredObjects.Instance.RemovableActions )
						{
							ConfiguredObjects.Instance.Actions.Remove(lAction);
						}
						ConfiguredObjects.RefreshConditionsOf(SensorEditor.Instance.Sensor);
					}
					foreach ( Cysaren.ServerSentinel.Core.Actions.Action lAction in ConfiguredObjects.Instance.NewActions )
					{
						ConfiguredObjects.Instance.Actions.Add( lAction );
					}
	                // Set timestamp at last because of refresh of list view which may already have happened in this line
					pSensor.Timestamp = System.DateTime.Now;
					// The selected item decides placement. If it is a group, the sensor is
					// appended and the group refreshed. Either way, the sensor is then added to
					// the configured sensors.
					SensorGroup  lGroup = pView.SelectedSensor as SensorGroup;
					if ( lGroup != null )
					{
						lGroup.AppendSensor( pSensor );
						pView.RefreshGroup( lGroup, true );
					}
					ConfiguredObjects.Instance.Sensors.Add( SensorEditor.Instance.Sensor );
					if ( lGroup == null )
					{
						// Only a top-level sensor is added as its own node. A sensor in a group
						// appears through the group refresh and a list update, and a sort follows
						// in both cases.
						pView.AddNode( SensorEditor.Instance.Sensor );
					}
					else
					{
						pView.UpdateListView();
					}
					pView.Sort();
				}
			}
			finally
			{
	            ConfiguredObjects.Instance.RemovableActions.Clear();
	            ConfiguredObjects.Instance.NewActions.Clear();
	            ConfiguredObjects.Instance.AvailableActions.Clear();
			}
        }
		#endregion
		#endregion
	}
}
