/*
 * Wraps Virtual Disk Service COM objects so that a LUN can be walked to its plexes, their drive
 * extents and the drive ids behind them, and so that a software provider's packs can be listed.
 * LunNode asks its ILun for plexes and wraps each as a LunPlexNode. QueryDrives then reads the
 * extents of those plexes. Each list is filled on first use and then returned as is. The cache
 * test is Count > 0, so an empty result is queried again on the next call. Both Health properties
 * fold the reported health and status into a single Health value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM;
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Interfaces;
using Cysaren.DataModel.VDS.COM.Structures;

namespace Cysaren.DataModel.VDS
{
    /// <summary>
    /// Holds an ILun and lazily builds the plex and drive lists from it; the lists returned are the
    /// cached instances, so changes a caller makes to them persist.
    /// </summary>
    sealed internal class LunNode
    {
        #region Constructors

        /// <summary>
        /// To create a LunNode object.
        /// </summary>
        public LunNode(ILun lun)
        {
            Lun = lun;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The ILun object
        /// </summary>
        public ILun Lun { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// To get properties of the LUN.
        /// </summary>
        /// <returns>LunProperties object</returns>
        public LunProperties GetProperties()
        {
            LunProperties lunProperties;
            Lun.GetProperties(out lunProperties);
            return lunProperties;
        }

        /// <summary>
        /// To get the SubSystemNode whiche group this LUN.
        /// </summary>
        /// <returns>SubSystemNode object</returns>
        public SubSystemNode GetSubSystem()
        {
            // With no ILun there is nothing to query, so null stands for no subsystem.
            if (Lun == null)
            {
                return null;
            }
            if (m_Subsystem != null)
            {
                return m_Subsystem;
            }
            ISubSystem pSubSystem;
            Lun.GetSubSystem(out pSubSystem);
            // Without a stored node, a new SubSystemNode is built around the ISubSystem that the
            // COM call returns.
            return new SubSystemNode(pSubSystem);
        }
        #endregion

        #region properties

        /// <summary>
        /// To detect the status of LUN.
        /// </summary>
        public Health Health
        {
            get
            { 
                Health health = Health.Healthy;
                LunStatus status;

                // Each GetProperties call goes back to the COM object, so health and status come
                // from two separate queries.
                health = GetProperties().Health;

                // A non-healthy reported health takes precedence over the status check.
                if (health != Health.Healthy)
                    return health;

                status = GetProperties().Status;

                // The status only decides the result once the reported health is Healthy. For
                // example, Healthy health with Offline status yields Failed. A status not listed
                // in the switch leaves the result Healthy.
                switch (status)
                {
                    case LunStatus.Unknown:
                        health = Health.Failed;
                        break;
                    case LunStatus.Online:
                        health = Health.Healthy;
                        break;
                    case LunStatus.NotReady:
                        health = Health.Failed;
                        break;
                    case LunStatus.Offline:
                        health = Health.Failed;
                        break;
                    case LunStatus.Failed:
                        health = Health.Failed;
                        break;
                }

                return health;
            }
        }
        #endregion
    
        /// <summary>
        /// Returned by GetSubSystem when set.
        /// </summary>
        private SubSystemNode m_Subsystem;
        /// <summary>
        /// Cache for QueryPlexes; an empty list means not yet filled or nothing was found.
        /// </summary>
        private List<LunPlexNode> m_Plexes = new List<LunPlexNode>();
        /// <summary>
        /// Cache for QueryDrives, holding one entry per extent.
        /// </summary>
        private List<Guid> m_Drives = new List<Guid>();

        public List<Guid> QueryDrives()
        {
            if (m_Drives.Count > 0)
            {
                return m_Drives;
            }

            // Every extent of every plex adds its DriveId, so a drive spanned by two extents
            // appears twice in the list.
            foreach (LunPlexNode plex in QueryPlexes())
            {
                foreach (DriveExtent extent in plex.Extents)
                {
                    m_Drives.Add(extent.DriveId);
                }
            }
            return m_Drives;
        }

        public List<LunPlexNode> QueryPlexes()
        {
            if (m_Plexes.Count > 0)
            {
                return m_Plexes;
            }

            object obj;
            ILunPlex plex;
            IEnumVdsObject pEnumLunPlex;
            uint uFetched;
            try
            {
                // A COMException here yields the still-empty list, and a later call tries again.
                Lun.QueryPlexes(out pEnumLunPlex);
            }
            catch(COMException)
            {
                return m_Plexes;
            }
            while (true)
            {
                // Objects are fetched one at a time, and a fetched count of zero marks the end of
                // the enumeration.
                pEnumLunPlex.Next(1, out obj, out uFetched);
                if (uFetched == 0)
                {
                    break;
                }

                // Enumerated objects that are not ILunPlex are skipped rather than treated as
                // errors.
                plex = obj as ILunPlex;
                if (plex == null)
                {
                    continue;
                }

                m_Plexes.Add(new LunPlexNode(plex));
            }
            return m_Plexes;
        }
    }

    /// <summary>
    /// Wraps one ILunPlex, caching its drive extents and deriving a Health value from its
    /// properties.
    /// </summary>
    sealed internal class LunPlexNode
    {
        public LunPlexNode(ILunPlex pLunPlex)
        {
            LunPlex = pLunPlex;
        }

        public ILunPlex LunPlex { get; private set; }

        public LunPlexProperties GetProperties()
        {
            LunPlexProperties lunPlexProperties;
            LunPlex.GetProperties(out lunPlexProperties);
            return lunPlexProperties;
        }
    
        #region Extents

        private List<DriveExtent> m_Extents = new List<DriveExtent>();

        public List<DriveExtent> Extents
        {
            get
            {
                if (m_Extents.Count > 0)
                {
                    return m_Extents;
                }

                // With no plex there is nothing to read, so the empty cache is returned and later
                // reads try again.
                if (LunPlex == null)
                {
                    return m_Extents;
                }
      
                IntPtr pAddress = IntPtr.Zero;
                int numberOfExtents;
                try
                {
                    LunPlex.QueryExtents(out pAddress, out numberOfExtents);
                }
                catch (COMException)
                {
                    // A failed query is treated as zero extents, so the loop below never touches
                    // the pointer.
                    numberOfExtents = 0;
                }
            
                try
                {
                    // The result is a contiguous block of DriveExtent structures. A separate
                    // cursor walks it so that pAddress still holds the block start for the free.
                    IntPtr newPtr = pAddress;

                    for (int i = 0; i < numberOfExtents; i++)
                    {
                        // Each structure is copied into managed memory before its unmanaged fields
                        // are released.
                        DriveExtent extent = (DriveExtent)Marshal.PtrToStructure(newPtr, typeof(DriveExtent));
                        m_Extents.Add(extent);
                        // Clear each _VDS_DRIVE_EXTENT structure before updating the pointer.
                        Marshal.DestroyStructure(newPtr, typeof(DriveExtent));
                        // Steps to the next element by the marshalled size: with three extents,
                        // the cursor starts at pAddress and advances twice within the loop body to
                        // reach the last entry, then once more past it.
                        newPtr = Utils.IntPtrAddOffset(newPtr, (uint)Marshal.SizeOf(typeof(DriveExtent)));
                    }
                }
                finally
                {
                    // The block is allocated by the COM task allocator, so it is released here
                    // even if marshalling throws. A zero pointer is ignored by FreeCoTaskMem.
                    Marshal.FreeCoTaskMem(pAddress);
                }

                return m_Extents;
            }
        }
        #endregion
        

        #region Properties

        public Health Health
        {
            get
            {
                Health health = Health.Healthy;
                LunPlexStatus status;

                health = GetProperties().Health;

                if (health != Health.Healthy)
                    return health;

                status = GetProperties().Status;

                // Follows the same rule as LunNode.Health: reported health first, then any
                // Unknown, NotReady, Offline or Failed status maps to Failed.
                switch (status)
                {
                    case LunPlexStatus.Unknown:
                        health = Health.Failed;
                        break;
                    case LunPlexStatus.Online:
                        health = Health.Healthy;
                        break;
                    case LunPlexStatus.NotReady:
                        health = Health.Failed;
                        break;
                    case LunPlexStatus.Offline:
                        health = Health.Failed;
                        break;
                    case LunPlexStatus.Failed:
                        health = Health.Failed;
                        break;
                }

                return health;
            }
        }
        #endregion
    }

    /// <summary>
    /// Lists the packs of a software provider, passing the provider's IService to each PackNode it
    /// creates.
    /// </summary>
    sealed internal class SoftwareProviderNode
    {
        public SoftwareProviderNode(ISoftwareProvider provider, IService service)
        {
            Provider = provider;
            Service = service;
        }
    
        private List<PackNode> m_Packs = new List<PackNode>();
        /// <summary>
        /// Filled on the first get that finds something. The setter replaces the cache, and
        /// assigning an empty list makes the next get query the provider again.
        /// </summary>
        public List<PackNode> Packs
        {
            get
            {
                if (m_Packs.Count > 0)
                {
                    return m_Packs;
                }
                object obj;
                IPack pack;
                IEnumVdsObject pEnumPack;
                uint uFetched;
                // Unlike QueryPlexes, a COMException here is not caught and reaches the caller.
                Provider.QueryPacks(out pEnumPack);
                while (true)
                {
                    pEnumPack.Next(1, out obj, out uFetched);
                    if (uFetched == 0)
                    {
                        break;
                    }

                    pack = obj as IPack;
                    if (pack == null)
                    {
                        continue;
                    }

                    //获取Pack
                    PackProperties packProperties;
                    // The properties are read up front so that unwanted packs can be filtered out
                    // before a node is created.
                    pack.GetProperties(out packProperties);

                    // Foreign packs are left out, as are offline ones below.
                    if ((packProperties.Flags & PackFlags.Foreign) == PackFlags.Foreign)
                    {
                        continue;
                    }

                    if (packProperties.Status == PackStatus.Offline)
                    {
                        continue;
                    }

                    if (!string.IsNullOrEmpty(packProperties.Name))
                    {
                        // A pack named "Pack 0" in any letter case is also left out. The
                        // null-or-empty check keeps Equals from running on a missing name.
                        if (packProperties.Name.Equals("Pack 0", StringComparison.CurrentCultureIgnoreCase))
                        {
                            continue;
                        }
                    }
                    m_Packs.Add(new PackNode(pack, this.Service));
                }
                return m_Packs;
            }
            set { m_Packs = value; }
        }

        #region Properties

        public IService Service { get; set; }

        public ISoftwareProvider Provider { get; set; }
        #endregion
    }
}
