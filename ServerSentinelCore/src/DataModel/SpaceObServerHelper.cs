/*
 * Wraps a SpaceObServer.Application COM object behind ISpaceObServerHelper so callers can set scan
 * options, start or schedule scans, register roots, and read folder data and scan states. Instance
 * returns either a WCF client object or an in-process singleton. All instance members share one
 * static Application: GetSOSObject creates it lazily and ResetObject replaces it, so SizeUnit,
 * RootDirectory and Filter settings reach every later call on the same object.
 * ConvertToSpaceObServerScanStatus turns scan state text into the enum.
 */
using System;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using Cysaren.ServiceModel;

namespace Cysaren.DataModel
{
    /// <summary>
    /// When this class is hosted, InstanceContextMode.Single makes WCF serve every call with one
    /// service object.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SpaceObServerHelper : ISpaceObServerHelper, ITestChannel
    {
        private static SpaceObServerHelper m_SpaceObServerHelper = new SpaceObServerHelper();
        
        /// <summary>
        /// In a 64-bit process this returns a WCF client object for the host endpoint chosen by
        /// WatchConfig.IsService (service or GUI); otherwise it returns the in-process singleton.
        /// Callers get the same interface either way.
        /// </summary>
        public static ISpaceObServerHelper Instance
        {
            get
            {
                if (Cysaren.IO.Processes.Is64BitProcess)
                {
                    if (Service.WatchConfig.IsService)
                        return WCFClientChannelFactory.GetWFCObject<ISpaceObServerHelper>(
                            Sentinel32BitHostHelper.HostInstanceService);
                    else 
                        return WCFClientChannelFactory.GetWFCObject<ISpaceObServerHelper>(
                            Sentinel32BitHostHelper.HostInstanceGui);
                }
                else
                {
                    if (m_SpaceObServerHelper == null) m_SpaceObServerHelper = new SpaceObServerHelper();
                    return m_SpaceObServerHelper;
                }
            }
        }
        
        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls create only
        /// one Application. Every member reaches the COM object through here.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        private static SpaceObServer.Application GetSOSObject()
        {
            if (m_SpaceObServer == null)
            {
                m_SpaceObServer = new SpaceObServer.Application();
            }
            return m_SpaceObServer;
        }

        private static SpaceObServer.Application m_SpaceObServer;
        public void SetSizeUnit(string pUnit)
        {
            GetSOSObject().SizeUnit = pUnit;
        }

        #region ISpaceObServerHelperMembers

        /// <summary>
        /// Replaces the shared Application with a new one, so every later call on any member uses
        /// the new object.
        /// </summary>
        public void ResetObject()
        {
            m_SpaceObServer = new SpaceObServer.Application();
        }
        public void ClearFilter()
        {
            GetSOSObject().Filter.Clear();
        }

        public string GetSizeUnit()
        {
            return GetSOSObject().SizeUnit;
        }
        public void SetRootDirectory(string pRoot)
        {
            GetSOSObject().RootDirectory = pRoot;
        }

        public string GetRootDirectory()
        {
            return GetSOSObject().RootDirectory;
        }

        public int GetRootFolderID()
        {
            return GetSOSObject().RootFolderID;
        }


        /// <summary>
        /// Looks the path up through the Application's indexer. A COMException gives -1 instead of
        /// an exception, so callers test for -1.
        /// </summary>
        public int GetRootID(string pPath)
        {
            try
            {
                return GetSOSObject()[pPath];
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the root's ScanState property exactly as the COM object gives it, without
        /// conversion.
        /// </summary>
        public object GetCurrentState(int pRootID)
        {
            return GetSOSObject().get_GetRootProperty(pRootID, "ScanState");
        }


        public void StartScan(string pPath)
        {
            GetSOSObject().StartScan(pPath);
        }

        public long GetFreeSpace()
        {
            return GetSOSObject().GetFreeSpace();
        }

        public void GetFolderInformation(int pId, sbyte pInformationType, bool pUsePlainValues, out object pValue)
        {
            GetSOSObject().GetFolderInformation(pId, pInformationType, pUsePlainValues, out pValue);
        }


        public void SetUserInclude(string pUsername)
        {
            GetSOSObject().Filter.IncludeUserNamePattern = pUsername;
        }

        public void ScheduleScan(string pPath, string pScanTime, int pInterval, string pFirstScanDate)
        {
            GetSOSObject().ScheduleScan(pPath, pScanTime, pInterval, pFirstScanDate);
        }

        public void AddRootToDatabase(string pPath, 
            bool pFollowMountPoints, 
            bool pTrackAlternateDataStreamsandHardLinks, 
            bool pCalculateMD5checksums, 
            int pPurgeInterval, 
            bool pUseChangeJournal, 
            string pExcludeFilter, 
            string pObservingServer, 
            string pDatabase)
        {
            GetSOSObject().AddRootToDatabase(pPath, pFollowMountPoints, pTrackAlternateDataStreamsandHardLinks, pCalculateMD5checksums, pPurgeInterval, pUseChangeJournal, pExcludeFilter, pObservingServer, pDatabase);
        }

        /// <summary>
        /// Converts the value of the ScanState enumeration to SpaceObServerScanStatus
        /// </summary>
        public static SpaceObServerScanStatus ConvertToSpaceObServerScanStatus(string pValue)
        {
            // The text compared is each enum name with underscores replaced by spaces. For
            // example, Not_Scanned_Yet becomes "Not Scanned Yet", which also matches "not scanned
            // yet" because case is ignored.
            var initialScanRunningText = SpaceObServerScanStatus.Inital_Scan_Running.ToString().Replace('_', ' ');

            var notScannedYetText = SpaceObServerScanStatus.Not_Scanned_Yet.ToString().Replace('_', ' ');

            var scannedText = SpaceObServerScanStatus.Scanned.ToString().Replace('_', ' ');

            var updateScanRunningText = SpaceObServerScanStatus.Update_Scan_running.ToString().Replace('_', ' ');

            if (initialScanRunningText.Equals(pValue,StringComparison.OrdinalIgnoreCase)) return SpaceObServerScanStatus.Inital_Scan_Running;
            if (notScannedYetText.Equals(pValue, StringComparison.OrdinalIgnoreCase)) return SpaceObServerScanStatus.Not_Scanned_Yet; 
            if (scannedText.Equals(pValue, StringComparison.OrdinalIgnoreCase)) return SpaceObServerScanStatus.Scanned;
            if (updateScanRunningText.Equals(pValue, StringComparison.OrdinalIgnoreCase)) return SpaceObServerScanStatus.Update_Scan_running;

            // Any other text, including null, gives Unknwon.
            return SpaceObServerScanStatus.Unknwon;


        }

        #endregion


        /// <summary>
        /// Reports whether a new Application can be created: true if the constructor succeeds and
        /// false on a COMException, while other exceptions propagate. Each read creates a new
        /// object, separate from the shared one.
        /// </summary>
        public bool Installed
        {
            get { 
                bool retval;
                try
                {
                    var ssApp = new SpaceObServer.Application();
                    retval = true;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    retval = false;
                }
                return retval;
            }
        }
        /// <summary>
        /// The body is empty, so a call only has to reach this object to return.
        /// </summary>
        public void TestChannel()
        {
            
        }
    }
}
