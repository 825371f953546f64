namespace Cysaren.ServerSentinel.HarddiskLibrary.Resources
{
    internal sealed partial class VDSSensor
    {
        /// <summary>
        ///   Looks up a localized string similar to Acquiring a reference to the Virtual Disk Service.
        /// </summary>
        internal static string AcquireServiceReference
        {
            get { return ResourceManager.GetString("AcquireServiceReference", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to create the loader of the Virtual Disk Service.
        /// </summary>
        internal static string UnableToInstantiateRemoteService
        {
            get { return ResourceManager.GetString("UnableToInstantiateRemoteService", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The Virtual Disk Service has re-enumerated its objects.
        /// </summary>
        internal static string ReenumeratedService
        {
            get { return ResourceManager.GetString("ReenumeratedService", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to A COM error occurred: 
        /// </summary>
        internal static string COMErrorOccurred
        {
            get { return ResourceManager.GetString("COMErrorOccurred", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Querying the hardware providers.
        /// </summary>
        internal static string BeginQueryHardwareProvders
        {
            get { return ResourceManager.GetString("BeginQueryHardwareProvders", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The query of the hardware providers returned no enumeration.
        /// </summary>
        internal static string QueryHardwareProvidersReturnedNULL
        {
            get { return ResourceManager.GetString("QueryHardwareProvidersReturnedNULL", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enumerating member 
        /// </summary>
        internal static string EnumeratingMember
        {
            get { return ResourceManager.GetString("EnumeratingMember", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to  has no enumeration entry on host 
        /// </summary>
        internal static string NoEnumerationEntryOnHost
        {
            get { return ResourceManager.GetString("NoEnumerationEntryOnHost", resourceCulture); }
        }
    }
}
