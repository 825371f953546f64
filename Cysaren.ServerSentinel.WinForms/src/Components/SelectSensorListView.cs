/*
 * Shows sensors and sensor groups as a checkable tree and hands back whatever rows are checked.
 * InitializeView fills the tree, either with every rooted sensor and group from a new NHibernate
 * session or with one given group. It then expands the tree and marks the starting group and its
 * ancestors as not checkable. That mark lives on the SensorGroup objects themselves: the
 * item-check handler reverts any check change on such a group, and row post-processing shades it
 * grey when a parent group was given. Groups are matched by Id throughout, not by reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Iesi.Collections.Generic;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.Properties;
using NHibernate;
using Timer = System.Threading.Timer;

namespace Cysaren.ServerSentinel.GUI.components
{
    public class SelectSensorListView : TreeListView
    {
        private static SentinelListViewColumn m_ColumnName;
        /// <summary>
        /// True makes InitializeView load all rooted sensors and groups from the database; false
        /// shows only SensorGroup.
        /// </summary>
        private bool m_Mode;
        private SensorGroup m_SensorGroup;
        private SensorGroup m_ParentGroup;
        /// <summary>
        /// Maps each group Id to the group object held in the tree; it is rebuilt on every
        /// DisableCheckBoxes call and created on first access through GroupDictionary.
        /// </summary>
        private Dictionary<long, SensorGroup> m_GroupDictionary;

        /// <summary>
        /// The checked row objects, which can mix Sensor and SensorGroup instances.
        /// </summary>
        public IList SelectedSensorsAndGroups
        {
            get { return CheckedObjects; }
        }

        public bool Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        public SensorGroup SensorGroup
        {
            get { return m_SensorGroup; }
            set { m_SensorGroup = value; }

        }

        public SensorGroup ParentGroup
        {
            get { return m_ParentGroup; }
            set { m_ParentGroup = value; }
        }

        protected Dictionary<long, SensorGroup> GroupDictionary
        {
            get
            {
                if (m_GroupDictionary == null)
                    m_GroupDictionary = new Dictionary<long, SensorGroup>();
                return m_GroupDictionary;
            }
        }

        public SelectSensorListView()
        {
            LargeImageList = new ImageList();
            LargeImageList.ImageSize = new Size(32, 32);
            SmallImageList = new ImageList();
            SmallImageList.ImageSize = new Size(16, 16);
            TileSize = new Size(200, 150);
            UseSubItemCheckBoxes = true;
            AllowDrop = false;
            FullRowSelect = true;
            CheckBoxes = true;
            m_ColumnName = new SentinelListViewColumn();
            m_ColumnName.AspectName = "Name";
            m_ColumnName.Text = Resources.SensorListView_Column_Name;
            m_ColumnName.UseInitialLetterForGroup = true;
            m_ColumnName.IsEditable = false;
            m_ColumnName.Width = 200;
            m_ColumnName.MinimumWidth = 200;
            m_ColumnName.TextAlign = HorizontalAlignment.Left;
            m_ColumnName.FillsFreeSpace = true;
            AllColumns.Add(m_ColumnName);
            Columns.AddRange(new[] {m_ColumnName});
            ItemCheck += OnSelectSensorListViewItemCheck;
            // The sorter is told whether the clicked column's header text equals the last-result
            // column label, so it can compare that column differently.
            CustomSorter = delegate(OLVColumn col, SortOrder order)
                               {
                                   bool tIsLastResult = col.Text.Equals(Resources.SensorListView_Column_LastResult);
                                   ListViewItemSorter = new SensorListSorter(col, order, tIsLastResult);
                               };
            // Only a SensorGroup with at least one sensor or subgroup gets an expand toggle;
            // sensors and any other object are leaves.
            CanExpandGetter =
                delegate(object pRow)
                    {
                        if (pRow is Sensor) return false;
                        SensorGroup tGroup = pRow as SensorGroup;
                        if (tGroup == null) return false;
                        if (tGroup.Sensors.Count > 0)
                            return true;
                        if (tGroup.SensorGroups.Count > 0)
                            return true;
                        return false;
                    };
            // Icons are cached in the image list under the sensor's runtime type name, so each
            // sensor type's icon is added once. If the sensor has no icon the key is never added,
            // IndexOfKey yields -1 and the row shows no image.
            m_ColumnName.ImageGetter =
                delegate(object pRow)
                    {
                        Sensor tSensor = pRow as Sensor;
                        if (tSensor == null) return null;
                        // Large icon view uses the 32-pixel list and LargeIcon; every other view
                        // falls through to the 16-pixel list and Icon.
                        if (View == View.LargeIcon)
                        {
                            if (!LargeImageList.Images.ContainsKey(tSensor.GetType().Name))
                            {
                                Image tImage = tSensor.LargeIcon;
                                if (tImage != null)
                                    LargeImageList.Images.Add(tSensor.GetType().Name, tImage);
                            }
                            return LargeImageList.Images.IndexOfKey(tSensor.GetType().Name);
                        }
                        if (!SmallImageList.Images.ContainsKey(tSensor.GetType().Name))
                        {
                            Image tImage = tSensor.Icon;
                            if (tImage != null)
                                SmallImageList.Images.Add(tSensor.GetType().Name, tImage);
                        }
                        return SmallImageList.Images.IndexOfKey(tSensor.GetType().Name);
                    };
            // Children are the group's sensors first, then its subgroups, in one list; rows that
            // are not groups get an empty list.
            ChildrenGetter =
                delegate(object pRow)
                    {
                        List<IGroupSensor> tList = new List<IGroupSensor>();
                        if (pRow is Sensor) return tList;
                        SensorGroup tGroup = pRow as SensorGroup;
                        if (tGroup == null) return tList;
                        foreach (Sensor tSensor in tGroup.Sensors)
                            tList.Add(tSensor);
                        foreach (SensorGroup tSensorGroup in tGroup.SensorGroups)
                        {
                            // The group being edited is dropped wherever it appears as a subgroup,
                            // so it never shows as a child row. This needs SensorGroup to be set,
                            // which InitializeView does before adding any rows.
                            if (tSensorGroup.Id == SensorGroup.Id)
                                continue;
                            tList.Add(tSensorGroup);
                        }
                        return tList;
                    };
        }

        protected override void PostProcessOneRow(int pRowIndex, int pDisplayIndex, OLVListItem pItem)
        {
            base.PostProcessOneRow(pRowIndex, pDisplayIndex, pItem);
            // Grey shading happens only when a parent group was given, while the check lock in the
            // item-check handler applies either way.
            if (ParentGroup != null)
            {
                SensorGroup tGroup = pItem.RowObject as SensorGroup;
                if (tGroup != null)
                {
                    if (!tGroup.IsCheckable)
                        pItem.BackColor = Color.LightGray;
                }
            }
        }

        /// <summary>
        /// Starts at ParentGroup, or at SensorGroup when there is no parent, and follows
        /// ParentGroup links, clearing IsCheckable on each group present in the tree. Given
        /// ParentGroup P whose parent is R, both P and R are locked. The walk stops at the first
        /// group with no parent or whose Id is not in the tree. The instance changed is the one
        /// taken from the dictionary, the object the tree shows, matched by Id.
        /// </summary>
        private void DisableCheckBoxes()
        {
        	GroupDictionary.Clear();
			// Only groups reachable from the top-level Objects are collected, so this must run
			// after rows are added.
			FillDictionary(Objects);
			SensorGroup tGroup = null;
            if (ParentGroup != null)
                tGroup = ParentGroup;
            else
                tGroup = SensorGroup;
            while (tGroup != null && GroupDictionary.ContainsKey(tGroup.Id))
            {
                SensorGroup tSensorGroup = GroupDictionary[tGroup.Id];
                tSensorGroup.IsCheckable = false;
                tGroup = tSensorGroup.ParentGroup;
            }
        }

        /// <summary>
        /// Recurses depth-first through SensorGroups and skips sensors; when two objects share an
        /// Id, the first one met is kept.
        /// </summary>
        private void FillDictionary(IEnumerable pEnum)
        {
            foreach (object tResult in pEnum)
            {
                SensorGroup tGroup = tResult as SensorGroup;
                if (tGroup == null)
                    continue;
                if (!GroupDictionary.ContainsKey(tGroup.Id))
                    GroupDictionary.Add(tGroup.Id, tGroup);
                FillDictionary(tGroup.SensorGroups);
            }
        }

        private void OnSelectSensorListViewItemCheck(object pSender, ItemCheckEventArgs pArgs)
        {
            OLVListItem tOlvItem = Items[pArgs.Index] as OLVListItem;
            SensorGroup tSensorGroup = tOlvItem.RowObject as SensorGroup;
            if (tSensorGroup == null)
                return;
            // Only group rows are tested against the lock; sensor rows keep the user's change.
            if (!tSensorGroup.IsCheckable)
            {
                Items[pArgs.Index].StateImageIndex = 1;
                // Setting the new state to the current one cancels the click, so a locked group
                // keeps whatever check state it had.
                pArgs.NewValue = pArgs.CurrentValue;
            }
        }

        public void InitializeView(SensorGroup pGroup, SensorGroup pParentGroup, bool pMode)
        {
            SensorGroup = pGroup;
            ParentGroup = pParentGroup;
            Mode = pMode;
            // In true mode each rooted group other than the edited one (same Id) is added, and
            // Refresh is called on it while the session is still open.
            if (Mode)
            {
                using (ISession tSession = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    foreach (Sensor tResult in tSession.GetRootedSensors())
                        AddObject(tResult);
                    foreach (SensorGroup tResult in tSession.GetRootedGroups())
                    {
                        if (tResult.Id == SensorGroup.Id) continue;
                        AddObject(tResult);
                        tResult.Refresh();
                    }
                }
            }
            else
            {
                AddObject(SensorGroup);
            }
            ExpandAll();
            // Runs last so the dictionary sees every group just added.
            DisableCheckBoxes();
        }
    }
}
