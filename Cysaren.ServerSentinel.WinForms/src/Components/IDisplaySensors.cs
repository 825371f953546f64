/*
 * Contract of a sensor view that the context menu and the sensor helpers drive. It exposes the
 * selected sensor or group, the sensor and group collections, and the refresh, grouping, sorting
 * and batch-update operations. SensorViewContextMenu installs its menu through the
 * ContextMenuStrip setter.
 */
using Cysaren.DataModel.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Utils;
using System;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI.components
{
	public interface IDisplaySensors
	{
        void InitializeView();

		ContextMenuStrip ContextMenuStrip { get; set; }
		SensorViewContextMenu SensorViewContextMenu { get; set; }
		/// <summary>
		/// Holds either a Sensor or a group, and callers cast it with "as Sensor". Null means
		/// nothing is selected.
		/// </summary>
		IGroupSensor SelectedSensor { get; set; }
        event EventHandler SelectedSensorChanged;
		int SelectedIndex { get; set; }
        bool Focus();
		ObservableCollectionEx<Sensor> NodeList { get; }
		ObservableCollectionEx<SensorGroup> GroupList { get; }
		void ReplaceNode(Sensor pNewSensor, Sensor pOldSensor);
		void AddNode(Sensor pNewSensor);
		void AddGroup(SensorGroup pNewSensorGroup);
		void UpdateListView();
		void RefreshGroup(SensorGroup pSensorGroup, bool pDatabaseRefresh);
		void RefreshGroup(SensorGroup pSensorGroup);
		void RefreshSensor(Sensor pSensor);
		void CollapseGroup(SensorGroup pGroup);
		void ExpandGroup(SensorGroup pGroup);
		bool SuppressSaveFilter {set;get;}
		void Sort();
		void BuildGroups();
		ImageList SmallImageList { get; }
		ImageList LargeImageList { get;  }
		View View { get; set; }
		void BeginUpdate();
		void EndUpdate();
	}
}
