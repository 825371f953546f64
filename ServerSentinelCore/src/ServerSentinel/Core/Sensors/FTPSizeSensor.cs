/*
 * Checks a path on an FTP server and records what it finds in the sensor's FTPSizeSensorData.
 * Check connects and optionally logs in, then lists the path. If the first listed entry is a file
 * whose name ends the path, the file is downloaded into memory and its size, modification time,
 * text, numeric value and extension are stored. Otherwise the directory tree is walked
 * recursively, totalling sizes, file and directory counts and the latest modification time. A
 * handler hooked up in the constructor clears the downloaded text before saving when running as a
 * service, unless PersistContent is set.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Properties;
using LumiSoft.Net.FTP;
using LumiSoft.Net.FTP.Client;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Core.Group;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    [SentinelObject(Group = SensorGroupEnum.Network, HelpUrl = "Sensors_FtpSensor.html")]
    [SensorEditor(typeof(DataModel.sensorcontrols.EditSensorFTPSize))]
    [JoinedSubclass(0, ExtendsType = typeof(FTPSensor))]
    [Key(1, Column = "FTPSensor_Id")]
    public class FTPSizeSensor : FTPSensor, IProvideInitialSetup
    {
        #region Consts

        /// <summary>
        /// Resource key shared by the display name, description and template source attributes of
        /// RecursiveLookup.
        /// </summary>
        private const string cRecursiveLookup = "RecursiveLookup";
        private const string cPropertyPersistContent = "PersistContent";

        #endregion

        #region Fields

        private bool m_PersistContent;
        /// <summary>
        /// New instances start with recursive lookup switched on.
        /// </summary>
        private bool m_RecursiveLookup = true;

        #endregion

        #region Properties

        /// <summary>
        /// Hidden from editors; OnSensorBeforePersist reads it to decide whether downloaded text is
        /// kept when saving.
        /// </summary>
        [Visibility(DataModel.Attributes.Visibility.None)]
        [Browsable(false)]
        [Property]
        public virtual bool PersistContent
        {
            get { return m_PersistContent; }
            set
            {
                m_PersistContent = value;
                // Raises a change notification, which the RecursiveLookup setter does not do.
                OnPropertyChanged("PersistContent");
            }
        }

        [LocalizedDisplayName(typeof(FTPSensor), cRecursiveLookup)]
        [LocalizedDescription(typeof(FTPSensor), cRecursiveLookup + "_Description")]
        [Property]
        [TemplateEngine.TemplateEngineSource(typeof(FTPSensor), cRecursiveLookup, TemplateEngine.SourceEnum.Sensor)]
        public virtual bool RecursiveLookup
        {
            get { return m_RecursiveLookup; }
            set { m_RecursiveLookup = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual FTPSizeSensorData FTPSensorData
        {
            // The methods below write through this property and assume SensorData is the
            // FTPSizeSensorData that CreateSensorData supplies.
            get { return SensorData as FTPSizeSensorData; }
        }

        #endregion

        #region Methods
        public override SensorData CreateSensorData()
        {
            return new FTPSizeSensorData();
        }

        /// <summary>
        /// Fills default connection values for a newly created sensor: port 21 and active transfer
        /// mode.
        /// </summary>
        public virtual void SetupInitialValues()
        {
            Host = "test.ucw.cz";
            Port = 21;
            Path = "/pub/Speedtest.txt";
            TransferMode = FTP_TransferMode.Active;
        }

        public override CheckResult Check()
        {
            CheckResult result;

            using (var client = new FTP_Client())
            {
                try
                {
                    // Connection and login share one try block, so a SocketException is reported
                    // as unable to connect and any FTP_ClientException in this phase, including
                    // one from Connect, is reported as invalid authentication.
                    client.Connect(Host, Port, UseSSL);

                    // With an empty user name no login is sent.
                    if (!string.IsNullOrEmpty(Username))
                        client.Authenticate(Username, PasswordPlain);

                    client.TransferMode = TransferMode;
                }
                catch (System.Net.Sockets.SocketException e)
                {
                    // Returning inside the using block still disposes the client.
                    return new CheckResult(Properties.Resources.UnableToConnectToTheServer, e, SensorStatus.ERROR);
                }
                catch (FTP_ClientException e)
                {
                    return new CheckResult(Properties.Resources.InvalidAuthentication, e, SensorStatus.ERROR);
                }

                try
                {
                    FTP_ListItem[] lFile = null;

                    // Empty or null listing means not found. Path "/pub/a.txt" listing "a.txt" as
                    // a file is a file check; a listing of "/pub" whose first entry is "a.txt"
                    // fails EndsWith and is treated as a directory.
                    if ((lFile = client.GetList(Path)) == null || lFile.Length == 0)
                        result = new CheckResult(Properties.Resources.FileOrDirectoryNotFound, SensorStatus.ERROR);
                    else if (lFile[0].IsFile && Path.EndsWith(lFile[0].Name, StringComparison.OrdinalIgnoreCase))
                        result = QueryFile(client, lFile[0]);
                    else
                        result = QueryDirectory(client);
                }
                catch (FTP_ClientException e)
                {
                    // Errors while listing or transferring carry the client's own message.
                    result = new CheckResult(e.Message, e, SensorStatus.ERROR);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies the aggregated totals into the sensor data; Content and Extension are left as
        /// they are.
        /// </summary>
        private void AssignValues(FTPDirectorySensorData pFolderSensorData)
        {
            FTPSensorData.Size = pFolderSensorData.Size;
            FTPSensorData.DirectoryCount = pFolderSensorData.DirectoryCount;
            FTPSensorData.FileCount = pFolderSensorData.FileCount;
            FTPSensorData.LastModification = pFolderSensorData.LastModification;
        }

        public FTPSizeSensor()
            : base()
        {
            // Subscribing here makes every instance apply the content rule before it is persisted.
            this.BeforePersist += OnSensorBeforePersist;
        }

        private void OnSensorBeforePersist(object pSender, CheckEventArgs pArgs)
        {
            // Only the text and its numeric form are cleared; size, counts and dates are still
            // saved.
            if (WatchConfig.IsService && !PersistContent)
            {
                FTPSensorData.Content = string.Empty;
                FTPSensorData.ContentNumeric = null;
            }
        }

        private CheckResult QueryFile(FTP_Client pClient, FTP_ListItem pFile)
        {
            double resultNum;

            FTPSensorData.Size = pFile.Size;
            FTPSensorData.LastModification = pFile.Modified;

            // The file is buffered in memory, starting with an 81920-byte capacity, and read back
            // as text through the reader.
            using (var stream = new LumiSoft.Net.IO.MemoryStreamEx(81920))
            {
                using (var reader = new StreamReader(stream))
                {
                    pClient.GetFile(Path, stream);

                    // Rewinding is needed because GetFile leaves the position at the end, where
                    // ReadToEnd would return nothing.
                    stream.Position = 0;

                    FTPSensorData.Content = reader.ReadToEnd();

                    // ContentNumeric is assigned only when the whole text parses as a number under
                    // the current culture, e.g. "42.5".
                    if (double.TryParse(FTPSensorData.Content, out resultNum))
                        FTPSensorData.ContentNumeric = resultNum;

                    // FileInfo is used only to take the extension from the remote path string,
                    // e.g. "/pub/a.txt" gives ".txt".
                    var lInfo = new FileInfo(Path);

                    FTPSensorData.Extension = lInfo.Extension;
                }
            }

            return new CheckResult(SensorStatus.OK);
        }

        private CheckResult QueryDirectory(FTP_Client pClient)
        {
            FTPDirectorySensorData lSensorData = GetDirectorySize(pClient, Path);

            AssignValues(lSensorData);

            return new CheckResult(SensorStatus.OK);
        }

        private delegate FTPDirectorySensorData GetSize(FTP_Client pClient, string pPath);

        /// <summary>
        /// Returns totals for pPath and everything below it; an empty path lists the current
        /// directory.
        /// </summary>
        private static FTPDirectorySensorData CalcluateSize(FTP_Client pClient, string pPath)
        {
            FTPDirectorySensorData result = new FTPDirectorySensorData();

            if (!string.IsNullOrEmpty(pPath))
            {
                try
                {
                    pClient.SetCurrentDir(pPath);
                }
                catch (FTP_ClientException e)
                {
                    // A 550 reply is logged and yields an empty result, so an inaccessible
                    // directory counts as zero; other errors go back to Check.
                    if (e.StatusCode == 550)
                    {
                        Sensor.logger.WarnFormat("FtpClient entered directory '{0}' can't be changed to '{1}' ({2})", pClient.GetCurrentDir(), pPath, e.Message);

                        return result;
                    }
                    throw;
                }
            }

            // Remembered because each recursive call ends by changing to the root.
            var lCurrentDir = pClient.GetCurrentDir();

            foreach (FTP_ListItem lItem in pClient.GetList())
                if (lItem.IsDir)
                {
                    result.DirectoryCount += 1;

                    // The entry name is relative, so it resolves against the directory just
                    // entered.
                    var lSubResult = CalcluateSize(pClient, lItem.Name);

                    // Returns to this level before the listing loop continues.
                    pClient.SetCurrentDir(lCurrentDir);

                    result.Copy(lSubResult);
                }
                else
                {
                    result.Size += lItem.Size;
                    result.FileCount += 1;

                    // Keeps the newest modification time seen among the files at this level.
                    if (lItem.Modified.CompareTo(result.LastModification) > 0)
                        result.LastModification = lItem.Modified;
                }

            // Ends at the root; each caller restores its own directory afterwards.
            pClient.SetCurrentDir("/");

            return result;
        }

        private static FTPDirectorySensorData GetDirectorySize(FTP_Client pClient, string pPath)
        {
            // Calling through the GetSize delegate gives the same result as calling CalcluateSize
            // directly.
            GetSize lSizeFn = (lClient, lPath) => CalcluateSize(lClient, lPath);

            return lSizeFn(pClient, pPath);
        }

        #endregion
    }
}
