/*
 * Editor control for a humidity sensor that appends a Cleware options panel, holding a device
 * combo box, to the controls it inherits from the extended sensor editor. The combo box is filled
 * with the humidity devices returned by the shared Cleware API instance. Picking a device writes
 * its serial number into the edited HumiditySensor. When a sensor property changes, the combo box
 * selection is moved back to the sensor's stored serial. The device list is loaded in the
 * constructor and reloaded each time the combo box is clicked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Cysaren.ServerSentinel.UsbLibrary.Cleware;

namespace Cysaren.ServerSentinel.UsbLibrary.SensorControls
{
    public class EditSensorHardwareHumidity : DataModel.Editors.EditExtendedSensor
    {
        public override Control[] SentinelControls
        {
            get
            {
                // The array is built on first access and cached, so later calls return the same
                // array without asking the base class again.
                if (m_SentinelControls == null)
                {
                    // The array is one slot larger than the base list so the Cleware panel goes
                    // last; for example, three base controls give a four-element array with the
                    // panel at index 3.
                    m_SentinelControls = new Control[ base.SentinelControls.Length + 1 ];
                    Array.Copy( base.SentinelControls , this.m_SentinelControls , base.SentinelControls.Length );
                    this.m_SentinelControls[ this.m_SentinelControls.Length - 1 ] = extendedPanelClewareOptions;
                }

                return m_SentinelControls;
            }
        }

        private Control[]        m_SentinelControls;
        #region IContainer components
        private System.ComponentModel.IContainer components;
        #endregion
        private Cysaren.Forms.ExtendedPanel extendedPanelClewareOptions;
        private System.Windows.Forms.Label labelUsername;
        private ComboBoxClewareDevices comboBoxClewareDevices;

        protected override
        void OnSensorPropertyChanged( object pSender , System.ComponentModel.PropertyChangedEventArgs pEventArgs )
        {
            base.OnSensorPropertyChanged( pSender , pEventArgs );

            // Property changes on any sensor that is not a HumiditySensor are ignored.
            var myHumiditySenor = SentinelObject as Sensors.HumiditySensor;
            if( myHumiditySenor == null)
                return;
            
            // Keeps the combo box selection matched to the serial number stored on the sensor.
            comboBoxClewareDevices.SelectSensorBySerial( myHumiditySenor.SerialNumber);
        }

        protected override
        void OnUserChangeThroughUI( object pSender )
        {
            base.OnUserChangeThroughUI( pSender );

            var myHumiditySenor = SentinelObject as Sensors.HumiditySensor;
            // Nothing is written while UI change events are suppressed or when no humidity sensor
            // is being edited.
            if( SuppressUiChangeEvents || myHumiditySenor == null)
                return;

            if( pSender == comboBoxClewareDevices )
            {
                var myDeviceSelected = comboBoxClewareDevices.SelectedDevice;
                // With no device selected, the sensor keeps its current serial number.
                if (myDeviceSelected != null)
                    myHumiditySenor.SerialNumber = myDeviceSelected.SerialNumber;
            }
        }


        public EditSensorHardwareHumidity()
        {
            InitializeComponent();
            // Limits the list to humidity devices from the shared API instance, then loads the
            // combo box once.
            comboBoxClewareDevices.FillFunc = () => ClewareApi.Instance.GetDevices<ClewareHumidityDevice>();
            comboBoxClewareDevices.UpdateComboBox();
        }

        private void OnComboBoxClewareDevicesSelectedIndexChanged( object pSender , EventArgs pArgs )
        {
            OnUserChangeThroughUI( pSender );
        }

        private void OnComboBoxClewareDevicesClick( object pSender , EventArgs pArgs )
        {
            // Reloads the device list on every click.
            comboBoxClewareDevices.UpdateComboBox();
        }

        #region Dispose
        protected override
        void Dispose( bool disposing )
        {
            // The designer-created components are released only on explicit disposal, not from the
            // finalizer path.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();	
            }

            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( EditSensorHardwareHumidity ) );
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            this.extendedPanelClewareOptions = new Cysaren.Forms.ExtendedPanel();
            this.labelUsername = new System.Windows.Forms.Label();
            this.comboBoxClewareDevices = new ComboBoxClewareDevices( this.components );
            this.extendedPanelClewareOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // extendedPanelClewareOptions
            // 
            this.extendedPanelClewareOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelClewareOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Round;
            this.extendedPanelClewareOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelClewareOptions.CaptionColorTwo = System.Drawing.Color.FromArgb( 200 , 213 , 247 );
            this.extendedPanelClewareOptions.CaptionFont = new System.Drawing.Font( System.Windows.Forms.Control.DefaultFont.FontFamily , 8.25F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)( 0 ) ) );
            this.extendedPanelClewareOptions.CaptionSize = 20;
            resources.ApplyResources( this.extendedPanelClewareOptions , "extendedPanelClewareOptions" );
            this.extendedPanelClewareOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelClewareOptions.Controls.Add( this.labelUsername );
            this.extendedPanelClewareOptions.Controls.Add( this.comboBoxClewareDevices );
            this.extendedPanelClewareOptions.cornerSquare = 13;
            this.extendedPanelClewareOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelClewareOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelClewareOptions.graphicPath = graphicsPath1;
            this.extendedPanelClewareOptions.Name = "extendedPanelClewareOptions";
            this.extendedPanelClewareOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelClewareOptions.regionPath = graphicsPath2;
            // 
            // labelUsername
            // 
            resources.ApplyResources( this.labelUsername , "labelUsername" );
            this.labelUsername.Name = "labelUsername";
            // 
            // comboBoxClewareDevices
            // 
            resources.ApplyResources( this.comboBoxClewareDevices , "comboBoxClewareDevices" );
            this.comboBoxClewareDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClewareDevices.DropDownWidthAutoAdjust = false;
            this.comboBoxClewareDevices.FormattingEnabled = true;
            this.comboBoxClewareDevices.Name = "comboBoxClewareDevices";
            this.comboBoxClewareDevices.SelectedIndexChanged += new System.EventHandler( this.OnComboBoxClewareDevicesSelectedIndexChanged );
            this.comboBoxClewareDevices.Click += new System.EventHandler( this.OnComboBoxClewareDevicesClick );
            // 
            // EditSensorHardwareHumidity
            // 
            resources.ApplyResources( this , "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.extendedPanelClewareOptions );
            this.Name = "EditSensorHardwareHumidity";
            this.Controls.SetChildIndex( this.extendedPanelClewareOptions , 0 );
            this.extendedPanelClewareOptions.ResumeLayout( false );
            this.extendedPanelClewareOptions.PerformLayout();
            this.ResumeLayout( false );
        }
        #endregion
    }
}
