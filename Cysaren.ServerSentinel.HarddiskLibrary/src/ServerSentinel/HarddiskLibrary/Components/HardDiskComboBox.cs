/*
 * A combo box that, each time it drops down, queries a remote host over WMI for its IDE and SCSI
 * disk drives, finds the logical drives reachable through each drive's partitions, and lists them
 * as HardDiskInfo items. Setting WMIObject supplies the host and credentials and discards the
 * cached list, so the next drop-down or SelectItem call rebuilds it. SelectItem then picks the
 * entry whose instance name matches the WMIObject's DiskName. A failure is shown in a message box
 * only when the control sits on a form, and is logged at debug level in every case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Cysaren.ExtensionMethods;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.HarddiskLibrary.Resources;
using Cysaren.ServerSentinel.HarddiskLibrary.VDS;
using Cysaren.ServerSentinel.HarddiskLibrary.Sensors;
using Cysaren.ServerSentinel.Management.CIMV2;
using log4net;
using Cysaren.DataModel;

namespace Cysaren.ServerSentinel.HarddiskLibrary.Components
{
    public class HardDiskComboBox : CysarenComboBox
    {
        /// <summary>
        /// Cache of the last fill. Null means no fill has run since WMIObject was last set.
        /// </summary>
        private HardDiskList m_DiskList;
        private IListHarddisks m_WMIObject;
        private IContainer components;
        private static readonly ILog cLogger = LogManager.GetLogger(typeof (HardDiskComboBox));

        private void OnComboBoxChooseProcessDropDown(object pSender, EventArgs pArgs)
        {
            FillComboBox();
        }

        public HardDiskComboBox()
        {
            InitializeComponent();
        }

        public HardDiskComboBox(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        public IListHarddisks WMIObject
        {
            get { return m_WMIObject; }
            set
            {
                m_WMIObject = value;
                // Clearing the cache makes SelectItem query the new host instead of matching
                // against stale disks.
                m_DiskList = null;
            }
        }

        private void FillComboBox()
        {
            if(WMIObject == null)
                return;
            // This is assigned before the query, so after a failure the cache is non-null but may
            // be empty or partial. SelectItem then does not retry.
            m_DiskList = new HardDiskList();
            try
            {
                using(new CursorSwitch())
                {
                    Items.Clear();
                    string host = WMIObject.Host;
                    // A leading double backslash is removed before connecting, so `\\server`
                    // becomes `server`.
                    if(host.StartsWith("\\\\", StringComparison.OrdinalIgnoreCase))
                        host = host.Substring(2);
                    var session = new WmiSession(host, WMIObject.Username, WMIObject.PasswordPlain, WMIObject.Domain);
                    // Only drives whose interface type is IDE or SCSI are kept, and only the
                    // caption, device ID and PNP device ID are selected.
                    IList<Win32_DiskDrive> diskDrives =
                        session.Query<Win32_DiskDrive>().Select(x => x.Caption, x => x.DeviceID, x => x.PNPDeviceID).Where(
                            x => x.InterfaceType == "IDE" || x.InterfaceType == "SCSI").ToList();
                    foreach(Win32_DiskDrive drive in diskDrives)
                    {
                        var diskInfo = new HardDiskInfo();
                        diskInfo.Caption = drive.Caption;
                        diskInfo.DeviceID = drive.DeviceID;
                        diskInfo.InstanceName = drive.PNPDeviceID;

                        // Walks the WMI associations from drive to partitions, and from each
                        // partition to its logical disk.
                        IList<Win32_DiskPartition> partitions = session.AssociatorsOf(drive).WithResultClass<Win32_DiskPartition>().
                            ToList();
                        foreach(Win32_DiskPartition partition in partitions)
                        {
                            // Only the first logical disk of a partition is taken. A partition
                            // with no logical disk adds nothing.
                            Win32_LogicalDisk win32LogicalDisk =
                                session.AssociatorsOf(partition).WithResultClass<Win32_LogicalDisk>().FirstOrDefault();
                            if (win32LogicalDisk != null)
                                diskInfo.LogicalDrives.Add(win32LogicalDisk.DeviceID);
                        }

                        m_DiskList.Add(diskInfo);
                    }

                    // Items are added only after every drive has been collected, so an exception
                    // leaves the box cleared rather than half filled.
                    Items.AddRange(m_DiskList.ToArray());
                }
            }
            catch(Exception ex)
            {
                // The message box is skipped when the control is not hosted on a form.
                if(FindForm() != null)
                    ErrorMessageBox.Show(string.Format(CultureInfo.CurrentCulture,
                        Cysaren.ServerSentinel.HarddiskLibrary.Resources.SmartSensor.EditSensorWmiHardDisk_ErrorOccuredMessage,
                        WMIObject.Host, ex.Message));
                cLogger.Debug("FillComboBox", ex);
            }
        }

        public void SelectItem()
        {
            if(m_DiskList == null)
            {
                FillComboBox();
                // The cache stays null only when WMIObject is null, so there is nothing to match.
                if(m_DiskList == null)
                    return;
            }

            foreach(HardDiskInfo info in m_DiskList)
            {
                // Compares the stored DiskName with the PNP device ID, ignoring case under the
                // current culture. The first match wins.
                if (info.InstanceName.Equals(WMIObject.DiskName, StringComparison.CurrentCultureIgnoreCase))
                {
                    SelectedItem = info;
                    return;
                }
            }

            // Clears any previous selection when no disk matches.
            SelectedItem = null;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            DropDown += OnComboBoxChooseProcessDropDown;
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// One disk entry as shown in the combo box. Its display text comes from ToString.
    /// </summary>
    public class HardDiskInfo
    {
        private readonly List<string> m_LogicalDrives;

        public string DeviceID { get; set; }
        public string Caption { get; set; }
        public string InstanceName { get; set; }

        public List<string> LogicalDrives
        {
            get
            {
                return m_LogicalDrives;
            }
        }

        public bool Duplicate { get; set; }

        public override string ToString()
        {
            // Shows the caption followed by the logical drives in brackets, formatted by the
            // ToString(",") extension.
            return string.Format(CultureInfo.InvariantCulture, "{0} [{1}]", Caption, LogicalDrives.ToString(","));
        }

        public HardDiskInfo()
        {
            // The list is created once and never replaced, so callers fill it through the
            // LogicalDrives getter.
            m_LogicalDrives = new List<string>();
        }
    }
}
