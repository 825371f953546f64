/*
 * Keeps a lazily opened connection to the Virtual Disk Service on a local or remote host and turns
 * what its hardware and software providers report into cached observable entries for controllers,
 * LUNs, drives, disks and volumes. The Service getter opens and re-enumerates the service on first
 * use. The hardware and software provider lists are filled on demand from it and then walked to
 * refresh keyed dictionaries, where a rediscovered object replaces the old entry under the same
 * key. When a cached Guid no longer resolves, GetObservedObjectFromService re-queries the matching
 * category, looks the object up by its stable key and retries with the new Guid.
 */
using System;
using System.Collections.Generic;
using Cysaren.DataModel.VDS;
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Interfaces;
using Cysaren.DataModel.VDS.COM.Structures;

namespace Cysaren.ServerSentinel.HarddiskLibrary.VDS
{
    /// <summary>
    /// Holds per-host service state and caches, and is not meant to be shared across hosts, since
    /// Host is fixed at construction.
    /// </summary>
    internal sealed class VDSServiceConnection
    {
        private const string LOCAL_HOST = "localhost";
        /// <summary>
        /// Controllers keyed by friendly name; the live dictionary is returned, so caller changes
        /// affect the cache.
        /// </summary>
        public Dictionary<string, VDSSensor_Observable> Controllers
        {
            get
            {
                return m_Controllers;
            }
        }

        /// <summary>
        /// LUNs keyed by their identification string, the same key GetUpdatedGuidForObservable uses
        /// to find a rediscovered LUN.
        /// </summary>
        public Dictionary<string, VDSSensor_Observable> Luns
        {
            get
            {
                return m_Luns;
            }
        }

        public Dictionary<string, VDSSensor_Observable> LunPlexes
        {
            get
            {
                return m_LunPlexes;
            }
        }

        /// <summary>
        /// Drives keyed by identification, filled only when QueryProviderData is asked for
        /// ObjectType.Drive.
        /// </summary>
        public Dictionary<string, VDSSensor_Observable> Drives
        {
            get
            {
                return m_Drives;
            }
        }

        /// <summary>
        /// Loads providers on first access and again on any later access while the list is still
        /// empty, so a host with no hardware providers is re-queried every time; COM errors are
        /// logged and rethrown to the caller.
        /// </summary>
        private List<HardwareProviderNode> HardwareProviders
        {
            get
            {
                if (m_HwProviders.Count == 0)
                {
                    try
                    {
                        QueryHwProviders();
                    }
                    catch (System.Runtime.InteropServices.COMException x)
                    {
                        m_Logger.Debug(Resources.VDSSensor.COMErrorOccurred + x.Message);
                        throw;
                    }
                }
                return m_HwProviders;
            }
        }

        private string Host
        {
            get;
            set;
        }

        /// <summary>
        /// Connects lazily: an empty host or "localhost" (in any case) passes null to LoadService,
        /// which selects the local machine, and any other value is passed as the remote host name.
        /// </summary>
        internal IService Service
        {
            get
            {
                if (m_Service == null)
                {
                    m_Logger.Debug(Cysaren.ServerSentinel.HarddiskLibrary.Resources.VDSSensor.AcquireServiceReference);

                    IServiceLoader loader = new VdsServiceLoader() as IServiceLoader;
                    if (loader == null)
                    {
                        throw new VDSException(Cysaren.ServerSentinel.HarddiskLibrary.Resources.VDSSensor.UnableToInstantiateRemoteService);
                    }

                    if (String.IsNullOrEmpty(Host))
                    {
                        loader.LoadService(null, out m_Service);
                    }
                    else if (Host.Equals(LOCAL_HOST, StringComparison.CurrentCultureIgnoreCase))
                    {
                        loader.LoadService(null, out m_Service);
                    }
                    else
                    {
                        loader.LoadService(Host, out m_Service);
                    }

                    // A non-zero wait result means the service is not ready; the field is cleared
                    // so the next access tries to connect again instead of keeping an unusable
                    // reference.
                    if (m_Service.WaitForServiceReady() != 0)
                    {
                        // No service reference
                        m_Service = null;
                        return null;
                    }
                    else
                    {
                        // Re-enumeration runs only once, right after a successful connect, so
                        // later accesses reuse whatever the service had enumerated then.
                        m_Service.Reenumerate();
                        m_Logger.Debug(Cysaren.ServerSentinel.HarddiskLibrary.Resources.VDSSensor.ReenumeratedService);
                    }
                }
                return m_Service;
            }
        }


        internal VDSServiceConnection(string pHost)
        {
            Host = pHost;
        }

        /// <summary>
        /// Builds one observable per LUN of the subsystem and stores it under its identification,
        /// overwriting any earlier entry so the stored Guid is always the latest one.
        /// </summary>
        private void QueryLUNs(SubSystemNode pSubSysNode)
        {
            foreach (LunNode lun in pSubSysNode.QueryLuns())
            {
                LunProperties lunProps = lun.GetProperties();
                VDSSensor_Observable observable = new VDSSensor_Observable();
                observable.Guid = lunProps.Id;
                observable.Type = ObjectType.Lun;
                observable.AdditionalInformation = lunProps.Identification;
                observable.FriendlyName = lunProps.FriendlyName;

                // Each drive behind the LUN is resolved through the service; a COM failure for one
                // drive is only written to debug output and does not stop the remaining drives or
                // the LUN itself.
                foreach (System.Guid mpId in lun.QueryDrives())
                {
                    try
                    {
                        object obj;
                        Service.GetObject(mpId, ObjectType.Drive, out obj);
                        DriveNode mpDrive = new DriveNode(obj as IDrive);

                        DriveProperties mpProps = mpDrive.GetProperties();
                        VDSSensor_Observable mpObservable = new VDSSensor_Observable();
                        mpObservable.FriendlyName = mpProps.FriendlyName;
                        mpObservable.Guid = mpProps.Id;
                        mpObservable.AdditionalInformation = mpProps.Identification;
                        mpObservable.Type = ObjectType.Drive;
                        mpObservable.ParentObservable = observable;
                    }
                    catch (System.Runtime.InteropServices.COMException x)
                    {
                        System.Diagnostics.Debug.WriteLine(x.Message);
                    }
                }

                if (Luns.ContainsKey(observable.AdditionalInformation))
                {
                    // Refresh the cached entry
                    Luns[observable.AdditionalInformation] = observable;
                }
                else
                {
                    Luns.Add(observable.AdditionalInformation, observable);
                }
            }
        }

        /// <summary>
        /// Keyed by friendly name rather than identification, so two controllers with the same
        /// friendly name leave only the last one enumerated in the cache.
        /// </summary>
        private void QueryControllers(SubSystemNode pSubSysNode)
        {
            foreach (ControllerNode controller in pSubSysNode.QueryControllers())
            {
                ControllerProperties props = controller.GetProperties();
                VDSSensor_Observable observable = new VDSSensor_Observable();
                observable.Guid = props.Id;
                observable.Type = ObjectType.Controller;

                observable.AdditionalInformation = props.Identification;
                observable.FriendlyName = props.FriendlyName;

                if (m_Controllers.ContainsKey(props.FriendlyName))
                {
                    // Refresh the cached entry
                    m_Controllers[props.FriendlyName] = observable;
                }
                else
                    m_Controllers.Add(props.FriendlyName, observable);
            }
        }

        /// <summary>
        /// Remove followed by Add has the same effect as overwriting the entry: a drive seen again
        /// with the same identification gets its new Guid under the old key.
        /// </summary>
        private void QueryDrives(SubSystemNode pSubSysNode)
        {
            foreach (DriveNode drive in pSubSysNode.QueryDrives())
            {
                VDSSensor_Observable observable = new VDSSensor_Observable();
                DriveProperties driveProps = drive.GetProperties();
                observable.Guid = driveProps.Id;
                observable.Type = ObjectType.Drive;

                observable.AdditionalInformation = driveProps.Identification;
                observable.FriendlyName = driveProps.FriendlyName;

                if (m_Drives.ContainsKey(observable.AdditionalInformation))
                {
                    m_Drives.Remove(observable.AdditionalInformation);
                }
                m_Drives.Add(observable.AdditionalInformation, observable);
            }
        }

        /// <summary>
        /// Walks every subsystem of every hardware provider and fills the cache chosen by pType;
        /// any type not listed, including Unknown, Disk and Volume, refreshes controllers and LUNs
        /// but not drives.
        /// </summary>
        public void QueryProviderData(ObjectType pType)
        {
            // Returns without doing anything when no service connection could be made, so callers
            // see the caches unchanged.
            if (Service == null)
            {
                return;
            }
            
            foreach (HardwareProviderNode hwProvider in HardwareProviders)
            {
                foreach (SubSystemNode subSys in hwProvider.GetSubsystems())
                {
                    switch (pType)
                    {
                        case ObjectType.Controller:
                            QueryControllers(subSys);
                            break;

                        case ObjectType.Drive:
                            QueryDrives(subSys);
                            break;

                        case ObjectType.Lun:
                            QueryLUNs(subSys);
                            break;

                        default:
                            QueryControllers(subSys);
                            QueryLUNs(subSys);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Combines cached disks, controllers and LUNs into one new list; drives, volumes and LUN
        /// plexes are not included, and disks appear only if a software provider query has already
        /// filled them.
        /// </summary>
        public IList<VDSSensor_Observable> GetObservableObjects()
        {
            IList<VDSSensor_Observable> ret = new List<VDSSensor_Observable>();

            foreach (VDSSensor_Observable disk in Disks.Values)
            {
                ret.Add(disk);
            }

            foreach (VDSSensor_Observable controller in Controllers.Values)
            {
                ret.Add(controller);
            }

            foreach (VDSSensor_Observable lun in Luns.Values)
            {
                ret.Add(lun);
            }

            return ret;
        }

        /// <summary>
        /// Pulls hardware providers one at a time from the enumerator until it reports zero
        /// fetched, skipping objects that are not hardware providers.
        /// </summary>
        private void QueryHwProviders()
        {
            if (Service == null)
            {
                return;
            }
            
            IEnumVdsObject providersEnum = null;
            Service.QueryProviders(QueryProviderFlags.HardwareProviders, out providersEnum);
            m_Logger.Debug(Cysaren.ServerSentinel.HarddiskLibrary.Resources.VDSSensor.BeginQueryHardwareProvders);
            // A null enumerator leaves the list empty, which makes the HardwareProviders getter
            // try again on its next access.
            if (providersEnum == null)
            {
                m_Logger.Debug(Cysaren.ServerSentinel.HarddiskLibrary.Resources.VDSSensor.QueryHardwareProvidersReturnedNULL);
                return;
            }
            
            object obj = null;
            uint fetched;
            while (true)
            {
                providersEnum.Next(1, out obj, out fetched);
                if (fetched == 0)
                {
                    break;
                }

                IHardwareProvider provider = obj as IHardwareProvider;
                if (provider == null)
                {
                    continue;
                }

                // Each provider is refreshed before it is wrapped so its subsystems reflect the
                // current hardware state.
                provider.Refresh();
                HardwareProviderNode hwProvider = new HardwareProviderNode(provider);
                m_HwProviders.Add(hwProvider);
            }
        }

        /// <summary>
        /// Reading HardwareProviders here may itself trigger the first provider query before the
        /// refresh loop runs.
        /// </summary>
        public void RefreshProviders()
        {
            foreach (HardwareProviderNode provider in HardwareProviders)
            {
                provider.Provider.Refresh();
            }
        }

        /// <summary>
        /// Volume observables store the Guid of their disk (see QueryVolumes), so a volume lookup
        /// is made with the Disk type to match that Guid.
        /// </summary>
        private object GetObjectFromService(System.Guid pGuid, ObjectType pType)
        {
            object ret = null;
            switch (pType)
            {
                case ObjectType.Volume:
                    pType = ObjectType.Disk;
                    break;
            }

            // Returns null when there is no service or the lookup fails with a COM error while the
            // service still reports ready; only a not-ready service turns the failure into a
            // VDSException.
            try
            {
                if (Service != null)
                {
                    Service.GetObject(pGuid, pType, out ret);
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                if (DataModel.VDS.Utils.Succeeded(Service.IsServiceReady()) == false)
                {
                    throw new VDSException(Resources.VDSSensor.VDSServiceIsNotReady);
                }
            }

            return ret;
        }

        /// <summary>
        /// Tries the cached Guid first; when that fails it rediscovers the object, writes the new
        /// Guid back into the caller's observable, and tries once more.
        /// </summary>
        public object GetObservedObjectFromService(VDSSensor_Observable pObservable)
        {
            object ret;
            ret = GetObjectFromService(pObservable.Guid, pObservable.Type);
            if (ret == null)
            {
                if (String.IsNullOrEmpty(pObservable.FriendlyName) == false)
                {
                    m_Logger.Debug(Cysaren.ServerSentinel.HarddiskLibrary.Resources.VDSSensor.EnumeratingMember + pObservable.FriendlyName + Cysaren.ServerSentinel.HarddiskLibrary.Resources.VDSSensor.NoEnumerationEntryOnHost + Host);
                }

                // For example, a disk whose Guid changed after a rescan is found again under its
                // unchanged Name, so the second lookup uses the fresh Guid.
                System.Guid updatedGuid = GetUpdatedGuidForObservable(pObservable);
                if (updatedGuid != System.Guid.Empty)
                {
                    pObservable.Guid = updatedGuid;
                    ret = GetObjectFromService(pObservable.Guid, pObservable.Type);
                }
            }

            return ret;
        }

        /// <summary>
        /// Refreshes the relevant cache, then looks the object up by the key its category is stored
        /// under: AdditionalInformation for disks, drives and LUNs, FriendlyName for volumes,
        /// controllers and LUN plexes.
        /// </summary>
        public Guid GetUpdatedGuidForObservable(VDSSensor_Observable pOldObservable)
        {
            // The hardware query runs for every type; for Disk and Volume it falls into the
            // default branch and refreshes controllers and LUNs before the software query fills
            // the disk or volume cache.
            QueryObservableObjects(pOldObservable.Type);

            VDSSensor_Observable observable = null;
            switch (pOldObservable.Type)
            {
                case ObjectType.Disk:
                    QuerySWProviderData(pOldObservable.Type);
                    Disks.TryGetValue(pOldObservable.AdditionalInformation, out observable);
                    break;

                case ObjectType.Volume:
                    QuerySWProviderData(pOldObservable.Type);
                    Volumes.TryGetValue(pOldObservable.FriendlyName, out observable);
                    break;

                case ObjectType.Controller:
                    Controllers.TryGetValue(pOldObservable.FriendlyName, out observable);
                    break;

                case ObjectType.Drive:
                    Drives.TryGetValue(pOldObservable.AdditionalInformation, out observable);
                    break;

                case ObjectType.Lun:
                    Luns.TryGetValue(pOldObservable.AdditionalInformation, out observable);
                    break;

                case ObjectType.LunPlex:
                    LunPlexes.TryGetValue(pOldObservable.FriendlyName, out observable);
                    break;
            }

            // When nothing is found, the Guid of a newly constructed observable is returned; the
            // caller retries only if that value differs from Guid.Empty.
            if (observable == null)
            {
                return new VDSSensor_Observable().Guid;
            }

            return observable.Guid;
        }

        /// <summary>
        /// A single logger shared by all instances, registered under the VDSSensor type.
        /// </summary>
        protected static readonly log4net.ILog m_Logger = log4net.LogManager.GetLogger(typeof(Cysaren.ServerSentinel.HarddiskLibrary.Sensors.VDSSensor));
        private List<HardwareProviderNode> m_HwProviders = new List<HardwareProviderNode>();
        private IService m_Service;
        private Dictionary<string, VDSSensor_Observable> m_Controllers = new Dictionary<string, VDSSensor_Observable>();
        private Dictionary<string, VDSSensor_Observable> m_Luns = new Dictionary<string, VDSSensor_Observable>();
        private Dictionary<string, VDSSensor_Observable> m_LunPlexes = new Dictionary<string, VDSSensor_Observable>();
        private Dictionary<string, VDSSensor_Observable> m_Drives = new Dictionary<string, VDSSensor_Observable>();
        private List<SoftwareProviderNode> m_SwProviders = new List<SoftwareProviderNode>();
        private Dictionary<string, VDSSensor_Observable> m_Volumes = new Dictionary<string, VDSSensor_Observable>();
        private Dictionary<string, VDSSensor_Observable> m_Disks = new Dictionary<string, VDSSensor_Observable>();

        /// <summary>
        /// Uses ObjectType.Unknown, so only controllers and LUNs are refreshed before the combined
        /// list is built.
        /// </summary>
        public IList<VDSSensor_Observable> QueryObservableObjects()
        {
            QueryObservableObjects(ObjectType.Unknown);
            return GetObservableObjects();
        }

        /// <summary>
        /// Guards against nested re-entry: a query started while another is still running returns
        /// at once without touching the caches, and the finally block clears the flag even when the
        /// query throws.
        /// </summary>
        private bool m_QueryInProgress;
        private void QueryObservableObjects(ObjectType pType)
        {
            if (m_QueryInProgress == true)
            {
                return;
            }
            try
            {
                m_QueryInProgress = true;
                QueryProviderData(pType);
            }
            finally
            {
                m_QueryInProgress = false;
            }
        }

        public Dictionary<string, VDSSensor_Observable> Volumes
        {
            get
            {
                return m_Volumes;
            }
        }

        public Dictionary<string, VDSSensor_Observable> Disks
        {
            get
            {
                return m_Disks;
            }
        }

        /// <summary>
        /// Like the hardware list, it is loaded on first access and again whenever it is still
        /// empty.
        /// </summary>
        private List<SoftwareProviderNode> SoftwareProviders
        {
            get
            {
                if (m_SwProviders.Count == 0)
                {
                    QuerySwProviders();
                }
                return m_SwProviders;
            }
        }

        /// <summary>
        /// Each software provider is wrapped together with the service reference so the wrapper can
        /// resolve its packs and their contents.
        /// </summary>
        private void QuerySwProviders()
        {
            if (Service == null)
            {
                return;
            }
            
            IEnumVdsObject enumProviders = null;
            Service.QueryProviders(QueryProviderFlags.SoftwareProviders, out enumProviders);
            object obj = null;
            uint fetched;

            while (true)
            {
                enumProviders.Next(1, out obj, out fetched);
                if (fetched == 0)
                {
                    break;
                }
                ISoftwareProvider provider = obj as ISoftwareProvider;
                if (provider == null)
                    continue;

                m_SwProviders.Add(new SoftwareProviderNode(provider, Service));
            }
        }

        /// <summary>
        /// Collects disks and/or volumes from the packs of every software provider, depending on
        /// type; VolumePlex collects nothing and any other type collects both.
        /// </summary>
        public void QuerySWProviderData(ObjectType type)
        {
            if (Service == null)
            {
                return;
            }
            
            foreach (SoftwareProviderNode provider in SoftwareProviders)
            {
                foreach (PackNode pack in provider.Packs)
                {
                    PackProperties props = pack.Properties;
                    // Foreign and offline packs are skipped, as are packs with no name or one
                    // named "localhost" (case-insensitive), so only named local packs that are
                    // online contribute entries.
                    if ((props.Flags & PackFlags.Foreign) == PackFlags.Foreign)
                    {
                        continue;
                    }
                    if (props.Status == PackStatus.Offline)
                    {
                        continue;
                    }
                    if (String.IsNullOrEmpty(pack.Properties.Name))
                    {
                        continue;
                    }
                    if (props.Name.Equals(LOCAL_HOST, StringComparison.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }
                    switch (type)
                    {
                        case ObjectType.Volume:
                            QueryVolumes(pack);
                            break;

                        case ObjectType.VolumePlex:
                            // no volume plex yet
                            break;

                        case ObjectType.Disk:
                            QueryDisks(pack);
                            break;

                        default:
                            QueryDisks(pack);
                            QueryVolumes(pack);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only real media devices: unknown device types, CD-ROM and DVD drives, and disks
        /// reporting no media are left out of the cache.
        /// </summary>
        private void QueryDisks(PackNode pack)
        {
            foreach (DiskNode disk in pack.Disks)
            {
                DiskProperties diskProps = disk.Properties;
                if (diskProps.DeviceType == (uint)DeviceType.Unknown)
                {
                    continue;
                }
                if (diskProps.DeviceType == (uint)DeviceType.CdRom)
                {
                    continue;
                }
                if (diskProps.DeviceType == (uint)DeviceType.Dvd)
                {
                    continue;
                }
                if (diskProps.Status == DiskStatus.NoMedia)
                {
                    continue;
                }

                VDSSensor_Observable observable = new VDSSensor_Observable();
                observable.Guid = diskProps.Id;
                observable.Type = ObjectType.Disk;
                observable.FriendlyName = diskProps.FriendlyName;
                // The disk's Name becomes the cache key, which GetUpdatedGuidForObservable uses to
                // find the disk again after its Guid changes.
                observable.AdditionalInformation = diskProps.Name;
                if (m_Disks.ContainsKey(observable.AdditionalInformation))
                {
                    m_Disks.Remove(observable.AdditionalInformation);
                }
                m_Disks.Add(observable.AdditionalInformation, observable);
            }
        }

        /// <summary>
        /// Only volumes with a drive path, not CD or DVD, with media present and a known owning
        /// disk are cached.
        /// </summary>
        private void QueryVolumes(PackNode pack)
        {
            foreach (VolumeNode volume in pack.Volumes)
            {
                if (String.IsNullOrEmpty(volume.DrivePath))
                {
                    continue;
                }
                if (volume.Type == VolumeType.Cdrom)
                {
                    continue;
                }
                if (volume.Type == VolumeType.Dvdrom)
                {
                    continue;
                }
                if (volume.Properties.Status == VolumeStatus.NoMedia)
                {
                    continue;
                }

                VDSSensor_Observable observable = new VDSSensor_Observable();
                // A volume whose disk Guid is empty is skipped, because its entry could not later
                // be resolved through GetObjectFromService.
                if (volume.DiskID == System.Guid.Empty)
                {
                    continue;
                }

                // The Guid stored is the disk's, not the volume's, and the drive path is the key,
                // so one disk can appear under several volume keys.
                observable.Guid = volume.DiskID;
                observable.Type = ObjectType.Volume;
                observable.FriendlyName = volume.DrivePath;
                observable.AdditionalInformation = volume.Properties.Name;
                if (m_Volumes.ContainsKey(observable.FriendlyName))
                {
                    m_Volumes.Remove(observable.FriendlyName);
                }
                m_Volumes.Add(observable.FriendlyName, observable);

            }
        }
    }
}
