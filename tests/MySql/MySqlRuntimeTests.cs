/*
 * The runtime on the MySQL configuration (ServerSentinelCore's ConfigurationMySQL) against Debian's MariaDB on 127.0.0.1:13306
 * (tests/MySql/mariadb.sh): schema, a sensor with condition and action, a check's stored data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.SystemService;
using Cysaren.ServerSentinel.UsbLibrary.Sensors;
using Cysaren.Tests.Core;
using NHibernate;
using Xunit;

namespace Cysaren.Tests.MySql
{
    /// <summary>
    /// The runtime brought up on the MariaDB of mariadb.sh, started for these tests and stopped after them, with a
    /// plug-in library (USB, and SNMP for its traps) in its plug-in folder as the service has (their tables are added to the existing schema).
    /// </summary>
    public sealed class MariaDbFixture : CoreDatabaseFixture
    {
        /// <summary>
        /// A fixed temp directory for mariadb.sh; Dispose passes the same path to stop the server
        /// that Start started.
        /// </summary>
        private static readonly string sm_Dir = Path.Combine(Path.GetTempPath(), "sentinel-mariadb-tests");
        /// <summary>
        /// The USB plug-in assembly (the one holding ContactSensor) is copied under its own file
        /// name into Globals.TestDirectory. The next line does the same for the SNMP assembly.
        /// </summary>
        private static readonly string sm_Library = Path.Combine(Globals.TestDirectory, Path.GetFileName(typeof(ContactSensor).Assembly.Location));
        private static readonly string sm_SnmpLibrary = Path.Combine(Globals.TestDirectory, Path.GetFileName(typeof(Cysaren.ServerSentinel.NetworkLibrary.Sensors.SnmpTrapSensor).Assembly.Location));

        /// <summary>
        /// Start runs as the base-constructor argument, so the plug-in copies and the database
        /// server exist before CoreDatabaseFixture builds the instance.
        /// </summary>
        public MariaDbFixture() : base(Start())
        {
        }

        private static ConfigurationMySQL Start()
        {
            // Overwrite is on, so a copy left by an earlier run does not make File.Copy throw.
            File.Copy(typeof(ContactSensor).Assembly.Location, sm_Library, true);
            File.Copy(typeof(Cysaren.ServerSentinel.NetworkLibrary.Sensors.SnmpTrapSensor).Assembly.Location, sm_SnmpLibrary, true);
            // The script must exit with 0; any other code fails the fixture before a configuration
            // is returned.
            Assert.Equal(0, ServerScript.Run("mariadb.sh", "start", sm_Dir));
            return new ConfigurationMySQL { Server = "127.0.0.1", ServerPort = "13306", Database = "sentinel", Username = "sentinel", Password = "secret" };
        }

        /// <summary>
        /// The base is disposed first. The finally block still deletes the plug-in copies and stops
        /// the server if that throws, and it asserts the stop script's exit code.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
            }
            finally
            {
                File.Delete(sm_Library);
                File.Delete(sm_SnmpLibrary);
                Assert.Equal(0, ServerScript.Run("mariadb.sh", "stop", sm_Dir));
            }
        }
    }

    public class MySqlRuntimeTests : IClassFixture<MariaDbFixture>
    {
        private readonly MariaDbFixture m_Fixture;

        public MySqlRuntimeTests(MariaDbFixture pFixture)
        {
            m_Fixture = pFixture;
        }

        /// <summary>
        /// Saves an active write-to-file action, an active condition firing on Size &gt; 3 linked
        /// to it, and an active FileSensor with that rule, in that order. The saved sensor that
        /// m_Fixture.Save returns is the one whose Id callers read.
        /// </summary>
        private FileSensor SaveFileSensor(string pScanPath, string pActionFile)
        {
            var lAction = m_Fixture.Save(new ActionWriteToFile { Name = "write", FilePath = pActionFile, Active = true });
            var lCondition = new ConditionRelation { Name = "bigger than 3 bytes", PropertyName = "Size", Operator = ConditionOperator.GREATER, Value = "3", Active = true };
            lCondition.AssociatedActions.Add(lAction);
            m_Fixture.Save(lCondition);
            var lSensor = new FileSensor { Name = "file", ScanPath = pScanPath, Active = true };
            lSensor.Rules.Add(lCondition);
            return m_Fixture.Save(lSensor);
        }

        [Fact]
        public void CreateInstance_MySQL_SchemaIsCreatedAndASensorWithConditionAndActionLoadsBack()
        {
            // Confirms the fixture's instance runs on the MySQL configuration, so the rest of the
            // test exercises MariaDB.
            Assert.IsType<ConfigurationMySQL>(m_Fixture.Instance.HibernateConfigurator);
            long lId = SaveFileSensor("/tmp", "/tmp/out.txt").Id;

            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            {
                Sensor lSensor = lSession.Get<Sensor>(lId);
                Assert.Equal("/tmp", Assert.IsType<FileSensor>(lSensor).ScanPath);
                Condition lCondition = Assert.Single(lSensor.Rules);
                // The rule loaded from the collection can be a lazy proxy of the base Condition
                // type. Casting that proxy to ConditionRelation would fail, so it is unproxied
                // first.
                Assert.Equal(ConditionOperator.GREATER, ((ConditionRelation)lSession.GetSessionImplementation().PersistenceContext.Unproxy(lCondition)).Operator);
                Assert.Equal("/tmp/out.txt", Assert.IsType<ActionWriteToFile>(Assert.Single(lCondition.AssociatedActions)).FilePath);
            }
        }

        [Fact]
        public void SessionLock_HeldByOneThread_KeepsAnotherWaitingUntilReleased()
        {
            // The other thread only takes and releases the lock. It is started while this thread
            // holds the lock, so it must block.
            var lOther = new Thread(() => { using (m_Fixture.Instance.SessionAccess.Lock) { } });
            using (m_Fixture.Instance.SessionAccess.Lock)
            {
                lOther.Start();
                // After 500 ms the other thread must still be waiting. Once the using block
                // releases the lock, it must finish within 5 s.
                Assert.False(lOther.Join(500));
            }
            Assert.True(lOther.Join(5000));
        }

        [Fact]
        public void AlterTable_WidensAStringColumnToLongText()
        {
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            {
                // 1073741823 is 2^30 − 1. A string column widened to that length must be reported
                // by information_schema as longtext.
                m_Fixture.Instance.HibernateConfigurator.AlterTable(lSession, "Sensor", "Description", new NHibernate.SqlTypes.SqlType(System.Data.DbType.String, 1073741823));
                Assert.Equal("longtext", lSession.CreateSQLQuery("select DATA_TYPE from information_schema.COLUMNS where TABLE_SCHEMA = 'sentinel' and TABLE_NAME = 'Sensor' and COLUMN_NAME = 'Description'").UniqueResult<string>());
            }
        }

        [Fact]
        public void CheckOfADueSensor_RunsItsActionAndStoresItsData()
        {
            string lWatched = Path.Combine(m_Fixture.Directory, "watched.txt");
            string lActionFile = Path.Combine(m_Fixture.Directory, "action.txt");
            // "hello world" is 11 bytes, which is more than the 3 the condition checks for. The
            // check should therefore store Size 11 and run the action.
            File.WriteAllText(lWatched, "hello world");
            long lId = SaveFileSensor(lWatched, lActionFile).Id;
            Program.StoreSensorData(m_Fixture.Instance);

            var lHeld = new Dictionary<long, Sensor>();
            // Reload fills lHeld keyed by sensor Id, so the new sensor can be looked up by the Id
            // saved above. SpawnIfDue must report that it started the check.
            Program.Reload(lHeld, WatchConfig.GetAllSensors());
            Assert.True(Program.SpawnIfDue(lHeld[lId]));

            IList<object[]> lRows = null;
            // The check runs apart from this thread, so the test polls up to 200 times with 100 ms
            // sleeps, about 20 s. Each try opens a fresh session so cached results are not reused.
            for (int i = 0; i < 200 && (lRows == null || lRows.Count == 0); i++, Thread.Sleep(100))
                using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                    lRows = lSession.CreateSQLQuery("select Size, StatusFlag from FileSensorData where DataOrigin = :id")
                        .SetParameter("id", lId).List<object[]>();
            object[] lRow = Assert.Single(lRows);
            // Convert.ToInt64 accepts whatever integer type the provider returns for the Size
            // column.
            Assert.Equal(11L, Convert.ToInt64(lRow[0]));
            Assert.Equal("OK", lRow[1]);
            // The action file exists only if the condition fired and the action wrote it.
            Assert.True(File.Exists(lActionFile));
        }
    }
}
