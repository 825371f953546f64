/*
 * Integration tests for the mail sensors, run against local IMAP, POP3 and SMTP servers.
 * MailServers is the shared class fixture: it probes the ports over TCP and either reuses servers
 * that already answer or starts them with mailservers.sh, stopping only the ones it started. Each
 * test configures one sensor against those servers, calls Check and inspects the CheckResult. It
 * then casts SensorData to that sensor's own data type to assert on the values the check read. The
 * wrong-password tests assert the error outcome instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.MailLibrary.Sensors;
using LumiSoft.Net;
using Xunit;

namespace Cysaren.Tests.Mail
{
    /// <summary>
    /// The local mail servers of mailservers.sh (dovecot IMAP 11143 / POP3 11110, SMTP 11025; mailbox
    /// sentinel/secret); started here unless they already run.
    /// </summary>
    public sealed class MailServers : IDisposable
    {
        public const string Host = "127.0.0.1";
        public const string User = "sentinel";
        public const string Password = "secret";
        private readonly string m_Dir;

        public MailServers()
        {
            // Only the IMAP and SMTP ports are probed. When both answer, m_Dir stays null, and
            // Dispose reads that as "not started here" and leaves the servers running.
            if (Answers(11143) && Answers(11025))
                return;
            // A fixed temp directory is used, and the same path goes to both the start and the
            // stop call so the script acts on one server set.
            m_Dir = Path.Combine(Path.GetTempPath(), "sentinel-mail-tests");
            ServerScript.Run("mailservers.sh", "start", m_Dir);
        }

        /// <summary>
        /// Returns true when a TCP connection to Host on the port succeeds, closing the client at
        /// once. A SocketException, such as a refused connection, yields false; other exceptions
        /// propagate.
        /// </summary>
        private static bool Answers(int pPort)
        {
            try
            {
                using (var vClient = new TcpClient(Host, pPort))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            if (m_Dir == null)
                return;
            ServerScript.Run("mailservers.sh", "stop", m_Dir);
        }
    }

    public class MailSensorTests : IClassFixture<MailServers>
    {
        /// <summary>
        /// Builds a mail-flow sensor that sends through SMTP 11025 from sender@localhost to
        /// sentinel@localhost and reads the inbox as MailServers.User. IMAP selects port 11143, and
        /// any other protocol selects 11110. SSL is off on both sides.
        /// </summary>
        private static MailFlowSensor NewMailFlowSensor(InboxProtocol pProtocol, string pPassword)
        {
            return new MailFlowSensor
            {
                SmtpHost = MailServers.Host,
                SmtpPort = 11025,
                SmtpSslMode = SslMode.None,
                SenderEmailAddress = "sender@localhost",
                RecipientEmailAddress = "sentinel@localhost",
                RemoteHost = MailServers.Host,
                RemotePort = pProtocol == InboxProtocol.IMAP ? 11143 : 11110,
                IncomingMailServerProtocol = pProtocol,
                IncomingMailServerSslMode = SslMode.None,
                IncomingMailServerTimeout = 10,
                Username = MailServers.User,
                PasswordPlain = pPassword
            };
        }

        [Fact]
        public void MailFlowSensorFindsItsMailThroughImapAndPop3()
        {
            // Each protocol gets a fresh sensor. The protocol name prefixes the failure message,
            // so a failed assert shows which inbox path broke.
            foreach (InboxProtocol vProtocol in new[] { InboxProtocol.IMAP, InboxProtocol.POP3 })
            {
                MailFlowSensor vSensor = NewMailFlowSensor(vProtocol, MailServers.Password);
                CheckResult vResult = vSensor.Check();
                Assert.True(vResult.Status == SensorStatus.OK, vProtocol + ": " + vResult.Message);
                Assert.True(((MailFlowSensorData)vSensor.SensorData).EmailArrived);
            }
        }

        [Fact]
        public void MailFlowSensorFailsOnAWrongInboxPassword()
        {
            // Only the inbox password is wrong; SMTP sending is unchanged. The check must report
            // ERROR and EmailArrived must stay false.
            MailFlowSensor vSensor = NewMailFlowSensor(InboxProtocol.IMAP, "wrong");
            Assert.Equal(SensorStatus.ERROR, vSensor.Check().Status);
            Assert.False(((MailFlowSensorData)vSensor.SensorData).EmailArrived);
        }

        [Fact]
        public void ImapSensorReadsFolderAndQuota()
        {
            var vSensor = new ImapSensor { RemoteHost = MailServers.Host, RemotePort = 11143, Username = MailServers.User, PasswordPlain = MailServers.Password, ImapFolder = "INBOX" };
            CheckResult vResult = vSensor.Check();
            Assert.True(vResult.Status == SensorStatus.OK, vResult.Message);
            var vData = (ImapSensorData)vSensor.SensorData;
            // These expected quota values (10240 storage, 1000 messages, root "User quota") must
            // match the quota the test server is configured with.
            Assert.Equal(10240, vData.FolderMaxStorage);
            Assert.Equal(1000, vData.FolderMaxMessages);
            Assert.Equal("User quota", vData.FolderQuotaRootName);
        }

        [Fact]
        public void ImapSensorFailsOnAWrongPassword()
        {
            var vSensor = new ImapSensor { RemoteHost = MailServers.Host, RemotePort = 11143, Username = MailServers.User, PasswordPlain = "wrong", ImapFolder = "INBOX" };
            Assert.Equal(SensorStatus.ERROR, vSensor.Check().Status);
        }

        [Fact]
        public void Pop3SensorCountsTheMailbox()
        {
            var vSensor = new Pop3Sensor { RemoteHost = MailServers.Host, RemotePort = 11110, Username = MailServers.User, PasswordPlain = MailServers.Password };
            CheckResult vResult = vSensor.Check();
            Assert.True(vResult.Status == SensorStatus.OK, vResult.Message);
            var vData = (Pop3SensorData)vSensor.SensorData;
            Assert.Contains("ready", vData.GreetingsText);
            Assert.Contains("UIDL", vData.ExtendedCapabilities);
            // The count is only required to be non-negative, because the mail-flow tests deliver
            // into the same mailbox and the total depends on what ran before.
            Assert.True(vData.NumberOfMessagesTotal >= 0);
        }

        [Fact]
        public void Pop3SensorFailsOnAWrongPassword()
        {
            var vSensor = new Pop3Sensor { RemoteHost = MailServers.Host, RemotePort = 11110, Username = MailServers.User, PasswordPlain = "wrong" };
            Assert.Equal(SensorStatus.ERROR, vSensor.Check().Status);
        }

        [Fact]
        public void SmtpSensorReadsTheServerFeatures()
        {
            // UseAuthentication makes the check log in with the given credentials, so the SASL
            // methods and the password are exercised.
            var vSensor = new SmtpSensor { RemoteHost = MailServers.Host, RemotePort = 11025, UseAuthentication = true, Username = MailServers.User, PasswordPlain = MailServers.Password };
            CheckResult vResult = vSensor.Check();
            Assert.True(vResult.Status == SensorStatus.OK, vResult.Message);
            var vData = (SmtpSensorData)vSensor.SensorData;
            Assert.True(vData.EsmtpSupported);
            // 10485760 is 10 × 1024 × 1024, the size limit the test SMTP server advertises.
            Assert.Equal(10485760, vData.MaxAllowedMessageSize);
            Assert.Contains("PLAIN", vData.SaslAuthMethods);
        }

        [Fact]
        public void SmtpSensorFailsOnAWrongPassword()
        {
            var vSensor = new SmtpSensor { RemoteHost = MailServers.Host, RemotePort = 11025, UseAuthentication = true, Username = MailServers.User, PasswordPlain = "wrong" };
            CheckResult vResult = vSensor.Check();
            // Only "not OK" is asserted here, unlike the other wrong-password tests. The message
            // must carry 535, the SMTP reply code for rejected authentication.
            Assert.NotEqual(SensorStatus.OK, vResult.Status);
            Assert.Contains("535", vResult.Message);
        }
    }
}
