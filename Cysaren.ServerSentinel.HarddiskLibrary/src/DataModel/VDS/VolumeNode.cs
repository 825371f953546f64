/*
 * Wraps a VDS volume COM object and derives, on demand, its properties, health, first access path,
 * type, backing disk and extents. Extents feeds DiskID, Disk and the non-dynamic branch of Type,
 * which all take the first extent's disk id; Type and Disk then resolve that id to a disk object
 * through the service given to the constructor. IsDynamic is checked first by Type and Disk, so
 * dynamic volumes take their type from the volume properties and report no single disk. DrivePath,
 * Extents, DiskID and Type keep what they find in the m_ fields, while Properties, Health, Disk
 * and IsDynamic query COM on every read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Structures;
using Cysaren.DataModel.VDS.COM.Interfaces;
using Cysaren.DataModel.VDS.COM.Enumerations;

namespace Cysaren.DataModel.VDS
{
    using ObjectType = Cysaren.DataModel.VDS.COM.Enumerations.ObjectType;
    /// <summary>
    /// Represents a volume node for Storage Management Tree View.
    /// </summary>
    internal sealed class VolumeNode
    {
        /// <summary>
        /// Type and Disk call GetObject on the service passed here, so those two getters need it to
        /// be non-null.
        /// </summary>
        public VolumeNode(IVolume volume, IService service)
        {
            Service = service;
            Volume = volume;
        }

        public IService Service { get; private set; }

        private string m_DrivePath;
        private VolumeType m_Type;
        private Guid m_DiskId;
        /// <summary>
        /// Filled by Extents; an empty list is taken to mean not yet queried, so a volume with no
        /// extents is queried again on every read.
        /// </summary>
        private List<DiskExtent> m_Extents = new List<DiskExtent>();

        public IVolume Volume { get; private set; }

        public VolumeProperties Properties
        {
            get
            {
                // Returned as it is when Volume is null, so callers get a default-initialized
                // structure instead of an exception.
                VolumeProperties props = new VolumeProperties();
                if (Volume != null)
                {
                    Volume.GetProperties(out props);
                }

                return props;
            }
        }

        public Health Health
        {
            get
            {
                // Each read of Properties is a separate GetProperties call, so this getter may
                // query the volume twice.
                Health health = Properties.Health;
                if (health == Health.Unknown)
                {
                    // Status decides only when health itself is Unknown: Online gives Healthy,
                    // Unknown, Failed and NoMedia give Failed, and any other status leaves it
                    // Unknown. DiskNode.Health, by contrast, maps every other status to Failed.
                    switch (Properties.Status)
                    {
                        case VolumeStatus.Unknown:
                            health = Health.Failed;
                            break;
                        case VolumeStatus.Online:
                            health = Health.Healthy;
                            break;
                        case VolumeStatus.Failed:
                        case VolumeStatus.NoMedia:
                            health = Health.Failed;
                            break;
                        default:
                            health = Health.Unknown;
                            break;
                    }
                }

                return health;
            }
        }

        public string DrivePath
        {
            get
            {
                if (m_DrivePath != null)
                    return m_DrivePath;

                // Set to empty before the query, so a volume with no access path, or one whose
                // query fails, is cached as empty and is not queried again on later reads.
                m_DrivePath = string.Empty;
                IVolumeMF volMF = Volume as IVolumeMF;
                IntPtr ptre = IntPtr.Zero;
                IntPtr ptr = IntPtr.Zero;
                Int32 pNumberOfAccessPaths;
                try
                {
                    try
                    {
                        volMF.QueryAccessPaths(out ptre, out pNumberOfAccessPaths);
                    }
                    catch (COMException)
                    {
                        pNumberOfAccessPaths = 0;
                    }
                    // QueryAccessPaths returns an array of string pointers, and only the first
                    // string is kept. With three paths, the loop frees the strings at indices 1
                    // and 2, and the string at index 0 is read below; the finally block then frees
                    // that string and the array.
                    if (pNumberOfAccessPaths != 0)
                    {
                        for (Int32 i = 1; i < pNumberOfAccessPaths; i++)
                        {
                            IntPtr extra = Marshal.ReadIntPtr(ptre, i * IntPtr.Size);
                            if (extra != IntPtr.Zero)
                                Marshal.FreeCoTaskMem(extra);
                        }
                        ptr = Marshal.ReadIntPtr(ptre);
                        m_DrivePath = Marshal.PtrToStringAuto(ptr);
                    }
                }
                finally
                {
                    if (ptr != System.IntPtr.Zero)
                        Marshal.FreeCoTaskMem(ptr);
                    if (ptre != System.IntPtr.Zero)
                        Marshal.FreeCoTaskMem(ptre);
                }

                return m_DrivePath;
            }
            private set { m_DrivePath = value; }
        }

        public VolumeType Type
        {
            get
            {
                // Only a result other than Unknown is cached. When there are no extents or the
                // disk lookup fails, the getter returns without storing a type, so the whole
                // lookup repeats on the next read.
                if (m_Type != VolumeType.Unknown)
                    return m_Type;
                // Dynamic volumes take their type from the volume properties without looking at
                // any disk.
                if (IsDynamic)
                {
                    m_Type = Properties.Type;
                    return m_Type;
                }
                if (Extents.Count == 0)
                    return m_Type;

                // Only the first extent's disk decides the type, and DiskID is stored as a side
                // effect.
                DiskExtent extent = Extents[0];
                DiskID = extent.DiskId;
                object unknownPack;
                try
                {
                    Service.GetObject(extent.DiskId, ObjectType.Disk, out unknownPack);
                }
                catch (COMException)
                {
                    return m_Type;
                }
                IDisk diskPack = unknownPack as IDisk;
                if (diskPack == null)
                    return m_Type;
                DiskProperties diskPackProps;
                diskPack.GetProperties(out diskPackProps);
                // Device type is checked before media type. A CD-ROM or DVD device maps to its
                // drive type whatever its media, fixed media maps to Partition, and anything else
                // becomes Removable.
                if ((uint)DeviceType.CdRom == diskPackProps.DeviceType)
                {
                    m_Type = VolumeType.Cdrom;
                    return m_Type;
                }
                if ((uint)DeviceType.Dvd == diskPackProps.DeviceType)
                {
                    m_Type = VolumeType.Dvdrom;
                    return m_Type;
                }
                if ((uint)MediaType.FixedMedia == diskPackProps.MediaType)
                {
                    m_Type = VolumeType.Partition;
                    return m_Type;
                }

                m_Type = VolumeType.Removable;
                return m_Type;
            }
            private set { m_Type = value; }
        }

        public DiskNode Disk
        {
            get
            {
                // Dynamic volumes and volumes without extents report no disk.
                if (IsDynamic)
                    return null;
                if (Extents.Count == 0)
                    return null;
                
                DiskExtent extent = Extents[0];
                Object unknownPack;
                try
                {
                    Service.GetObject(extent.DiskId, ObjectType.Disk, out unknownPack);
                }
                catch (COMException)
                {
                    return null;
                }
                {
                    // If the object is not an IDisk, the cast gives null and the DiskNode wraps
                    // null, whose Properties then returns a default structure. A new DiskNode is
                    // built on every read, so its extent cache is not shared between reads.
                    return new DiskNode(unknownPack as IDisk);
                }
            }
        }

        public List<DiskExtent> Extents
        {
            get
            {
                IEnumVdsObject vdsObjEnum = null;

                if (m_Extents.Count > 0)
                {
                    return m_Extents;
                }

                if (Volume != null)
                {
                    try
                    {
                        Volume.QueryPlexes(out vdsObjEnum);
                    }
                    catch (COMException)
                    {
                        return m_Extents;
                    }
                }

                if (null == vdsObjEnum)
                    return m_Extents;

                Object plexObject;
                uint dummy;
                // Only the first plex is read, and the fetched count is ignored. A missing plex or
                // an object that is not a plex leaves the list empty.
                vdsObjEnum.Next(1, out plexObject, out dummy);
                IVolumePlex plex = plexObject as IVolumePlex;
                if (plex == null)
                    return m_Extents;

                IntPtr ptr = IntPtr.Zero;
                Int32 numberOfExtents;
                try
                {
                    try
                    {
                        plex.QueryExtents(out ptr, out numberOfExtents);
                    }
                    catch (COMException)
                    {
                        numberOfExtents = 0;
                    }
                    IntPtr extentPtr = ptr;
                    // Extents lie back to back in one CoTaskMem buffer. Each is copied into a
                    // managed DiskExtent, its native fields are released with DestroyStructure,
                    // and the pointer advances by the structure size, so the second extent is read
                    // at ptr plus one Marshal.SizeOf(DiskExtent).
                    for (Int32 i = 0; i < numberOfExtents; i++)
                    {
                        DiskExtent memberExtent = (DiskExtent)Marshal.PtrToStructure(extentPtr, typeof(DiskExtent));
                        m_Extents.Add(memberExtent);

                        Marshal.DestroyStructure(extentPtr, typeof(DiskExtent));
                        extentPtr = Utils.IntPtrAddOffset(extentPtr, (uint)Marshal.SizeOf(typeof(DiskExtent)));
                    }
                }
                finally
                {
                    // Frees the buffer even if marshaling throws; FreeCoTaskMem does nothing when
                    // ptr is still zero after a failed query.
                    Marshal.FreeCoTaskMem(ptr);
                }
                return m_Extents;
            }
        }

        public Guid DiskID
        {
            get
            {
                // Recomputed from the first extent until a non-empty id has been stored, either
                // here or by Type.
                if (m_DiskId == Guid.Empty)
                {
                    if (Extents.Count > 0)
                        m_DiskId = Extents[0].DiskId;
                }
                return m_DiskId;
            }
            private set { m_DiskId = value; }
        }

        public bool IsDynamic
        {
            get
            {
                IProvider vdsProvider = null;
                {
                    IPack vdsPack;
                    try
                    {
                        // Any COMException while reaching the pack or its provider makes the
                        // volume count as not dynamic.
                        this.Volume.GetPack(out vdsPack);
                        vdsPack.GetProvider(out vdsProvider);
                    }
                    catch (COMException)
                    {
                        vdsProvider = null;
                    }
                }
                if (vdsProvider == null)
                {
                    return false;
                }
                {
                    ProviderProperties properties;
                    try
                    {
                        vdsProvider.GetProperties(out properties);
                    }
                    catch (COMException)
                    {
                        return false;
                    }
                    // Only the Dynamic bit is tested, so a provider whose flags carry other bits
                    // as well still counts as dynamic.
                    if (ProviderFlags.Dynamic == (properties.Flags & ProviderFlags.Dynamic))
                        return true;
                }

                return false;
            }
        }
    }
}
