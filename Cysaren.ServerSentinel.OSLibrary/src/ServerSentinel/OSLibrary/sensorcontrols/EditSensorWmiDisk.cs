/*
 * A Windows Forms editor for a WMI disk sensor, built on the general WMI sensor editor, which
 * hides that editor's management path and object query inputs and adds a panel holding a disk name
 * box and a drive type list. When the sensor raises a property change, its DiskName and DiskType
 * are copied into the two controls with SuppressUiChangeEvents set, so the writing-back path
 * ignores these updates. User edits flow the other way through OnUserChangeThroughUI, which copies
 * the changed control into the sensor. Opening the disk name drop-down queries the sensor's host
 * over WMI to refill the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Cysaren.DataModel.Sensors.Sys;
using Cysaren.DataModel.Utils;
using Cysaren.SensorLibrary.SensorControls;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Management.CIMV2;

namespace Cysaren.ServerSentinel.OSLibrary.sensorcontrols
{
    /// <summary>
    /// The UI of the WMI disk sensor
    /// </summary>
    [Obsolete("Because target sensor is marked obsolete.")]
    public class EditSensorWmiDisk : EditSensorWmi
    {
        #region Attributs

        /// <summary>
        /// Holds the sentinel relevant controls
        /// </summary>
        Control[] m_SentinelControls = null;

        #endregion

        #region Construction & Destruction

        public EditSensorWmiDisk()
        {
            InitializeComponent();
            TextBoxManagementPath.Enabled = TextBoxObjectQuery.Enabled = ShowManagementPath = false;
            // This must follow InitializeComponent, which sets EnumType to null; afterwards the
            // list offers the DriveType values.
            enumComboBoxDriveType.EnumType = typeof(DriveType);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the controls, that were affacted by changes to the sentinel.
        /// </summary>
        public override Control[] SentinelControls
        {
            // The array is built on first access and cached, so base.SentinelControls is read only
            // once. For example, if the base returns 3 controls, a 4-element array is made with
            // the options panel at index 3.
            get
            {
                if (m_SentinelControls == null)
                {
                    // Copy associated sentinel controls from base
                    m_SentinelControls = new Control[base.SentinelControls.Length + 1];
                    Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);

                    // Add own controls
                    m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelWmiDiskOptions;
                }
                return m_SentinelControls;
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Sentinel setter called, when sensor object changed.
        /// Should be overwritten in derived class to apply settings.
        /// </summary>
        /// <param name="pSender">sender the event payload</param>
        /// <param name="pArgs">event arguments</param>
        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            // Notify all UI Controls about the change of theSentinel
            base.OnSensorPropertyChanged(pSender, pArgs);

            // If the sentinel is not a disk sensor, only the base handling runs and the two disk
            // controls keep their previous values.
            WmiDiskSensor disk = SentinelObject as WmiDiskSensor;
            if (disk == null)
                return;

            // a.) WmiDiskSensor's
            //    DiskType               --> enumComboBoxDriveType
            //    DiskName               --> comboBoxDiskName
            base.SuppressUiChangeEvents = true;
            // Setting these controls can raise change events; OnUserChangeThroughUI returns early
            // while the flag is true, so these values are not written back to the sensor.
            comboBoxDiskName.Text = disk.DiskName;
            enumComboBoxDriveType.SelectedEnum = disk.DiskType;
            base.SuppressUiChangeEvents = false;
        }

        /// <summary>
        /// Event Handler, that should be called from the derived controls,
        /// when the change resulted through user action in the UI.
        /// (e.g. change after Leave event, not change after the text clear in leave event)
        /// </summary>
        protected override void OnUserChangeThroughUI(object pSender)
        {
            // The base handler runs first, even while suppression is on or no disk sensor is set.
            base.OnUserChangeThroughUI(pSender);

            WmiDiskSensor disk = SentinelObject as WmiDiskSensor;
            // Avoid unneccessary actions
            if (base.SuppressUiChangeEvents || disk == null)
                return;

            // Each sender maps to exactly one sensor property; the disk name case returns at once.
            if (pSender == comboBoxDiskName)
            {
                // Text is used rather than the selected item, so a typed name is stored as well as
                // a chosen one.
                disk.DiskName = ((ComboBox)pSender).Text;
                return;
            }

            if (pSender == enumComboBoxDriveType)
            {
                disk.DiskType = (DriveType)enumComboBoxDriveType.SelectedEnum;
            }
        }

        /// <summary>
        /// Event Handler, that should be called from the derived controls,
        /// when the change resulted through user action in the UI.
        /// (e.g. change after Leave event, not change after the text clear in leave event)
        /// </summary>
        protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
        {
            base.OnUserChangeThroughUIControl(pSender, pArgs);
        }

        /// <summary>
        /// Called to scan for available disks on the target host
        /// </summary>
        void OnComboBoxDiskDropDownChoose(object pSender, EventArgs pArgs)
        {
            WmiDiskSensor disk = SentinelObject as WmiDiskSensor;

            // The wait cursor is set before the query, and the finally block restores it on
            // success or failure.
            ApplicationStatus.Instance.CursorSet(Cursors.WaitCursor);
            // The old entries are cleared first, and a WmiSession is opened to the sensor's host
            // with its user name and plain password; the names found are added without reselecting
            // an entry.
            try
            {
                // Remove old list
                comboBoxDiskName.Items.Clear();
                
                // Retrieve available local disks
                WmiSession session = new WmiSession(disk.UncHostCleared, disk.Username, disk.PasswordPlain, null);
                IList<Win32_LogicalDisk> diskList =
                    session.Query<Win32_LogicalDisk>()
                    .Select(x => x.Name)
                    .Where(x => (int)x.DriveType == (int)DriveType.Fixed)
                    .ToList();

                // Collect the disk names
                String[] diskNames = diskList.Select(x => x.Name).ToArray();

                // Add all entries but dont reselect the last selection
                comboBoxDiskName.Items.AddRange(diskNames);
            }
            catch (Exception pException)
            {
                // On any error, the message shows the sensor's UNC host and the exception text,
                // formatted for the current culture, and the list stays empty.
                MessageBox.Show(
                    String.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.EditSensorWmiDisk_ErrorOccuredMessage, disk.UncHost, pException.Message),
                    Properties.Resources.EditSensorWmiDisk_ErrorOccured,
                    MessageBoxButtons.OK,
                   MessageBoxIcon.Error);
            }
            finally
            {
                ApplicationStatus.Instance.CursorReset();
            }
        }

        /// <summary>
        /// Called when text cmboxbox editing is done
        /// </summary>
        void OnComboBoxDiskNameLeave(object pSender, EventArgs e)
        {
            // Leaving the box commits typed text to the sensor.
            OnUserChangeThroughUI(pSender);
        }

        /// <summary>
        /// Called when keyboard input
        /// </summary>
        void OnComboBoxDiskNameKeyUp(object pSender, KeyEventArgs e)
        {
            // Pressing Return commits the typed name without the focus leaving the box.
            if (e.KeyCode == Keys.Return)
            {
                OnUserChangeThroughUI(pSender);
            }
        }

        /// <summary>
        /// Called, when the object is disposed.
        /// Should be overwritten in derived class to dispose allocated managed resources.
        /// </summary>
        /// <param name="disposing">true, if called by Dispose()</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only for an explicit Dispose, while the base class is
            // called in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Class helper methods

        /// <summary>
        /// Inits the components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorWmiDisk));
            this.remoteResourceDiskSensor = new Cysaren.Utils.RemoteResource();
            this.labelDiskname = new System.Windows.Forms.Label();
            this.labelDrivetype = new System.Windows.Forms.Label();
            this.extendedPanelWmiDiskOptions = new Cysaren.Forms.ExtendedPanel();
            this.comboBoxDiskName = new System.Windows.Forms.ComboBox();
            this.enumComboBoxDriveType = new Cysaren.Forms.EnumComboBox();
            this.toolTipWmiDisk = new System.Windows.Forms.ToolTip(this.components);
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            this.extendedPanelWmiDiskOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // remoteResourceDiskSensor
            // 
            this.remoteResourceDiskSensor.StringResourceBasename = Cysaren.DataModel.Utils.RemoteResourceHelper.StringResourceBasename;
            // 
            // labelDiskname
            // 
            resources.ApplyResources(this.labelDiskname, "labelDiskname");
            this.labelDiskname.Name = "labelDiskname";
            // 
            // labelDrivetype
            // 
            resources.ApplyResources(this.labelDrivetype, "labelDrivetype");
            this.labelDrivetype.Name = "labelDrivetype";
            // 
            // extendedPanelWmiDiskOptions
            // 
            this.extendedPanelWmiDiskOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelWmiDiskOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Rounded;
            this.extendedPanelWmiDiskOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelWmiDiskOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelWmiDiskOptions.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelWmiDiskOptions.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelWmiDiskOptions, "extendedPanelWmiDiskOptions");
            this.extendedPanelWmiDiskOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelWmiDiskOptions.Controls.Add(this.comboBoxDiskName);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.labelDiskname);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.enumComboBoxDriveType);
            this.extendedPanelWmiDiskOptions.Controls.Add(this.labelDrivetype);
            this.extendedPanelWmiDiskOptions.cornerSquare = 13;
            this.extendedPanelWmiDiskOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelWmiDiskOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelWmiDiskOptions.graphicPath = graphicsPath1;
            this.extendedPanelWmiDiskOptions.Name = "extendedPanelWmiDiskOptions";
            this.extendedPanelWmiDiskOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelWmiDiskOptions.regionPath = graphicsPath2;
            // 
            // comboBoxDiskName
            // 
            resources.ApplyResources(this.comboBoxDiskName, "comboBoxDiskName");
            this.comboBoxDiskName.FormattingEnabled = true;
            this.comboBoxDiskName.Name = "comboBoxDiskName";
            this.toolTipWmiDisk.SetToolTip(this.comboBoxDiskName, resources.GetString("comboBoxDiskName.ToolTip"));
            this.comboBoxDiskName.DropDown += new System.EventHandler(this.OnComboBoxDiskDropDownChoose);
            this.comboBoxDiskName.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.comboBoxDiskName.DragLeave += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.comboBoxDiskName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnComboBoxDiskNameKeyUp);
            this.comboBoxDiskName.Leave += new System.EventHandler(this.OnComboBoxDiskNameLeave);
            // 
            // enumComboBoxDriveType
            // 
            resources.ApplyResources(this.enumComboBoxDriveType, "enumComboBoxDriveType");
            this.enumComboBoxDriveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enumComboBoxDriveType.EnumType = null;
            this.enumComboBoxDriveType.FormattingEnabled = true;
            this.enumComboBoxDriveType.Name = "enumComboBoxDriveType";
            this.enumComboBoxDriveType.RemoteResource = this.remoteResourceDiskSensor;
            this.enumComboBoxDriveType.SelectedEnumAsText = null;
            this.enumComboBoxDriveType.TabStop = false;
            this.enumComboBoxDriveType.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // EditSensorWmiDisk
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelWmiDiskOptions);
            this.Name = "EditSensorWmiDisk";
            this.Controls.SetChildIndex(this.extendedPanelWmiDiskOptions, 0);
            this.extendedPanelWmiDiskOptions.ResumeLayout(false);
            this.extendedPanelWmiDiskOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// These controls are created and wired to the handlers above in InitializeComponent.
        /// </summary>
        ComboBox comboBoxDiskName;
        Label labelDiskname;
        Label labelDrivetype;
        Cysaren.Forms.EnumComboBox enumComboBoxDriveType;
        Cysaren.Forms.ExtendedPanel extendedPanelWmiDiskOptions;
        Cysaren.Utils.RemoteResource remoteResourceDiskSensor;
        ToolTip toolTipWmiDisk;
        /// <summary>
        /// The container owns the tooltip and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion
    }
}
