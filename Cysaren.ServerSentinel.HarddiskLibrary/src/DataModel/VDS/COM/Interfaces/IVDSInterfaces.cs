/*
 * Declares the COM interfaces through which the program reaches the Virtual Disk Service.
 * IServiceLoader.LoadService takes a machine name and returns the IService root. Provider, pool
 * and plex objects are then reached through it, and collections come back as IEnumVdsObject
 * enumerators. Each interface is bound by its Guid, and its methods are bound by their slot order,
 * so declaration order must match the native interface exactly: moving a method makes calls land
 * on the wrong native entry. No method uses PreserveSig, so the runtime turns a failing HRESULT
 * into a thrown exception instead of a return value.
 */
using System;
using System.Runtime.InteropServices;
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Structures;

namespace Cysaren.DataModel.VDS.COM.Interfaces
{
    #region IServiceLoader
    /**********************************

      VDS's Module Interfaces.  They
      are used to load the Service.

    ***********************************/

    /// <summary>
    /// IServiceLoader interface implemented by VDS.
    /// </summary>
    [ComImport, 
     Guid("e0393303-90d4-4a97-ab71-e9b671ee2729"), 
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IServiceLoader
    {

	    #region IServiceLoader Members

	    /// <summary>
	    /// <para>Loads the specified VDS Service</para>
	    /// </summary>
	    /// <param name="pMachineName">Name of the machine.</param>
	    /// <param name="pService"></param>
	    void LoadService(
            [In, MarshalAs(UnmanagedType.LPWStr)]
            string pMachineName, 
            out IService pService);
	    #endregion
    }
    #endregion

    #region IProvider
    /// <summary>
    /// IProvider interface implemented by VDS.
    /// </summary>
    [ComImport, 
     Guid("10c5e575-7984-4e81-a56b-431f5f92ae42"), 
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IProvider
    {

	    #region IProvider Members

	    /// <summary>
	    /// Gets the properties of a provider.
	    /// </summary>
	    /// <param name="pRoviderProperties">The p rovider properties.</param>
	    void GetProperties(out ProviderProperties pRoviderProperties);
	    #endregion
    }
    #endregion

    #region ISoftwareProvider
    /// <summary>
    /// ISoftwareProvider Interface
    /// </summary>
    [ComImport, 
     Guid("9aa58360-ce33-4f92-b658-ed24b14425b8"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface ISoftwareProvider {

	    #region Software Management Interface Methods

	    /// <summary>
	    /// Returns the software provider's packs as an IEnumVdsObject enumerator, which the caller
	    /// walks to get each pack object one at a time.
	    /// </summary>
	    void QueryPacks(out IEnumVdsObject packs);

	    /// <summary>
	    /// Creates a pack on the service side and hands back its IPack reference through the out
	    /// parameter.
	    /// </summary>
	    void CreatePack(out IPack pack);
	    #endregion
    }
    #endregion

    #region Storage Pool Classes

    /******************

      IStoragePool

      This is the interface that provides access to storage pools through VDS. 

      ******************/

    /// <summary>
    /// Represents a storage pool that is an opaque VDS object. To create traditional volumes, dynamic disk groups, or use other types of storage management objects, such as disks or partitions, use the corresponding VDS objects.
    /// </summary>
    [ComImport, 
     Guid("932ca8cf-0eb3-4ba8-9620-22665d7f8450"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IStoragePool
    {
        #region IStoragePool Members

        /// <summary>
        /// Gets the storage pool provider object that manages the storage pool.
        /// </summary>
        /// <param name="provider"></param>
        void GetProvider(out IProvider provider);

        /// <summary>
        /// Copies the pool's descriptive record into a StoragePoolProperties value through the out
        /// parameter.
        /// </summary>
        void GetProperties(out StoragePoolProperties properties);

        /// <summary>
        /// Fills a PoolAttributes record from the native call; because that struct is sequential,
        /// its field order and widths decide which native bytes each field receives.
        /// </summary>
        void GetAttributes(out PoolAttributes attributes);

        /// <summary>
        /// Returns an unmanaged pointer to a block of extent records plus the record count. The
        /// pointer is an IntPtr, so the marshaller neither converts nor releases that memory, and
        /// the caller must read each record itself. For example, record 2 starts at diskExtents + 2
        /// * Marshal.SizeOf of the record type, and a count of 0 means there is nothing to read.
        /// </summary>
        void QueryDriveExtents(out IntPtr diskExtents, out Int32 numberOfExtents);

        /// <summary>
        /// Gets the set of LUNs that are allocated from the storage pool.
        /// </summary>
        /// <param name="luns"></param>
        void QueryAllocatedLuns(out IEnumVdsObject luns);

        /// <summary>
        /// Gets the set of storage pools that are allocated from the storage pool.
        /// </summary>
        /// <param name="pools"></param>
        void QueryAllocatedStoragePools(out IEnumVdsObject pools);
        #endregion
    }
    #endregion

    #region Volume Plex Classes

    /***************

      IVolumePlex

      This object represents a storage volume plex. 
      It might refer to a spanned, striped, mirrored, or RAID-5 object. The plex is an
      intermediate object in a volume's Reference to Realization Hierarchy (RRH) 
      that is above one or more extent objects and below the volume. 
      A plex has the knowledge of how 
      to morph its extents into a contiguous range of 
      logical block address space that can be presented by the volume object.

    ****************/

    /// <summary>
    /// Encapsulates a volume plex that is an opaque VDS object.
    /// </summary>
    [ComImport, 
     Guid("4daa0135-e1d1-40f1-aaa5-3cc1e53221c3"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IVolumePlex {

	    #region IVolumePlex Members

	    /// <summary>
	    /// Gets the properties of a volume plex.
	    /// </summary>
	    /// <param name="pPlexProperties">The p plex properties.</param>
	    void GetProperties(out VolumePlexProperties pPlexProperties);

	    /// <summary>
	    /// Queries the volume.
	    /// </summary>
	    /// <param name="volume">The volume.</param>
	    void GetVolume(out IVolume volume);

	    /// <summary>
	    /// Queries the extents.
	    /// </summary>
	    /// <param name="diskExtents">The disk extents.</param>
	    /// <param name="numberOfExtents">The disk extent count.</param>
	    void QueryExtents(out IntPtr diskExtents, out Int32 numberOfExtents);

	    /// <summary>
	    /// Repairs the specified p input disk array.
	    /// </summary>
	    /// <param name="pInputDiskArray">The input disk array.</param>
	    /// <param name="numberOfDisks">The number of input disks.</param>
	    /// <param name="async">The asynchronous object that can be used to obtain progress for this operation or cancel the operation.</param>
	    void Repair([In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]InputDisk[] pInputDiskArray, [In]Int32 numberOfDisks, out IAsync async);
	    #endregion
    }
    #endregion
}
