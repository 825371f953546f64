/*
 * Provides an editor panel for a WMI service sensor, adding a service picker to the generic WMI
 * sensor editor. Sensor property changes come in through OnSensorPropertyChanged, which refreshes
 * the combo box while UI change events are suppressed. User choices go out through
 * OnUserChangeThroughUI, which writes the chosen service name to the sensor and rechecks the
 * settings. The object query and management path fields are disabled when the panel is built.
 */
namespace Cysaren.SensorLibrary.SensorControls {
	using System;
	using System.Management;
	using System.Windows.Forms;

	using Cysaren.Forms;
	using Cysaren.DataModel.Editors;
	using Cysaren.DataModel.sensorcontrols;
	using Cysaren.ServerSentinel.OSLibrary.Sensors;

	public class EditSensorWmiService : EditSensorWmi {
		/// <summary>
		/// Property name that OnSensorPropertyChanged ignores, returning before any base handling.
		/// </summary>
		private const string _PropertyIgnored = "IgnoredProperty";

		private Control[]	m_SentinelControls;

		#region Windows Form Designer Controls

		private System.ComponentModel.IContainer components=null;
		private	Label					labelProcessName;
		private ExtendedPanel			extendedPanelWmiProcessOptions;
		private	ServicesComboBox		comboBoxProcessName;

		#endregion

		public EditSensorWmiService() {
			InitializeComponent();
			this.TextBoxObjectQuery.Enabled = false;
			this.TextBoxManagementPath.Enabled = false;
			this.ShowManagementPath = false;
		}

		public override Control[] SentinelControls {
			get {
				// Built once, on first read. The base controls are copied and the options panel is
				// appended last, so a base with 3 controls gives 4, with the panel at index 3.
				// Later changes to the base list are not picked up.
				if( this.m_SentinelControls == null ) {
					this.m_SentinelControls = new Control[base.SentinelControls.Length + 1];
					Array.Copy( base.SentinelControls, this.m_SentinelControls, base.SentinelControls.Length );
					this.m_SentinelControls[this.m_SentinelControls.Length - 1] = this.extendedPanelWmiProcessOptions;
				}
				return this.m_SentinelControls;
			}
		}

		protected override void OnSensorPropertyChanged( object pSender, System.ComponentModel.PropertyChangedEventArgs pArgs ) {
			WmiServiceSensor lWmiSensor;
			using( CursorSwitch lCS = new CursorSwitch( this ) ) {
				if( pArgs.PropertyName.Equals( _PropertyIgnored ) )
					return;

				base.OnSensorPropertyChanged( pSender, pArgs );
				lWmiSensor = this.SentinelObject as WmiServiceSensor;

				if( lWmiSensor == null )
					return;

				// While this flag is set, OnUserChangeThroughUI returns early, so selecting an
				// item in code does not write back to the sensor.
				base.SuppressUiChangeEvents = true;
				// The combo box is rebound only for this property, but SelectItem runs for every
				// property that is not ignored.
				if( pArgs.PropertyName.Equals( WmiProcessSensor._PropertyProcessName ) )
					this.comboBoxProcessName.WMIObject = lWmiSensor;

				this.comboBoxProcessName.SelectItem();
				base.SuppressUiChangeEvents = false;
			}
		}

		protected override void OnSensorSettingsChanged( object pSender,SettingsChangedEventArgs e ) {
			this.CheckSettingsValid( false );
		}

		protected override void OnUserChangeThroughUI( object pSender ) {
			WmiServiceSensor lWmiSensor;
			base.OnUserChangeThroughUI( pSender );
			lWmiSensor = this.SentinelObject as WmiServiceSensor;

			// The base handler has already run, even when events are suppressed.
			if( base.SuppressUiChangeEvents )
				return;

			// .... process name (component)
			if( lWmiSensor != null ) {
				// The service name changes only when the combo box sent the event and has a
				// service selected. Any other sender only triggers revalidation.
				if( pSender == this.comboBoxProcessName && this.comboBoxProcessName.SelectedService != null ) {
					lWmiSensor.ServiceName = this.comboBoxProcessName.SelectedService.Name;
				}
			}

			this.CheckSettingsValid( false );
		}

		protected override void OnUserChangeThroughUIControl( object pSender, EventArgs pArgs ) {
			base.OnUserChangeThroughUIControl( pSender, pArgs );
		}

		private void OnComboBoxChooseProcessKeyUp( object pSender, KeyEventArgs pArgs ) {
			// Pressing Return commits the combo box choice the same way a selection change does.
			if( pArgs.KeyCode == Keys.Return ) {
				this.OnUserChangeThroughUI( pSender );
			}
		}


		private void OnComboBoxProcessNameSelectedIndexChanged( object pSender, System.EventArgs pArgs ) {
			this.OnUserChangeThroughUI( pSender );
		}

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorWmiService));
			System.Drawing.Drawing2D.GraphicsPath graphicsPath11 = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.Drawing2D.GraphicsPath graphicsPath12 = new System.Drawing.Drawing2D.GraphicsPath();
			this.labelProcessName = new System.Windows.Forms.Label();
			this.extendedPanelWmiProcessOptions = new Cysaren.Forms.ExtendedPanel();
			this.comboBoxProcessName = new Cysaren.DataModel.sensorcontrols.ServicesComboBox(this.components);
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
			this.extendedPanelWmiProcessOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Panel;
			this.extendedPanelWmiProcessOptions.CaptionColorOne = System.Drawing.Color.White;
			this.extendedPanelWmiProcessOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(200, 213, 247);
			this.extendedPanelWmiProcessOptions.CaptionFont = new System.Drawing.Font("Arial", 8.25F);
			this.extendedPanelWmiProcessOptions.CaptionSize = 20;
			resources.ApplyResources(this.extendedPanelWmiProcessOptions, "extendedPanelWmiProcessOptions");
			this.extendedPanelWmiProcessOptions.CaptionTextColor = System.Drawing.Color.Black;
			this.extendedPanelWmiProcessOptions.Controls.Add(this.labelProcessName);
			this.extendedPanelWmiProcessOptions.Controls.Add(this.comboBoxProcessName);
			this.extendedPanelWmiProcessOptions.cornerSquare = 13;
			this.extendedPanelWmiProcessOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
			this.extendedPanelWmiProcessOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
			graphicsPath11.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelWmiProcessOptions.graphicPath = graphicsPath11;
			this.extendedPanelWmiProcessOptions.Name = "extendedPanelWmiProcessOptions";
			this.extendedPanelWmiProcessOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
			graphicsPath12.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
			this.extendedPanelWmiProcessOptions.regionPath = graphicsPath12;
			// 
			// comboBoxProcessName
			// 
			resources.ApplyResources(this.comboBoxProcessName, "comboBoxProcessName");
			this.comboBoxProcessName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxProcessName.FormattingEnabled = true;
			this.comboBoxProcessName.Name = "comboBoxProcessName";
			this.comboBoxProcessName.WMIObject = null;
			this.comboBoxProcessName.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			this.comboBoxProcessName.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
			this.comboBoxProcessName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnComboBoxChooseProcessKeyUp);
			this.comboBoxProcessName.Leave += new System.EventHandler(this.OnUserChangeThroughUIControl);
			// 
			// EditSensorWmiService
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.extendedPanelWmiProcessOptions);
			this.Name = "EditSensorWmiService";
			this.Controls.SetChildIndex(this.extendedPanelWmiProcessOptions, 0);
			this.extendedPanelWmiProcessOptions.ResumeLayout(false);
			this.extendedPanelWmiProcessOptions.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
