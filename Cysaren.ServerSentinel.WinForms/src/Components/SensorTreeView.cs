/*
 * Shows sensors and sensor groups in an ObjectListView tree, loads the root items on a background
 * worker, and keeps their status current by polling. A WinForms timer ticks every
 * SensorTreeThreadInterval seconds. Each tick copies the displayed objects, refreshes their status
 * in a background NHibernate session, then redraws the changed rows on the UI thread; about once
 * an hour it also does a full database reload. Drag and drop moves sensors and groups between
 * groups or to the root: it updates NodeList and GroupList, saves the moved item and rebuilds the
 * affected branches. Each group's expand state is saved as the user expands or collapses it,
 * selection changes are debounced before SelectedSensorChanged is raised, and the last sort and
 * grouping columns are kept so RestoreState can apply them again.
 */
namespace Cysaren.ServerSentinel.GUI.components
{
    using BrightIdeasSoftware;
    using Cysaren.DataModel.Database;
    using Cysaren.DataModel.Management;
    using Cysaren.DataModel.Service;
    using Cysaren.ServerSentinel.Core.Configuration;
    using Cysaren.ServerSentinel.Core.Sensors;
    using Cysaren.ServerSentinel.GUI;
    using Cysaren.ServerSentinel.GUI.Properties;
    using Cysaren.ServerSentinel.GUI.UserControls;
    using Cysaren.ServerSentinel.Model;
    using NHibernate;
    using NHibernate.Exceptions;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    public class SensorTreeView : BaseTreeView<Sensor, SensorGroup>, IDisplaySensors
    {
        /// <summary>
        /// Created on first read of the SensorViewContextMenu property, bound to this view; the
        /// constructor triggers that through InitializeContextMenu.
        /// </summary>
        private SensorViewContextMenu mSensorViewContextMenu;
        /// <summary>
        /// Backing delegate for SelectedSensorChanged, raised only from the debounced selection
        /// timer.
        /// </summary>
        private event EventHandler m_SelectedSensorChanged;
        /// <summary>
        /// Drives the periodic status poll; it stays null in design mode, and Dispose only cleans
        /// up when it is set.
        /// </summary>
        private readonly System.Windows.Forms.Timer m_RefreshAvailabilityTimer;
        /// <summary>
        /// True while a poll's background worker is running, so ticks that arrive meanwhile do
        /// nothing; cleared in RunWorkerCompleted on the UI thread.
        /// </summary>
        private bool m_RefreshInProgress;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first tick always does a full database update.
        /// </summary>
        private DateTime m_LastDatabaseUpdate;
        /// <summary>
        /// Replaced with a new worker on each InitializeView call.
        /// </summary>
        private BackgroundWorker backgroundInitializer;
        /// <summary>
        /// Debounce timer for selection; any earlier instance is stopped and replaced on each
        /// selection change that still has items selected.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// Object for which SelectedSensorChanged was last raised; a repeat selection of the same
        /// object is ignored.
        /// </summary>
        private object m_SelectedObject;

        /// <summary>
        /// The getter replaces a null menu with a new one, so a read never returns null, even after
        /// null is assigned.
        /// </summary>
        public SensorViewContextMenu SensorViewContextMenu
        {
            get
            {
                if (mSensorViewContextMenu == null)
                {
                    mSensorViewContextMenu = new SensorViewContextMenu(this);
                }
                return mSensorViewContextMenu;
            }

            set { mSensorViewContextMenu = value; }
        }

        /// <summary>
        /// When true, clearing the selection does not call SensorViewHelper.SaveFilter.
        /// </summary>
        public bool SuppressSaveFilter { get; set; }

        public event EventHandler SelectedSensorChanged
        {
            add { m_SelectedSensorChanged += value; }
            remove { m_SelectedSensorChanged -= value; }
        }

        /// <summary>
        /// Called only after the debounce timer has set SelectedSensor, so handlers can read the
        /// new value.
        /// </summary>
        protected void OnSensorSelectionChanged()
        {
            EventHandler handler = m_SelectedSensorChanged;

            if (handler != null)
            {
                m_SelectedSensorChanged.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Tick handler. It copies the displayed objects on the UI thread, refreshes their status
        /// on a worker thread, and applies the results back on the UI thread.
        /// </summary>
        private void OnRefreshAvailabilityTimerTick(object pSender, EventArgs pArgs)
        {
            if (m_RefreshInProgress)
            {
                return;
            }

            m_RefreshInProgress = true;

            BackgroundWorker backgroundWorker = new BackgroundWorker();

            // Example: the last full update finished at 10:00 and this tick is at 11:00:01, so
            // more than one hour has passed and this pass reloads sensors and groups.
            bool doDatabaseUpdate = (DateTime.Now - m_LastDatabaseUpdate > TimeSpan.FromHours(1));

            backgroundWorker.WorkerReportsProgress = false;
            backgroundWorker.WorkerSupportsCancellation = false;
            // Copies the Objects collection into a new list before the worker starts, so the
            // background loop reads its own list; a null Objects gives an empty list.
            List<object> modelObjects = (Objects ?? new ArrayList()).Cast<object>().ToList();
            // Rows whose status changed; each is redrawn with RefreshObject after the worker
            // completes.
            List<object> changedObjects = new List<object>();
            // Groups reloaded during a full update; each is redrawn and has its children rebuilt
            // with RefreshGroup after the worker completes.
            List<SensorGroup> changedGroups = new List<SensorGroup>();
            backgroundWorker.DoWork += (sender, eventArgs) =>
                                           {
                                               // Every status read in one pass shares this single
                                               // session and its ReadCommitted transaction.
                                               using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession()
                                                   )
                                               {
                                                   using (
                                                       ITransaction transaction =
                                                           session.BeginTransaction(IsolationLevel.ReadCommitted))
                                                   {
                                                       foreach (Object modelObject in modelObjects)
                                                       {
                                                           Sensor sensor = modelObject as Sensor;
                                                           if (sensor != null)
                                                           {
                                                               if (doDatabaseUpdate)
                                                               {
                                                                   // RefreshSensor opens its own session to reload the
                                                                   // sensor from the database before RefreshStatus
                                                                   // reads it.
                                                                   RefreshSensor(sensor);
                                                               }

                                                               // A true result means the status changed, so the row
                                                               // must be redrawn.
                                                               if (sensor.RefreshStatus(session))
                                                               {
                                                                   changedObjects.Add(sensor);
                                                               }
                                                           }

                                                           SensorGroup sensorGroup = modelObject as SensorGroup;
                                                           if (sensorGroup != null)
                                                           {
                                                               bool groupStatusChanged =
                                                                   sensorGroup.RefreshStatus(session);

                                                               // On a full update every group is reloaded and
                                                               // queued in changedGroups, whether or not its status
                                                               // changed. RefreshGroup also redraws the row, so the
                                                               // group is not added to changedObjects as well.
                                                               if (doDatabaseUpdate)
                                                               {
                                                                   sensorGroup.Refresh2();
                                                                   changedGroups.Add(sensorGroup);
                                                               }
                                                               else if (groupStatusChanged)
                                                               {
                                                                   changedObjects.Add(sensorGroup);
                                                               }
                                                           }
                                                       }
                                                   }
                                               }
                                           };

            // The worker is started from the tick handler on the UI thread, so this handler runs
            // back on the UI thread and can touch the control.
            backgroundWorker.RunWorkerCompleted += (sender, eventArgs) =>
                                                       {
                                                           // The flag is cleared and the timestamp set before
                                                           // the disposal check, so they are updated even when
                                                           // the view is gone.
                                                           m_RefreshInProgress = false;
                                                           if (doDatabaseUpdate)
                                                           {
                                                               // The next full update comes one hour after this
                                                               // pass finished, not after it started.
                                                               m_LastDatabaseUpdate = DateTime.Now;
                                                           }

                                                           // The control may have been disposed while the
                                                           // worker ran; in that case its rows are not touched.
                                                           if (IsDisposed)
                                                           {
                                                               return;
                                                           }

                                                           foreach (object changedObject in changedObjects)
                                                           {
                                                               RefreshObject(changedObject);
                                                           }

                                                           foreach (SensorGroup changedGroup in changedGroups)
                                                           {
                                                               // Passes false because Refresh2 already ran in the
                                                               // worker; this only redraws the group and rebuilds
                                                               // its children.
                                                               RefreshGroup(changedGroup, false);
                                                           }
                                                       };

            backgroundWorker.RunWorkerAsync();
        }

        public SensorTreeView()
        {
            // In the designer there is no database or timer, so setup stops here and
            // m_RefreshAvailabilityTimer stays null.
            if (IsInDesignMode)
            {
                return;
            }

            // Create the context menu
            SensorViewContextMenu.InitializeContextMenu();

            // Creates a background thread which will poll all sensors every
            // now and then to refresh their status.
            m_RefreshAvailabilityTimer         = new System.Windows.Forms.Timer();
            // The setting is in seconds; for example 5 gives 5000 ms. Timer.Interval rejects
            // values below 1, so a setting of 0 makes this line throw.
            m_RefreshAvailabilityTimer.Interval = 1000 * Settings.Gui.General.SensorTreeThreadInterval;
            m_RefreshAvailabilityTimer.Tick += OnRefreshAvailabilityTimerTick;

            ConfiguredObjects.Instance.FilterObjectChanged += OnInstanceFilterObjectChanged;

            // Tick runs through the message loop, so the first poll cannot run before this
            // constructor has returned.
            m_RefreshAvailabilityTimer.Start();

            UseSubItemCheckBoxes = true;

            if (!DesignMode &&
                LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                // Subscribed only at run time; Dispose removes it while WatchConfig is still
                // available.
                WatchConfig.Instance.GUIInitializationFinished += OnInstanceGUIInitializationFinished;
            }

            ItemRenderer = new TileViewRenderer();

            LargeImageList = new ImageList();
            LargeImageList.ImageSize = new Size(32, 32);

            SmallImageList = new ImageList();
            SmallImageList.ImageSize = new Size(16, 16);
        
            TileSize = new Size(200, 150);
            SuppressSaveFilter = false;

            // Wires the handlers for drag and drop, saving expand state, and the selection rules.
            ModelCanDrop += OnSensorTreeViewCanDrop;
            ModelDropped += OnSensorTreeViewModelDropped;
            Expanded += OnSensorTreeViewExpanded;
            Collapsed += OnSensorTreeViewCollapsed;
            ItemSelectionChanged += OnListItemSelectionChanged;
            VirtualItemsSelectionRangeChanged += OnVirtualItemsSelectionRangeChanged;

            MultiSelect = true;
        }

        /// <summary>
        /// FillsFreeSpace is on only for this one resize, so the column stretches to the free width
        /// once the GUI is ready. It is then turned off, so later calls to
        /// ResizeFreeSpaceFillingColumns leave the column as it is.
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

            // A sensor never expands. A group expands when it has at least one sensor or subgroup.
            // Any other row never expands.
            CanExpandGetter = pRow => {
                                          if (pRow is Sensor)
                                          {
                                              return false;
                                          }

                                          SensorGroup sensorGroup = pRow as SensorGroup;

                                          if (sensorGroup != null)
                                          {
                                              return (sensorGroup.Sensors.Count > 0
                                                              || sensorGroup.SensorGroups.Count > 0);
                                          }

                                          return false;
                                      };

            // Returns a group's sensors first and then its subgroups, each in the group's own
            // order, and registers each through AddSubNode or AddSubGroup. A sensor row gets an
            // empty list. The finally block ends the update even on that early return.
            ChildrenGetter = pRow =>
                                 {
                                     Sensor sensor = pRow as Sensor;
                                     SensorGroup group = pRow as SensorGroup;
                                     // result and subNodes point to the same list: subNodes is
                                     // used to add to it, result is what gets returned.
                                     IEnumerable result = new List<IGroupSensor>();
                                     var subNodes = (List<IGroupSensor>) result;

                                     try
                                     {
                                         BeginUpdate();

                                         if (sensor != null)
                                         {
                                             return result;
                                         }

                                         if (group != null)
                                         {
                                             foreach (var s in group.Sensors)
                                             {
                                                 subNodes.Add(s);
                                                 AddSubNode(s);
                                             }

                                             foreach (var g in group.SensorGroups)
                                             {
                                                 subNodes.Add(g);
                                                 AddSubGroup(g);
                                             }
                                         }
                                     }
                                     finally
                                     {
                                         EndUpdate();
                                     }

                                     return result;
                                 };
        }

        /// <summary>
        /// Walks up from the target's parent and returns true if the source is any ancestor of the
        /// target. Example: for A &gt; B &gt; C, dropping A onto C checks B and then A, which
        /// matches. The target itself is not compared; the caller checks that separately. A null
        /// source matches nothing and gives false.
        /// </summary>
        private static bool CheckIfGroupIsParent(SensorGroup pTarget, IGroupSensor pSource)
        {
            SensorGroup target = pTarget.ParentGroup;

            while (target != null)
            {
                if (target.Equals(pSource))
                {
                    return true;
                }
                target = target.ParentGroup;
            } 

            return false;
        }

        private void OnSensorTreeViewCanDrop(object sender, ModelDropEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            // Dropping on empty space means moving to the root, which is always allowed.
            if (e.TargetModel == null)
            {
                e.Effect = e.StandardDropActionFromKeys;
                return;
            }

            // Only groups can receive a drop; on any other row the effect stays None and an info
            // message is shown.
            var group = e.TargetModel as SensorGroup;

            if (group == null)
            {
                e.InfoMessage = Resources.CanOnlyDropOnASensorGroup;
                return;
            }

            // Both rules are checked against SourceModels[0], the first dragged item only.
            if (CheckIfGroupIsParent(group, e.SourceModels[0] as IGroupSensor))
            {
                e.InfoMessage = Resources.GroupCanTBeMovedIntoOneOfItsOwnSubgroubs;
                return;
            }

            if (group.Equals(e.SourceModels[0]))
            {
                e.InfoMessage = Resources.GroupCanTBeMovedIntoItself;
                return;
            }

            // The key modifiers choose the drop effect.
            e.Effect    = e.StandardDropActionFromKeys;
        }

        /// <summary>
        /// Handles three cases. A null group moves the sensor to the root. A sensor at the root is
        /// added to the group and removed from NodeList. A sensor in another group is moved across.
        /// Moving to the root when already there, or to the same group Id, returns without saving.
        /// After the move the sensor is saved and both groups are reloaded from the database.
        /// </summary>
        private void MoveSensor(Sensor pSensor, SensorGroup pNewSensorGroup)
        {
            SensorGroup oldSensorGroup = null;

            if (pNewSensorGroup == null)
            {
                if (pSensor.ParentGroup == null)
                {
                    return;
                }

                oldSensorGroup = pSensor.ParentGroup;
                // ParentGroup is cleared before the old group drops the sensor, and the sensor
                // then becomes a root node in NodeList.
                pSensor.ParentGroup = null;
                oldSensorGroup.RemoveSensor(pSensor);
                NodeList.Add(pSensor);
            }
            else
            {
                if (pSensor.ParentGroup == null)
                {
                    pNewSensorGroup.AppendSensor(pSensor, false);
                    NodeList.Remove(pSensor);
                }
                else if (pSensor.ParentGroup.Id == pNewSensorGroup.Id)
                {
                    return;
                }
                else
                {
                    oldSensorGroup = pSensor.ParentGroup;
                    oldSensorGroup.RemoveSensor(pSensor);
                    pNewSensorGroup.AppendSensor(pSensor, false);
                }
            }

            // The save uses its own session, after the in-memory move, so the parent change is
            // persisted.
            DatabaseOperationSaveSensor saveSensor = new DatabaseOperationSaveSensor(pSensor);

            using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                saveSensor.PerformOperation(session);
            }

            if (oldSensorGroup != null)
            {
                // Passes true, so each group is reloaded from the database and its children in the
                // tree are rebuilt.
                RefreshGroup(oldSensorGroup, true);  
            }

            if (pNewSensorGroup != null)
            {
                RefreshGroup(pNewSensorGroup, true);
            }
        }

        /// <summary>
        /// Same cases as MoveSensor, plus a guard for dropping a group onto itself. Here the tree
        /// is refreshed before the save, and the old group is refreshed again afterwards. A move to
        /// the root only refreshes the old group, and only after the save.
        /// </summary>
        private void MoveGroup(SensorGroup pSensorGroup, SensorGroup pNewSensorGroup)
        {
            SensorGroup oldSensorGroup = null;

            if (pSensorGroup.Equals(pNewSensorGroup))
            {
                return;
            }

            if (pNewSensorGroup == null)
            {
                if (pSensorGroup.ParentGroup == null)
                {
                    return;
                }

                oldSensorGroup = pSensorGroup.ParentGroup;
                // The group is taken out of its parent's SensorGroups list directly, then detached
                // and added to GroupList as a root group.
                oldSensorGroup.SensorGroups.Remove(pSensorGroup);
                pSensorGroup.ParentGroup = null;
                GroupList.Add(pSensorGroup);
            }
            else
            {
                if (pSensorGroup.ParentGroup == null)
                {
                    pNewSensorGroup.AppendSensorGroup(pSensorGroup);
                    // A root group that moves into another group is no longer top level, so it
                    // leaves GroupList.
                    GroupList.Remove(pSensorGroup);
                }
                else if (pSensorGroup.ParentGroup.Id == pNewSensorGroup.Id)
                {
                    return;
                }
                else
                {
                    oldSensorGroup = pSensorGroup.ParentGroup;
                    oldSensorGroup.SensorGroups.Remove(pSensorGroup);
                    pNewSensorGroup.AppendSensorGroup(pSensorGroup);
                }
            }

            // Runs only when there is a target group. In a group-to-group move the old group is
            // refreshed here and again after the save.
            if (pNewSensorGroup != null)
            {
                if (oldSensorGroup != null)
                {
                    RefreshGroup(oldSensorGroup, true);
                }

                RefreshGroup(pNewSensorGroup, true);
            }

            DatabaseOperationSaveSensorGroup saveSensorGroup = new DatabaseOperationSaveSensorGroup(pSensorGroup);

            using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                saveSensorGroup.PerformOperation(session);
            }

            if (oldSensorGroup != null)
            {
                RefreshGroup(oldSensorGroup, true);
            }
        }

        /// <summary>
        /// Moves each dragged item to the drop target, or to the root when dropped on empty space.
        /// It then expands again the groups whose saved state says expanded, and recomputes the
        /// active state of the drop target and of one former parent. BeginUpdate and EndUpdate hold
        /// off redraws across all of this.
        /// </summary>
        private void OnSensorTreeViewModelDropped(object sender, ModelDropEventArgs e)
        {
            try
            {
                BeginUpdate();

                // Ends up holding the former parent of the last dragged item only.
                SensorGroup target = null;

                SensorGroup droppedOn = e.TargetModel as SensorGroup;

                foreach (object sourceObject in e.SourceModels)
                {
                    Sensor sensor = sourceObject as Sensor;

                    if (sensor != null)
                    {
                        // Read before the move, because MoveSensor changes ParentGroup.
                        target = sensor.ParentGroup;
                        MoveSensor(sensor, droppedOn);
                    }

                    SensorGroup sensorGroup = sourceObject as SensorGroup;

                    if (sensorGroup != null)
                    {
                        target = sensorGroup.ParentGroup;
                        MoveGroup(sensorGroup, droppedOn);
                    }
                }

                // Rebuilding children can leave branches collapsed, so every top-level group goes
                // through ExpandGroup, which follows the saved ExpandState.
                foreach (object o in Objects)
                {
                    SensorGroup group = o as SensorGroup;
                    if (group == null)
                    {
                        continue;
                    }
                    ExpandGroup(group);
                }
                
                if (target != null)
                {
                    target.RefreshActive(true);
                }

                if (droppedOn != null)
                {
                    droppedOn.RefreshActive(true);
                }
            }

            finally
            {
                // Runs in the finally block, so the dragged rows are redrawn even if a move threw.
                e.RefreshObjects();
                EndUpdate();
            }
        }

        /// <summary>
        /// Only a deselected range is handled. Every row in StartIndex through EndIndex, both ends
        /// included, is marked unselected unless it shows a SensorGroup.
        /// </summary>
        private void OnVirtualItemsSelectionRangeChanged(object pSender,
       ListViewVirtualItemsSelectionRangeChangedEventArgs pEventArgs)
        {
            if (pEventArgs.IsSelected)
            {
                return;
            }

            for (int i = pEventArgs.StartIndex; i <= pEventArgs.EndIndex; i++)
            {
                if (((OLVListItem) this.Items[i]).RowObject is SensorGroup)
                {
                    continue;
                }

                this.Items[i].Selected = false;
            }
        }

        /// <summary>
        /// Expands the group and then its subgroups, but only while ExpandState is true. The
        /// recursion stops at a collapsed group, so its descendants stay collapsed even if they are
        /// flagged as expanded.
        /// </summary>
        public void ExpandGroup(SensorGroup pGroup)
        {
            if (!pGroup.ExpandState)
            {
                return;
            }

            Expand(pGroup);

            foreach (SensorGroup sensorGroup in pGroup.SensorGroups)
            {
                ExpandGroup(sensorGroup);
            }
        }

        public void CollapseGroup(SensorGroup pGroup)
        {
            Collapse(pGroup);
        }

        /// <summary>
        /// Empties both root lists and the view, then loads the root items on a worker thread. The
        /// completed handler only reports failures; it does not put the loaded lists into the view.
        /// </summary>
        public void InitializeView()
        {
            NodeList.Clear();
            GroupList.Clear();
            ClearObjects();
            SetObjects(null, false);
            backgroundInitializer = new BackgroundWorker();
            backgroundInitializer.DoWork += OnBackgroundInitializerDoWork;
            backgroundInitializer.RunWorkerCompleted += OnBackgroundInitializerRunWorkerCompleted;
            backgroundInitializer.RunWorkerAsync();
        }

        private void OnBackgroundInitializerRunWorkerCompleted(object sender,
                                                               RunWorkerCompletedEventArgs e)
        {
            // Nothing happens on success; this handler only shows errors.
            if (e.Error == null)
            {
                return;
            }

            Exception exception = e.Error;

            // NHibernate wraps driver errors in GenericADOException. The underlying database
            // exception gives a clearer message, with the original used when none can be
            // extracted.
            if (e.Error is GenericADOException)
            {
                exception = ADOExceptionHelper.ExtractDbException(e.Error) ?? exception;
            }

            // The resource string receives a line break as argument 0 and the error message as
            // argument 1.
            MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Resources.UnableToLoadTheSensor01
                  , Environment.NewLine, exception.Message)
                , Resources.SensorLoadProblem
                , MessageBoxButtons.OK
                , MessageBoxIcon.Error);
        }

        /// <summary>
        /// Runs on the worker thread. Each group's Refresh runs while the session is still open.
        /// Any exception reaches RunWorkerCompleted as e.Error.
        /// </summary>
        private void OnBackgroundInitializerDoWork(object sender,
                                                   DoWorkEventArgs e)
        {
            using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                List<Sensor> rootedSensors = session.GetRootedSensors();
                NodeList.AddRange(rootedSensors);

                foreach (SensorGroup sensorGroup in session.GetRootedGroups())
                {
                    GroupList.Add(sensorGroup);
                    sensorGroup.Refresh();
                }
            }
        }

        private void OnInstanceFilterObjectChanged(object pSender, FilterObjectsChangedEventArgs pArgs)
        {
            // Passes the new filter object to SensorViewHelper, which the column helpers use.
            SensorViewHelper.FilterObject = pArgs.FilterObjectChanged;
        }

        /// <summary>
        /// Selection rules apply only while the view has focus. A sensor row cannot join a single
        /// selected group, a second group is refused, and a group row cannot join selected sensors.
        /// Example: with group A selected, Ctrl-clicking group B makes the group count 2, so B is
        /// unselected again. This also runs for deselect events, where setting Selected to false
        /// has no effect.
        /// </summary>
        protected void OnListItemSelectionChanged(object pSender, ListViewItemSelectionChangedEventArgs pArgs)
        {
            if (!Focused)
            {
                return;
            }

            int selectedGroupCount = SelectedObjects.OfType<SensorGroup>().Count();

            if ((selectedGroupCount == 1 && ((OLVListItem) pArgs.Item).RowObject is Sensor)
                || selectedGroupCount == 2)
            {
                pArgs.Item.Selected = false;
            }

            if (((OLVListItem) pArgs.Item).RowObject is SensorGroup
                && SelectedObjects.OfType<Sensor>().Any())
            {
                pArgs.Item.Selected = false;
            }

            // The object last announced is still selected, so nothing new is raised.
            if (SelectedObject != null && SelectedObject == m_SelectedObject)
            {
                return;
            }

            // When the selection becomes empty, the filter is saved for the sensor that was
            // selected before, unless SuppressSaveFilter is set; SelectedSensor is then cleared at
            // the end.
            if (SelectedObjects.Count == 0 && !SuppressSaveFilter)
            {
                SensorViewHelper.SaveFilter(SelectedSensor);
            }

            // Debounce: each change restarts a 200 ms timer, and only a selection that holds for
            // that long sets SelectedSensor and raises the event. Example: arrowing quickly
            // through five rows raises one event, for the last row.
            if (SelectedObjects.Count > 0)
            {
                if (timer != null)
                {
                    timer.Stop();
                }

                timer = new System.Windows.Forms.Timer();
                timer.Interval = 200;
                timer.Tick += (pO, pEventArgs) =>
                                  {
                                      timer.Stop();
                                      timer = null;
                                      // Remembered so that a later change to the same object does
                                      // not raise the event again.
                                      m_SelectedObject = SelectedObject;

                                      Sensor sensor = SelectedObject as Sensor;
                                      if (sensor != null)
                                      {
                                          SelectedSensor = sensor;
                                          OnSensorSelectionChanged();
                                          return;
                                      }

                                      SensorGroup sensorGroup = SelectedObject as SensorGroup;
                                      if (sensorGroup != null)
                                      {
                                          SelectedSensor = sensorGroup;
                                          OnSensorSelectionChanged();
                                      }
                                  };
                timer.Start();
                return;
            }

            SelectedSensor = null;
        }

        /// <summary>
        /// Last group-by column, sort column and order, written by the Sort override and read by
        /// RestoreState.
        /// </summary>
        private OLVColumn m_LastGroupByColumn;
        private OLVColumn m_LastSortColumn;
        private SortOrder m_LastSortOrder;

        /// <summary>
        /// Matches by AspectName instead of by reference, so a column rebuilt with the same aspect
        /// still counts as present; a null column is never present.
        /// </summary>
        private bool Contains(OLVColumn pColumn)
        {
            if (pColumn == null)
            {
                return false;
            }

            foreach (OLVColumn column in AllColumns)
            {
                if (column.AspectName.Equals(pColumn.AspectName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// In grouped mode this puts back the last group-by column and order and rebuilds the list;
        /// otherwise it sorts again by the last sort column. A remembered column that is no longer
        /// in AllColumns is forgotten, and nothing is changed.
        /// </summary>
        public void RestoreState(bool pShowGroups)
        {
            if (pShowGroups)
            {
                if (!Contains(m_LastGroupByColumn))
                {
                    m_LastGroupByColumn = null;
                }

                if (m_LastGroupByColumn == null)
                {
                    return;
                }

                ShowGroups = true;
                // Grouping follows the primary sort column, so setting it before BuildList groups
                // the rows by the remembered column.
                PrimarySortColumn = m_LastGroupByColumn;
                PrimarySortOrder = m_LastSortOrder;

                BuildList();

                return;
            }

            if (!Contains(m_LastSortColumn))
            {
                m_LastSortColumn = null;
            }

            if (m_LastSortColumn == null)
            {
                return;
            }

            // Goes through the Sort override, which stores the same column and order again.
            Sort(m_LastSortColumn, m_LastSortOrder);
        }

        protected override void OnDoubleClick(EventArgs pArgs)
        {
            // Only a selected sensor or group, not an empty selection, runs the context menu's
            // default action.
            if (SelectedSensor != null)
            {
                SensorViewContextMenu.SensorContextMenu.TriggerDefaultAction();
            }
        }

        protected override void OnKeyUp(KeyEventArgs pArgs)
        {
            // The Apps key opens the context menu near the first selected row and returns without
            // calling the base handler. Example: row bounds X=0, Y=100, Height=20 give the point
            // (40, 78), just above the row.
            if (pArgs.KeyCode == Keys.Apps)
            {
                if (SelectedItems.Count > 0)
                {
                    var itemBounds = SelectedItems[0].Bounds;
                    ContextMenuStrip.Show(itemBounds.X + 40, itemBounds.Y - itemBounds.Height - 2);
                    return;
                }
            }

            Keys keyCode = pArgs.KeyCode;

            // Delete is handled by the context menu's delete action, and the base handler is not
            // called for it.
            if (keyCode == Keys.Delete)
            {
                SensorViewContextMenu.OnSensorContextMenuActionDelete(this, new EventArgs());
                return;    
            }

            base.OnKeyUp(pArgs);
        }

        /// <summary>
        /// Saves ExpandState as false, but only when it was true, so repeated collapse events do
        /// not save again. Save errors are ignored, so the flag in memory stays false even when the
        /// database keeps the old value.
        /// </summary>
        private void OnSensorTreeViewCollapsed(Object pSender, TreeBranchCollapsedEventArgs pArgs)
        {
            SensorGroup group = pArgs.Model as SensorGroup;

            if (group == null)
            {
                return;
            }

            if (!group.ExpandState)
            {
                return;
            }

            group.ExpandState = false;

            try
            {
                DatabaseOperationSaveSensorGroup saveSensorGroup = new DatabaseOperationSaveSensorGroup(group);

                using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    saveSensorGroup.PerformOperation(session);
                }
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves ExpandState as true in the same way as a collapse. Sort then runs on every expand
        /// event, including ones for rows that are not groups or were already expanded.
        /// </summary>
        private void OnSensorTreeViewExpanded(object pSender, TreeBranchExpandedEventArgs pArgs)
        {
            SensorGroup group = pArgs.Model as SensorGroup;

            if (group != null)
            {
                if (group.ExpandState)
                {
                    return;
                }

                group.ExpandState = true;

                try
                {
                    DatabaseOperationSaveSensorGroup saveSensorGroup = new DatabaseOperationSaveSensorGroup(group);

                    using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
                    {
                        saveSensorGroup.PerformOperation(session);
                    }
                }

                catch (Exception)
                {
                }
            }

            Sort();
        }

        /// <summary>
        /// Redraws without a database reload.
        /// </summary>
        public void RefreshGroup(SensorGroup pSensorGroup) { RefreshGroup(pSensorGroup, false); }

        /// <summary>
        /// With pDatabaseRefresh, Refresh2 reloads the group first. The row is then redrawn and its
        /// children rebuilt from CanExpandGetter and ChildrenGetter.
        /// </summary>
        public virtual void RefreshGroup(SensorGroup pSensorGroup, bool pDatabaseRefresh)
        {
            if (pDatabaseRefresh)
            {
                pSensorGroup.Refresh2();
            }

            RefreshObject(pSensorGroup);
            TreeModel.RebuildChildren(pSensorGroup);
        }

        /// <summary>
        /// Opens a separate session for each call, so in the poll it runs apart from the worker's
        /// shared session, reloading the sensor's fields through ISession.Refresh.
        /// </summary>
        public virtual void RefreshSensor(Sensor pSensor)
        {
            using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                using (ITransaction transaction = session.BeginTransaction())
                {
                    session.Refresh(pSensor);
                }
            }
        }

        /// <summary>
        /// Stores the column and order for RestoreState; while groups are shown, the column is also
        /// stored as the group-by column.
        /// </summary>
        public override void Sort(OLVColumn columnToSort, SortOrder order)
        {
            m_LastSortColumn = columnToSort;
            m_LastSortOrder = order;
            if (ShowGroups)
            {
                m_LastGroupByColumn = columnToSort;
            }
            base.Sort(columnToSort, order);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is null only after the design-mode early return, when no events were
            // subscribed, so skipping the unsubscriptions then is consistent.
            if (disposing && m_RefreshAvailabilityTimer != null)
            {
                m_RefreshAvailabilityTimer.Stop();
                m_RefreshAvailabilityTimer.Dispose();
                if (ConfiguredObjects.Instance != null)
                {
                    ConfiguredObjects.Instance.FilterObjectChanged -= OnInstanceFilterObjectChanged;
                }

                if (WatchConfig.InstanceAvailable)
                {
                    WatchConfig.Instance.GUIInitializationFinished -= OnInstanceGUIInitializationFinished;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The IDisplaySensors members below forward to the control's own members of the same name.
        /// </summary>
        bool IDisplaySensors.Focus()
        {
            return Focus();
        }

        void IDisplaySensors.Sort()
        {
            Sort();
        }

        ImageList IDisplaySensors.SmallImageList { get { return SmallImageList; } }
        ImageList IDisplaySensors.LargeImageList { get { return LargeImageList; } }

        View IDisplaySensors.View { get { return View; } set { View = value; }}

        void IDisplaySensors.BeginUpdate()
        {
            BeginUpdate();
        }

        void IDisplaySensors.EndUpdate()
        {
            EndUpdate();
        }
    }
}
