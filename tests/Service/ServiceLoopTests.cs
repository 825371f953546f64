/*
 * Exercises the service program's loop against a database provided by CoreDatabaseFixture. Some
 * tests call Program's Reload and SpawnIfDue directly on a dictionary of held sensors. Others
 * start the built program under mono in the fixture's directory, poll the database through fresh
 * NHibernate sessions until enough sensor data, action logs or notification items appear, then
 * stop it with SIGTERM. Sensors, conditions and actions are saved first, since the program reads
 * its sensors from the database. UpdateMigrationTests invokes the private configuration migration
 * on its own and checks where the SQLite database is recorded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.SystemService;
using Cysaren.Tests.Core;
using NHibernate;
using NHibernate.Linq;
using Xunit;

namespace Cysaren.Tests.Service
{
    public class ServiceLoopTests : IClassFixture<CoreDatabaseFixture>
    {
        private readonly CoreDatabaseFixture m_Fixture;

        public ServiceLoopTests(CoreDatabaseFixture pFixture)
        {
            m_Fixture = pFixture;
            // Runs before every test, as xUnit builds the class anew for each one.
            Program.StoreSensorData(m_Fixture.Instance);
        }

        private static bool WaitFor(Func<bool> pCondition, int pTenths = 200)
        {
            // Polls every 100 ms for up to pTenths tenths of a second (200, or 20 s, by default)
            // and then tests once more, so a condition met during the last sleep still counts.
            for (int i = 0; i < pTenths && !pCondition(); i++)
                Thread.Sleep(100);
            return pCondition();
        }

        private int Count<T>(Func<T, bool> pWhere)
        {
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                return lSession.Query<T>().ToList().Count(pWhere);
        }

        /// <summary>Saves an active file sensor on a missing file whose condition (status not OK) runs the action.</summary>
        private FileSensor SaveMissingFileSensor(string pName, ActionWriteToFile pAction)
        {
            // Status flag NOT_EQUAL OK: a file sensor on a path that is never created has a non-OK
            // status, so the condition holds and runs the action.
            var lCondition = new ConditionRelation { Name = "missing", PropertyName = "StatusFlag", Operator = ConditionOperator.NOT_EQUAL, Value = "OK" };
            // The action is saved before the condition that lists it, and the condition before the
            // sensor that lists it in Rules.
            lCondition.AssociatedActions.Add(m_Fixture.Save(pAction));
            m_Fixture.Save(lCondition);
            var lFile = new FileSensor { Name = pName, Active = true, ScanPath = Path.Combine(m_Fixture.Directory, "none.txt") };
            lFile.Rules.Add(lCondition);
            return m_Fixture.Save(lFile);
        }

        [Fact]
        public void DueSensorsAreCheckedTheirDataStoredAndTheirActionRunAndLogged()
        {
            var lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            // Accepts one connection and closes it, so the TCP sensor's check finds the port open.
            lListener.BeginAcceptTcpClient(pResult => lListener.EndAcceptTcpClient(pResult).Close(), null);
            string lOut = Path.Combine(m_Fixture.Directory, "action.txt");
            var lFile = SaveMissingFileSensor("missing file", new ActionWriteToFile { Name = "write", Active = true, FilePath = lOut });
            var lTcp = m_Fixture.Save(new TCPSensor { Name = "tcp", Active = true, RemoteIp = "127.0.0.1", RemotePort = ((IPEndPoint)lListener.LocalEndpoint).Port });

            var lHeld = new Dictionary<long, Sensor>();
            // Reload fills the dictionary with the sensors keyed by database id.
            Program.Reload(lHeld, WatchConfig.GetAllSensors());
            // Newly loaded sensors have not run yet, so both are due and SpawnIfDue starts their
            // checks and returns true.
            Assert.True(Program.SpawnIfDue(lHeld[lFile.Id]));
            Assert.True(Program.SpawnIfDue(lHeld[lTcp.Id]));

            Assert.True(WaitFor(() => File.Exists(lOut)));
            Assert.True(WaitFor(() => Count<ActionLog>(l => true) > 0));
            // Exactly one data row per sensor shows that each check stored its result once.
            Assert.True(WaitFor(() => Count<FileSensorData>(d => d.DataOrigin.Id == lFile.Id) == 1));
            Assert.True(WaitFor(() => Count<TCPSensorData>(d => d.DataOrigin.Id == lTcp.Id) == 1));
            lListener.Stop();

            // Checked just now: not due again before its interval has passed.
            Assert.True(WaitFor(() => !lHeld[lTcp.Id].Executing));
            Assert.False(Program.SpawnIfDue(lHeld[lTcp.Id]));
        }

        /// <summary>
        /// Runs the service program until the condition holds (a minute at most), then stops it with SIGTERM; true when it was
        /// still running then. Run as the program: this test host drops what ends the service's process (an exception escaping
        /// a finalizer, under its configuration's legacy unhandled-exception policy).
        /// </summary>
        private bool RunService(Func<bool> pUntil)
        {
            // The database carries the program's version, as one the program made does (the test process keeps the first it saw).
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                ApplicationSettings.SetDatabaseVersion(lSession, RegistrySettings.Version);
            // The program's own assembly runs under mono with the fixture's directory as its
            // working directory.
            using (Process lService = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\"") { UseShellExecute = false, WorkingDirectory = m_Fixture.Directory }))
            {
                try
                {
                    // Up to 600 tenths (60 s); ends early if the service exits or the condition
                    // holds.
                    WaitFor(() => lService.HasExited || pUntil(), 600);
                    // Computed before the finally block stops the service.
                    return !lService.HasExited;
                }
                finally
                {
                    if (!lService.HasExited)
                        Process.Start("kill", "-TERM " + lService.Id).WaitForExit();
                    lService.WaitForExit();
                }
            }
        }

        [Fact]
        public void ServiceGoesOnCheckingPastADatabaseSensor()
        {
            string lDb = Path.Combine(m_Fixture.Directory, "inventory.db");
            // Both sensors check every 5 s; two rows each means the loop went on past the database
            // sensor's check at least once.
            var lDatabase = m_Fixture.Save(new DatabaseSensor { Name = "inventory", Active = true, CheckIntervalMillis = 5000, ConnectionString = "Driver=SQLite3;Database=" + lDb + ";DBQ=" + lDb, SqlStatement = "select 42 as Free" });
            // Nothing in the test listens on port 9; rows are still expected.
            var lTcp = m_Fixture.Save(new TCPSensor { Name = "tcp", Active = true, CheckIntervalMillis = 5000, RemoteIp = "127.0.0.1", RemotePort = 9 });

            Func<bool> lBothCheckedTwice = () => Count<DatabaseSensorData>(x => x.DataOrigin.Id == lDatabase.Id) >= 2 && Count<TCPSensorData>(x => x.DataOrigin.Id == lTcp.Id) >= 2;

            // True means the service was still running when both were checked twice, rather than
            // having exited.
            Assert.True(RunService(lBothCheckedTwice));
            Assert.True(lBothCheckedTwice());
        }

        [Fact]
        public void SecondServiceRunOnTheDatabaseStoresTheResultOfEachCheck()
        {
            // Forty sensors with a one-hour interval, so within one run each is checked only at
            // the start.
            var lIds = Enumerable.Range(0, 40).Select(i => m_Fixture.Save(new TCPSensor { Name = "run " + i, Active = true, RemoteIp = "127.0.0.1", RemotePort = 9, CheckIntervalMillis = 3600000 }).Id).ToList();

            // Each run checks every sensor once, at its start, while the purges of that start run.
            RunService(() => Count<TCPSensorData>(d => lIds.Contains(d.DataOrigin.Id)) == lIds.Count);
            // The second run counts on top of the first: 80 rows in all.
            RunService(() => Count<TCPSensorData>(d => lIds.Contains(d.DataOrigin.Id)) == 2 * lIds.Count);
            // Exactly two rows per sensor: neither run skipped a sensor or stored one twice.
            Assert.All(lIds, pId => Assert.Equal(2, Count<TCPSensorData>(d => d.DataOrigin.Id == pId)));
        }

        [Fact]
        public void ServiceStoresTheNotificationItemThatAnActionHandsOn()
        {
            var lAction = new ActionWriteToFile { Name = "noted", Active = true, FilePath = Path.Combine(m_Fixture.Directory, "noted.txt") };
            SaveMissingFileSensor("noted file", lAction);
            // Matches the notification items of this action by its id, filtered in memory by
            // Count.
            Func<NotificationItemAction, bool> lOfTheAction = x => x.AssociatedAction.Id == lAction.Id;

            RunService(() => Count(lOfTheAction) > 0);
            Assert.True(Count(lOfTheAction) > 0);
        }

        [Fact]
        public void ReloadReplacesChangedSensorsAndDropsInactiveOnes()
        {
            // Both have the same ScanPath; only one of them is changed below.
            var lKept = m_Fixture.Save(new FileSensor { Name = "kept", Active = true, ScanPath = "/tmp" });
            var lChanged = m_Fixture.Save(new FileSensor { Name = "changed", Active = true, ScanPath = "/tmp" });
            var lHeld = new Dictionary<long, Sensor>();
            Program.Reload(lHeld, WatchConfig.GetAllSensors());
            Sensor lKeptBefore = lHeld[lKept.Id], lChangedBefore = lHeld[lChanged.Id];

            lChanged.Name = "changed again";
            m_Fixture.Save(lChanged);
            Program.Reload(lHeld, WatchConfig.GetAllSensors());
            // An unchanged sensor keeps its held instance; a changed one is replaced by a new
            // object.
            Assert.Same(lKeptBefore, lHeld[lKept.Id]);
            Assert.NotSame(lChangedBefore, lHeld[lChanged.Id]);

            lChanged.Active = false;
            m_Fixture.Save(lChanged);
            Program.Reload(lHeld, WatchConfig.GetAllSensors());
            // A deactivated sensor is removed from the held set.
            Assert.False(lHeld.ContainsKey(lChanged.Id));
        }
    }

    /// <summary>The start's update of an earlier installation (<see cref="UpdateMigration"/>).</summary>
    public class UpdateMigrationTests
    {
        /// <summary>The start's migration of a version-3.0 installation whose SQLite database lies beside its old configuration.</summary>
        [Fact]
        public void VersionThreeMigrationKeepsTheDatabaseBesideTheOldConfiguration()
        {
            // bin/Service under the base path plays the old installation's configuration folder,
            // with the database file beside it.
            string lOld = Path.Combine(ApplicationSettings.ApplicationBasePath, "bin", "Service"), lDb = Path.Combine(lOld, "sentinel.db");
            Directory.CreateDirectory(lOld);
            try
            {
                // The old configuration names the database by a bare file name.
                ConfigurationFactory.Save(Path.Combine(lOld, "Cysaren.ServerSentinel.Data.cfg.xml"), new ConfigurationSQLite { Filename = "sentinel.db" });
                File.WriteAllText(lDb, "data");
                // The private static migration is invoked by reflection with no arguments.
                typeof(UpdateMigration).GetMethod("MigrateDatabaseConfiguration", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

                Assert.True(File.Exists(lDb));
                // The new db.config must name the database by its full path in the old folder, and
                // the assert above shows the file is still there.
                Assert.Equal(lDb, ((ConfigurationSQLite)ConfigurationFactory.CreateConfigurator(Path.Combine(NHibernateUtils.ConfigurationPath, "db.config"))).Filename);
            }
            finally
            {
                // Removes the whole bin tree and the written db.config, so later runs start
                // without an old installation.
                Directory.Delete(Path.Combine(ApplicationSettings.ApplicationBasePath, "bin"), true);
                File.Delete(Path.Combine(NHibernateUtils.ConfigurationPath, "db.config"));
            }
        }
    }
}
