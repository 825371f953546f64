/*
 * Tests mail delivery end to end. Check sends a test message through the configured SMTP server,
 * then watches the incoming server until that message shows up or IncomingMailServerTimeout
 * seconds pass. The SMTP side uses this class's own Smtp* properties, while the incoming side uses
 * the inherited RemoteHost, RemotePort, Username and PasswordPlain. The subject is unique per run;
 * CheckIMAPInbox or CheckPOP3Inbox, chosen by IncomingMailServerProtocol, finds the message by
 * that subject, deletes it and sets EmailArrived on the sensor data. Caught failures become ERROR
 * results, and Check copies the final status into SensorData.StatusFlag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.Net.LumiSoft;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using LumiSoft.Net;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.Mail;
using LumiSoft.Net.MIME;
using LumiSoft.Net.POP3.Client;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.MailLibrary.SensorControls;
using Cysaren.ServerSentinel.MailLibrary.Properties;

namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
    [SentinelObject(Group = SensorGroupEnum.Network, HelpUrl = "Sensors_MailFlowSensor.html")]
    [SensorEditor(typeof(MailFlowSensorEditor))]
    [JoinedSubclass(ExtendsType = typeof(NetworkAuthenticateSensor))]
    [NHibernate.Mapping.Attributes.Key(1, Column = "NetworkAuthenticateSensor_Id")]
    public class MailFlowSensor : NetworkAuthenticateSensor
    {
        #region Fields (private)

        private const string cSmtpHost = "SmtpHost";
        private const string cSmtpPort = "SmtpPort";
        private const string cSenderEmailAddress = "SenderEmailAddress";
        private const string cRecipientEmailAddress = "RecipientEmailAddress";
        private const string cIncomingMailServerProtocol = "IncomingMailServerProtocol";

        /// <summary>
        /// Starts as an empty array so SettingsHints never returns null. Each read of
        /// SettingsInvalid replaces it, so SettingsHints shows the hints from the last such read.
        /// </summary>
        private string[] m_SettingsHints = new string[] { };

        #endregion

        #region Constructors (public)

        /// <summary>
        /// The defaults pair implicit SSL with the SSL well-known ports for both SMTP and IMAP.
        /// Changing a mode later does not change these ports.
        /// </summary>
        public MailFlowSensor()
        {
            SmtpPort = WellKnownPorts.SMTP_SSL;
            SmtpSslMode = SslMode.SSL;
            RemotePort = WellKnownPorts.IMAP4_SSL;
            IncomingMailServerSslMode = SslMode.SSL;
            IncomingMailServerProtocol = InboxProtocol.IMAP;
            IncomingMailServerTimeout = 30;
        }
        #endregion

        #region Property Getter/Setter
   
        [Cysaren.TemplateEngine.TemplateEngineSource(typeof(MailFlowSensor), cIncomingMailServerProtocol, "Sensor")]
        [Cysaren.Utils.LocalizedDescription(typeof(MailFlowSensor), cIncomingMailServerProtocol + "_Description")]
        [Property]
        [Cysaren.Utils.LocalizedDisplayName(typeof(MailFlowSensor), cIncomingMailServerProtocol)]

        public virtual InboxProtocol IncomingMailServerProtocol { get; set; }

        [Property]
        public virtual SslMode IncomingMailServerSslMode { get; set; }

        [Property]
        public virtual int IncomingMailServerTimeout { get; set; }

        [Property]
        [LocalizedDisplayName(typeof(MailFlowSensor), cRecipientEmailAddress)]
        [ImportantProperty]
        [LocalizedDescription(typeof(MailFlowSensor), cRecipientEmailAddress + "_Description")]
        [TemplateEngineSource(typeof(MailFlowSensor), cRecipientEmailAddress, "Sensor")]
        public virtual string RecipientEmailAddress { get; set; }

        [Property(Length = 1024)]
        [LocalizedDisplayName(typeof(MailFlowSensor), cSenderEmailAddress)]
        [LocalizedDescription(typeof(MailFlowSensor), cSenderEmailAddress + "_Description")]
        [TemplateEngineSource(typeof(MailFlowSensor), cSenderEmailAddress, "Sensor")]
        public virtual string SenderEmailAddress { get; set; }

        public override IEnumerable<string> SettingsHints
        {
            get { return m_SettingsHints; }
        }

        public override SettingsStatus SettingsInvalid
        {
            get
            {
                SettingsStatus lSettingsStatus = SettingsStatus.OK;
                List<string> lSettingsHints = new List<string>();

                m_SettingsHints = lSettingsHints.ToArray();

                return lSettingsStatus;
            }
        }
        [ImportantProperty]
        [Property(Length = 255)]
        [LocalizedDescription(typeof (NetworkAuthenticateSensor), cSmtpHost + "_Description")]
        [LocalizedDisplayName(typeof (NetworkAuthenticateSensor), cSmtpHost)]
        [TemplateEngineSource(typeof (NetworkAuthenticateSensor), cSmtpHost, "Sensor")]
        public virtual string SmtpHost { get; set; }
       
        /// <summary>
        /// Cascade "all" makes NHibernate save, update and delete these credentials together with
        /// the sensor. Proxy laziness loads them only when they are first used.
        /// </summary>
        [Visibility(Visibility.PropertyEditorOnly)]
        [Browsable(false)]
        [ManyToOne(Name = "SmtpNetworkCredentials", ClassType = typeof (NetworkCredentials), Cascade = "all", Lazy = Laziness.Proxy)]
        protected virtual NetworkCredentials SmtpNetworkCredentials { get; set; }

        [Browsable(false)]
        public virtual string SmtpPassword
        {
            // The getters of the three Smtp credential properties return an empty string while no
            // credentials exist and never create them. The setters create the object on the first
            // write, so all three share one instance.
            get { return SmtpNetworkCredentials == null ? string.Empty : SmtpNetworkCredentials.PasswordEncrypted; }
            set
            {
                if (SmtpNetworkCredentials == null) SmtpNetworkCredentials = new NetworkCredentials();
                SmtpNetworkCredentials.PasswordEncrypted = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the plain password out of XML serialization. SmtpPassword, which carries
        /// the encrypted form, is not excluded.
        /// </summary>
        [XmlIgnore]
        [PasswordPropertyText(true)]
        public virtual string SmtpPasswordPlain
        {
            get { return SmtpNetworkCredentials == null ? string.Empty : SmtpNetworkCredentials.Password; }
            set
            {
                if (SmtpNetworkCredentials == null) SmtpNetworkCredentials = new NetworkCredentials();
                SmtpNetworkCredentials.Password = value;
            }
        }
        [TemplateEngineSource(typeof(NetworkAuthenticateSensor), cSmtpPort, "Sensor")]
        [LocalizedDisplayName(typeof(NetworkAuthenticateSensor), cSmtpPort)]
        [LocalizedDescription(typeof(NetworkAuthenticateSensor), cSmtpPort + "_Description")]
        [ImportantProperty]
        [Property]
        public virtual int SmtpPort { get; set; }

        [Property]
        public virtual SslMode SmtpSslMode { get; set; }

        public virtual string SmtpUsername
        {
            get { return SmtpNetworkCredentials == null ? string.Empty : SmtpNetworkCredentials.Username; }
            set
            {
                if (SmtpNetworkCredentials == null) SmtpNetworkCredentials = new NetworkCredentials();
                SmtpNetworkCredentials.Username = value;
            }
        }

        #endregion

        #region Methods (public)

        /// <summary>
        /// Check casts SensorData to MailFlowSensorData to set EmailArrived, so this must go on
        /// returning that type.
        /// </summary>
        public override SensorData CreateSensorData()
        {
            return new MailFlowSensorData();
        }

        public override CheckResult Check()
        {
            // The inbox check's result replaces this. It stays OK only if
            // IncomingMailServerProtocol matches neither case below.
            CheckResult lCheckResult = new CheckResult(SensorStatus.OK);

            // The new GUID makes the subject unique to this run, so a test mail left over from an
            // earlier check does not match.
            string lSubject = Resources.MailFlowSensor.Q + Guid.NewGuid();

            DateTime lSendTime = DateTime.Now;
            // Drops the fraction of a second: 10:15:07.640 becomes 10:15:07.000. Mail Date headers
            // carry whole seconds, so without this a message stamped in the same second as the
            // send would compare as earlier and be skipped by the POP3 check.
            lSendTime = lSendTime.AddTicks(-(lSendTime.Ticks%TimeSpan.TicksPerSecond));

            // Send Email
            try
            {
                // The mail is sent before any inbox connection is made. A send failure throws
                // straight to the catches below, so the inbox is never polled.
                SendMail(lSubject);

                // IMAP needs no send time because the server searches by subject. POP3 downloads
                // each message and filters it by Date and subject here.
                switch (IncomingMailServerProtocol)
                {
                    case InboxProtocol.IMAP:
                        lCheckResult = CheckIMAPInbox(lSubject);
                        break;
                    case InboxProtocol.POP3:
                        lCheckResult = CheckPOP3Inbox(lSubject, lSendTime);
                        break;
                }
            }

            catch (SendMailFailedException ex)
            {
                // Only the exception types caught here and in the inbox checks become ERROR
                // results. Any other exception leaves Check without setting StatusFlag.
                lCheckResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (LumiSoft.Net.SMTP.Client.SMTP_ClientException ex)
            {
                lCheckResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (IOException ex)
            {
                lCheckResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (SocketException ex)
            {
                lCheckResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (ArgumentException ex)
            {
                lCheckResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }

            // This runs for every result produced above, including the caught failures and the
            // inbox timeouts.
            SensorData.StatusFlag = lCheckResult.Status;
            return lCheckResult;
        }

        #endregion

        #region Methods (private)

        private void SendMail(string pSubject)
        {
            #region Validate recipient

            Mail_t_AddressList lRecipients = new Mail_t_AddressList();
            // The recipient is parsed into a mailbox list, which then replaces the message's To
            // field.
            lRecipients.Add(Mail_t_Mailbox.Parse(RecipientEmailAddress));

            #endregion

            using (Mail_Message lMail = JamSMTPClient.CreateMail_Message(pSubject, SenderEmailAddress, RecipientEmailAddress, false))
            {
                lMail.AddMailContent(string.Empty, string.Empty);
                lMail.To = lRecipients;

                // Each enabled template flag adds its own extra header to the test mail, and any
                // mix of the three may apply.
                if (Cysaren.ServerSentinel.Core.Configuration.Settings.Template.NoBackupHeader)
                    lMail.Header.Add(Resources.MailFlowSensor.D);
                if (Cysaren.ServerSentinel.Core.Configuration.Settings.Template.NoProcessHeader)
                    lMail.Header.Add(Resources.MailFlowSensor.U);
                if (Cysaren.ServerSentinel.Core.Configuration.Settings.Template.GeneratorHeader)
                    lMail.Header.Add(Resources.MailFlowSensor.N);

                // UseSSL and UseTLS both come from SmtpSslMode, so at most one is true. For
                // example, SslMode.TLS gives false and true, and SslMode.None gives false and
                // false.
                SendMailInfo lParameters = new SendMailInfo
                                               {
                                                   Mail = lMail,
                                                   Server = SmtpHost,
                                                   Port = SmtpPort,
                                                   Username = SmtpUsername,
                                                   Password = SmtpPasswordPlain,
                                                   UseAttempts = false,
                                                   UseSSL = SmtpSslMode == SslMode.SSL,
                                                   UseTLS = SmtpSslMode == SslMode.TLS,
                                                   CertificateValidationCallback = CertificateValidationCallback
                                               };

                JamSMTPClient.SendMail(lParameters);
            }
        }
        
        private CheckResult CheckIMAPInbox(string pSubject)
        {
            try
            {
                // The clock starts before Connect and Login, so time spent connecting counts
                // against the same timeout as waiting for the mail.
                DateTime lStartTime = DateTime.UtcNow;

                using(IMAP_Client lClient = new IMAP_Client())
                {
                    // The SSL flag is true only in SSL mode. In TLS mode the connection starts
                    // plain and StartTls upgrades it before Login, so the credentials are sent
                    // over the encrypted channel.
                    lClient.Connect(RemoteHost, RemotePort, IncomingMailServerSslMode == SslMode.SSL);

                    if (IncomingMailServerSslMode == SslMode.TLS)
                    {
                        lClient.StartTls();
                    }

                    lClient.Login(Username, PasswordPlain);

                    var lSearch = new IMAP_Search_Key_Subject(pSubject);

                    int[] lSearchUids;

                    while (true)
                    {
                        // Timeout expired
                        TimeSpan lTimeSpan = DateTime.UtcNow - lStartTime;
                        // With the default of 30 the limit is 30 000 ms. With a timeout of 0, any
                        // elapsed time above 0 ms fails before the first search.
                        if (lTimeSpan.TotalMilliseconds > IncomingMailServerTimeout * 1000)
                        {
                            return new CheckResult(Properties.Resources.EMailHasNotArrived, SensorStatus.ERROR);
                        }

                        // The folder is selected again on every pass so that the search sees
                        // messages delivered since the previous pass. The session stays open for
                        // the whole wait.
                        lClient.SelectFolder(Resources.MailFlowSensor.T);
                        // true asks for UIDs rather than sequence numbers. An IMAP SUBJECT search
                        // matches a substring, and the GUID in the subject limits matches to this
                        // run's mail.
                        lSearchUids = lClient.Search(true, null, lSearch);

                        if (lSearchUids.Any())
                            break;

                        // wait to next check
                        Thread.Sleep(500);
                    }

                    var lSeqSet = IMAP_t_SeqSet.Parse(lSearchUids[0].ToString());

                    // Only the first UID found is flagged. The UID flag on this call must agree
                    // with the search, which returned UIDs.
                    lClient.StoreMessageFlags(true, lSeqSet, IMAP_Flags_SetType.Add,
                                              new IMAP_t_MsgFlags(new[] {IMAP_t_MsgFlags.Deleted}));
                    // Expunge permanently removes every message marked Deleted in the selected
                    // folder, including any message that was already marked before this check.
                    lClient.Expunge();

                    (SensorData as MailFlowSensorData).EmailArrived = true;

                    return new CheckResult(SensorStatus.OK);
                }
            }
            catch (IMAP_ClientException ex)
            {
                // Only IMAP client errors are handled here. Socket and I/O errors pass up to
                // Check.
                return new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
        }

        private CheckResult CheckPOP3Inbox(string pSubject, DateTime pSendTime)
        {
             try
            {
                DateTime lStartTime = DateTime.UtcNow;

                // Unlike the IMAP loop, each pass opens a new session so that it sees the mailbox
                // afresh, including mail delivered since the last pass.
                do
                {
                    // Timeout expired
                    TimeSpan lTimeSpan = DateTime.UtcNow - lStartTime;
                    // This is the same limit as in the IMAP loop. The clock covers connecting,
                    // downloading and sleeping.
                    if (lTimeSpan.TotalMilliseconds > IncomingMailServerTimeout * 1000)
                    {
                        return new CheckResult(Properties.Resources.EMailHasNotArrived, SensorStatus.ERROR);
                    }

                    using (POP3_Client lClient = new POP3_Client())
                    {
                        // As with IMAP, only SSL mode encrypts from the start, and TLS mode
                        // upgrades the plain connection before Login.
                        lClient.Connect(RemoteHost, RemotePort, IncomingMailServerSslMode == SslMode.SSL);

                        if (IncomingMailServerSslMode == SslMode.TLS)
                        {
                            // CAPA must run before ExtendedCapabilities is read. If the list lacks
                            // the expected entry (compared ignoring case), the check fails instead
                            // of logging in over a plain connection.
                            lClient.Capa();

                            if (
                                lClient.ExtendedCapabilities.Contains(Resources.MailFlowSensor.B,
                                                                       StringComparer.OrdinalIgnoreCase))
                            {
                                lClient.Stls(null);
                            }
                            else
                            {
                                return new CheckResult(Properties.Resources.Pop3SensorNoSupportOfTLS, SensorStatus.ERROR);
                            }
                        }

                        lClient.Login(Username, PasswordPlain);

                        //Get POP3 messages ref list.
                        var lMessages = lClient.Messages.Cast<POP3_ClientMessage>().Reverse();

                        // Messages are walked newest first, so the most recent deliveries are
                        // examined first.
                        foreach(var lMessage in lMessages)
                        {
                            // Each message is downloaded in full and parsed. The using statement
                            // covers only the if that follows, so each parsed mail is disposed
                            // after its comparison, even on the return.
                            using (var mail = Mail_Message.ParseFromByte(lMessage.MessageToByte()))
                            
                            if(pSendTime <= mail.Date)
                            {
                                // The Date test skips anything sent before this run. The subject
                                // must then match exactly, ordinal and case-sensitive, so an older
                                // test mail with another GUID fails here.
                                if(string.Equals(mail.Subject, pSubject, StringComparison.Ordinal))
                                {
                                    // POP3 applies a deletion only when the session ends with
                                    // QUIT. Until then the message is only marked.
                                    lMessage.MarkForDeletion();

                                    (SensorData as MailFlowSensorData).EmailArrived = true;

                                    return new CheckResult(SensorStatus.OK);
                                }
                            }
                        }
                    }

                    // wait to next check
                    Thread.Sleep(500);
                } while (true);
            }
            catch (POP3_ClientException ex)
            {
                return new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (ArgumentException ex)
            {
                // Argument errors are caught here as well, so they return an ERROR result before
                // reaching Check's own handler.
                return new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
        }
        #endregion
    }
}
