/*
 * The core's sensors (ServerSentinelCore) against local servers on 127.0.0.1: dnsmasq and an FTP server (servers.sh), an HTTP
 * listener in the test, local files and programs, SQLite through ODBC, and a watched directory started by the service.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Text.PatternMatching;
using Cysaren.ServerSentinel.SystemService;
using Cysaren.Tests.Core;
using LumiSoft.Net.DNS;
using NHibernate.Linq;
using Xunit;

namespace Cysaren.Tests.CoreSensors
{
    /// <summary>The DNS and FTP servers of servers.sh, started for these tests.</summary>
    public sealed class CoreSensorServers : IDisposable
    {
        /// <summary>
        /// Host is the loopback address both scripted servers are reached on: DNS sensors use it as
        /// their server and FTP sensors as their host, so every check in these tests stays on the
        /// local machine.
        /// </summary>
        public const string Host = "127.0.0.1";
        /// <summary>
        /// FTP sensors get this port from FtpSensor; the directory test swaps in port 1 to get a
        /// check whose connection fails.
        /// </summary>
        public const int FtpPort = 12021;
        /// <summary>
        /// The same directory is passed to both the start and the stop call of the script.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "sentinel-core-sensors");

        /// <summary>
        /// xUnit creates one instance per test class that declares IClassFixture of this type,
        /// before that class's first test, so the script's start runs once for CoreSensorTests and
        /// once for StoredFtpSensorTests.
        /// </summary>
        public CoreSensorServers()
        {
            ServerScript.Run("servers.sh", "start", m_Dir);
        }

        public void Dispose()
        {
            // Runs after the last test of the class that owns this fixture instance.
            ServerScript.Run("servers.sh", "stop", m_Dir);
        }
    }

    public class CoreSensorTests : IClassFixture<CoreSensorServers>
    {
        /// <summary>
        /// Each call makes a new directory under the temp path, named with a GUID in "N" form (32
        /// hex digits, no dashes), so tests never share files; nothing here deletes it.
        /// </summary>
        private static string NewDirectory()
        {
            string lDir = Path.Combine(Path.GetTempPath(), "CoreSensorTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(lDir);
            return lDir;
        }

        [Fact]
        public void DnsSensorAsksTheLocalServerFollowsAnAliasAndReportsAMissingName()
        {
            // SettingsInvalid is compared with SettingsStatus.Valid first, so a settings problem
            // fails here rather than as a confusing check result.
            var lSensor = new DNSSensor { ServerIps = CoreSensorServers.Host, QueryText = "www.test.lan", QueryType = DNS_QType.A };
            Assert.Equal(SettingsStatus.Valid, lSensor.SettingsInvalid);
            Assert.Equal(SensorStatus.OK, lSensor.Check().Status);
            var lData = (DNSSensorData)lSensor.SensorData;
            Assert.Equal(DNS_RCode.NO_ERROR, lData.DnsResponseCode);
            Assert.Contains("127.0.0.1", lData.Records);

            // The answer starts with the alias record, the address follows.
            lSensor.SensorData = null;
            // SensorData was set to null just above, so the cast and assertions below only pass on
            // data written by this second Check.
            lSensor.QueryText = "alias.test.lan";
            lSensor.Check();
            // The CheckResult of this Check is discarded; the status is read from the stored
            // SensorData's StatusFlag instead.
            Assert.Equal(SensorStatus.OK, lSensor.SensorData.StatusFlag);
            Assert.Contains("127.0.0.1", ((DNSSensorData)lSensor.SensorData).Records);

            lSensor.SensorData = null;
            lSensor.QueryText = "missing.test.lan";
            lSensor.Check();
            // NAME_ERROR is the DNS response code for a name that does not exist; the sensor keeps
            // it in its data and maps it to ERROR.
            Assert.Equal(DNS_RCode.NAME_ERROR, ((DNSSensorData)lSensor.SensorData).DnsResponseCode);
            Assert.Equal(SensorStatus.ERROR, lSensor.SensorData.StatusFlag);
        }

        /// <summary>
        /// The new() constraint lets one helper build any FTPSensor subclass with the same host,
        /// port and credentials; it is internal static so StoredFtpSensorTests reuses it.
        /// </summary>
        internal static T FtpSensor<T>(string pPath) where T : FTPSensor, new()
        {
            return new T { Host = CoreSensorServers.Host, Port = CoreSensorServers.FtpPort, Username = "sentinel", PasswordPlain = "secret", Path = pPath };
        }

        [Fact]
        public void FtpSizeSensorReadsAFileAndFailsOnAMissingOne()
        {
            FTPSizeSensor lSensor = FtpSensor<FTPSizeSensor>("/file.txt");
            CheckResult lResult = lSensor.Check();
            // Assert.True with lResult.Message prints the sensor's own message when the check is
            // not OK, which an enum comparison would not.
            Assert.True(lResult.Status == SensorStatus.OK, lResult.Message);
            // file.txt holds the two characters "42" (see the FTPFileSensor test), so its size is
            // 2 and its numeric content 42.
            Assert.Equal(2, lSensor.FTPSensorData.Size);
            Assert.Equal(42d, lSensor.FTPSensorData.ContentNumeric);

            lSensor = FtpSensor<FTPSizeSensor>("/missing.txt");
            // A missing file gives ERROR, unlike the failed connection and directory cases below,
            // which give WARNING.
            Assert.Equal(SensorStatus.ERROR, lSensor.Check().Status);
        }

        [Fact]
        public void FtpDirectorySensorSumsTheFilesBelowItsPath()
        {
            FTPDirectorySensor lSensor = FtpSensor<FTPDirectorySensor>("/sub");
            CheckResult lResult = lSensor.Check();
            Assert.True(lResult.Status == SensorStatus.OK, lResult.Message);
            // The sensor is left at its defaults here; the two files found below /sub add up to 8
            // bytes.
            Assert.Equal(8, lSensor.FTPSensorData.Size);
            Assert.Equal(2, lSensor.FTPSensorData.FileCount);

            lSensor = FtpSensor<FTPDirectorySensor>("/sub");
            // A connection to port 1 on this host is expected to fail, and the sensor reports that
            // as WARNING rather than ERROR.
            lSensor.Port = 1;
            Assert.Equal(SensorStatus.WARNING, lSensor.Check().Status);
        }

        [Fact]
        public void FtpDirectorySensorWithoutRecursiveLookupCountsOnlyTheFilesInItsPath()
        {
            FTPDirectorySensor lSensor = FtpSensor<FTPDirectorySensor>("/");
            // With recursion off, only the root's direct entries count: one file of 2 bytes and
            // one directory, whose contents add nothing.
            lSensor.RecursiveLookup = false;
            CheckResult lResult = lSensor.Check();
            Assert.True(lResult.Status == SensorStatus.OK, lResult.Message);
            Assert.Equal(2, lSensor.FTPSensorData.Size);
            Assert.Equal(1, lSensor.FTPSensorData.FileCount);
            Assert.Equal(1, lSensor.FTPSensorData.DirectoryCount);
        }

        [Fact]
        public void FtpFileSensorReadsAFileAndRefusesADirectory()
        {
            FTPFileSensor lSensor = FtpSensor<FTPFileSensor>("/file.txt");
            CheckResult lResult = lSensor.Check();
            Assert.True(lResult.Status == SensorStatus.OK, lResult.Message);
            Assert.Equal("42", ((FTPFileSensorData)lSensor.SensorData).Content);

            // An FTP file sensor pointed at a directory reports WARNING instead of content.
            lSensor = FtpSensor<FTPFileSensor>("/sub");
            Assert.Equal(SensorStatus.WARNING, lSensor.Check().Status);
        }

        /// <summary>Answers every request with 404 and a short page in the given character set, until disposed.</summary>
        private sealed class HttpServer : IDisposable
        {
            private readonly HttpListener m_Listener = new HttpListener();
            private readonly string m_Charset;

            /// <summary>
            /// The prefix is registered and the listener started before the thread is, so a request
            /// that arrives at once waits in the listener's queue; the background thread does not
            /// keep the test process alive.
            /// </summary>
            public HttpServer(int pPort, string pCharset)
            {
                m_Charset = pCharset;
                m_Listener.Prefixes.Add("http://127.0.0.1:" + pPort + "/");
                m_Listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            /// <summary>Whether the last request asked to keep its connection open.</summary>
            public bool KeepAlive { get; private set; }

            /// <summary>
            /// Each request gets a 404 whose body is always encoded as UTF-8, whatever charset the
            /// header names, so the "x-unknown" case still sends readable UTF-8 bytes. The loop
            /// ends only when Dispose closes the listener and GetContext throws one of the two
            /// caught exceptions.
            /// </summary>
            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext lContext = m_Listener.GetContext();
                        // Written on the serving thread and read by the test after Check has
                        // returned, so it holds the keep-alive flag of the sensor's request.
                        KeepAlive = lContext.Request.KeepAlive;
                        byte[] lBody = System.Text.Encoding.UTF8.GetBytes("<html>free: 17 GB</html>");
                        lContext.Response.StatusCode = 404;
                        lContext.Response.ContentType = "text/html; charset=" + m_Charset;
                        lContext.Response.OutputStream.Write(lBody, 0, lBody.Length);
                        // Close sends the response and ends it, so the sensor's read of the body
                        // completes.
                        lContext.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                    // stopped
                }
                catch (ObjectDisposedException)
                {
                    // stopped
                }
            }

            public void Dispose()
            {
                m_Listener.Close();
            }
        }

        // HTTP, XML, execute program and database: the good check stops on the hidden class-specifier prefix (README);
        // what the sensor reports a failure on runs.
        // A character set the runtime does not know: the page is read as UTF-8.
        [Theory]
        [InlineData("utf-8", false)]
        [InlineData("x-unknown", true)]
        public void HttpSensorReportsTheStatusOfAFailedRequest(string pCharset, bool pKeepAlive)
        {
            // The port is fixed; xUnit runs the cases of one class one after another, so the two
            // theory cases never hold it at the same time.
            using (var lServer = new HttpServer(12080, pCharset))
            {
                // Each InlineData row pairs a charset with a keep-alive setting, and the last
                // assertion checks that the server saw exactly that setting.
                var lSensor = new HttpSensor { URL = "http://127.0.0.1:12080/missing", ConnectionKeepAlive = pKeepAlive };
                // A 404 is an ERROR, yet the sensor still records the status code and the body, as
                // the next two assertions require.
                Assert.Equal(SensorStatus.ERROR, lSensor.Check().Status);
                Assert.Equal(HttpStatusCode.NotFound, ((HttpSensorData)lSensor.SensorData).HttpStatusCode);
                // Passes for the unknown charset only if the body is still decoded, in that case
                // as UTF-8.
                Assert.Contains("free: 17", ((HttpSensorData)lSensor.SensorData).Content);
                Assert.Equal(pKeepAlive, lServer.KeepAlive);
            }
        }

        [Fact]
        public void XmlSensorReportsAMalformedFile()
        {
            string lFile = Path.Combine(NewDirectory(), "status.xml");
            // The disk element is never closed, so the file is not well-formed XML.
            File.WriteAllText(lFile, "<status><disk free=\"17\"></status>");
            var lSensor = new XmlSensor { XmlPath = lFile };
            lSensor.XPaths.Add(new XPath("Free", "/status/disk/@free"));
            CheckResult lResult = lSensor.Check();
            // The parser's XmlException is handed back in CheckResult.Exception together with the
            // ERROR status.
            Assert.Equal(SensorStatus.ERROR, lResult.Status);
            Assert.IsType<System.Xml.XmlException>(lResult.Exception);
        }

        [Fact]
        public void ExecSensorReportsAProgramThatCannotStart()
        {
            // The file name points into a new, empty directory, so no such program exists to
            // start.
            var lSensor = new ExecSensor { Filename = Path.Combine(NewDirectory(), "missing-program") };
            CheckResult lResult = lSensor.Check();
            Assert.Equal(SensorStatus.ERROR, lResult.Status);
            Assert.IsType<Cysaren.DataModel.ExecutionException>(lResult.Exception);
        }

        [Fact]
        public void DatabaseSensorQueriesSQLiteThroughOdbcAndReportsAFailedQuery()
        {
            // OLE DB is not there under Mono: a connection string with DBQ goes to ODBC (Debian's SQLite ODBC driver).
            string lDb = Path.Combine(NewDirectory(), "data.db");
            // The table Missing does not exist in the new database file, so the query fails inside
            // the driver.
            var lSensor = new DatabaseSensor { ConnectionString = "Driver=SQLite3;Database=" + lDb + ";DBQ=" + lDb, SqlStatement = "select Free from Missing" };
            CheckResult lResult = lSensor.Check();
            Assert.Equal(SensorStatus.ERROR, lResult.Status);
            // Assert.IsType checks the exception is exactly OdbcException and returns it, so the
            // SQLite message can be checked in its Message.
            Assert.Contains("no such table: Missing", Assert.IsType<System.Data.Odbc.OdbcException>(lResult.Exception).Message);
        }

        [Fact]
        public void TcpSensorSendsItsCommandOnceAndKeepsTheAnswer()
        {
            // The server answers with all it received once the client went quiet for half a second.
            var lListener = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the operating system pick a free port, which the sensor reads back from
            // LocalEndpoint.
            lListener.Start();
            // The callback runs on a pool thread and serves one connection only.
            lListener.BeginAcceptTcpClient(pResult =>
            {
                using (TcpClient lClient = lListener.EndAcceptTcpClient(pResult))
                {
                    var lReceived = new MemoryStream();
                    var lBuffer = new byte[256];
                    // After 500 ms without data Receive throws SocketException, which ends the
                    // loop just as a return of 0 does when the client shuts down its sending side.
                    lClient.Client.ReceiveTimeout = 500;
                    try
                    {
                        for (int n; (n = lClient.Client.Receive(lBuffer)) > 0;)
                            lReceived.Write(lBuffer, 0, n);
                    }
                    catch (SocketException)
                    {
                        // quiet
                    }
                    // The server echoes everything it received, so a command sent twice would come
                    // back as "STATUS\r\nSTATUS\r\n" and fail the Response assertion.
                    lClient.Client.Send(lReceived.ToArray());
                }
            }, null);
            try
            {
                var lSensor = new TCPSensor { RemoteIp = "127.0.0.1", RemotePort = ((IPEndPoint)lListener.LocalEndpoint).Port, Command = "STATUS\r\n" };
                Assert.Equal(SensorStatus.OK, lSensor.Check().Status);
                Assert.Equal("STATUS\r\n", lSensor.TCPSensorData.Response);
            }
            finally
            {
                // Stopped in finally so the listener is closed even when an assertion fails.
                lListener.Stop();
            }
        }

        [Fact]
        public void IcmpSensorPingsTheLoopbackAndGivesUpOnAPeerThatNeverAnswersWhileCollectionsRun()
        {
            // Two samples 10 ms apart, both expected to be answered.
            var lSensor = new ICMPSensor { RemoteHost = "127.0.0.1", NumSamples = 2, IntermediateTime = 10 };
            Assert.Equal(SensorStatus.OK, lSensor.Check().Status);
            var lData = (ICMPSensorData)lSensor.SensorData;
            Assert.Equal(2, lData.AnswerPackages);

            // Every loopback address answers an echo, so the unanswered ping goes to a UDP peer that stays silent, while
            // collections interrupt the wait (under Mono each restarted a receive timeout).
            using (var lPeer = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            using (var lSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // The peer binds to a free loopback port and never reads or sends, so nothing
                // answers what is sent to it.
                lPeer.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                lSocket.Connect(lPeer.LocalEndPoint);
                // The statistics accumulators are passed by ref to PingHost, which needs variables
                // rather than values.
                long lMin = 0, lMax = 0, lSum = 0, lSquares = 0;
                Exception lError = null;
                var lPing = new Thread(() =>
                {
                    // PingHost runs on its own thread so the test can force collections while it
                    // waits; an exception is stored in lError, because one left unhandled on a
                    // thread would end the whole test process.
                    try { lSensor.PingHost(lData, lSocket, lPeer.LocalEndPoint, null, 3, ref lMin, ref lMax, ref lSum, ref lSquares); }
                    catch (Exception ex) { lError = ex; }
                });
                lPing.Start();
                // At most 40 rounds of 250 ms, 10 s in all, each forcing a collection; the loop
                // stops early once the ping thread has ended.
                for (int i = 0; i < 40 && lPing.IsAlive; i++)
                {
                    Thread.Sleep(250);
                    GC.Collect();
                }
                Assert.False(lPing.IsAlive, "the ping still waits for an answer after 10 s");
                Assert.Null(lError);
                // The single unanswered ping is counted as one lost package in the same data
                // object the first check filled.
                Assert.Equal(1, lData.LostPackages);
            }
        }
    }

    /// <summary>A sensor with credentials, stored, loaded as the service loads it and checked after that session closed.</summary>
    public class StoredFtpSensorTests : IClassFixture<CoreSensorServers>, IClassFixture<CoreDatabaseFixture>
    {
        private readonly CoreDatabaseFixture m_Fixture;

        /// <summary>
        /// xUnit passes the shared fixture instance to the constructor.
        /// </summary>
        public StoredFtpSensorTests(CoreDatabaseFixture pFixture)
        {
            m_Fixture = pFixture;
        }

        [Fact]
        public void FtpSizeSensorLoadedThroughGetAllSensorsReadsItsCredentials()
        {
            FTPSizeSensor lStored = CoreSensorTests.FtpSensor<FTPSizeSensor>("/file.txt");
            lStored.Name = "stored";
            lStored.Active = true;
            m_Fixture.Save(lStored);

            // Assert.Single requires exactly one loaded sensor with the saved sensor's Id, and
            // Assert.IsType requires that its type is exactly FTPSizeSensor, not a subclass.
            var lLoaded = Assert.IsType<FTPSizeSensor>(Assert.Single(WatchConfig.GetAllSensors(), x => x.Id == lStored.Id));
            lLoaded.Check();

            // A size of 2 can only come from a successful login with the credentials loaded
            // together with the sensor.
            Assert.Equal(2, lLoaded.FTPSensorData.Size);
        }

        [Fact]
        public void FtpFileSensorWithALongPasswordIsStoredEncryptedAndLogsInWhenLoaded()
        {
            // "secret" repeated 40 times gives a 240-character password.
            string lPassword = string.Concat(Enumerable.Repeat("secret", 40));
            var lStored = new FTPFileSensor { Name = "long", Active = true, Host = CoreSensorServers.Host, Port = CoreSensorServers.FtpPort, Username = "long", PasswordPlain = lPassword, Path = "/file.txt" };
            m_Fixture.Save(lStored);

            var lLoaded = Assert.IsType<FTPFileSensor>(Assert.Single(WatchConfig.GetAllSensors(), x => x.Id == lStored.Id));
            // The loaded Password must not equal the plain text, so the stored form is not the
            // password itself.
            Assert.NotEqual(lPassword, lLoaded.Password);
            CheckResult lResult = lLoaded.Check();
            Assert.True(lResult.Status == SensorStatus.OK, lResult.Message);
        }

        [Fact]
        public void FtpSizeSensorCheckedByTheServiceSumsSiblingFoldersAndItsStoredResultReadsBack()
        {
            // User "tree" with path /d; the assertions below expect 8 bytes in 2 files across 2
            // directories.
            var lStored = new FTPSizeSensor { Name = "tree", Active = true, Host = CoreSensorServers.Host, Port = CoreSensorServers.FtpPort, Username = "tree", PasswordPlain = "secret", Path = "/d" };
            m_Fixture.Save(lStored);

            // SaveSensorData may be raised on another thread; the blocking collection hands its
            // data to this thread, and TryTake waits up to 30 s for it.
            var lOffered = new BlockingCollection<SensorData>();
            EventHandler<Cysaren.DataModel.Utils.DataEventArgs<SensorData>> lHandler = (pSender, pArgs) => lOffered.Add(pArgs.Data);
            // Subscribed before Reload and SpawnIfDue so no data is missed, and removed in finally
            // so later tests do not add to this collection.
            m_Fixture.Instance.SaveSensorData += lHandler;
            var lHeld = new Dictionary<long, Sensor>();
            SensorData lData;
            try
            {
                // Reload fills lHeld with the loaded sensors keyed by Id, which the next line
                // indexes with the saved sensor's Id.
                Program.Reload(lHeld, WatchConfig.GetAllSensors());
                // SpawnIfDue must return true for this sensor, or no data would ever be offered.
                Assert.True(Program.SpawnIfDue(lHeld[lStored.Id]));
                Assert.True(lOffered.TryTake(out lData, TimeSpan.FromSeconds(30)));
            }
            finally
            {
                m_Fixture.Instance.SaveSensorData -= lHandler;
                // Reloading with an empty list undoes the first Reload even when an assertion
                // above failed.
                Program.Reload(lHeld, new List<Sensor>());
            }
            var lResult = Assert.IsType<FTPSizeSensorData>(lData);
            Assert.Equal(8, lResult.Size);
            Assert.Equal(2, lResult.FileCount);
            Assert.Equal(2, lResult.DirectoryCount);

            // Stored as the service stores it, then read as a list reads it: its lazy content after the session closed
            // (a folder has none; the service stores it empty).
            Sensor.PersistCheckResult(lData, false);
            FTPSizeSensorData lRead;
            // The session is disposed before Content is read, so the assertion shows Content is
            // readable without an open session.
            using (NHibernate.ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                lRead = lSession.Get<FTPSizeSensorData>(lData.Id);
            // IsNullOrEmpty accepts both null and "", so either stored form of a folder's empty
            // content passes.
            Assert.True(string.IsNullOrEmpty(lRead.Content));
        }
    }

    /// <summary>The file-system watcher, started as the service starts an event collector, on the runtime's own database.</summary>
    public class FileSystemSensorTests : IClassFixture<CoreDatabaseFixture>
    {
        private readonly CoreDatabaseFixture m_Fixture;

        public FileSystemSensorTests(CoreDatabaseFixture pFixture)
        {
            m_Fixture = pFixture;
        }

        [Fact]
        public void FileSystemSensorOffersTheCreationOfAMatchingFile()
        {
            // The watched directory sits inside the fixture's own directory.
            string lDir = Path.Combine(m_Fixture.Directory, "watched");
            Directory.CreateDirectory(lDir);
            // Only creation events on file names are watched, and the pattern added next limits
            // them to "*.log".
            var lSensor = new FileSystemSensor { Name = "watcher", Active = true, Path = lDir, TriggerOnCreate = true, NotifyFilters = NotifyFilters.FileName };
            lSensor.FilterPatterns.Add(new WildcardPattern { Pattern = "*.log" });
            // Saved and committed in its own transaction so the GetAllSensors call below finds the
            // sensor.
            using (NHibernate.ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            using (NHibernate.ITransaction lTransaction = lSession.BeginTransaction())
            {
                lSession.Save(lSensor);
                lTransaction.Commit();
            }

            var lOffered = new BlockingCollection<SensorData>();
            EventHandler<Cysaren.DataModel.Utils.DataEventArgs<SensorData>> lHandler = (pSender, pArgs) => lOffered.Add(pArgs.Data);
            m_Fixture.Instance.SaveSensorData += lHandler;
            var lHeld = new Dictionary<long, Sensor>();
            try
            {
                Program.Reload(lHeld, WatchConfig.GetAllSensors());
                // LifetimeInitialized must already be true, so the watcher is running before the
                // files below are written.
                Assert.True(lHeld[lSensor.Id].LifetimeInitialized);
                // The .txt file is written first; if it were offered, it would be taken first and
                // fail the type or path assertions.
                File.WriteAllText(Path.Combine(lDir, "skipped.txt"), "x");
                File.WriteAllText(Path.Combine(lDir, "new.log"), "x");

                SensorData lData;
                Assert.True(lOffered.TryTake(out lData, TimeSpan.FromSeconds(30)));
                var lEvent = Assert.IsType<FileSystemSensorData>(lData);
                Assert.Equal("Created", lEvent.Event);
                Assert.Equal(Path.Combine(lDir, "new.log"), lEvent.Path);
                // Nothing more may arrive within 2 s, so neither the .txt file nor any extra event
                // for new.log was offered.
                Assert.False(lOffered.TryTake(out lData, TimeSpan.FromSeconds(2)));
            }
            finally
            {
                m_Fixture.Instance.SaveSensorData -= lHandler;
                Program.Reload(lHeld, new List<Sensor>());
            }
        }
    }
}
