// Stand-in for the SpaceObServer COM server (a Windows directory-size database): the interfaces the
// core's SpaceObServer helpers call. The helpers create the server from its COM class id; where no such
// server is registered (here) there is none, and the helpers report SpaceObServer as not installed.
namespace SpaceObServer
{
    /// <summary>The scan management part of the SpaceObServer application object.</summary>
    public interface IApplication
    {
        void AddRootToDatabase(string pRootPath, bool pFollowMountPoints, bool pTrackAlternateDataStreamsAndHardLinks, bool pCalculateMD5Checksums,
            int pPurgeInterval, bool pUseChangeJournal, string pExcludeFilter, string pObservingServer, string pDatabase, object pReserved = null);
    }

    /// <summary>The filter of the files SpaceObServer counts.</summary>
    public interface IFilter
    {
        string IncludeUserNamePattern { get; set; }

        void Clear();
    }

    /// <summary>The SpaceObServer application object (COM class "SpaceObServer.Application").</summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("C2D1B8A4-6F1B-4E2F-9A3C-5B7D2E8F1A60")]
    [System.Runtime.InteropServices.CoClass(typeof(ApplicationClass))]
    public interface Application : IApplication
    {
        /// <summary>Gets the id of the observed root directory.</summary>
        int this[string pRootPath] { get; }

        string SizeUnit { get; set; }

        int RootFolderID { get; }

        string RootDirectory { get; set; }

        IFilter Filter { get; }

        long GetFreeSpace();

        void GetFolderInformation(int pFolderId, int pInformationType, bool pUsePlainValues, out object pValue);

        object get_GetRootProperty(int pRootId, string pPropertyName);

        void ScheduleScan(string pRootPath, string pScanTime, int pInterval, string pFirstScanDate);

        void StartScan(string pRootPath);
    }

    /// <summary>The COM class behind <see cref="Application"/>; it is created only where SpaceObServer is registered.</summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("C2D1B8A4-6F1B-4E2F-9A3C-5B7D2E8F1A61")]
    public class ApplicationClass
    {
    }
}
