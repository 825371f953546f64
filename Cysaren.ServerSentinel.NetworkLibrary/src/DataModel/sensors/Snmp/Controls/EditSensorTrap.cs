/*
 * Provides a WinForms editor for an SNMP trap sensor, adding a trap source box, a single trap
 * filter and a list of collected traps to the base sensor editor. Assigning a sensor moves a
 * data-changed subscription from the old sensor to the new one and calls MIBUtils.StartParsing.
 * Property-change notifications from the sensor are sent, with UI change events suppressed, to
 * methods that copy sensor values into the controls. User edits go the other way: typing a trap
 * source writes it to the sensor, and the filter buttons, a double-click or Enter on a collected
 * trap add or remove the filter and switch which filter controls are enabled.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.sensors.Controls.Components;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.NetworkLibrary.Sensors;
using Cysaren.ServerSentinel.NetworkLibrary.Actions;

namespace Cysaren.DataModel.Sensors.Snmp.Controls
{
	public class EditSensorTrap : EditExtendedSensor
	{
		public EditSensorTrap()
			: base() {
			InitializeComponent();
		}

		#region Properties

		private Control[] m_SentinelControls;
		/// <summary>
		/// Recorded only when the path is hidden; because the setter reacts only to real changes
		/// and starts at true, the restore branch runs only after a hide, so -1 is never applied as
		/// a height.
		/// </summary>
		private int m_OldPanelHeight = -1;
		private Boolean m_ShowManagementPath = true;
		[DefaultValue(true)]
		public Boolean ShowManagementPath {
			get {
				return m_ShowManagementPath;
			}
			set {
				// Hiding saves the current height and shrinks the options panel to a fixed height
				// of 142; showing restores the saved height.
				if (m_ShowManagementPath != value) {
					m_ShowManagementPath = value;
					if (m_ShowManagementPath == false) {
						m_OldPanelHeight = extendedPanelSnmpOptions.Height;
						extendedPanelSnmpOptions.Size = new System.Drawing.Size(extendedPanelSnmpOptions.Width, 142);
					}
					else {
						extendedPanelSnmpOptions.Size = new System.Drawing.Size(extendedPanelSnmpOptions.Width, m_OldPanelHeight);	
					}
				}
			}
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SnmpTrapSensor SnmpSensor
		{
			get
			{
				return SentinelObject as SnmpTrapSensor;
			}
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Sensor SentinelObject
		{
			get
			{
				return base.SentinelObject;
			}
			set
			{
				// The handler is removed from the outgoing sensor before the swap, so a replaced
				// sensor no longer calls back into this editor.
				SnmpTrapSensor lSensor = SentinelObject as SnmpTrapSensor;
				if (null != lSensor) {
					lSensor.PropertySensorDataChanged -= this.OnSnmpPropertySensorDataChanged;
				}
				UpdateControlsState();

				base.SentinelObject = value;
				lSensor = SentinelObject as SnmpTrapSensor;
				if (null != lSensor) {
					lSensor.PropertySensorDataChanged += this.OnSnmpPropertySensorDataChanged;
				}

				MIBUtils.StartParsing();
			}
		}

		public override Control[] SentinelControls {
			get {
				// Built once and cached, with the base controls first and the two panels last; for
				// example, three base controls give an array of five, with the options panel at
				// index 3 and the data panel at index 4.
				if (m_SentinelControls == null) {
					m_SentinelControls = new Control[base.SentinelControls.Length + 2];
					Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
					m_SentinelControls[m_SentinelControls.Length - 2] = extendedPanelSnmpOptions;
					m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelSnmpData; 
				}
				return m_SentinelControls;
			}
		}

		/// <summary>
		/// Clears InitialStartup, then refreshes the trap source, the filter and the collected trap
		/// list from the sensor.
		/// </summary>
		private void IntialUpdate()
		{

			SnmpSensor.InitialStartup = false;
			TrapSourcePropertyChange();
			EventDataListPropertyChange();
			CollectedTrapPropertyChange();
		}

		#endregion

		protected virtual void OnSnmpPropertySensorDataChanged(Object pSender, System.EventArgs pArgs)
		{
		}
		/// <summary>
		/// The sensor object changed.
		/// Decide what is to do.
		/// </summary>
		protected override void OnSensorPropertyChanged(Object pSender, PropertyChangedEventArgs pArgs)
		{
			base.OnSensorPropertyChanged(pSender, pArgs);

			if (SentinelObject as SnmpTrapSensor == null)
				return;

			// Stays set while the controls are refreshed from the sensor; OnUserChangeThroughUI
			// checks it and returns early.
			base.SuppressUiChangeEvents = true;

			// While InitialStartup is true, no notification reaches the controls; a change of
			// ActiveProperty triggers the full refresh in IntialUpdate.
			if (SnmpSensor.InitialStartup == false) {
				if (pArgs.PropertyName == SnmpSensor.ActiveProperty)
					IntialUpdate();
				else if (pArgs.PropertyName == SnmpSensor.TrapSourceProperty)
					TrapSourcePropertyChange();
				else if (pArgs.PropertyName == SnmpSensor.EventDataListProperty)
					EventDataListPropertyChange();
				else if (pArgs.PropertyName == SnmpSensor.CollectedTrapProperty)
					CollectedTrapPropertyChange();
			}

			base.SuppressUiChangeEvents = false;
		}

        protected override void OnUserChangeThroughUI(Object pSender)
        {
			SnmpTrapSensor lSensor = SentinelObject as SnmpTrapSensor;
            base.OnUserChangeThroughUI(pSender);
			
           	if (base.SuppressUiChangeEvents == true) {
				return;
			}
		}
		protected override void OnUserChangeThroughUIControl(object pSender, System.EventArgs pArgs)
		{
            base.OnUserChangeThroughUIControl(pSender, pArgs);

            // Only the trap source text box is routed to the sensor here.
            if (pSender == serverComputerTextBox)
				TrapSourceControlChange();
		}

		/// <summary>
		/// A non-empty filter is added to the sensor and the text box is locked, leaving only the
		/// remove button active; an empty value adds nothing and re-enables the add button.
		/// </summary>
		private void SetFilter(SnmpSensor_TrapFilter pFilter) 
		{
			if (string.IsNullOrEmpty(pFilter.Value) == false) 
			{
				SnmpSensor.AddItemToTrapList(pFilter);
				buttonAddFilter.Enabled = false;
				buttonDisable.Enabled = true;
				textBoxTrapFilter.Enabled = false;
			} else {
				buttonAddFilter.Enabled = true;
				buttonDisable.Enabled = false;
			}
		}
		private void OnButtonAddFilterClick(Object pSender, System.EventArgs pArgs)
		{
			SnmpSensor_TrapFilter lFilter = null;
			// Empty text is ignored, so no blank filter is created.
			if (string.IsNullOrEmpty(textBoxTrapFilter.Text)) 
			{
				return;
			}
			lFilter = new SnmpSensor_TrapFilter();
			lFilter.Value = textBoxTrapFilter.Text;
			SetFilter(lFilter);
		}
		private void OnButtonRemoveFilterClick(Object pSender, System.EventArgs pArgs)
		{
			// The filter is removed by matching the text box content, then the controls return to
			// the state for entering a new filter.
			SnmpSensor.RemoveItemFromTrapList(textBoxTrapFilter.Text);
			buttonAddFilter.Enabled = true;
			buttonDisable.Enabled = false;
			textBoxTrapFilter.Text = string.Empty;
			textBoxTrapFilter.Enabled = true;
		}


		private void OnCheckedListBoxTrapFilterVisibleChanged(Object pSender, System.EventArgs pArgs)
		{
			SnmpSensor.LoadItemToTrapCollectorList();
		}

		#region Trap source

		private void TrapSourcePropertyChange()
		{
			try
			{
				serverComputerTextBox.Text = SnmpSensor.TrapSource;
				CheckSettingsValid(false);
			}
			catch(System.NullReferenceException pExcept)
			{
				logger.DebugFormat(System.Globalization.CultureInfo.CurrentCulture, "Cannot access object: " + pExcept.Message);
			}
		}

		private void TrapSourceControlChange()
		{
			try
			{
				// A null source is filled in from the text box without a validity check; an equal
				// value causes no write, so repeated TextChanged events do not reassign it.
				if (SnmpSensor.TrapSource == null) {
					SnmpSensor.TrapSource = serverComputerTextBox.Text;
					return;
				}
				if (SnmpSensor.TrapSource.Equals(serverComputerTextBox.Text))
					return;

				SnmpSensor.TrapSource = serverComputerTextBox.Text;
				CheckSettingsValid(false);
			}
			catch(System.NullReferenceException pExcept)
			{
				logger.DebugFormat(System.Globalization.CultureInfo.CurrentCulture, "Cannot access object: " + pExcept.Message);
			}
		}
		#endregion
		#region Filter list

		/// <summary>
		/// Only the first filter in the list is shown. If the list is null or empty, the text box
		/// keeps its current text, and that text alone decides the button and text box state.
		/// </summary>
		public void EventDataListPropertyChange() {
			if (SnmpSensor.EventDataFilterList != null) {
				if (SnmpSensor.EventDataFilterList.Count > 0) {
					textBoxTrapFilter.Text = SnmpSensor.EventDataFilterList[0].Value;
				}
			}
			if (string.IsNullOrEmpty(textBoxTrapFilter.Text)) {
				buttonAddFilter.Enabled = true;
				buttonDisable.Enabled = false;
				textBoxTrapFilter.Enabled = true;
			} else {
				buttonAddFilter.Enabled = false;
				buttonDisable.Enabled = true;
				textBoxTrapFilter.Enabled = false;
			}
		}
		#endregion

		#region Collected Traps

		private void LoadTraps() 
		{
			listViewTrapCollector.Items.Clear();

			TrapListViewItem lItem = null;
			for (int i = 0; i < SnmpSensor.CollectedTrap.Count; i++) 
			{
				lItem = new TrapListViewItem();
				SnmpSensor_Trap lTrap =  SnmpSensor.CollectedTrap[i];
				// For a generic trap, a non-zero GenericTrap number is shown (for example 3 shows
				// "3"); zero falls back to V1Enterprise. Any other trap type shows V2Specific.
				if (lTrap.TrapType == Cysaren.DataModel.Snmp.TrapType.Generic) 
				{
					if (lTrap.GenericTrap != 0)
						lItem.TrapType = lTrap.GenericTrap.ToString();
					else
						lItem.TrapType = lTrap.V1Enterprise;
				} else {
					lItem.TrapType = lTrap.V2Specific;
				}
				lItem.TrapSource = lTrap.Source;
				// The date and time are joined with one space into a single column value.
				lItem.LastTime = lTrap.CollectDate + " " + lTrap.CollectTime;
				
				// add the trap...
				listViewTrapCollector.AddObject(lItem);
			}
		}

		private void CollectedTrapPropertyChange()
		{
			LoadTraps();
		}
		#endregion	


		#region UI events
		private void OnListViewTrapCollectorDoubleClick(Object pSender, System.EventArgs pArgs)
		{
			// The displayed TrapType of the selected row becomes the filter value; nothing happens
			// when no row is selected.
			TrapListViewItem lItem = ((TrapListView)pSender).SelectedObject as TrapListViewItem;

			if (lItem == null)
				return;

			SetFilter(new SnmpSensor_TrapFilter(lItem.TrapType));
		}
		#endregion

		
		#region Trap Collector ListView
		private void OnListViewTrapCollectorKeyUp(Object pSender, KeyEventArgs pArgs)
		{
			// Only the Enter key acts, applying the same filter path as a double-click.
			if (pArgs.KeyCode != Keys.Return)
				return;

			TrapListView lListView = pSender as TrapListView;

			if (null == lListView)
				return;

			TrapListViewItem lListViewItem = lListView.SelectedObject as TrapListViewItem;

			if (null == lListViewItem)
				return;

			SetFilter(new SnmpSensor_TrapFilter(lListViewItem.TrapType));
		}
		#endregion

		#region Protected functions
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit dispose, not during
			// finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Designer generated code

		/// <summary>
		///- Required designer variable.
		///- 
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		///- Required method for Designer support - do not modify
		///- the contents of this method with the code editor.
		///- 
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorTrap));
			System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = new System.Drawing.Drawing2D.GraphicsPath();
			this.extendedPanelSnmpData = new Cysaren.Forms.ExtendedPanel();
			this.listViewTrapCollector = new Cysaren.DataModel.sensors.Controls.Components.TrapListView();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.buttonAddFilter = new System.Windows.Forms.Button();
			this.buttonDisable = new System.Windows.Forms.Button();
			this.textBoxTrapFilter = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.extendedPanelSnmpOptions = new Cysaren.Forms.ExtendedPanel();
			this.serverComputerTextBox = new System.Windows.Forms.TextBox();
			this.labelTrapSource = new System.Windows.Forms.Label();
			this.extendedPanelSnmpData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.listViewTrapCollector)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.extendedPanelSnmpOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// extendedPanelSnmpData
			// 
			this.extendedPanelSnmpData.BorderColor = System.Drawing.Color.Gray;
			this.extendedPanelSnmpData.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Rounded;
			this.extendedPanelSnmpData.CaptionColorOne = System.Drawing.Color.White;
			this.extendedPanelSnmpData.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
			this.extendedPanelSnmpData.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.extendedPanelSnmpData.CaptionSize = 20;
			resources.ApplyResources(this.extendedPanelSnmpData, "extendedPanelSnmpData");
			this.extendedPanelSnmpData.CaptionTextColor = System.Drawing.Color.Black;
			this.extendedPanelSnmpData.Controls.Add(this.listViewTrapCollector);
			this.extendedPanelSnmpData.Controls.Add(this.tableLayoutPanel1);
			this.extendedPanelSnmpData.Controls.Add(this.label1);
			this.extendedPanelSnmpData.cornerSquare = 13;
			this.extendedPanelSnmpData.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.extendedPanelSnmpData.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelSnmpData.graphicPath = graphicsPath1;
			this.extendedPanelSnmpData.Name = "extendedPanelSnmpData";
			this.extendedPanelSnmpData.PufferPaintBorderColor = System.Drawing.Color.Gray;
			graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelSnmpData.regionPath = graphicsPath2;
			this.extendedPanelSnmpData.State = Cysaren.Forms.ExtendedPanelState.Maximized;
			// 
			// listViewTrapCollector
			// 
			this.listViewTrapCollector.AllowDrop = true;
			this.listViewTrapCollector.AlternateRowBackColor = System.Drawing.Color.Bisque;
			this.listViewTrapCollector.CheckedAspectName = "";
			this.listViewTrapCollector.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.listViewTrapCollector, "listViewTrapCollector");
			this.listViewTrapCollector.FullRowSelect = true;
			this.listViewTrapCollector.HideSelection = false;
			this.listViewTrapCollector.MultiSelect = false;
			this.listViewTrapCollector.Name = "listViewTrapCollector";
			this.listViewTrapCollector.OverlayImage.Alignment = System.Drawing.ContentAlignment.BottomLeft;
			this.listViewTrapCollector.OverlayText.Alignment = System.Drawing.ContentAlignment.TopRight;
			this.listViewTrapCollector.OverlayText.BorderColor = System.Drawing.Color.DarkRed;
			this.listViewTrapCollector.OverlayText.BorderWidth = 4F;
			this.listViewTrapCollector.OverlayText.InsetX = 10;
			this.listViewTrapCollector.OverlayText.InsetY = 35;
			this.listViewTrapCollector.OverlayText.Rotation = 20;
			this.listViewTrapCollector.OverlayText.Text = resources.GetString("listViewTrapCollector.OverlayText.Text");
			this.listViewTrapCollector.OverlayText.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.listViewTrapCollector.OwnerDraw = true;
			this.listViewTrapCollector.ShowCommandMenuOnRightClick = true;
			this.listViewTrapCollector.ShowGroups = false;
			this.listViewTrapCollector.ShowImagesOnSubItems = true;
			this.listViewTrapCollector.ShowItemCountOnGroups = true;
			this.listViewTrapCollector.ShowItemToolTips = true;
			this.listViewTrapCollector.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewTrapCollector.SpaceBetweenGroups = 10;
			this.listViewTrapCollector.UseAlternatingBackColors = true;
			this.listViewTrapCollector.UseCompatibleStateImageBehavior = false;
			this.listViewTrapCollector.UseFiltering = true;
			this.listViewTrapCollector.UseHotItem = true;
			this.listViewTrapCollector.UseOverlays = false;
			this.listViewTrapCollector.View = System.Windows.Forms.View.Details;
			this.listViewTrapCollector.DoubleClick += this.OnListViewTrapCollectorDoubleClick;
			this.listViewTrapCollector.KeyUp += this.OnListViewTrapCollectorKeyUp;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.buttonAddFilter, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonDisable, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.textBoxTrapFilter, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// buttonAddFilter
			// 
			resources.ApplyResources(this.buttonAddFilter, "buttonAddFilter");
			this.buttonAddFilter.Image = global::Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.apply_16x16;
			this.buttonAddFilter.Name = "buttonAddFilter";
			this.buttonAddFilter.UseVisualStyleBackColor = true;
			this.buttonAddFilter.Click += this.OnButtonAddFilterClick;
			// 
			// buttonDisable
			// 
			resources.ApplyResources(this.buttonDisable, "buttonDisable");
			this.buttonDisable.Image = global::Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.cancel_16x16;
			this.buttonDisable.Name = "buttonDisable";
			this.buttonDisable.UseVisualStyleBackColor = true;
			this.buttonDisable.Click += this.OnButtonRemoveFilterClick;
			// 
			// textBoxTrapFilter
			// 
			resources.ApplyResources(this.textBoxTrapFilter, "textBoxTrapFilter");
			this.tableLayoutPanel1.SetColumnSpan(this.textBoxTrapFilter, 2);
			this.textBoxTrapFilter.Name = "textBoxTrapFilter";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// extendedPanelSnmpOptions
			// 
			this.extendedPanelSnmpOptions.BorderColor = System.Drawing.Color.Gray;
			this.extendedPanelSnmpOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Rounded;
			this.extendedPanelSnmpOptions.CaptionColorOne = System.Drawing.Color.White;
			this.extendedPanelSnmpOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
			this.extendedPanelSnmpOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.extendedPanelSnmpOptions.CaptionSize = 20;
			resources.ApplyResources(this.extendedPanelSnmpOptions, "extendedPanelSnmpOptions");
			this.extendedPanelSnmpOptions.CaptionTextColor = System.Drawing.Color.Black;
			this.extendedPanelSnmpOptions.Controls.Add(this.serverComputerTextBox);
			this.extendedPanelSnmpOptions.Controls.Add(this.labelTrapSource);
			this.extendedPanelSnmpOptions.cornerSquare = 13;
			this.extendedPanelSnmpOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.extendedPanelSnmpOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			graphicsPath3.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelSnmpOptions.graphicPath = graphicsPath3;
			this.extendedPanelSnmpOptions.Name = "extendedPanelSnmpOptions";
			this.extendedPanelSnmpOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
			graphicsPath4.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelSnmpOptions.regionPath = graphicsPath4;
			// 
			// serverComputerTextBox
			// 
			resources.ApplyResources(this.serverComputerTextBox, "serverComputerTextBox");
			this.serverComputerTextBox.Name = "serverComputerTextBox";
			this.serverComputerTextBox.TextChanged += OnUserChangeThroughUIControl;
			// 
			// labelTrapSource
			// 
			resources.ApplyResources(this.labelTrapSource, "labelTrapSource");
			this.labelTrapSource.Name = "labelTrapSource";
			// 
			// EditSensorTrap
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.extendedPanelSnmpData);
			this.Controls.Add(this.extendedPanelSnmpOptions);
			this.MinimumSize = new System.Drawing.Size(148, 401);
			this.Name = "EditSensorTrap";
			this.Controls.SetChildIndex(this.extendedPanelSnmpOptions, 0);
			this.Controls.SetChildIndex(this.extendedPanelSnmpData, 0);
			this.extendedPanelSnmpData.ResumeLayout(false);
			this.extendedPanelSnmpData.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.listViewTrapCollector)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.extendedPanelSnmpOptions.ResumeLayout(false);
			this.extendedPanelSnmpOptions.PerformLayout();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// logger.
		/// </summary>
		static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(EditSensorTrap));
		private TrapListView listViewTrapCollector;
		private System.Windows.Forms.Button buttonDisable;
		private System.Windows.Forms.Button buttonAddFilter;
		private System.Windows.Forms.TextBox textBoxTrapFilter;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelTrapSource;
		private System.Windows.Forms.TextBox serverComputerTextBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// The panel that ShowManagementPath resizes; together with the data panel it is appended
		/// to SentinelControls.
		/// </summary>
		private Cysaren.Forms.ExtendedPanel extendedPanelSnmpOptions;
		private Cysaren.Forms.ExtendedPanel extendedPanelSnmpData;

		#endregion
	}
}
