using System;
using System.Collections.Generic;
using System.Linq;
using Cysaren.DataModel.VDS.COM.Interfaces;
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Structures;
using System.Runtime.InteropServices;

namespace Cysaren.DataModel.VDS
{
    #region Node Classes

    #region DiskNode Class

    /// <summary>
    /// This class is a convenience class to hold and interact with a disk.
    /// </summary>
    internal sealed class DiskNode
    {
        internal static string Ⴄ(int p0, char p1, object p2, int p3) { return string.Empty; }
        // Any member prefixed with an "m_" denotes a member who's value is lazily initialized.
        private List<DiskExtent> m_Extents = new List<DiskExtent>();
        private Health m_Health;

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="disk"></param>
        public DiskNode(IDisk disk)
        {
            Disk = disk;
        }

        /// <summary>
        /// Property to return & set the VDS IDisk interface
        /// </summary>
        public IDisk Disk { get; private set; }

        /// <summary>
        /// Queries for the properties of the disk
        /// </summary>
        public DiskProperties Properties
        {
            get
            {
                DiskProperties PropertiesBuffer = new DiskProperties();

                // Was the COM object created ?
                if (Disk != null)
                {
                    Disk.GetProperties(out PropertiesBuffer);
                }
                return (PropertiesBuffer);
            }
        }

        /// <summary>
        /// Queries for the extents of the disk.
        /// </summary>
        public List<DiskExtent> Extents
        {
            get
            {
                int ulNumberOfExtents = 0;
                IntPtr pBuffer = IntPtr.Zero;
                IntPtr ptrExtent;
                int iLoop;

                // Do not query if we had alread done this.
                if (m_Extents.Count <= 0)
                {
                    try
                    {
                        // Was the COM object created ?
                        if (Disk != null)
                        {
                            Disk.QueryExtents(out pBuffer, out ulNumberOfExtents);
                        }
                    }
                    catch (COMException)
                    {
                        // Failed to query for disk extents
                        ulNumberOfExtents = 0;
                    }

                    try
                    {
                        // Starting address of extents buffer
                        ptrExtent = pBuffer;
                        // Extents are in an array format with "ulNumberOfExtents" number of entries. Loop through and assign
                        // into the m_Extents array list.
                        for (iLoop = 0; iLoop < ulNumberOfExtents; iLoop++)
                        {
                            DiskExtent oDiskExtent = (DiskExtent)Marshal.PtrToStructure(ptrExtent, typeof(DiskExtent));
                            m_Extents.Add(oDiskExtent);
                            Marshal.DestroyStructure(ptrExtent, typeof(DiskExtent));
                            ptrExtent = Utils.IntPtrAddOffset(ptrExtent, (uint)Marshal.SizeOf(typeof(DiskExtent)));
                        }
                    }
                    finally
                    {
                        // Always free the extent buffer
                        Marshal.FreeCoTaskMem(pBuffer);
                    }
                }
                return (m_Extents);
            }
        }

        /// <summary>
        /// This property reads the health of the disk.
        /// The disk health is an amalgamation of the Health & Status components of the disk properties structure.
        /// </summary>
        public Health Health
        {
            get
            {
                m_Health = Properties.Health;
                if (m_Health == Health.Unknown)
                {
                    switch (Properties.Status)
                    {
                        case DiskStatus.Unknown:
                            m_Health = Health.Failed;
                            break;
                        case DiskStatus.Online:
                            m_Health = Health.Healthy;
                            break;
                        case DiskStatus.NotReady:
                            m_Health = Health.Failed;
                            break;
                        case DiskStatus.NoMedia:
                            m_Health = Health.Failed;
                            break;
                        case DiskStatus.Offline:
                            m_Health = Health.Failed;
                            break;
                        case DiskStatus.Failed:
                            m_Health = Health.Failed;
                            break;
                        case DiskStatus.Missing:
                            m_Health = Health.Failed;
                            break;
                        default:
                            m_Health = Health.Failed;
                            break;
                    }

                }
                return (m_Health);
            }
        }
    }
    #endregion

    #region PackNode Class

    /// <summary>
    /// This class is a convenience class to hold and interact with a pack.
    /// It can be used to store the disks & volumes associated with this pack.
    /// </summary>
    internal sealed class PackNode
    {
        private List<VolumeNode> m_Volumes = new List<VolumeNode>();
        private List<DiskNode> m_Disks = new List<DiskNode>();

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="pack"></param>
        public PackNode(IPack pack, IService service)
        {
            Pack = pack;
            Service = service;
        }

        /// <summary>
        /// Property to return & set the Service that the pack belongs to.
        /// </summary>
        public IService Service { get; set; }

        /// <summary>
        /// Property to return & set the VDS IPack.
        /// </summary>
        public IPack Pack { get; set; }

        /// <summary>
        /// Property to return & set the collection of volumes belonging to
        /// this pack.
        /// </summary>
        public List<VolumeNode> Volumes
        {
            set
            {
                m_Volumes = value;
            }
            get
            {
                IEnumVdsObject oEnumObject = null;
                object ppObjectArray;
                UInt32 pulNumberOfObjectsFetched;
                IVolume oVolume;

                // Do not query & re-add if we have already done it again.
                if (m_Volumes.Count <= 0)
                {
                    Pack.QueryVolumes(out oEnumObject);
                    oEnumObject.Next(1, out ppObjectArray, out pulNumberOfObjectsFetched);

                    // Loop through all volumes.
                    while (pulNumberOfObjectsFetched != 0)
                    {
                        // Cast to IVolume
                        oVolume = ppObjectArray as IVolume;
                        // Was the cast sucessful ?
                        if (oVolume != null)
                        {
                            m_Volumes.Add(new VolumeNode(oVolume, Service));
                        }
                        oEnumObject.Next(1, out ppObjectArray, out pulNumberOfObjectsFetched);
                    }
                }
                return (m_Volumes);
            }
        }

        /// <summary>
        /// Property to return & set the collection of disks belonging to
        /// this pack.
        /// </summary>
        public List<DiskNode> Disks
        {
            set
            {
                m_Disks = value;
            }
            get
            {
                IEnumVdsObject oEnumObject = null;
                object ppObjectArray;
                UInt32 pulNumberOfObjectsFetched;
                IDisk oDisk;

                // Do not query & re-add if we have already done it again.
                if (m_Disks.Count <= 0)
                {
                    Pack.QueryDisks(out oEnumObject);
                    oEnumObject.Next(1, out ppObjectArray, out pulNumberOfObjectsFetched);

                    // Loop through all disks
                    while (pulNumberOfObjectsFetched != 0)
                    {
                        // Cast to IDisk interface
                        oDisk = ppObjectArray as IDisk;
                        // Was the cast sucessful ?
                        if (oDisk != null)
                        {
                            m_Disks.Add(new DiskNode(oDisk));
                        }
                        oEnumObject.Next(1, out ppObjectArray, out pulNumberOfObjectsFetched);
                    }
                }
                return (m_Disks);
            }
        }

        /// <summary>
        /// Property to obtain and store the pack properties for this pack node.
        /// </summary>
        public PackProperties Properties
        {
            get
            {
                PackProperties PackProperties;

                Pack.GetProperties(out PackProperties);

                return (PackProperties);
            }
        }
    }
    #endregion
    #endregion
}
