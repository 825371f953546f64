/*
 * Checks a single file on an FTP server and records facts about it. Check connects, authenticating
 * only when a username is set, then lists Path and requires exactly one entry that is not a
 * directory. It stores that entry's size and modification time, downloads the file into memory as
 * text, and takes the extension from Path. Socket errors on connecting, FTP client errors on
 * listing, and unexpected listings become WARNING results. The constructor hooks a before-persist
 * handler that empties the downloaded content unless PersistContent is set.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Sensors;
using LumiSoft.Net.Mail;
using LumiSoft.Net.FTP;
using LumiSoft.Net.FTP.Client;
using LumiSoft.Net.IO;
using log4net;
using LumiSoft.Net.FTP.Server;
using Properties = Cysaren.ServerSentinel.Core.Properties;
using System.Xml.Serialization;

using NHibernate.Mapping.Attributes;
using nh=NHibernate.SqlTypes;

namespace Cysaren.DataModel.Sensors
{
    [SentinelObject(HelpUrl = "ftpfile.html")]
    [SensorEditor(typeof(sensorcontrols.EditSensorFTPFile))]
    [JoinedSubclass(ExtendsType = typeof(FTPSensor))]
    [Visibility(Visibility.None)]
    [Key(1, Column = "FTPSensor_Id")]
    public class FTPFileSensor : FTPSensor, IProvideInitialSetup
    {
        private const string cPropertyPersistContent = "PersistContent";
        /// <summary>
        /// Defaults to false, so by default the downloaded content is cleared before each persist.
        /// </summary>
        private bool m_PersistContent;

        [NHibernate.Mapping.Attributes.Property]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual bool PersistContent
        {
            get
            {
                return m_PersistContent;
            }
            set
            {
                m_PersistContent = value;
                OnPropertyChanged(cPropertyPersistContent);
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public virtual FTPFileSensorData FTPSensorData
        {
            // CreateSensorData supplies this type; the cast yields null if SensorData holds any
            // other type.
            get { return SensorData as FTPFileSensorData; }
        }

        public override SensorData CreateSensorData()
        {
            return new FTPFileSensorData();
        }

        public override CheckResult Check()
        {
            CheckResult lResult;
            FTP_ListItem[] lListItems;

            // The client is disposed on every return path, including each early WARNING result.
            using (FTP_Client lClient = new FTP_Client())
            {
                try
                {
                    lClient.Connect(Host, Port, UseSSL);
                    if (!string.IsNullOrEmpty(Username))
                    {
                        lClient.Authenticate(Username, PasswordPlain);
                    }

                    lClient.TransferMode = TransferMode;
                }
                catch (SocketException lException)
                {
                    // Only SocketException is caught here, so other exceptions from Connect or
                    // Authenticate propagate out of Check.
                    return new CheckResult(Properties.Resources.UnableToConnectToTheServer, lException, SensorStatus.WARNING);
                }

                lListItems = null;

                try
                {
                    // More than one entry is read as a directory: a folder listing three files
                    // gives Length 3 and the DirectoryIsSelected warning.
                    lListItems = lClient.GetList(Path);

                    if(lListItems == null)
                    {
                        return new CheckResult(Properties.Resources.FileNotFound, SensorStatus.WARNING);
                    }

                    if(lListItems.Length == 0)
                    {
                        return new CheckResult(Properties.Resources.FileNotFound, SensorStatus.WARNING);
                    }

                    if(lListItems.Length > 1)
                    {
                        return new CheckResult(Properties.Resources.DirectoryIsSelected, SensorStatus.WARNING);
                    }
                }
                catch(FTP_ClientException lFtpException)
                {
                    return new CheckResult(lFtpException.Message, lFtpException, SensorStatus.WARNING);
                }

                FTP_ListItem lListItem = lListItems[0];
                // A single listed entry can still be a directory, for example a folder holding
                // exactly one item, so the entry itself is also tested.
                if (lListItem.IsDir)
                {
                    return new CheckResult(Properties.Resources.DirectoryIsSelected, SensorStatus.WARNING);
                }

                // These are stored before the download, so they stay set even if GetFile later
                // throws.
                FTPSensorData.Size = lListItem.Size;
                FTPSensorData.LastModification = lListItem.Modified;

                // Initial capacity is 80*1024 = 81920 bytes.
                using(MemoryStreamEx lMemoryStream = new MemoryStreamEx(80*1024))
                {
                    using(StreamReader lReader = new StreamReader(lMemoryStream))
                    {
                        // This call is outside the FTP_ClientException handler, so download
                        // failures propagate to the caller of Check.
                        lClient.GetFile(Path, lMemoryStream);
                        //Need to set the position to the stream to 0!
                        lMemoryStream.Position = 0;
                        FTPSensorData.Content = lReader.ReadToEnd();

                        // The extension comes from the configured Path string, not from the
                        // server: "/pub/report.txt" gives ".txt".
                        FileInfo lFileInfo = new FileInfo(Path);
                        FTPSensorData.Extension = lFileInfo.Extension;
                    }
                }
            }

            return new CheckResult(SensorStatus.OK);
        }

        /// <summary>
        /// Username is left unset, so a new sensor connects without authenticating until
        /// credentials are entered.
        /// </summary>
        public virtual void SetupInitialValues()
        {
            Host = "ftp.example.com";
            Port = 21;
            Path = string.Empty;
            TransferMode = FTP_TransferMode.Active;
        }

        public FTPFileSensor()
        {
            // Registered once per instance, so every persist of this sensor runs the
            // content-clearing handler.
            BeforePersist += OnSensorBeforePersist;
        }

        private void OnSensorBeforePersist(object pSender, CheckEventArgs pArgs)
        {
            if(!PersistContent)
            {
                // This empties Content on the live sensor data object, so the in-memory copy is
                // lost too, not only the stored one.
                FTPSensorData.Content = string.Empty;
            }
        }

        [System.ComponentModel.Description("Migrates the database schema to the most current version")]
        public static void MigrateSchema(DbSettings.IConfigureNHibernate pIConfigureNHibernate, NHibernate.ISession pSession)
        {
            // Adds a Boolean PersistContent column to the FTPFileSensor table when it is missing,
            // so databases created before this property match the mapping.
            pIConfigureNHibernate.CreateIfNotExists(pSession, "PersistContent", "FTPFileSensor", new nh.SqlType(System.Data.DbType.Boolean));
        }
    }
}
