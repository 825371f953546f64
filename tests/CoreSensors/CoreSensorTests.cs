/*
 * The core's sensors (011) against local servers on 127.0.0.1: dnsmasq and an FTP server (servers.sh), an HTTP
 * listener in the test, local files and programs, SQLite through ODBC, and a watched directory started by the service.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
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
        public const string Host = "127.0.0.1";
        public const int FtpPort = 12021;
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "sentinel-core-sensors");

        public CoreSensorServers()
        {
            ServerScript.Run("servers.sh", "start", m_Dir);
        }

        public void Dispose()
        {
            ServerScript.Run("servers.sh", "stop", m_Dir);
        }
    }

    public class CoreSensorTests : IClassFixture<CoreSensorServers>
    {
        private static string NewDirectory()
        {
            string lDir = Path.Combine(Path.GetTempPath(), "CoreSensorTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(lDir);
            return lDir;
        }

        [Fact]
        public void DnsSensorAsksTheLocalServerAndReportsAMissingName()
        {
            var lSensor = new DNSSensor { ServerIps = CoreSensorServers.Host, QueryText = "www.test.lan", QueryType = DNS_QType.A };
            Assert.Equal(SettingsStatus.Valid, lSensor.SettingsInvalid);
            Assert.Equal(SensorStatus.OK, lSensor.Check().Status);
            var lData = (DNSSensorData)lSensor.SensorData;
            Assert.Equal(DNS_RCode.NO_ERROR, lData.DnsResponseCode);
            Assert.Contains("127.0.0.1", lData.Records);

            lSensor.SensorData = null;
            lSensor.QueryText = "missing.test.lan";
            lSensor.Check();
            Assert.Equal(DNS_RCode.NAME_ERROR, ((DNSSensorData)lSensor.SensorData).DnsResponseCode);
            Assert.Equal(SensorStatus.ERROR, lSensor.SensorData.StatusFlag);
        }

        private static T FtpSensor<T>(string pPath) where T : FTPSensor, new()
        {
            return new T { Host = CoreSensorServers.Host, Port = CoreSensorServers.FtpPort, Username = "sentinel", PasswordPlain = "secret", Path = pPath };
        }

        [Fact]
        public void FtpSizeSensorReadsAFileAndFailsOnAMissingOne()
        {
            FTPSizeSensor lSensor = FtpSensor<FTPSizeSensor>("/file.txt");
            CheckResult lResult = lSensor.Check();
            Assert.True(lResult.Status == SensorStatus.OK, lResult.Message);
            Assert.Equal(2, lSensor.FTPSensorData.Size);
            Assert.Equal(42d, lSensor.FTPSensorData.ContentNumeric);

            lSensor = FtpSensor<FTPSizeSensor>("/missing.txt");
            Assert.Equal(SensorStatus.ERROR, lSensor.Check().Status);
        }

        [Fact]
        public void FtpDirectorySensorSumsTheFilesBelowItsPath()
        {
            FTPDirectorySensor lSensor = FtpSensor<FTPDirectorySensor>("/sub");
            CheckResult lResult = lSensor.Check();
            Assert.True(lResult.Status == SensorStatus.OK, lResult.Message);
            Assert.Equal(8, lSensor.FTPSensorData.Size);
            Assert.Equal(2, lSensor.FTPSensorData.FileCount);

            lSensor = FtpSensor<FTPDirectorySensor>("/sub");
            lSensor.Port = 1;
            Assert.Equal(SensorStatus.WARNING, lSensor.Check().Status);
        }

        [Fact]
        public void FtpFileSensorReadsAFileAndRefusesADirectory()
        {
            FTPFileSensor lSensor = FtpSensor<FTPFileSensor>("/file.txt");
            CheckResult lResult = lSensor.Check();
            Assert.True(lResult.Status == SensorStatus.OK, lResult.Message);
            Assert.Equal("42", ((FTPFileSensorData)lSensor.SensorData).Content);

            lSensor = FtpSensor<FTPFileSensor>("/sub");
            Assert.Equal(SensorStatus.WARNING, lSensor.Check().Status);
        }

        /// <summary>Answers every request with 404 and a short page, until disposed.</summary>
        private sealed class HttpServer : IDisposable
        {
            private readonly HttpListener m_Listener = new HttpListener();

            public HttpServer(int pPort)
            {
                m_Listener.Prefixes.Add("http://127.0.0.1:" + pPort + "/");
                m_Listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext lContext = m_Listener.GetContext();
                        byte[] lBody = System.Text.Encoding.UTF8.GetBytes("<html>free: 17 GB</html>");
                        lContext.Response.StatusCode = 404;
                        lContext.Response.ContentType = "text/html; charset=utf-8";
                        lContext.Response.OutputStream.Write(lBody, 0, lBody.Length);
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
        [Fact]
        public void HttpSensorReportsTheStatusOfAFailedRequest()
        {
            using (new HttpServer(12080))
            {
                var lSensor = new HttpSensor { URL = "http://127.0.0.1:12080/missing" };
                Assert.Equal(SensorStatus.ERROR, lSensor.Check().Status);
                Assert.Equal(HttpStatusCode.NotFound, ((HttpSensorData)lSensor.SensorData).HttpStatusCode);
                Assert.Contains("free: 17", ((HttpSensorData)lSensor.SensorData).Content);
            }
        }

        [Fact]
        public void XmlSensorReportsAMalformedFile()
        {
            string lFile = Path.Combine(NewDirectory(), "status.xml");
            File.WriteAllText(lFile, "<status><disk free=\"17\"></status>");
            var lSensor = new XmlSensor { XmlPath = lFile };
            lSensor.XPaths.Add(new XPath("Free", "/status/disk/@free"));
            CheckResult lResult = lSensor.Check();
            Assert.Equal(SensorStatus.ERROR, lResult.Status);
            Assert.IsType<System.Xml.XmlException>(lResult.Exception);
        }

        [Fact]
        public void ExecSensorReportsAProgramThatCannotStart()
        {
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
            var lSensor = new DatabaseSensor { ConnectionString = "Driver=SQLite3;Database=" + lDb + ";DBQ=" + lDb, SqlStatement = "select Free from Missing" };
            CheckResult lResult = lSensor.Check();
            Assert.Equal(SensorStatus.ERROR, lResult.Status);
            Assert.Contains("no such table: Missing", Assert.IsType<System.Data.Odbc.OdbcException>(lResult.Exception).Message);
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
            string lDir = Path.Combine(m_Fixture.Directory, "watched");
            Directory.CreateDirectory(lDir);
            var lSensor = new FileSystemSensor { Name = "watcher", Active = true, Path = lDir, TriggerOnCreate = true, NotifyFilters = NotifyFilters.FileName };
            lSensor.FilterPatterns.Add(new WildcardPattern { Pattern = "*.log" });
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
                Assert.True(lHeld[lSensor.Id].LifetimeInitialized);
                File.WriteAllText(Path.Combine(lDir, "skipped.txt"), "x");
                File.WriteAllText(Path.Combine(lDir, "new.log"), "x");

                SensorData lData;
                Assert.True(lOffered.TryTake(out lData, TimeSpan.FromSeconds(30)));
                var lEvent = Assert.IsType<FileSystemSensorData>(lData);
                Assert.Equal("Created", lEvent.Event);
                Assert.Equal(Path.Combine(lDir, "new.log"), lEvent.Path);
                Assert.False(lOffered.TryTake(out lData, TimeSpan.FromSeconds(2)));
            }
            finally
            {
                m_Fixture.Instance.SaveSensorData -= lHandler;
                Program.Reload(lHeld, new List<Sensor>());
            }
        }
    }

    /// <summary>
    /// The service, started as the program, on the runtime's database with a database sensor (ODBC to SQLite) beside a TCP
    /// sensor. Run as the program: this test host only notes what ends the service's process (its configuration sets the
    /// legacy unhandled-exception policy, under which an exception escaping a finalizer is dropped).
    /// </summary>
    public class DatabaseSensorServiceTests : IClassFixture<CoreDatabaseFixture>
    {
        private readonly CoreDatabaseFixture m_Fixture;

        public DatabaseSensorServiceTests(CoreDatabaseFixture pFixture)
        {
            m_Fixture = pFixture;
        }

        private int Stored<T>(long pSensorId) where T : SensorData
        {
            using (NHibernate.ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                return lSession.Query<T>().ToList().Count(x => x.DataOrigin.Id == pSensorId);
        }

        /// <summary>What is stored so far; nothing while the service holds the database.</summary>
        private int StoredWhileServiceWrites<T>(long pSensorId) where T : SensorData
        {
            try
            {
                return Stored<T>(pSensorId);
            }
            catch (NHibernate.ADOException)
            {
                return 0;
            }
        }

        [Fact]
        public void ServiceGoesOnCheckingPastADatabaseSensor()
        {
            string lDb = Path.Combine(m_Fixture.Directory, "inventory.db");
            var lDatabase = m_Fixture.Save(new DatabaseSensor { Name = "inventory", Active = true, CheckIntervalMillis = 5000, ConnectionString = "Driver=SQLite3;Database=" + lDb + ";DBQ=" + lDb, SqlStatement = "select 42 as Free" });
            var lTcp = m_Fixture.Save(new TCPSensor { Name = "tcp", Active = true, CheckIntervalMillis = 5000, RemoteIp = "127.0.0.1", RemotePort = 9 });

            // The database carries the program's version, as one the program made does (the process keeps the first it saw).
            using (NHibernate.ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                Cysaren.ServerSentinel.Core.Configuration.ApplicationSettings.SetDatabaseVersion(lSession, Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Version);

            bool lRunning;
            using (Process lService = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\"") { UseShellExecute = false, WorkingDirectory = m_Fixture.Directory }))
            {
                for (int i = 0; i < 180 && !lService.HasExited && !(StoredWhileServiceWrites<DatabaseSensorData>(lDatabase.Id) >= 2 && StoredWhileServiceWrites<TCPSensorData>(lTcp.Id) >= 2); i++)
                    Thread.Sleep(500);
                lRunning = !lService.HasExited;
                if (lRunning)
                    lService.Kill();
                lService.WaitForExit();
            }

            Assert.True(lRunning);
            Assert.True(Stored<DatabaseSensorData>(lDatabase.Id) >= 2);
            Assert.True(Stored<TCPSensorData>(lTcp.Id) >= 2);
        }
    }
}
