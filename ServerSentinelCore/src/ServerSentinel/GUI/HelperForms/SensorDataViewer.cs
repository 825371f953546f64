// Written for the project (missing from the repo): a window that shows sensor data in a property grid; opened for a
// sensor it follows the sensor's current data (the editors open it while a sensor listens).
using System;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Sensors;

namespace Cysaren.ServerSentinel.GUI.HelperForms
{
    public class SensorDataViewer : Form
    {
        private const int cRefreshMilliseconds = 1000;

        private static SensorDataViewer sm_Instance;

        private readonly PropertyGrid m_PropertyGrid;
        private readonly Sensor m_Sensor;
        private Timer m_RefreshTimer;

        public SensorDataViewer()
        {
            sm_Instance = this;
            Text = "Sensor data";
            Size = new Size(420, 480);
            m_PropertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            Controls.Add(m_PropertyGrid);
        }

        public SensorDataViewer(Sensor pSensor) : this()
        {
            m_Sensor = pSensor;
            if (m_Sensor != null)
            {
                Text = m_Sensor.Name;
                SensorData = m_Sensor.SensorData;
                m_RefreshTimer = new Timer { Interval = cRefreshMilliseconds };
                m_RefreshTimer.Tick += OnRefreshTimerTick;
                m_RefreshTimer.Start();
            }
        }

        /// <summary>The viewer opened last (a new, not yet shown one if there is none).</summary>
        public static SensorDataViewer Instance
        {
            get
            {
                if (sm_Instance == null || sm_Instance.IsDisposed)
                    sm_Instance = new SensorDataViewer();
                return sm_Instance;
            }
        }

        public SensorData SensorData
        {
            get { return m_PropertyGrid.SelectedObject as SensorData; }
            set { m_PropertyGrid.SelectedObject = value; }
        }

        private void OnRefreshTimerTick(object pSender, EventArgs pArgs)
        {
            if (!ReferenceEquals(m_PropertyGrid.SelectedObject, m_Sensor.SensorData))
                SensorData = m_Sensor.SensorData;
            else
                m_PropertyGrid.Refresh();
        }

        protected override void Dispose(bool pDisposing)
        {
            if (pDisposing && m_RefreshTimer != null)
            {
                m_RefreshTimer.Dispose();
                m_RefreshTimer = null;
            }
            base.Dispose(pDisposing);
        }
    }
}
