/*
 * Builds a sensor view's context menu and routes each of its actions to the view's current
 * selection, mostly through SensorViewHelper. InitializeContextMenu must run before the menu is
 * used; until then the SensorContextMenu property is null and the view has no menu. When the menu
 * opens, the selection decides which entries are enabled, and every handler reads the selection
 * again when it runs. CheckNow loads the sensor's data in a short NHibernate session, then checks
 * it on another thread and persists the result when the check reports back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.UserControls;
using Cysaren.ServerSentinel.Model;
using NHibernate;

namespace Cysaren.ServerSentinel.GUI.components
{
    /// <summary>
    /// Joins the <see cref="SensorContextMenu"/> of a sensor view to the <see cref="SensorViewHelper"/> operations:
    /// new sensor, configure, delete, check now, activate, clone and new group.
    /// </summary>
    public class SensorViewContextMenu
    {
        /// <summary>
        /// The view whose selection every handler reads and whose list it refreshes. It is fixed
        /// for the object's lifetime.
        /// </summary>
        private readonly IDisplaySensors m_View;
        private SensorContextMenu m_SensorContextMenu;

        /// <summary>Occurs when a sensor was checked through "Check now"; carries the check result.</summary>
        public event EventHandler<ThreadedEventArgs> SensorChecked;

        public SensorViewContextMenu(IDisplaySensors pView)
        {
            m_View = pView;
        }

        public SensorContextMenu SensorContextMenu
        {
            get { return m_SensorContextMenu; }
        }

        /// <summary>
        /// Creates a new menu on each call, subscribes all of its actions and hands the menu to the
        /// view.
        /// </summary>
        public void InitializeContextMenu()
        {
            m_SensorContextMenu = new SensorContextMenu();
            m_SensorContextMenu.ActionCreateInstance += OnSensorContextMenuActionCreateInstance;
            m_SensorContextMenu.ActionEdit += OnSensorContextMenuActionEdit;
            m_SensorContextMenu.ActionCheckNow += OnSensorContextMenuActionCheckNow;
            m_SensorContextMenu.ActionActivate += OnSensorContextMenuActionActivate;
            m_SensorContextMenu.ActionDelete += OnSensorContextMenuActionDelete;
            m_SensorContextMenu.ActionClone += OnSensorContextMenuActionClone;
            m_SensorContextMenu.CreateGroup.Click += OnSensorContextMenuCreateGroup;
            m_SensorContextMenu.Opening += OnSensorContextMenuOpening;
            m_View.ContextMenuStrip = m_SensorContextMenu;
        }

        private void OnSensorContextMenuOpening(object pSender, CancelEventArgs pArgs)
        {
            IGroupSensor lSelected = m_View.SelectedSensor;
            Sensor lSensor = lSelected as Sensor;

            // Edit, clone and delete work on groups and sensors alike. Check now and activate need
            // a Sensor, so they stay disabled while a group is selected. The RDP entry is never
            // offered from here.
            m_SensorContextMenu.OptionEdit = m_SensorContextMenu.OptionClone = lSelected != null;
            m_SensorContextMenu.OptionDelete = lSelected != null;
            m_SensorContextMenu.OptionCheckNow = m_SensorContextMenu.OptionActivate = lSensor != null;
            m_SensorContextMenu.OptionRDP = false;
            // The activate entry shows as checked only for an active sensor. The activate handler
            // later reads this checked state back.
            m_SensorContextMenu.IsActivatedChecked = lSensor != null && lSensor.Active;
        }

        private void OnSensorContextMenuActionCreateInstance(object pSender, ContextCreateNewTypeEventArgs<Sensor> pArgs)
        {
            SensorViewHelper.AddSensor(pArgs.Instance, m_View);
        }

        private void OnSensorContextMenuActionEdit(object pSender, EventArgs pArgs)
        {
            IGroupSensor lSelected = m_View.SelectedSensor;
            // Configure receives the view. Only an OK result refreshes anything, and only a sensor
            // also gets its own node refreshed before the whole list updates.
            if (lSelected != null && lSelected.Configure(m_View) == DialogResult.OK)
            {
                Sensor lSensor = lSelected as Sensor;
                if (lSensor != null)
                    m_View.RefreshSensor(lSensor);
                m_View.UpdateListView();
            }
        }

        private void OnSensorContextMenuActionCheckNow(object pSender, EventArgs pArgs)
        {
            // A selected group turns into null here, and CheckNow returns at once on null.
            CheckNow(m_View.SelectedSensor as Sensor);
        }

        /// <summary>
        /// Checks the sensor now in a thread of its own and stores the result as sensor data.
        /// </summary>
        public void CheckNow(Sensor lSensor)
        {
            if (lSensor == null)
                return;

            // The check copies the sensor with its conditions and actions: load them as the sensor editor does, and the
            // sensor's own collections and references (e.g. OIDs, credentials).
            using (ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                // Refresh reloads the sensor's stored state into this instance. The loop then
                // forces each mapped property value to initialise while the session is still open,
                // so lazy proxies and collections are filled before the session closes.
                lSession.Refresh(lSensor);
                foreach (object lValue in lSession.SessionFactory.GetClassMetadata(lSensor.GetType()).GetPropertyValues(lSensor))
                    NHibernateUtil.Initialize(lValue);
                // Each rule and each of its associated actions is reloaded too, so the check
                // copies them as they are stored.
                foreach (Condition lRule in lSensor.Rules)
                {
                    lSession.Refresh(lRule);
                    foreach (Cysaren.ServerSentinel.Core.Actions.Action lAction in lRule.AssociatedActions)
                        lSession.Refresh(lAction);
                }
            }

            // The view is passed as a Control, so the implementing view must derive from Control
            // or this cast throws. The handler below is attached before Start so that it cannot
            // miss the result.
            ThreadedSensorCheck lCheck = new ThreadedSensorCheck((Control)m_View, lSensor, ThreadCheckResultBehaviour.Save);
            lCheck.CheckPerformed += (pCheckSender, pCheckArgs) =>
            {
                // When a check yields no sensor data, nothing is persisted, but the list still
                // updates and SensorChecked still fires with the same arguments.
                if (pCheckArgs.SensorData != null)
                {
                    Sensor.PersistCheckResult(pCheckArgs.SensorData, false);
                    ConfiguredObjects.Instance.SensorDataForceRefiltering();
                }
                m_View.UpdateListView();
                if (SensorChecked != null)
                    SensorChecked(this, pCheckArgs);
            };
            lCheck.Start();
        }

        private void OnSensorContextMenuActionActivate(object pSender, EventArgs pArgs)
        {
            Sensor lSensor = m_View.SelectedSensor as Sensor;
            if (lSensor == null)
                return;

            // The sensor takes the entry's checked state as it reads at this moment and is
            // persisted immediately, so no separate save step follows.
            lSensor.Active = m_SensorContextMenu.IsActivatedChecked;
            ConfiguredObjects.Instance.PersistSensor(lSensor);
            m_View.UpdateListView();
        }

        /// <summary>
        /// Public because the main window's Sensor menu calls it as well. The false argument is
        /// passed unchanged to IGroupSensor.Delete.
        /// </summary>
        public void OnSensorContextMenuActionDelete(object pSender, EventArgs pArgs)
        {
            IGroupSensor lSelected = m_View.SelectedSensor;
            if (lSelected != null)
                lSelected.Delete(m_View, false);
        }

        private void OnSensorContextMenuActionClone(object pSender, EventArgs pArgs)
        {
            IGroupSensor lSelected = m_View.SelectedSensor;
            if (lSelected != null)
                SensorViewHelper.Duplicate(lSelected, m_View);
        }

        /// <summary>
        /// Groups can only be created when the view is a SensorTreeView; in any other view this
        /// entry does nothing.
        /// </summary>
        private void OnSensorContextMenuCreateGroup(object pSender, EventArgs pArgs)
        {
            SensorTreeView lTree = m_View as SensorTreeView;
            if (lTree != null)
                SensorViewHelper.CreateNewGroup(lTree);
        }
    }
}
