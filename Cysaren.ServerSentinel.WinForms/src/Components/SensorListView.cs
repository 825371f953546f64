using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Cysaren.DataModel;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Service;
using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.components;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.GUI.UserControls;
using Cysaren.ServerSentinel.Model;

namespace Cysaren.ServerSentinel.GUI.Components
{
	/// <summary>
	/// TreeView specialized on GuiSensors.
	/// </summary>
	public class SensorListView : BaseListView<Sensor>, INotifyPropertyChanged
	{
		/// <summary>
		/// Current selected sensor in the TreeView.
		/// </summary>
		private Sensor m_SelectedSensor;

		/// <summary>TTimer used to update the list view.</summary>
		private readonly Timer m_RefreshAvailabilityTimer;

		/// <summary>Context menu of this control.</summary>
		private SensorContextMenu m_SensorContextMenu;

		#region SelectedSensor

		/// <summary>
		/// Current sensor which is selected in the SensorListView
		/// </summary>
		[BrowsableAttribute(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Sensor SelectedSensor
		{
			get 
			{ 
				
				return m_SelectedSensor;
			
			}
			set 
			{ 
				m_SelectedSensor = value;
				
			
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public SensorListView()
		{
			//Don't do anything in design mode.
			if (IsInDesignMode)
				return;
			

			InitializeContextMenu();
			
			//hook into SelectedIndexChanged event and cast the selected object
			//of this event-args to GuiSensor type.
			SelectedIndexChanged += OnSensorListViewSelectedIndexChanged;
			
			//Hook into the FilterObjectChanged event.
			ConfiguredObjects.Instance.FilterObjectChanged += OnInstanceFilterObjectChanged;

			// create a new timer and tell it to refresh all sensors depending on their availibility
			// (if the timer did not fired at last executed all sensors will not be refreshed
			//  because of an unused processing time e.g. updating the grids)
			m_RefreshAvailabilityTimer = new Timer
			                             {Interval = 1000*Settings.Gui.General.SensorTreeThreadInterval};

			m_RefreshAvailabilityTimer.Tick += OnRefreshAvailabilityTimerTick;

			m_RefreshAvailabilityTimer.Start();


			ItemSelectionChanged += OnSensorListItemSelectionChanged;
		}

		/// <summary>
		/// Return a boolean indicating whether this control is in design mode or not.
		/// </summary>
		public bool IsInDesignMode
		{
			get
			{
				//Return true if in design mode or hosted by a designer.
				if (DesignMode || GetService(typeof(System.ComponentModel.Design.IDesignerHost)) != null)
				{
					return true; 
				}

				//Fall back to the usage mode of the license manager.
				return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
			}
		}
		#endregion

		#region SelectedSensorChanged

		/// <summary>
		/// Forwarder for SelectedValueChanged event.
		/// </summary>
		public event EventHandler SelectedSensorChanged
		{
			add
			{
				SelectedValueChanged += value;
			}
			remove
			{
				SelectedValueChanged -= value;
			}
		}
		#endregion

		#region ListViewEvents
		/// <summary>
		/// Will be called when the timer fires the refresh of the sensors.
		/// </summary>
		/// <param name="pSender">object which fires the event.</param>
		/// <param name="pArgs">Arguments for the event.</param>
		private void OnRefreshAvailabilityTimerTick(object pSender, EventArgs pArgs)
		{
			for (int i = 0; i < ItemList.Count; i++)
			{
				Sensor sensor = ItemList[i];
				RefreshObject(sensor);
			}
		}

		/// <summary>
		/// Self updating the SelectedSensor if the selected Index is Changed
		/// </summary>
		private void OnSensorListViewSelectedIndexChanged(object pSender, EventArgs pArgs)
		{
			SelectedSensor = (Sensor)((ObjectListView)pSender).SelectedObject;
		}

		public bool SuppressSaveFilter { get; set; }

		
		/// <summary>
		/// Called when the selection property of the SensorListView changes.
		/// </summary>
		/// <param name="pSender">Sender of the message. Not used.</param>
		/// <param name="pArgs">item selection changed event arguments.</param>
		protected void OnSensorListItemSelectionChanged(object pSender, ListViewItemSelectionChangedEventArgs pArgs)
		{

			// Save the filter of the previously selected sensor when the selection is cleared.
			if (SelectedObjects.Count == 0 && !SuppressSaveFilter)
			{
				SensorViewHelper.SaveFilter(SelectedSensor);
			}
			Sensor selectedSensor;

			if (SelectedObjects.Count > 0)
			{
				// We want to edit a Sensor.
				if ((selectedSensor = (Sensor) SelectedObject) != null)
				{
					SelectedSensor = selectedSensor;
					// Trigger "we possibly want to display a new Sensor".
					OnValueSelectionChanged();
				}
			}
			else
				SelectedValue = null;
		}

		/// <summary>
		/// Will be called when the FilterObject changes.
		/// </summary>
		/// <param name="pSender">object which fires the event.</param>
		/// <param name="pArgs">Arguments for the event.</param>
		private void OnInstanceFilterObjectChanged(object pSender, FilterObjectsChangedEventArgs pArgs)
		{
			// Our filter to take.
			SensorViewHelper.FilterObject = pArgs.FilterObjectChanged;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Replace a sensor.
		/// </summary>
		/// <param name="pReplacedSensor">Sensor to be replaced.</param>
		/// <param name="pReplaceSensor">New sensor.</param>
		public void ReplaceSensor(Sensor pReplacedSensor, Sensor pReplaceSensor)
		{
			if (pReplacedSensor == null && pReplaceSensor == null)
				return;

			int index = IndexOf(pReplacedSensor);

			// Remove the current sensor.
			ItemRemove(pReplacedSensor);
			
			//Insert the replacement again
			System.Collections.IList replacementlist = new System.Collections.Generic.List<Sensor>();
			replacementlist.Add(pReplaceSensor);

			// Insert it at the previous position.
			InsertObjects(index, replacementlist);
		}
		#endregion


		#region SensorContextMenu
		/// <summary>
		/// Gets or sets the context menu associated with this control.
		/// </summary>
		[BrowsableAttribute(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected SensorContextMenu SensorContextMenu
		{
			get
			{
				return m_SensorContextMenu;
			}
			set
			{
				if (m_SensorContextMenu != null)
				{
					// Remove old handler.
					m_SensorContextMenu.ActionDelete -= OnSensorContextMenuActionDelete;
				}

				base.ContextMenuStrip = m_SensorContextMenu = value;
				
				if (m_SensorContextMenu != null)
				{
					// Add new handler.
					m_SensorContextMenu.ActionDelete += OnSensorContextMenuActionDelete;
				}
			}
		}

		/// <summary>
		/// Occurs when "[Edit]" is clicked in the SensorContextMenu.
		/// </summary>
		public event EventHandler ActionConfigure
		{
			add { SensorContextMenu.ActionEdit += value; }
			remove { SensorContextMenu.ActionEdit -= value; }
		}

		/// <summary>
		/// Occurs when "[Check Now]" is clicked in the SensorContextMenu.
		/// </summary>
		public event EventHandler ActionCheckNow
		{
			add { SensorContextMenu.ActionCheckNow += value; }
			remove { SensorContextMenu.ActionCheckNow -= value; }
		}

		/// <summary>
		/// Occurs when "[Create RDP file...]" is clicked in the SensorContextMenu.
		/// </summary>
		public event EventHandler ActionCreateRDP
		{
			add { SensorContextMenu.ActionCreateRDP += value; }
			remove { SensorContextMenu.ActionCreateRDP -= value; }
		}

		/// <summary>
		/// Occurs when "[Clone...]" is clicked in the SensorContextMenu.
		/// </summary>
		public event EventHandler ActionClone
		{
			add { SensorContextMenu.ActionClone += value; }
			remove { SensorContextMenu.ActionClone -= value; }
		}

		/// <summary>
		/// Occurs when "[Delete]" is clicked in the SensorContextMenu.
		/// </summary>
		public event EventHandler ActionDelete;

		private void InitializeContextMenu()
		{
			SensorContextMenu = new SensorContextMenu();
			//Forward event.
			SensorContextMenu.ActionCreateInstance += OnSensorContextMenuActionCreateInstance;

			//Activate
			SensorContextMenu.ActionActivate += OnContextMenuActionActivate;

		
			//Enable the RDP option depending on the target
			SensorContextMenu.Opening += OnSensorContextMenuOpening;
		}

		/// <summary>
		/// Called when the SensorContextMenu is opening.
		/// </summary>
		/// <param name="pSender">action sender.</param>
		/// <param name="pArgs">event arguments.</param>
		private void OnSensorContextMenuOpening(object pSender, CancelEventArgs pArgs)
		{
			if (SelectedSensor == null)
				return;

			// Disable RDP for the local host.
			if (Network.IsLocalHost(SelectedSensor.Target))
			{
				SensorContextMenu.CreateRDP.Enabled = false;
				return;
			}

			SensorContextMenu.CreateRDP.Enabled = true;
		}

		/// <summary>
		/// Called when the "Delete Sensor(s)"-Action is triggered in the SensorListViewContextMenu.
		/// </summary>
		/// <param name="pSender">Action sender.</param>
		/// <param name="pArgs">event arguments.</param>
		private void OnSensorContextMenuActionDelete(object pSender, EventArgs pArgs)
		{
			if (ActionDelete != null)
				ActionDelete(pSender, pArgs);
		}
		#endregion


   	   /// <summary>
		/// Called when any action in the ContextMenu wants to create a new sensor.
		/// </summary>
		public event EventHandler<ContextCreateNewSensorEventArgs> ActionCreateInstance;
		
		private void OnSensorContextMenuActionCreateInstance(object pSender, ContextCreateNewTypeEventArgs<Sensor> pArgs)
		{
			if (!DataModel.Service.WatchConfig.Instance.InitializationFinished)
				return;

			if (ActionCreateInstance != null)
				ActionCreateInstance(this, new ContextCreateNewSensorEventArgs(pArgs.Instance));
		}
		/// <summary>Called when the Activate-Button on the context menu is clicked.
		/// acitvates or deactivates the sensor and changes the textbox's value</summary>
		/// <param name="pSender">Action sender.</param>
		/// <param name="pArgs">Event arguments.</param>
		private void OnContextMenuActionActivate(object pSender, EventArgs pArgs)
		{
		// Return if nothing is selected.
			if (SelectedSensor == null)
				return;

		// Active-Button clicked
			SelectedSensor.Active = SensorContextMenu.IsActivatedChecked;
		}

		protected override void OnDoubleClick(EventArgs pArgs)
		{
			// Trigger appropriate context menu action.
			if (SelectedSensor != null)
				SensorContextMenu.TriggerDefaultAction();
		}


		protected override void OnMouseUp(MouseEventArgs pArgs)
		{
			if (pArgs.Button == MouseButtons.Right)
			{
				if (SensorContextMenu != null)
				{
					// Set menu options possibly inactive.
					SensorContextMenu.OptionClone = SensorContextMenu.OptionEdit = SensorContextMenu.OptionRDP = SensorContextMenu.OptionCheckNow = SensorContextMenu.OptionActivate = SelectedItems.Count == 1;
					SensorContextMenu.OptionDelete = SelectedItems.Count > 0;
				}
				this.ContextMenuStrip.Show(this, pArgs.Location.X, pArgs.Location.Y);
			}
			base.OnMouseUp(pArgs);
		}

		protected override void OnKeyUp(KeyEventArgs pArgs)
		{
		//Delete-Btn gedrückt == click the Delete-Action
			if (pArgs.KeyCode == Keys.Apps && SelectedItems.Count > 0)
			{
				var menupositon = SelectedItems[0].Bounds;
				ContextMenuStrip.Show(menupositon.X + 40, (menupositon.Y - menupositon.Height - 2));
				return;
			}
			if (pArgs.KeyCode == Keys.Delete)
			{
				OnSensorContextMenuActionDelete(this, new EventArgs());
				return;
			}
			base.OnKeyUp(pArgs);
		}

		//Initializes the Sensor ListView
		protected override void Init()
		{
			base.Init();

			UseSubItemCheckBoxes = true;

			// Survive designer.
			if (!DesignMode && System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
			{
				WatchConfig.Instance.GUIInitializationFinished += OnInstanceGUIInitializationFinished;
			}
			ChangeListViewStyle(ListViewSettings.ListViewStyle);
			ItemRenderer = new TileViewRenderer();
			// Create grid image list.
			LargeImageList = new ImageList {ImageSize = new Size(32, 32)};

			// Create list (small image list does not accept custom size).
			SmallImageList = new ImageList();
			SmallImageList.ImageSize = new Size(16, 16);
			TileSize = new Size(200, 150);


			CustomSorter = (OLVColumn col, SortOrder order) =>
								{
									//Filter last 24h sensortypes
									var last24Hourssorter = col.Text.Equals(Resources.SensorListView_Column_LastResult);
									
									ListViewItemSorter = new SensorListSorter(col, order,last24Hourssorter);
								};
		}
		/// <summary>
		/// Called when the GUI-Thread has finished its initialization.
		/// </summary>
		private void OnInstanceGUIInitializationFinished(object pSender, EventArgs pArgs)
		{
			SensorViewHelper.ColumnInformation.FillsFreeSpace = true;
			ResizeFreeSpaceFillingColumns();
			SensorViewHelper.ColumnInformation.FillsFreeSpace = false;
		}

		public override void InitColumns()
		{
			SensorViewHelper.InitColumns(this);
		}
		
	}
}
