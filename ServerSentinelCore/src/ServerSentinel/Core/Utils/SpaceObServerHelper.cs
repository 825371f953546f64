/*
 * Exposes a COM application that scans folders and reports their sizes and scan state as a WCF
 * service contract. Most public calls take the shared COM object from GetSpaceObServerInstance,
 * which creates it on demand and keeps it in static fields. That object is dropped after five idle
 * minutes and replaced once it is over an hour old. Path-based calls first reduce the path with
 * GetRootPath and, where an id is needed, resolve it through GetRootPathID. In a 64-bit process,
 * Instance returns a WCF proxy to a separate host instead of the local singleton.
 */
namespace Cysaren.ServerSentinel.Core.Utils
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.Threading;

    using SpaceObServer;

    using Cysaren.IO;
    using Cysaren.ServiceModel;
    using Cysaren.DataModel.Editors;
    using Cysaren.DataModel.ListView;
    using Cysaren.DataModel.Service;
    using Cysaren.DataModel.Utils;
    using Cysaren.ServerSentinel.Core.Configuration;
    using Cysaren.ServerSentinel.Core.Management;
    using Cysaren.ServerSentinel.Core.Resources;
    using Cysaren.ServerSentinel.Core.Sensors;

    #endregion

    /// <summary>
    /// One service object answers every call of a host; the COM object and timer are static, so
    /// they are shared regardless.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SpaceObServerHelper : ISpaceObServerHelper, ITestChannel
    {
        #region Fields

        private const string cExchangePrefix = "exchange://";
        private const string cProdId = "SpaceObServer.Application";
        private const string cSizeUnit = "Byte";
        /// <summary>
        /// Idle time after which the timer drops the COM object; each use restarts this countdown.
        /// </summary>
        private static readonly TimeSpan cMinLifeSpan = TimeSpan.FromMinutes(5);
        /// <summary>
        /// Age after which the next use creates a fresh COM object even if it was used steadily.
        /// </summary>
        private static readonly TimeSpan cMaxLifeSpan = TimeSpan.FromHours(1);
        /// <summary>
        /// A period of -1 ms turns the timer into a one-shot.
        /// </summary>
        private static readonly TimeSpan cInfinite = TimeSpan.FromMilliseconds(-1);

        private static readonly SpaceObServerHelper cSpaceObServerHelper = new SpaceObServerHelper();

        /// <summary>
        /// These three fields are read and written only under the lock on the SpaceObServerHelper
        /// type.
        /// </summary>
        private static SpaceObServer.Application m_SpaceObServer;
        private static Timer m_LifeSpanTimer;
        private static DateTime m_InstanceCreationTime;

        #endregion

        #region Constructors

        public SpaceObServerHelper()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// A 64-bit process forwards every call over WCF to the host that Sentinel32BitHostHelper
        /// names, picking the service host or the GUI host by WatchConfig.IsService. A 32-bit
        /// process uses the local singleton directly.
        /// </summary>
        public static ISpaceObServerHelper Instance => Processes.Is64BitProcess ?
            (WatchConfig.IsService ?
                WCFClientChannelFactory.GetWFCObject<ISpaceObServerHelper>(Sentinel32BitHostHelper.HostInstanceService) :
                WCFClientChannelFactory.GetWFCObject<ISpaceObServerHelper>(Sentinel32BitHostHelper.HostInstanceGui)) :
            cSpaceObServerHelper;

        #endregion

        #region Methods

        /// <summary>
        /// For a static method, Synchronized locks on the type object, which is the same lock
        /// OnLifeSpanEnd takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static Application GetSpaceObServerInstance()
        {
            // Before the first creation, m_InstanceCreationTime is DateTime.MinValue, so the span
            // is huge, but m_SpaceObServer is also null then.
            TimeSpan lSpan = DateTime.Now - m_InstanceCreationTime;

            if (m_SpaceObServer == null || lSpan > cMaxLifeSpan)
            {
                // Creates the COM object from the class id the helper call yields and sets the
                // size unit its reported values use.
                Application lSpaceObServer = (Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(NetworkSensorData.Ⴄ('<', 1747556397, 1, null))));
                lSpaceObServer.SizeUnit = ReceiveBufferSizeDefinition.Ⴓ(6, 3, 109655636, null);
                m_SpaceObServer = lSpaceObServer;

                // The old timer is disposed before a new one starts, so only the countdown of the
                // current instance runs.
                m_LifeSpanTimer?.Dispose();
                m_LifeSpanTimer = new Timer(new TimerCallback(OnLifeSpanEnd), null, cMinLifeSpan, cInfinite);
                m_InstanceCreationTime = DateTime.Now;
            }
            else
            {
                // Reuse pushes expiry five minutes ahead: used at 10:00 and again at 10:04, the
                // object is dropped at 10:09 if nothing else calls.
                m_LifeSpanTimer.Change(cMinLifeSpan, cInfinite);
            }

            return m_SpaceObServer;
        }

        private static void OnLifeSpanEnd(object pState)
        {
            // Taking the same lock as GetSpaceObServerInstance keeps the expiry from clearing the
            // fields while a caller is creating or reusing the object.
            lock (typeof(SpaceObServerHelper))
            {
                m_SpaceObServer = null;
                m_LifeSpanTimer?.Dispose();
                m_LifeSpanTimer = null;
            }
        }

        /// <summary>
        /// A path without the first prefix comes back unchanged. Otherwise it is cut before the
        /// first '/' found after the second prefix's length, and only when the path also starts
        /// with the third prefix; in every other case the whole path is returned.
        /// </summary>
        private static string GetRootPath(string pPath)
        {
            int lMarker;

            if(!pPath.StartsWith(ReceiveBufferSizeDefinition.Ⴓ(25, 5, 109655629, pPath), StringComparison.OrdinalIgnoreCase))
            {
                return pPath;
            }
            else
            {
                lMarker = pPath.IndexOf('/', ReceiveBufferSizeDefinition.Ⴓ(31, 1, 109655625, pPath).Length);

                if(lMarker >= 0)
                {
                    if(pPath.StartsWith(ReceiveBufferSizeDefinition.Ⴓ(24, 8, 109655616, pPath), StringComparison.OrdinalIgnoreCase))
                    {
                        return pPath.Substring(0, lMarker);
                    }

                    return pPath;
                }
                else
                {
                    return pPath;
                }
            }
        }

        /// <summary>
        /// The COM indexer maps a root path to its id; a COMException, raised when the root cannot
        /// be resolved, becomes -1.
        /// </summary>
        private static int GetRootPathID(string pPath)
        {
            string lRootPath = GetRootPath(pPath);

            try
            {
                return GetSpaceObServerInstance()[lRootPath];
            }
            catch(COMException)
            {
                return -1;
            }
        }

        #endregion

        #region Public Methods

        public bool IsSpaceObServerInstalled
        {
            get
            {
                // Only checks that the ProgID resolves to a registered type; no COM object is
                // created.
                return Type.GetTypeFromProgID(EditSensorHttp.Ⴀ(1321249293, 1, 3)) != null;
            }
        }

        /// <summary>
        /// The reduced root path is registered with the given scan options, and the last COM
        /// argument is passed as null.
        /// </summary>
        public void AddRootToDatabase(string pPath, bool pFollowMountPoints, bool pTrackAlternateDataStreamsAndHardLinks, bool pCalculateMD5Checksums, int pPurgeInterval, bool pUseChangeJournal, string pExcludeFilter, string pObservingServer, string pDatabase)
        {
            string lRootPath = GetRootPath(pPath);

            ((IApplication)GetSpaceObServerInstance()).AddRootToDatabase(lRootPath, pFollowMountPoints, pTrackAlternateDataStreamsAndHardLinks, pCalculateMD5Checksums, pPurgeInterval, pUseChangeJournal, pExcludeFilter, pObservingServer, pDatabase, null);
        }

        /// <summary>
        /// Seven separate COM queries fill the result, one per information code; the sizes and
        /// counts pass true as the third argument and the dates pass false.
        /// </summary>
        public DirectoryInformation GetDirectoryInformation(int pFolderID)
        {
            object lData;
            int lInteger;
            long lLong;
            DateTime lValidDateTime;
            Application lSpaceObServer = GetSpaceObServerInstance();
            DirectoryInformation lDirInfo = new DirectoryInformation();

            lSpaceObServer.GetFolderInformation(pFolderID, (int)InformationType.Size, true, out lData);

            // Each value is read back through its text form, so a failed parse leaves the field at
            // its default instead of throwing.
            if(long.TryParse(lData.ToString(), out lLong))
            {
                lDirInfo.Size = lLong;
            }

            lSpaceObServer.GetFolderInformation(pFolderID, (int)InformationType.Allocated, true, out lData);
            
            if(long.TryParse(lData.ToString(), out lLong))
            {
                lDirInfo.AllocatedSize = lLong;
            }

            lSpaceObServer.GetFolderInformation(pFolderID, (int)InformationType.Files, true, out lData);

            if(int.TryParse(lData.ToString(), out lInteger))
            {
                lDirInfo.FileCount = lInteger;
            }

            lSpaceObServer.GetFolderInformation(pFolderID, (int)InformationType.Folders, true, out lData);

            if(int.TryParse(lData.ToString(), out lInteger))
            {
                lDirInfo.FolderCount = lInteger;
            }

            lSpaceObServer.GetFolderInformation(pFolderID, (int)InformationType.LastAccess, false, out lData);

            // DateTime.TryParse uses the current culture, so a date text that culture cannot read
            // leaves the field at DateTime.MinValue.
            if(DateTime.TryParse(lData.ToString(), out lValidDateTime))
            {
                lDirInfo.LastAccessTime = lValidDateTime;
            }

            lSpaceObServer.GetFolderInformation(pFolderID, (int)InformationType.LastChange, false, out lData);

            if(DateTime.TryParse(lData.ToString(), out lValidDateTime))
            {
                lDirInfo.LastWriteTime = lValidDateTime;
            }

            lSpaceObServer.GetFolderInformation(pFolderID, (int)InformationType.DateCreated, false, out lData);

            if(DateTime.TryParse(lData.ToString(), out lValidDateTime))
            {
                lDirInfo.CreationTime = lValidDateTime;
            }

            return lDirInfo;
        }

        public string GetLastScanTime(string pPath)
        {
            int pID = GetRootPathID(pPath);
            // The root property comes back as dynamic; returning it as string converts at run time
            // and throws if the value is not a string.
            dynamic pValue = GetSpaceObServerInstance().get_GetRootProperty(pID, ActionExecute.Ⴅ(null, 494602493, 2));

            return pValue;
        }

        public int GetRootFolderID()
        {
            return GetSpaceObServerInstance().RootFolderID;
        }

        public ScanState GetScanState(string pPath)
        {
            int lActionState;
            dynamic lResult;
            string lActionStateString;

            int pID = GetRootPathID(pPath);
            lResult = GetSpaceObServerInstance().get_GetRootProperty(pID, EditSensorHttp.Ⴀ(1321249341, 18, 6));

            // A missing property value maps to ScanState.Unknown rather than an error.
            if((lActionStateString = lResult) == null)
            {
                return ScanState.Unknown;
            }

            // State text maps to a code and the switch maps the code to ScanState; code 5 and any
            // unlisted code both give Unknown.
            var values = new Dictionary<string, int>
            {
                { ActionNotificationNetSend.Ⴈ(1675985118, 29, 5), 0 },
                { TotalGigabytesDefinition.Ⴈ(0, 1, 823743230), 1 },
                { XPathExtensionMethods.Ⴀ(null, 281416617, 7, pPath), 2 },
                { RegistrySettings.Ⴗ(typeof(WmiSession.m<>), 383477746, 6), 3 },
                { ReceiveBufferSizeDefinition.Ⴓ(2, 5, 109655945, pPath), 4 },
                { ActionNotificationNetSend.Ⴈ(1675985359, 11, 7), 5 }
            };

            if(values.TryGetValue(lActionStateString, out lActionState))
            {
                switch(lActionState)
                {
                    case 0:
                        return ScanState.InitalScanRunning;
                    case 1:
                        return ScanState.ErrorInLastScan;
                    case 2:
                        return ScanState.NotScannedYet;
                    case 3:
                        return ScanState.Scanned;
                    case 4:
                        return ScanState.UpdateScanRunning;
                    case 5:
                        return ScanState.Unknown;
                    default:
                        return ScanState.Unknown;
                }
            }

            // Text that is present but not in the table raises an exception whose message includes
            // that text.
            throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, RegistrySettings.Ⴗ(typeof(EvaluationHelper), 383477621, 4), lActionStateString));
        }

        public bool IsRootPathAvailable(string pPath)
        {
            // Relies on GetRootPathID turning a COMException into -1.
            return GetRootPathID(pPath) != -1;
        }

        public void ScheduleScan(string pPath, string pScanTime, int pInterval, string pFirstScanDate)
        {
            string lRootPath = GetRootPath(pPath);
            GetSpaceObServerInstance().ScheduleScan(lRootPath, pScanTime, pInterval, pFirstScanDate);
        }

        public void SetRootDirectory(string pDirectoryPath)
        {
            GetSpaceObServerInstance().RootDirectory = pDirectoryPath;
        }

        public void StartScan(string pPath)
        {
            string lRootPath = GetRootPath(pPath);
            GetSpaceObServerInstance().StartScan(lRootPath);
        }

        /// <summary>
        /// Does no work; a successful return shows only that the service channel answers.
        /// </summary>
        public void TestChannel()
        {
            return;
        }
        #endregion

        #region Helper Enums
        /// <summary>
        /// The numbers are cast to int and passed as the information code to GetFolderInformation,
        /// so entries must keep their values; only Size, Allocated, Files, Folders, LastChange,
        /// LastAccess and DateCreated are used here.
        /// </summary>
        private enum InformationType : sbyte
        {
            Name = 0,
            FullPath = 1,
            Size = 2,
            Allocated = 3,
            PercentOfParent = 4,
            Wasted = 5,
            CDDVDSize = 6,
            Files = 7,
            Folders = 8,
            LastChange = 9,
            LastAccess = 10,
            DateCreated = 11,
            Owner = 12,
            Attributes = 13,
            FileType = 14,
            Extension = 15,
            Path = 16,
            Compression = 17,
            Permissions = 18,
            DirLevel = 19,
            AvgerageFileSize = 20,
            FileVersion = 21,
            Error = 22,
            Annotation = 23,
            TitleOfScan = 24,
            CurrentDate = 25,
            Hardlinks = 26,
            AlternateDataStreams = 27,
            MD5Checksum = 28,
            FullUserName = 29,
            UserComment = 30,
            MSOfficeAuthor = 31,
            MSOfficeLastSaveDate = 32,
            SizeGrowth = 33,
            PercentSizeGrowth = 34,
            SizeGrowthLastWeek = 35,
            SizeGrowthLastMonth = 36,
            PathLength = 37,
            SHA256Checksum = 38,
            InheritedPermissions = 39,
            OwnPermissions = 40,
            LinkTarget = 41
        }
        #endregion
    }
}
