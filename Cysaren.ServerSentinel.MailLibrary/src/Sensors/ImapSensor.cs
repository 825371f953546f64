/*
 * Defines a sensor that connects to an IMAP server, optionally upgrades the connection with
 * STARTTLS and logs in. It then writes the status, total size, subscribed folders and quota
 * figures of one configured folder into ImapSensorData. The SSL/TLS choice is stored as two
 * persisted flags, which SslMode reads and writes as a single value. GetAllFolders opens its own
 * short connection to list folder names. In Check, a socket error on connect, a missing folder and
 * IMAP errors each become their own CheckResult. The client is disconnected in finally whenever it
 * is still connected.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net.Security;
using System.Runtime.Remoting.Messaging;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.MailLibrary.Properties;
using Cysaren.ServerSentinel.MailLibrary.SensorControls;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using log4net;
using LumiSoft.Net;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.TCP;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
    /// <summary>
    /// The sensor checks for availability of an IMAP server.
    /// </summary>
    [SentinelObject(Group = SensorGroupEnum.Mail, HelpUrl = "Sensors_ImapSensor.html")]
    [SensorEditor(typeof(EditSensorImap))]
    [JoinedSubclass(0, ExtendsType = typeof(NetworkAuthenticateSensor))]
    [Key(1, Column = "NetworkAuthenticateSensor_Id")]
    public class ImapSensor : NetworkAuthenticateSensor, IProvideInitialSetup
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImapSensor"/> class.
        /// </summary>
        public ImapSensor()
        {
            // Defaults for a new sensor: a host name taken from resources and the well-known IMAP4
            // port.
            RemoteHost = Properties.Resources.Pop3Sensor_localhost;
            RemotePort = WellKnownPorts.IMAP4;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Returns or sets the value whether handshake with the STARTTLS command is done.
        /// </summary>
        [Property]
        public virtual bool UseTLS { get; set; }

        /// <summary>
        /// Gets or sets if SSL is used while communicating with the server.
        /// </summary>
        [DefaultValue(SslMode.None)]
        public virtual SslMode SslMode
        {
            // UseSSL is checked first, so it wins when both flags are set. For example, UseSSL
            // true and UseTLS true reads as SSL.
            get
            {
                if (UseSSL)
                {
                    return SslMode.SSL;
                }
                if (UseTLS)
                {
                    return SslMode.TLS;
                }
                return SslMode.None;
            }
            set
            {
                // An unchanged value writes nothing. Otherwise both flags are rewritten, so at
                // most one stays true. Setting TLS gives UseSSL false and UseTLS true, and setting
                // None clears both.
                if (SslMode == value)
                {
                    return;
                }

                UseSSL = value == SslMode.SSL;
                UseTLS = value == SslMode.TLS;
            }
        }

        /// <summary>
        /// The display name key and the template engine source both use the cImapFolder constant.
        /// The 255 length here matches the truncation in the setter.
        /// </summary>
        [ImportantProperty]
        [Description("The folder that the sensor observes. If this value is not set, only some statistical information is retrieved.")]
        [LocalizedDescription(typeof(ImapSensor), "ImapFolder_Description")]
        [LocalizedDisplayName(typeof(ImapSensor), cImapFolder)]
        [Property(Length = 255)]
        [TemplateEngineSource(typeof(ImapSensor), cImapFolder, "Sensor")]
        [DefaultValue(null)]
        public virtual string ImapFolder
        {
            get { return m_ImapFolder; }
            set
            {
                // Cut to 255 characters so the value fits the mapped column length.
                m_ImapFolder = value.Truncate(255);
            }
        }

        /// <summary>
        /// Gets the list of the folders on the IMAP server.
        /// </summary>
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public virtual StringCollectionEx GetAllFolders
        {
            get
            {
                var folders = new StringCollectionEx();
              // Any IMAP or socket error below is swallowed, and the caller gets whatever names
              // were added before it, usually an empty list.
              using (IMAP_Client imapClient = new IMAP_Client())
              {
                try
                {
                  // Implicit SSL is chosen at connect time. STARTTLS can only follow an
                  // established plain connection, so it comes after Connect and before Login.
                  imapClient.Connect(RemoteHost, RemotePort, UseSSL);
                  if (UseTLS)
                  {
                    imapClient.StartTls();
                  }
                  imapClient.Login(Username, PasswordPlain);
                  var result = imapClient.GetFolders(null);
                  foreach (var imap_r_ProtocolSpecificResultInformation in result)
                  {
                    folders.Add(imap_r_ProtocolSpecificResultInformation.FolderName);
                  }
                }
                catch(IMAP_ClientException)
                {
                }
                catch(System.Net.Sockets.SocketException)
                {
                }
                finally
                {
                  if (imapClient.IsConnected)
                  {
                    imapClient.Disconnect();
                  }
                }
              }
              return folders;
            }
        }

        #endregion Properties

        #region IProvideInitialSetup Members

        /// <summary>
        /// Sets up the initial values for the instance of the implementing type.
        /// </summary>
        public virtual void SetupInitialValues()
        {
            // Gives a new sensor a folder from resources, so its first Check does not stop with
            // the no-folder error.
            ImapFolder = Properties.Resources.Pop3Sensor_INBOX;
        }

        #endregion IProvideInitialSetup Members

        /// <summary>
        /// The default rule fires once MessagesCountUnseen is 1 or more and runs the default mail
        /// action. The PropertyName string must match the ImapSensorData property that Check fills.
        /// </summary>
        public override Condition CreateDefaultCondition()
        {
            return new ConditionRelation
            {
                Name = Properties.Resources.CommonDefaultConditionNameIMAPSensor,
                Description = Properties.Resources.CommonDefaultConditionFor.FormatString(Name, GetType().Name),
                PropertyName = "MessagesCountUnseen",
                Operator = ConditionOperator.GreaterEqual,
                Value = "1",
                AssociatedActions = { DefaultConfiguration.DefaultMailAction }
            };
        }

        #region Sensor Overrides

        /// <summary>
        /// Creates the sensor data.
        /// </summary>
        /// <returns></returns>
        public override SensorData CreateSensorData()
        {
            return new ImapSensorData();
        }

        /// <summary>
        /// Checks the IMAP server and collects the information of the observed folder.
        /// </summary>
        /// <returns></returns>
        public override CheckResult Check()
        {
            // The sensor's data object is filled in place. CreateSensorData supplies
            // ImapSensorData for this sensor.
            var data = SensorData as ImapSensorData;

            using (var imapClient = new IMAP_Client())
            {
                try
                {
                    // Set before Connect, so the callback sees the certificate from both an SSL
                    // connect and a later STARTTLS upgrade.
                    imapClient.ValidateCertificateCallback = CertificateValidationCallback;
                    try
                    {
                        // Only socket errors here are reported as "server not reachable". IMAP
                        // errors during connect fall through to the outer catch.
                        imapClient.Connect(RemoteHost, RemotePort, UseSSL);
                    }
                    catch (System.Net.Sockets.SocketException)
                    {
                        return new CheckResult(string.Format(CultureInfo.CurrentCulture, Properties.Resources.ServerIsNotReachable, Properties.Resources.Pop3Sensor_Imap), SensorStatus.ERROR);
                    }

                    if (UseTLS)
                    {
                        imapClient.StartTls();
                    }

                    // Without assigned credentials the check goes on unauthenticated, and folder
                    // commands then depend on what the server allows anonymously.
                    if (NetworkCredentialsAssigned)
                    {
                        imapClient.Login(Username, PasswordPlain);
                    }

                    // The folder check comes after connect and login, so an unreachable server or
                    // a rejected login is reported before a missing folder.
                    if (string.IsNullOrEmpty(ImapFolder))
                    {
                        return new CheckResult(Properties.Resources.NoImapFolderHasBeenConfigured, SensorStatus.ERROR);
                    }

                    // grab the requested information
                    // e.g. INBOX/Test
                    var folderStatus = imapClient.FolderStatus(ImapFolder)[0]; // we know, that there is only one result
                    // Message and unseen counts come from the folder status response. The unseen
                    // count is what the default condition tests.
                    data.FolderMessages = folderStatus.MessagesCount;
                    data.MessagesCountUnseen = folderStatus.UnseenCount;

                    // The folder is examined (the read-only IMAP open) and fetched only when it
                    // holds messages, because GetMessages needs a selected folder. For example,
                    // two messages of 1200 and 3400 bytes give a MessagesTotalSize of 4600.
                    if (data.FolderMessages > 0)
                    {
                        imapClient.ExamineFolder(ImapFolder);
                        data.MessagesTotalSize = (long)imapClient.GetMessages().Sum(item => item.Size);
                    }

                    // Cleared first because names are appended. Each name ends with a newline, so
                    // folders "INBOX" and "Sent" give "INBOX", newline, "Sent", newline.
                    data.SubscribedFolders = string.Empty;
                    var imapLSubs = imapClient.GetSubscribedFolders(null);
                    foreach (var imapLSub in imapLSubs)
                    {
                        data.SubscribedFolders += imapLSub.FolderName + Environment.NewLine;
                    }

                    // Quota has its own try block. Here an IMAP error means the quota query
                    // failed, and it must not be reported as the general server error of the outer
                    // catch.
                    try
                    {
                        var imapQuotaResults = imapClient.GetFolderQuotaRoots(ImapFolder);

                        if (imapQuotaResults != null)
                        {
                            // Only a reply of exactly two responses is used: the first is read as
                            // the quota root and the second as the quota. Any other count leaves
                            // the quota fields untouched.
                            if (imapQuotaResults.Length == 2)
                            {
                                var imapQuotaRoot = imapQuotaResults[0] as IMAP_r_u_QuotaRoot;
                                var imapQuota = imapQuotaResults[1] as IMAP_r_u_Quota;
                                if (imapQuota != null)
                                {
                                    if (imapQuota.Entries.Length > 0)
                                    {
                                        // The first quota entry supplies current and maximum
                                        // storage. A second entry, when present, supplies only the
                                        // maximum message count.
                                        var quotaEntry = imapQuota.Entries[0];
                                        data.FolderStorage = quotaEntry.CurrentUsage;
                                        data.FolderMaxStorage = quotaEntry.MaxUsage;
                                    }

                                    if (imapQuota.Entries.Length == 2)
                                    {
                                        var imapQuotaEntry = imapQuota.Entries[1];
                                        data.FolderMaxMessages = imapQuotaEntry.MaxUsage;
                                    }
                                }
                                data.FolderQuotaRootName = imapQuotaRoot.QuotaRoots.Shrink(Environment.NewLine);
                            }
                        }
                    }
                    catch (IMAP_ClientException imapclientException)
                    {
                        // Logged at info level with the server's message. The folder figures
                        // written above stay in the data object.
                        cLogger.InfoFormat(Properties.Resources.ImapSensor_QuotaIsNotSupported, imapclientException.Message);
                        return new CheckResult(String.Empty, imapclientException);
                    }

                    // A default CheckResult is returned once every step above has run without an
                    // exception.
                    return new CheckResult();
                }
                catch (IMAP_ClientException imapClientException)
                {
                    // Catches IMAP errors from STARTTLS, login, folder status, examine, fetch or
                    // subscription listing, and reports the server's response text with ERROR
                    // status.
                    return new CheckResult(string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToCheck0ServerServerReturnsError,
                      Properties.Resources.Pop3Sensor_Imap, imapClientException.ResponseText), imapClientException, SensorStatus.ERROR);
                }
                finally
                {
                    // Runs after every early return as well, so no path leaves a connected client
                    // behind.
                    if (imapClient.IsConnected)
                    {
                        imapClient.Disconnect();
                    }
                }
            }
        }

        #endregion Sensor Overrides

        /// <summary>
        /// Shared key used for the localized display name and the template engine source of
        /// ImapFolder.
        /// </summary>
        private const string cImapFolder = "ImapFolder";

        /// <summary>
        /// Backing field for ImapFolder. It only holds values that have already been truncated to
        /// 255 characters.
        /// </summary>
        private string m_ImapFolder;

        #region Logging

        /// <summary>The logger instance for this class.</summary>
        private static readonly ILog cLogger = LogManager.GetLogger(typeof(ImapSensor));

        #endregion Logging
    }
}
