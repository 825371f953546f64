/*
 * Edits a ping sensor. It shows the inherited sensor controls plus an ICMP options panel, copies
 * the ICMPSensor's host, ping count and delay into the controls whenever the sensor reports a
 * property change, and writes each edited control back to the matching property.
 * SuppressUiChangeEvents is set while values flow from the sensor to the UI, so the control
 * changes this causes are not copied back into the sensor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cursors = System.Windows.Forms.Cursors;

namespace Cysaren.DataModel.Editors
{
    public partial class EditSensorIcmp : EditExtendedSensor
    {
        /// <summary>
        /// Cache for SentinelControls. It stays null until the getter first runs and is then reused
        /// for the life of the dialog.
        /// </summary>
        private Control[] m_SentinelControls;

        #region Constructor 

        public EditSensorIcmp()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Implementation

        /// <summary>
        /// Enter here the sentinel controls that are directly 
        /// accessible when the derived dialog is created. Otherwise you might find
        /// that some controls, especially those in a different tab page can not
        /// be enumerated inside the constructor. This should be called in
        /// the OnInitializeDialog method
        /// </summary>
        public override Control[] SentinelControls
        {
            get
            {
                if (m_SentinelControls == null)
                {
                    // The list is built only once, so later changes to the base list are not seen.
                    // Example: with 3 base controls the array gets 4 slots, slots 0 to 2 hold the
                    // copies and slot 3 holds the ICMP options panel.
                    m_SentinelControls = new Control[base.SentinelControls.Length + 1];
                    Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
                    m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelIcmpOptions;
                }
                return (m_SentinelControls);
            }
        }

        #endregion Implementation

        #region Events

        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            base.OnSensorPropertyChanged(pSender, pArgs);
            var icmpSensor = SentinelObject as ICMPSensor;
            if (icmpSensor == null) return;
            // While this is set, OnUserChangeThroughUI ignores the change events fired by the
            // assignments below. NumSamples must lie within the ping box's Minimum..Maximum, or
            // the NumericUpDown Value setter throws.
            SuppressUiChangeEvents = true;
            comboBoxRemoteHost.Text = icmpSensor.RemoteHost;
            selectNumberOfPings.Value = icmpSensor.NumSamples;
            userProbeIntermediateTime.Value = icmpSensor.IntermediateTime;
            SuppressUiChangeEvents = false;
        }

        protected override void OnUserChangeThroughUI(Object pSender)
        {
            base.OnUserChangeThroughUI(pSender);
            var icmpSensor = SentinelObject as ICMPSensor;
            // Non-ICMP sensors and sensor-driven updates stop here. Otherwise only the property
            // that matches the sender control is written, and the decimal ping count is truncated
            // to int.
            if (icmpSensor == null || SuppressUiChangeEvents) return;
            if (pSender == comboBoxRemoteHost)
                icmpSensor.RemoteHost = comboBoxRemoteHost.Text;
            else if (pSender == selectNumberOfPings)
                icmpSensor.NumSamples = (int)selectNumberOfPings.Value;
            else if (pSender == userProbeIntermediateTime)
                icmpSensor.IntermediateTime = userProbeIntermediateTime.Value;
        }

        protected override void OnUserChangeThroughUIControl(Object pSender, EventArgs pArgs)
        {
            base.OnUserChangeThroughUIControl(pSender, pArgs);
        }

        #endregion

        #region Dispose methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
