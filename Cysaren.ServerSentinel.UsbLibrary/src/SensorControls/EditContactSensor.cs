/*
 * Edits a contact sensor by adding a panel with a device selector, a port selector and an
 * aggregation-mode selector after the controls the base editor supplies. The device list merges
 * contact and IO16 devices and is refilled each time it drops down. Sync runs both ways:
 * OnSensorPropertyChanged pushes sensor values into the selectors while SuppressUiChangeEvents is
 * set, and OnUserChangeThroughUI copies selections back into the sensor. In both directions a
 * ContactDevice00 device disables the port and aggregation selectors, and a non-default
 * aggregation mode disables the port selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cysaren.Forms;
using Cysaren.DataModel.Editors;
using System.Diagnostics.CodeAnalysis;
using Cysaren.ServerSentinel.UsbLibrary.Sensors;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.UsbLibrary.SensorControls
{
	/// <summary>
	/// Provides Controls for editing the <see cref="ContactSensor"/>. 
	/// </summary>
	public class EditContactSensor: EditExtendedSensor
	{
		#region Member

		/// <summary>
		/// Null until SentinelControls is first read; the array built then is reused on every later
		/// read.
		/// </summary>
		private Control[] m_SentinelControls = null;

		#endregion

		public override Control[] SentinelControls
		{
			get
			{
				if (m_SentinelControls == null)
				{
					// Example: if the base supplies 3 controls, a 4-slot array is made, the 3 are
					// copied in order and the contact panel fills slot 3.
					m_SentinelControls = new Control[ base.SentinelControls.Length + 1];
					Array.Copy(base.SentinelControls,m_SentinelControls, base.SentinelControls.Length);
					m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelContactSensorOptions;
				}

				return m_SentinelControls;
			}
		}

		/// <summary>
		/// Initializes a new instance of <see cref="EditContactSensor"/>.
		/// </summary>
		public EditContactSensor()
		{
			InitializeComponent();

			// Both device kinds are merged into one ClewareDevice sequence, and the list is filled
			// right away.
			comboBoxClewareDevices1.FillFunc = () =>
				ClewareApi.Instance.GetDevices<ClewareContactDevice>().Concat<ClewareDevice>(
				ClewareApi.Instance.GetDevices<ClewareIo16Device>());
			comboBoxClewareDevices1.UpdateComboBox();
			// Runs after InitializeComponent, so this replaces the remoteResource1 the designer
			// assigned.
			enumComboBoxAggregationMode.RemoteResource = RemoteResourceHelper.RemoteResourceInstance;
			enumComboBoxPort.RemoteResource = RemoteResourceHelper.RemoteResourceInstance;
		}

		#region Base Overrides

		protected override void OnSensorPropertyChanged(object pSender, System.ComponentModel.PropertyChangedEventArgs pEventArgs)
		{
			base.OnSensorPropertyChanged(pSender, pEventArgs);

			// Returns before SuppressUiChangeEvents is touched when the edited object is not a
			// ContactSensor.
			ContactSensor sensor = SentinelObject as ContactSensor;
			if (sensor == null)
				return;

			// While true, OnUserChangeThroughUI returns at once, so the selector changes made
			// below are not written back as user edits.
			SuppressUiChangeEvents = true;
			if (pEventArgs.PropertyName == ContactSensor.PROP_NAME(c => c.SerialNumber))
			{
				var device = comboBoxClewareDevices1.SelectedDevice;
				if (device != null)
				{
					sensor.SerialNumber = device.SerialNumber;
					// For this device type, the port is taken from the selector and both selectors
					// are then locked.
					if (device.Type == DeviceType.ContactDevice00)
					{
						sensor.ContactPort = (int)enumComboBoxPort.SelectedEnum;
						enumComboBoxPort.Enabled = false;
						enumComboBoxAggregationMode.Enabled = false;
					}
					else
					{
						enumComboBoxPort.Enabled = true;
						enumComboBoxAggregationMode.Enabled = true;
						sensor.AggregationMode = (AggregationMode)enumComboBoxAggregationMode.SelectedEnum;
						// Any aggregation mode other than the enum's default value locks the port
						// selector.
						if (sensor.AggregationMode != default(AggregationMode))
							enumComboBoxPort.Enabled = false;
						else
							enumComboBoxPort.Enabled = true;
					}
				}
			}

			// Runs for every property change, not just SerialNumber, so all three selectors
			// reflect the sensor's current values.
			comboBoxClewareDevices1.SelectSensorBySerial(sensor.SerialNumber);
			enumComboBoxPort.SelectedEnum = (SwitchId)sensor.ContactPort;
			enumComboBoxAggregationMode.SelectedEnum = sensor.AggregationMode;
			SuppressUiChangeEvents = false;
		}

		protected override void OnUserChangeThroughUI(object pSender)
		{
			base.OnUserChangeThroughUI(pSender);

			ContactSensor sensor = SentinelObject as ContactSensor;
			if (SuppressUiChangeEvents || sensor == null)
				return;

			// The port is stored even when no device is selected.
			sensor.ContactPort = (int)enumComboBoxPort.SelectedEnum;
			var device = comboBoxClewareDevices1.SelectedDevice;
			if (device == null)
				return;

			sensor.SerialNumber = device.SerialNumber;
			// Returns before the aggregation mode is read, so the sensor keeps its previous
			// AggregationMode for this device type.
			if (device.Type == DeviceType.ContactDevice00)
			{
				enumComboBoxPort.Enabled = false;
				enumComboBoxAggregationMode.Enabled = false;
				return;
			}

			enumComboBoxPort.Enabled = true;
			enumComboBoxAggregationMode.Enabled = true;
			sensor.AggregationMode = (AggregationMode)enumComboBoxAggregationMode.SelectedEnum;
			if (sensor.AggregationMode != default(AggregationMode))
				enumComboBoxPort.Enabled = false;
			else
				enumComboBoxPort.Enabled = true;
		}
		#endregion

		#region Event Handled Methods

		/// <summary>
		/// Refills the list on each drop-down so devices attached since the last fill appear.
		/// </summary>
		private void OnComboBoxClewareDevicesDropDown(object pSender, EventArgs pArgs)
		{
			comboBoxClewareDevices1.UpdateComboBox();
		}

		#endregion

		#region Windows Form Designer Methods

		private System.ComponentModel.IContainer components = null;
		private ExtendedPanel extendedPanelContactSensorOptions;
		private ComboBoxClewareDevices comboBoxClewareDevices1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private EnumComboBox enumComboBoxPort;
		private EnumComboBox enumComboBoxAggregationMode;
		private System.Windows.Forms.Label labelAggregation;
		private RemoteResource remoteResource1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditContactSensor));
			System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
			this.extendedPanelContactSensorOptions = new ExtendedPanel();
			this.labelAggregation = new System.Windows.Forms.Label();
			this.enumComboBoxAggregationMode = new EnumComboBox();
			this.remoteResource1 = new RemoteResource();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxClewareDevices1 = new ComboBoxClewareDevices(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.enumComboBoxPort = new EnumComboBox();
			this.extendedPanelContactSensorOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// extendedPanelContactSensorOptions
			// 
			this.extendedPanelContactSensorOptions.BorderColor = System.Drawing.Color.Gray;
			this.extendedPanelContactSensorOptions.BufferPaintCornerStyle = CornerStyle.Rounded;
			this.extendedPanelContactSensorOptions.CaptionColorOne = System.Drawing.Color.White;
			this.extendedPanelContactSensorOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
			this.extendedPanelContactSensorOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.extendedPanelContactSensorOptions.CaptionSize = 20;
			resources.ApplyResources(this.extendedPanelContactSensorOptions, "extendedPanelContactSensorOptions");
			this.extendedPanelContactSensorOptions.CaptionTextColor = System.Drawing.Color.Black;
			this.extendedPanelContactSensorOptions.Controls.Add(this.labelAggregation);
			this.extendedPanelContactSensorOptions.Controls.Add(this.enumComboBoxAggregationMode);
			this.extendedPanelContactSensorOptions.Controls.Add(this.label2);
			this.extendedPanelContactSensorOptions.Controls.Add(this.comboBoxClewareDevices1);
			this.extendedPanelContactSensorOptions.Controls.Add(this.label1);
			this.extendedPanelContactSensorOptions.Controls.Add(this.enumComboBoxPort);
			this.extendedPanelContactSensorOptions.cornerSquare = 13;
			this.extendedPanelContactSensorOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.extendedPanelContactSensorOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelContactSensorOptions.graphicPath = graphicsPath1;
			this.extendedPanelContactSensorOptions.Name = "extendedPanelContactSensorOptions";
			this.extendedPanelContactSensorOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
			graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelContactSensorOptions.regionPath = graphicsPath2;
			// 
			// labelAggregation
			// 
			resources.ApplyResources(this.labelAggregation, "labelAggregation");
			this.labelAggregation.Name = "labelAggregation";
			// 
			// enumComboBoxAggregationMode
			// 
			resources.ApplyResources(this.enumComboBoxAggregationMode, "enumComboBoxAggregationMode");
			this.enumComboBoxAggregationMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.enumComboBoxAggregationMode.DropDownWidthAutoAdjust = false;
			this.enumComboBoxAggregationMode.EnumType = typeof(AggregationMode);
			this.enumComboBoxAggregationMode.FormattingEnabled = true;
			this.enumComboBoxAggregationMode.Items.AddRange(new object[] {
			resources.GetString("enumComboBoxAggregationMode.Items"),
			resources.GetString("enumComboBoxAggregationMode.Items1"),
			resources.GetString("enumComboBoxAggregationMode.Items2")});
			this.enumComboBoxAggregationMode.Name = "enumComboBoxAggregationMode";
			this.enumComboBoxAggregationMode.RemoteResource = this.remoteResource1;
			this.enumComboBoxAggregationMode.SelectedEnumAsText = null;
			this.enumComboBoxAggregationMode.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// remoteResource1
			// 
			this.remoteResource1.StringResourceBasename = "Cysaren.ServerSentinel.UsbLibrary.Resources.ContactSensor";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// comboBoxClewareDevices1
			// 
			resources.ApplyResources(this.comboBoxClewareDevices1, "comboBoxClewareDevices1");
			this.comboBoxClewareDevices1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxClewareDevices1.DropDownWidthAutoAdjust = false;
			this.comboBoxClewareDevices1.FormattingEnabled = true;
			this.comboBoxClewareDevices1.Name = "comboBoxClewareDevices1";
			this.comboBoxClewareDevices1.DropDown += new System.EventHandler(this.OnComboBoxClewareDevicesDropDown);
			this.comboBoxClewareDevices1.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// enumComboBoxPort
			// 
			resources.ApplyResources(this.enumComboBoxPort, "enumComboBoxPort");
			this.enumComboBoxPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.enumComboBoxPort.DropDownWidthAutoAdjust = false;
			this.enumComboBoxPort.EnumType = typeof(SwitchId);
			this.enumComboBoxPort.FormattingEnabled = true;
			this.enumComboBoxPort.Items.AddRange(new object[] {
			resources.GetString("enumComboBoxPort.Items"),
			resources.GetString("enumComboBoxPort.Items1"),
			resources.GetString("enumComboBoxPort.Items2"),
			resources.GetString("enumComboBoxPort.Items3"),
			resources.GetString("enumComboBoxPort.Items4"),
			resources.GetString("enumComboBoxPort.Items5"),
			resources.GetString("enumComboBoxPort.Items6"),
			resources.GetString("enumComboBoxPort.Items7"),
			resources.GetString("enumComboBoxPort.Items8"),
			resources.GetString("enumComboBoxPort.Items9"),
			resources.GetString("enumComboBoxPort.Items10"),
			resources.GetString("enumComboBoxPort.Items11"),
			resources.GetString("enumComboBoxPort.Items12"),
			resources.GetString("enumComboBoxPort.Items13"),
			resources.GetString("enumComboBoxPort.Items14"),
			resources.GetString("enumComboBoxPort.Items15")});
			this.enumComboBoxPort.Name = "enumComboBoxPort";
			this.enumComboBoxPort.RemoteResource = this.remoteResource1;
			this.enumComboBoxPort.SelectedEnumAsText = null;
			this.enumComboBoxPort.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// EditContactSensor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.extendedPanelContactSensorOptions);
			this.Name = "EditContactSensor";
			this.Controls.SetChildIndex(this.extendedPanelContactSensorOptions, 0);
			this.extendedPanelContactSensorOptions.ResumeLayout(false);
			this.extendedPanelContactSensorOptions.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
