/*
 * Keeps an FTP directory sensor that connects to an FTP server, lists one directory, and stores
 * totals for bytes, files, subdirectories and the newest file time. Check opens the connection,
 * logs in and sets the transfer mode, then picks the listing path from RecursiveLookup. With
 * recursion it goes through GetDirectorySize and the cached delegate into CalcluateSize, which
 * descends into every subdirectory. Each level's totals are merged through
 * FTPDirectorySensorData.Copy. AssignValues then writes the merged totals into the sensor's own
 * data object.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.sensorcontrols;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using LumiSoft.Net.FTP;
using LumiSoft.Net.FTP.Client;
using NHibernate.Mapping.Attributes;

namespace Cysaren.DataModel.Sensors
{
    [VisibilityAttribute(Visibility.None)]
    [JoinedSubclass(ExtendsType = typeof (FTPSensor))]
    [Key(1, Column = "FTPSensor_Id")]
    [SensorEditor(typeof (EditSensorFTPDirectory))]
    [SentinelObject(HelpUrl = "ftpdirectory.html")]
    public class FTPDirectorySensor : FTPSensor, IProvideInitialSetup
    {
        #region Types

        /// <summary>
        /// Has the shape of the two-argument CalcluateSize overload, so m_GetSize can wrap it.
        /// </summary>
        private delegate FTPDirectorySensorData GetSize(FTP_Client pClient, String pPath);

        #endregion

        #region Constants

        /// <summary>
        /// One key shared by the template engine and the localized name and description of
        /// RecursiveLookup; the resource lookup uses FTPSensor, not this class.
        /// </summary>
        private const string cRecursiveLookup = "RecursiveLookup";

        #endregion

        #region Member

        /// <summary>
        /// Static, so all instances share it; it stays null until the first GetDirectorySize call
        /// creates it.
        /// </summary>
        private static GetSize m_GetSize;
        /// <summary>
        /// New sensors descend into subdirectories unless this is switched off.
        /// </summary>
        private bool m_RecursiveLookup = true;

        #endregion

        #region Properties

        [Property]
        [TemplateEngineSource(typeof (FTPSensor), cRecursiveLookup, ContextSensor)]
        [LocalizedDisplayName(typeof (FTPSensor), cRecursiveLookup)]
        [LocalizedDescription(typeof (FTPSensor), cRecursiveLookup + cDescription)]
        public virtual Boolean RecursiveLookup
        {
            get { return m_RecursiveLookup; }
            set { m_RecursiveLookup = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public virtual FTPDirectorySensorData FTPSensorData
        {
            // The cast only succeeds while the inherited SensorData holds an
            // FTPDirectorySensorData, such as the one CreateSensorData returns.
            get { return (FTPDirectorySensorData)SensorData; }
        }

        #endregion

        #region ISensor Members

        public override SensorData CreateSensorData()
        {
            return new FTPDirectorySensorData();
        }

        #endregion
        #region IProvideInitialSetup Members

        /// <summary>
        /// An empty Path means Check lists whatever directory the server starts in, because
        /// CalcluateSize skips SetCurrentDir for empty paths; 21 is the standard FTP control port.
        /// </summary>
        public virtual void SetupInitialValues()
        {
            Host = "172.206.158.100";
            Port = 21;
            Path = "";
            TransferMode = FTP_TransferMode.Active;
        }

        #endregion
        #region Overrides Method

        /// <summary>
        /// Only socket errors from connect and login become a WARNING result; the listing and
        /// AssignValues run outside the try block.
        /// </summary>
        public override CheckResult Check()
        {
            CheckResult vResult;
            using (var vClient = new FTP_Client())
            {
                try
                {
                    vClient.Connect(Host, Port, UseSSL);

                    if (!String.IsNullOrEmpty(Username))
                    {
                        vClient.Authenticate(Username, PasswordPlain);
                    }
                    // The transfer mode is set after login and before any listing is requested on
                    // this connection.
                    vClient.TransferMode = TransferMode;
                }
                catch (System.Net.Sockets.SocketException vException)
                {
                    vResult = new CheckResult(Cysaren.ServerSentinel.Core.Properties.Resources.UnableToConnectToTheServer, vException, SensorStatus.WARNING);
                    return vResult;
                }
                // Example: a root with files of 100 and 50 bytes and one subdirectory holding a
                // 30-byte file gives Size 180, FileCount 3, DirectoryCount 1 when recursive, but
                // Size 150, FileCount 2, DirectoryCount 1 when not.
                FTPDirectorySensorData vSizeData = RecursiveLookup ? GetDirectorySize(vClient, Path) : CalcluateSize(vClient, Path, false);
                AssignValues(vSizeData);
                vResult = new CheckResult(SensorStatus.OK);
            }
            return vResult;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Overwrites all four values, so nothing from an earlier check is carried over.
        /// </summary>
        private void AssignValues(FTPDirectorySensorData pFolderSensorData)
        {
            FTPSensorData.Size = pFolderSensorData.Size;
            FTPSensorData.LastModification = pFolderSensorData.LastModification;
            FTPSensorData.DirectoryCount = pFolderSensorData.DirectoryCount;
            FTPSensorData.FileCount = pFolderSensorData.FileCount;
        }

        /// <summary>
        ///   Calculates the size of the files in the directory and returns the resulting size and count
        /// </summary>
        /// <param name = "pClient">FTPClient-Connection</param>
        /// <param name = "pPath">Path in which the files lies</param>
        /// <returns>FTPSensorData</returns>
        private static FTPDirectorySensorData CalcluateSize(FTP_Client pClient, String pPath)
        {
            return CalcluateSize(pClient, pPath, true);
        }

        /// <summary>
        /// Walks one directory listing at a time, adding file sizes and counts to a fresh result
        /// and merging each subdirectory's result into it. This works through the client's current
        /// directory, so the caller's directory changes.
        /// </summary>
        private static FTPDirectorySensorData CalcluateSize(FTP_Client pClient, String pPath, Boolean pRecursive)
        {
            FTPDirectorySensorData vData = new FTPDirectorySensorData();
            if (!String.IsNullOrEmpty(pPath))
            {
                pClient.SetCurrentDir(pPath);
            }
            FTP_ListItem[] vFiles = pClient.GetList();
            for (Int32 vPos = 0; vPos < vFiles.Length; vPos++)
            {
                FTP_ListItem vItem;
                vItem = vFiles[vPos];
                if (vItem.IsDir)
                {
                    // The subdirectory is counted before the recursion flag is checked, so a flat
                    // listing still reports its direct subdirectories.
                    vData.DirectoryCount += 1;
                    if (!pRecursive)
                    {
                        continue;
                    }
                    // The name is relative to the current directory, which this recursive call
                    // then changes into.
                    FTPDirectorySensorData vSubData = CalcluateSize(pClient, vItem.Name, true);
                    // Resets the client's current directory to the value from this call before the
                    // next entry in the parent listing is handled.
                    pClient.SetCurrentDir(FTIUErrorCorrection.IM("1"));
                    // Adds the subdirectory's totals and keeps the later of the two modification
                    // times.
                    vData.Copy(vSubData);
                }
                else
                {
                    vData.Size += vItem.Size;
                    vData.FileCount += 1;
                    // Keeps the newest file modification time seen in this directory.
                    if (vItem.Modified.CompareTo(vData.LastModification) > 0)
                    {
                        vData.LastModification = vItem.Modified;
                    }
                }
            }
            return vData;
        }

        private static FTPDirectorySensorData GetDirectorySize(FTP_Client pClient, String pPath)
        {
            // Builds the shared delegate lazily; it always calls the recursive overload.
            if (m_GetSize == null)
            {
                m_GetSize = (FTP_Client Client, String Path) => CalcluateSize(Client, Path);
            }
            GetSize vGetSizeDelegate = m_GetSize;
            return vGetSizeDelegate(pClient, pPath);
        }

        #endregion
    }
}
