/*
 * Keeps a sensor's general settings (name, active flag, check interval and the sensor it depends
 * on) in sync with the edit controls in both directions. Assigning SentinelObject fills the
 * controls through OnSensorPropertyChanged and then enables or disables them in
 * UpdateControlsState. Every control change event goes to OnUserChangeThroughUIControl, which
 * passes it on to OnUserChangeThroughUI to write that control's value back into the sensor.
 * SuppressUiChangeEvents is raised while the controls are filled from the sensor, so that filling
 * does not write values back.
 */
using System;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;

namespace Cysaren.DataModel.sensorcontrols {
    public partial class SensorGeneralSettingsUserControl : UserControl {
        /// <summary>
        /// Null means no sensor is bound, which UpdateControlsState turns into disabled name,
        /// active and dependency controls.
        /// </summary>
        private Sensor m_Sensor ;

        protected bool SuppressUiChangeEvents { get ; set ; }
        public virtual Sensor SentinelObject {
            get { return m_Sensor ; }
            set {
                m_Sensor = value ;
                if ( m_Sensor != null ) {
                    sensorComboBoxExtended1.ExcludeSensor = m_Sensor ;
                    // Refreshes every control from the new sensor by reusing the property-change
                    // path with a fixed property name.
                    OnSensorPropertyChanged (
                        this,
                        new System.ComponentModel.PropertyChangedEventArgs (
                            Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ ( 5 , 0 , 823744504 ) ) ) ;
                } else {
                    // With no sensor only the name box is reset; the other controls keep their old
                    // values but are disabled below.
                    textBoxName.Text = XPathExtensionMethods.Ⴀ ( null , 281414887 , 1 , null ) ;
                }
                UpdateControlsState();
            }
        }

        public SensorGeneralSettingsUserControl() {
            InitializeComponent();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            // When Instance is null the combo box keeps the null SensorsAvailable set in
            // InitializeComponent.
            if ( ConfiguredObjects.Instance != null ) {
                sensorComboBoxExtended1.SensorsAvailable = ConfiguredObjects.Instance.Sensors ;
            }
        }

        /// <summary>
        /// Shared handler for all four control change events; it returns early while suppressed or
        /// unbound, so OnUserChangeThroughUI can rely on SentinelObject being non-null.
        /// </summary>
        protected virtual void OnUserChangeThroughUIControl ( Object pSender , EventArgs pArgs ) {
            if ( SuppressUiChangeEvents ) { return ; }
            if ( SentinelObject != null ) { OnUserChangeThroughUI ( pSender ); }
        }

        /// <summary>
        /// Chooses the sensor property by sender identity; any other sender is ignored.
        /// </summary>
        protected virtual void OnUserChangeThroughUI ( Object pSender ) {
            if ( pSender == checkBoxActive ) {
                SentinelObject.Active = checkBoxActive.Checked ;
            } else if ( pSender == textBoxName ) {
                SentinelObject.Name = textBoxName.Text ;
            } else if ( pSender == intervalSelector ) {
                // Fractional milliseconds are cut off by the cast, e.g. a span of 90.0004 s gives
                // 90000.
                SentinelObject.CheckIntervalMillis = (int)intervalSelector.TimeSpan.TotalMilliseconds ;
            } else if ( pSender == sensorComboBoxExtended1 ) {
                SentinelObject.DependsOnSensor = sensorComboBoxExtended1.SelectedSensor ;
            }
        }

        protected virtual void OnSensorPropertyChanged(
            Object pSender ,
            System.ComponentModel.PropertyChangedEventArgs pArgs ) {
            Boolean valueChanged = Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ ( 6 , 16 , 823744507 ).Equals ( pArgs.PropertyName ) ;
            // The minimum is assigned before the interval value, and the flag stays raised until
            // every control is filled.
            SuppressUiChangeEvents = true ;
            intervalSelector.MinimumTimeSpan = SentinelObject.CheckIntervalMinimumTimespan ;
            intervalSelector.TimeSpan = SentinelObject.CheckIntervalTimeSpan ;

            checkBoxActive.Checked = SentinelObject.Active;
            textBoxName.Text = SentinelObject.Name;
            // The dependency combo is skipped only when the name differs from the first fixed name
            // and equals the second.
            if ( valueChanged || ! pArgs.PropertyName.Equals ( Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ ( 1675985531 , 21 , 2 ) ) ) {
                sensorComboBoxExtended1.SelectedSensor = SentinelObject.DependsOnSensor ;
            }
            SuppressUiChangeEvents = false ;
        }

        protected virtual void UpdateControlsState() {
            if ( SentinelObject != null ) {
                // Event collectors do not poll, so the interval controls are disabled and the
                // tooltip explains which mode applies.
                Boolean eventBasedDataCollection = SentinelObject.LifetimeOperation == Cysaren.DataModel.Sensors.LifetimeOperation.EventCollector;
                labelCheckInterval.Enabled = ! eventBasedDataCollection ;
                intervalSelector.Enabled = ! eventBasedDataCollection ;
                if ( eventBasedDataCollection ) {
                    toolTip.SetToolTip(intervalSelector, Cysaren.ServerSentinel.Core.Properties.Resources.EditExtendedSensorEventBasedDataCollection);
                } else {
                    toolTip.SetToolTip(intervalSelector, Cysaren.ServerSentinel.Core.Properties.Resources.EditExtendedSensorPollingBasedDataCollection);
                }
            }
            // The chained assignment enables the name box, active box and dependency combo exactly
            // when a sensor is bound.
            textBoxName.Enabled = checkBoxActive.Enabled = ( sensorComboBoxExtended1.Enabled = m_Sensor != null );
        }

        private void intervalSelector_Load(object sender, EventArgs e) {
        }
    }
}
