/*
 * Edits a WMI process sensor: the query and management-path text boxes are disabled and the path
 * is hidden, and a panel with a process-name combo box is added. Sensor property changes push the
 * process name into the combo box with UI change events suppressed. Pressing Enter in the combo
 * box writes its text back to the sensor and rechecks the settings, while selection changes and
 * leaving the box go to the base UI-control handler. The extra panel is appended to the base
 * class's sentinel controls once and cached.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Management;
using System.Windows.Forms;

using Cysaren.DataModel.Editors;
using Cysaren.DataModel.sensorcontrols;
using Cysaren.Forms;
using Cysaren.ServerSentinel.OSLibrary.Sensors;

#endregion

namespace Cysaren.SensorLibrary.SensorControls
{
	public class EditSensorWmiProcess : EditSensorWmi
	{
		// Section: Designer

		#region "Component Designer generated code"

		private Control[] m_SentinelControls = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private Label				labelProcessName;
		private ExtendedPanel		extendedPanelWmiProcessOptions;
        private ProcessesComboBox comboBoxProcessName;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public EditSensorWmiProcess()
		{
			InitializeComponent();

			// Only the process name is edited through this control, so the query and path boxes
			// stay read-only.
			TextBoxObjectQuery.Enabled		= false;
			TextBoxManagementPath.Enabled	= false;

			ShowManagementPath = false;
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(EditSensorWmiProcess));
			this.labelProcessName = new System.Windows.Forms.Label();
			this.extendedPanelWmiProcessOptions = new Cysaren.Forms.ExtendedPanel();
			this.comboBoxProcessName = new Cysaren.DataModel.sensorcontrols.ProcessesComboBox(this.components);
			this.extendedPanelWmiProcessOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelProcessName
			// 
			resources.ApplyResources(this.labelProcessName, "labelProcessName");
			this.labelProcessName.Name = "labelProcessName";
			// 
			// extendedPanelWmiProcessOptions
			// 
			this.extendedPanelWmiProcessOptions.BorderColor = System.Drawing.Color.Gray;
			this.extendedPanelWmiProcessOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.All;
			this.extendedPanelWmiProcessOptions.CaptionColorOne = System.Drawing.Color.White;
			this.extendedPanelWmiProcessOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
			this.extendedPanelWmiProcessOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.extendedPanelWmiProcessOptions.CaptionSize = 20;
			resources.ApplyResources(this.extendedPanelWmiProcessOptions, "extendedPanelWmiProcessOptions");
			this.extendedPanelWmiProcessOptions.CaptionTextColor = System.Drawing.Color.Black;
			this.extendedPanelWmiProcessOptions.Controls.Add(this.labelProcessName);
			this.extendedPanelWmiProcessOptions.Controls.Add(this.comboBoxProcessName);
			this.extendedPanelWmiProcessOptions.cornerSquare = 13;
			this.extendedPanelWmiProcessOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.extendedPanelWmiProcessOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
			graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelWmiProcessOptions.graphicPath = graphicsPath1;
			this.extendedPanelWmiProcessOptions.Name = "extendedPanelWmiProcessOptions";
			this.extendedPanelWmiProcessOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
			System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
			graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelWmiProcessOptions.regionPath = graphicsPath2;
			// 
			// comboBoxProcessName
			// 
			resources.ApplyResources(this.comboBoxProcessName, "comboBoxProcessName");
			this.comboBoxProcessName.FormattingEnabled = true;
			this.comboBoxProcessName.Name = "comboBoxProcessName";
			this.comboBoxProcessName.WMIObject = null;
			this.comboBoxProcessName.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			this.comboBoxProcessName.KeyUp += new KeyEventHandler(OnComboBoxChooseProcessKeyUp);
			this.comboBoxProcessName.Leave += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// EditSensorWmiProcess
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.extendedPanelWmiProcessOptions);
			this.Name = "EditSensorWmiProcess";
			this.Controls.SetChildIndex(this.extendedPanelWmiProcessOptions, 0);
			this.extendedPanelWmiProcessOptions.ResumeLayout(false);
			this.extendedPanelWmiProcessOptions.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Gets the sentinel controls.
		/// </summary>
		/// <value>The sentinel controls.</value>
		public override Control[] SentinelControls
		{
			get
			{
				if( m_SentinelControls == null )
				{
					// Built only on the first get: if the base returns 3 controls, the array holds
					// 4, with the options panel at index 3. Later changes to the base array are
					// not picked up.
					m_SentinelControls = new Control[ base.SentinelControls.Length + 1];
					Array.Copy( base.SentinelControls, m_SentinelControls, base.SentinelControls.Length );
					m_SentinelControls[ m_SentinelControls.Length - 1 ] = extendedPanelWmiProcessOptions;
				}

				return m_SentinelControls;
			}
		}

		#region Workers

		/// <summary>
		/// Edit UI is updated through change in the sensor.
		/// </summary>
		/// <param name="pSender"></param>
		/// <param name="pArgs"></param>
		protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
		{
			WmiProcessSensor	sensor	= null;
			// The cursor switch is disposed in the finally block, so it is released on the early
			// returns as well.
			CursorSwitch		cursor	= new CursorSwitch(this);

			try
			{
				// "Object" changes return before the base handler runs.
				if( pArgs.PropertyName.Equals("Object") )
				{
					return;
				}

				base.OnSensorPropertyChanged(pSender, pArgs);
				sensor = SentinelObject as WmiProcessSensor;

				if( sensor == null )
				{
					return;
				}

				// Setting the combo box text below could otherwise feed back into
				// OnUserChangeThroughUI and write the value straight back to the sensor.
				SuppressUiChangeEvents = true;

				if( pArgs.PropertyName.Equals("ProcessName") )
				{
					// The combo box's WMI object is reassigned only when ProcessName itself
					// changed; other properties only refresh the text.
					comboBoxProcessName.WMIObject = sensor;
				}

				comboBoxProcessName.Text = sensor.ProcessName;
				SuppressUiChangeEvents = false;
			}
			finally
			{
				if( cursor != null ) 
				{
					cursor.Dispose();
				}
			}
		}

		/// <summary>
		/// Called when sensor settings got changed.
		/// </summary>
		/// <param name="pSender">The p sender.</param>
		/// <param name="e">The <see cref="Jam.DataModel.Editors.SettingsChangedEventArgs"/> instance containing the event data.</param>
		protected override void OnSensorSettingsChanged( object pSender, SettingsChangedEventArgs e )
		{
			CheckSettingsValid( false );
		}

		/// <summary>
		/// Called when [user change through UI].
		/// </summary>
		/// <param name="pSender">The p sender.</param>
		protected override void OnUserChangeThroughUI( object pSender )
		{
			WmiProcessSensor sensor = null;
			
			base.OnUserChangeThroughUI( pSender );

			sensor = SentinelObject as WmiProcessSensor;

			// The base handler has already run, so the suppression check only skips the writes to
			// this sensor.
			if( SuppressUiChangeEvents )
			{
				return;
			}

			if( sensor == null )
			{
				return;
			}
			
			// Other senders skip the write but still trigger revalidation.
			if( pSender == comboBoxProcessName )
				sensor.ProcessName = comboBoxProcessName.Text;

			CheckSettingsValid( false );
		}
		/// <summary>
		/// Called when [user change through UI control].
		/// </summary>
		/// <param name="pSender">The p sender.</param>
		/// <param name="pArgs">The p args.</param>
		protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
		{
			base.OnUserChangeThroughUIControl(pSender, pArgs);
		}

		/// <summary>
		/// Called when a key is released in the process combo box.
		/// </summary>
		/// <param name="pSender">The p sender.</param>
		/// <param name="pArgs">The p args.</param>
		private void OnComboBoxChooseProcessKeyUp( object pSender, KeyEventArgs pArgs )
		{
			// Typed text is committed only on Return; other keys are ignored.
			if( pArgs.KeyCode == Keys.Return )
			{
				OnUserChangeThroughUI( pSender );
			}
		}

		/// <summary>
		/// Called when the selected index of the process name combo box changed.
		/// </summary>
		/// <param name="pSender">The sender.</param>
		/// <param name="pArgs">The e.</param>
		private void OnComboBoxProcessNameSelectedIndexChanged( object pSender, EventArgs pArgs )
		{
			OnUserChangeThroughUI(pSender);
		}

		#endregion
	}
}
