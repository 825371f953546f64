/*
 * Runs the core runtime's tests against a real database. The fixture writes a database
 * configuration to the file the runtime reads, creates the runtime with a new schema, and writes
 * the earlier file back when it is disposed. A static semaphore makes a second fixture wait until
 * the first is disposed. The plug-in variant copies a test assembly into the test directory before
 * the base constructor runs. The tests save sensors, conditions and actions through sessions of
 * the runtime's session factory, then check how they load back, evaluate conditions, count
 * statuses, notify listeners and behave when called from several threads at once.
 */
using System;
using System.IO;
using System.Linq;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Settings;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Libraries;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using NHibernate;
using Xunit;
using CoreApplicationSettings = Cysaren.ServerSentinel.Core.Configuration.ApplicationSettings;

namespace Cysaren.Tests.Core
{
    /// <summary>
    /// Brings the runtime up on a fresh SQLite database, or the given configuration (saved where WatchConfig reads it).
    /// WatchConfig is one per process: test classes using this fixture run one after the other.
    /// </summary>
    public class CoreDatabaseFixture : IDisposable
    {
        /// <summary>
        /// Taken in the constructor and given back only in Dispose, or in the constructor's catch.
        /// A second fixture's constructor therefore blocks in Wait until the first fixture is
        /// disposed, so the shared configuration file and runtime instance belong to one fixture at
        /// a time.
        /// </summary>
        private static readonly System.Threading.SemaphoreSlim sm_OneAtATime = new System.Threading.SemaphoreSlim(1);

        private readonly string m_ConfigFile;
        /// <summary>
        /// The configuration file's text from before the fixture wrote its own, or null if there
        /// was no file. Dispose writes this text back, or deletes the file when it is null.
        /// </summary>
        private readonly string m_SavedConfig;

        /// <summary>
        /// Passing null makes BringUp use a SQLite file in the fixture's new directory.
        /// </summary>
        public CoreDatabaseFixture() : this(null)
        {
        }

        protected CoreDatabaseFixture(DataModel.DbSettings.Configuration pConfiguration)
        {
            // Wait comes before the file is read, so the saved text is whatever the previous
            // fixture's Dispose left, never the configuration of a fixture that is still running.
            sm_OneAtATime.Wait();
            try
            {
                // The runtime reads its database settings from this file under ConfigurationPath;
                // the fixture overwrites it below, which is why its current text is kept first.
                m_ConfigFile = Path.Combine(NHibernateUtils.ConfigurationPath, "hibernate.cfg.xml");
                m_SavedConfig = File.Exists(m_ConfigFile) ? File.ReadAllText(m_ConfigFile) : null;
                BringUp(pConfiguration);
            }
            catch
            {
                // Dispose is never called on an object whose constructor threw, so the semaphore
                // must be released here; otherwise every later fixture would block in Wait for
                // good.
                sm_OneAtATime.Release();
                throw;
            }
        }

        private void BringUp(DataModel.DbSettings.Configuration pConfiguration)
        {
            // The GUID in its "N" form (32 hex digits without dashes) gives each fixture a
            // directory of its own, so databases and files of different fixtures never clash.
            Directory = Path.Combine(Path.GetTempPath(), "CoreRuntimeTests-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(Directory);

            // The mapping of the core is cached per assembly version: a mapping of an earlier build must not be used.
            string lMappings = Path.Combine(CoreApplicationSettings.CommonApplicationDataPath, "mappings");
            if (System.IO.Directory.Exists(lMappings))
                foreach (string lFile in System.IO.Directory.GetFiles(lMappings, "ServerSentinelCore_*"))
                    File.Delete(lFile);

            // When no configuration is given, the database is a SQLite file named sentinel.db in
            // the fixture's directory; the first test checks that the file exists.
            ConfigurationFactory.Save(m_ConfigFile, pConfiguration ?? new ConfigurationSQLite { Filename = Path.Combine(Directory, "sentinel.db") });

            WatchConfig.WatchConfigTestEnvironment = true;
            // SchemaOperation.Create builds the schema in the new database before any test saves
            // to it; WatchConfigTestEnvironment is set first, before the instance is created.
            Instance = WatchConfig.CreateInstance(null, SchemaOperation.Create, 1, false);
        }

        public string Directory { get; private set; }

        public WatchConfig Instance { get; private set; }

        /// <summary>Saves (or updates) the object in a session of its own.</summary>
        public T Save<T>(T pObject)
        {
            // SaveOrUpdate inserts an object without an identifier and updates one that has one.
            // Committing before returning means the Id is set and the row can be seen from
            // sessions opened later.
            using (ISession lSession = Instance.SessionFactory.OpenSession())
            using (ITransaction lTransaction = lSession.BeginTransaction())
            {
                lSession.SaveOrUpdate(pObject);
                lTransaction.Commit();
            }
            return pObject;
        }

        /// <summary>
        /// Sets up the GUI's model on this thread; the model set up before stops first, as its thread would go on taking
        /// the notification items out of the database of the tests that follow (the service's tests wait for them).
        /// </summary>
        public static void SetUpModel()
        {
            if (ConfiguredObjects.Instance != null)
                ConfiguredObjects.Instance.Stop();
            // The model is set up with the dispatcher of the calling thread, so it runs on the
            // thread that calls SetUpModel.
            ConfiguredObjects.InstanceSetup(System.Windows.Threading.Dispatcher.CurrentDispatcher);
        }

        public virtual void Dispose()
        {
            try
            {
                // The model is stopped before the configuration is restored, so its thread stops
                // reading this fixture's database before the runtime's configuration file points
                // elsewhere.
                if (ConfiguredObjects.Instance != null)
                    ConfiguredObjects.Instance.Stop();
                if (m_SavedConfig != null)
                    File.WriteAllText(m_ConfigFile, m_SavedConfig);
                else
                    File.Delete(m_ConfigFile);
            }
            finally
            {
                // Release sits in finally, so a failure while writing back or deleting the file
                // still lets the next fixture through.
                sm_OneAtATime.Release();
            }
        }
    }

    /// <summary>
    /// The runtime of a fresh SQLite database with the plug-in library of <typeparamref name="T"/> in its plug-in folder, as
    /// the service has it (the library's classes are mapped).
    /// </summary>
    public sealed class PluginDatabaseFixture<T> : CoreDatabaseFixture
    {
        /// <summary>
        /// The library's path in the test directory, under the file name of T's assembly. A static
        /// field of a generic class exists once per closed type, so each T has its own path.
        /// </summary>
        private static readonly string sm_Library = Path.Combine(Globals.TestDirectory, Path.GetFileName(typeof(T).Assembly.Location));

        /// <summary>
        /// CopyLibrary runs as the argument to the base constructor, so the assembly is already in
        /// the plug-in folder when BringUp creates the runtime and maps the library's classes. Its
        /// null result selects the default SQLite configuration.
        /// </summary>
        public PluginDatabaseFixture() : base(CopyLibrary())
        {
        }

        private static DataModel.DbSettings.Configuration CopyLibrary()
        {
            // The true argument overwrites a copy left by an earlier run instead of throwing.
            File.Copy(typeof(T).Assembly.Location, sm_Library, true);
            return null;
        }

        public override void Dispose()
        {
            // base.Dispose runs first: it stops the model, restores the configuration and releases
            // the semaphore. Only then is the copied library deleted.
            base.Dispose();
            File.Delete(sm_Library);
        }
    }

    /// <summary>
    /// All tests in this class share one fixture and so one database. Each test finds its own rows
    /// by the Id it saved or by a name no other test uses.
    /// </summary>
    public class CoreRuntimeTests : IClassFixture<CoreDatabaseFixture>
    {
        private readonly CoreDatabaseFixture m_Fixture;

        public CoreRuntimeTests(CoreDatabaseFixture pFixture)
        {
            m_Fixture = pFixture;
        }

        [Fact]
        public void CreateInstance_FreshDatabase_SavedSensorWithConditionAndActionLoadsBack()
        {
            // BringUp created the database file when the fixture was built, before any test ran.
            Assert.True(File.Exists(Path.Combine(m_Fixture.Directory, "sentinel.db")));
            Assert.NotNull(LibraryManager.LoadedLibraries);

            long lId;
            // Each object is saved before the one that refers to it: the action, then the
            // condition holding the action, then the sensor holding the condition.
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            using (ITransaction lTransaction = lSession.BeginTransaction())
            {
                var lAction = new ActionWriteToFile { Name = "write", FilePath = Path.Combine(m_Fixture.Directory, "out.txt") };
                lSession.Save(lAction);
                var lCondition = new ConditionRelation { Name = "not ok", PropertyName = "StatusFlag", Operator = ConditionOperator.NOT_EQUAL, Value = "OK" };
                lCondition.AssociatedActions.Add(lAction);
                lSession.Save(lCondition);
                var lSensor = new FileSensor { Name = "file" };
                lSensor.Rules.Add(lCondition);
                lSession.Save(lSensor);
                lTransaction.Commit();
                // The Id is read after Commit, by which time the insert has assigned it.
                lId = lSensor.Id;
            }

            // A second session starts with an empty first-level cache, so Get reads the rows from
            // the database instead of handing back the objects saved above.
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            {
                // Get goes through the base type Sensor, which shows that the stored row comes
                // back as its subclass FileSensor.
                Sensor lSensor = lSession.Get<Sensor>(lId);
                Assert.IsType<FileSensor>(lSensor);
                Condition lCondition = Assert.Single(lSensor.Rules);
                Assert.Equal("not ok", lCondition.Name);
                // The condition may come back as a lazy-loading proxy of the base class Condition.
                // Unproxy yields the real ConditionRelation, so the cast succeeds and Operator can
                // be read.
                Assert.Equal(ConditionOperator.NOT_EQUAL, ((ConditionRelation)lSession.GetSessionImplementation().PersistenceContext.Unproxy(lCondition)).Operator);
                Assert.IsType<ActionWriteToFile>(Assert.Single(lCondition.AssociatedActions));
            }
        }

        [Fact]
        public void GetAllSensors_StoredActionsWithoutPathOrAddress_LoadAsStored()
        {
            long lId;
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            using (ITransaction lTransaction = lSession.BeginTransaction())
            {
                // Neither action gets a FilePath or a Url; the test checks that loading does not
                // require them.
                var lWrite = new ActionWriteToFile { Name = "no path" };
                lSession.Save(lWrite);
                var lWeb = new ActionOpenWebsite { Name = "no address" };
                lSession.Save(lWeb);
                var lCondition = new ConditionRelation { Name = "not ok", PropertyName = "StatusFlag", Operator = ConditionOperator.NOT_EQUAL, Value = "OK" };
                lCondition.AssociatedActions.Add(lWrite);
                lCondition.AssociatedActions.Add(lWeb);
                lSession.Save(lCondition);
                var lSensor = new FileSensor { Name = "actions not set up", Active = true };
                lSensor.Rules.Add(lCondition);
                lSession.Save(lSensor);
                lTransaction.Commit();
                lId = lSensor.Id;
            }

            // GetAllSensors loads through the runtime rather than through a session of this test.
            // The indexes 0 and 1 expect the actions back in the order they were added to the
            // condition.
            Sensor lLoaded = Assert.Single(WatchConfig.GetAllSensors(), x => x.Id == lId);
            Condition lLoadedCondition = Assert.Single(lLoaded.Rules);
            Assert.Null(Assert.IsType<ActionWriteToFile>(lLoadedCondition.AssociatedActions[0]).FilePath);
            Assert.Null(Assert.IsType<ActionOpenWebsite>(lLoadedCondition.AssociatedActions[1]).Url);
        }

        [Fact]
        public void GetAllSensors_SpawnTask_MatchingConditionRunsItsActionAndOffersTheData()
        {
            string lWatched = Path.Combine(m_Fixture.Directory, "watched.txt");
            string lActionFile = Path.Combine(m_Fixture.Directory, "action.txt");
            // "hello world" is 11 bytes, above the condition's threshold of 3, so the condition
            // matches and its write action runs.
            File.WriteAllText(lWatched, "hello world");
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            using (ITransaction lTransaction = lSession.BeginTransaction())
            {
                var lAction = new ActionWriteToFile { Name = "write", FilePath = lActionFile, Active = true };
                lSession.Save(lAction);
                var lCondition = new ConditionRelation { Name = "bigger than 3 bytes", PropertyName = "Size", Operator = ConditionOperator.GREATER, Value = "3", Active = true };
                lCondition.AssociatedActions.Add(lAction);
                lSession.Save(lCondition);
                var lSensor = new FileSensor { Name = "watched", ScanPath = lWatched, Active = true };
                lSensor.Rules.Add(lCondition);
                lSession.Save(lSensor);
                lTransaction.Commit();
            }

            var lOffered = new System.Threading.ManualResetEventSlim();
            SensorData lData = null;
            // SpawnTask runs the check on another thread. The handler stores the offered data and
            // sets the event, which the test thread waits on.
            EventHandler<Cysaren.DataModel.Utils.DataEventArgs<SensorData>> lHandler = (pSender, pArgs) => { lData = pArgs.Data; lOffered.Set(); };
            m_Fixture.Instance.SaveSensorData += lHandler;
            try
            {
                Sensor lLoaded = Assert.Single(WatchConfig.GetAllSensors(), x => x.Name == "watched");
                lLoaded.SpawnTask();

                // Waits at most 30 seconds for the offer; if nothing is offered, the test fails
                // instead of hanging.
                Assert.True(lOffered.Wait(TimeSpan.FromSeconds(30)));
                // 11 is the byte length of the watched file's text.
                Assert.Equal(11, Assert.IsType<FileSensorData>(lData).Size);
                Assert.True(File.Exists(lActionFile));
            }
            finally
            {
                // Detached in finally so the handler cannot catch offers from later tests on the
                // shared instance.
                m_Fixture.Instance.SaveSensorData -= lHandler;
            }
        }

        [Fact]
        public void InstantiateByName_SensorGroupByItsFullName_CreatesTheGroup()
        {
            // The factory is given the full name, namespace included, and must create a
            // SensorGroup from it.
            Assert.IsType<SensorGroup>(WatchConfig.InstanceFactory.InstantiateByName(typeof(SensorGroup).FullName));
        }

        [Fact]
        public void TypeSettingsAvailableFor_SettingsStoredForOtherTypes_OnlyTheirTypesHaveSettings()
        {
            // One setting is stored for DirectorySensorData and one for FileSensorData.
            // FileSensorData must then report settings, and XmlSensorData, which has none stored,
            // must not.
            RegistrySettings.SaveColumnOrdering(typeof(DirectorySensorData), new[] { "Size" });
            RegistrySettings.SavePropertySeriesVisible(typeof(FileSensorData), "Size", false);
            try
            {
                Assert.True(RegistrySettings.TypeSettingsAvailableFor(typeof(FileSensorData)));
                Assert.False(RegistrySettings.TypeSettingsAvailableFor(typeof(XmlSensorData)));
            }
            finally
            {
                // Cleanup mirrors where the two settings were stored: the visibility setting in a
                // subkey named after the type's full name under RegistryDataOptions, and the
                // column ordering in a value named "column_" plus the type's full name. Removing
                // both means later runs start without them.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(Cysaren.ServerSentinel.Core.Settings.ApplicationSettings.RegistryDataOptions + typeof(FileSensorData).FullName);
                using (Microsoft.Win32.RegistryKey lOptions = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Cysaren.ServerSentinel.Core.Settings.ApplicationSettings.RegistryDataOptions, true))
                    lOptions.DeleteValue("column_" + typeof(DirectorySensorData).FullName);
            }
        }

        [Fact]
        public void ActiveState_StoredSensorSetInactive_IsSaved()
        {
            // Save commits the sensor so it has an Id. The test never saves again after setting
            // ActiveState, yet expects a new session to read Active as false.
            Sensor lSensor = m_Fixture.Save(new FileSensor { Name = "toggled", Active = true });

            lSensor.ActiveState = ActiveStates.Inactive;

            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                Assert.False(lSession.Get<Sensor>(lSensor.Id).Active);
        }

        [Fact]
        public void UserSettingsSave_RowChangedByAnotherWriter_KeepsTheChange()
        {
            // Two copies of the settings are loaded separately. The other copy is changed and
            // saved first, so the row has already changed by the time the first copy saves.
            UserSettings lSettings = UserSettings.LoadUserSettings(m_Fixture.Instance.SessionFactory, false, null);
            UserSettings lOther = UserSettings.LoadUserSettings(m_Fixture.Instance.SessionFactory, false, null);
            lOther.Recipient = "other@example.org";
            lOther.Save();

            lSettings.MailServer = "mail.example.org";
            // This save must go through even though the row changed under it. The reload must show
            // the same row (same Id) holding the mail server.
            lSettings.Save();

            UserSettings lStored = UserSettings.LoadUserSettings(m_Fixture.Instance.SessionFactory, false, null);
            Assert.Equal(lSettings.Id, lStored.Id);
            Assert.Equal("mail.example.org", lStored.MailServer);
        }

        /// <summary>
        /// Each row gives the operator, the value compared with the rate of 10 per second, and the
        /// expected result. RISING matches at 5 but not at 20; FALLING matches at 20; CHANGING does
        /// not match at 20 but matches at -5.
        /// </summary>
        [Theory]
        [InlineData(ConditionDerivationOperator.RISING, "5", true)]
        [InlineData(ConditionDerivationOperator.RISING, "20", false)]
        [InlineData(ConditionDerivationOperator.FALLING, "20", true)]
        [InlineData(ConditionDerivationOperator.CHANGING, "20", false)]
        [InlineData(ConditionDerivationOperator.CHANGING, "-5", true)]
        public void ConditionDerivation_RateOfPersistedData_ComparedWithValue(ConditionDerivationOperator pOperator, string pValue, bool pExpected)
        {
            // Size grows from 100 to 200 within 10 seconds: 10 per second.
            var lSensor = new FileSensor { Name = "derivation" };
            // Reading SensorData yields the sensor's current data object. Setting it to null and
            // reading again yields another one, so lFirst and lLast become two separate records of
            // the same sensor.
            var lFirst = (FileSensorData)lSensor.SensorData;
            lFirst.Size = 100;
            lFirst.CheckTime = new DateTime(2020, 1, 1, 12, 0, 0);
            lSensor.SensorData = null;
            var lLast = (FileSensorData)lSensor.SensorData;
            lLast.Size = 200;
            // Ten seconds separate the two checks, and Size grows by 100, which gives the rate of
            // 10 per second.
            lLast.CheckTime = new DateTime(2020, 1, 1, 12, 0, 10);
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            using (ITransaction lTransaction = lSession.BeginTransaction())
            {
                // The sensor is saved before its data records, which refer to it.
                lSession.Save(lSensor);
                lSession.Save(lFirst);
                lSession.Save(lLast);
                lTransaction.Commit();
            }

            var lCondition = new ConditionDerivation { PropertyName = "Size", Operator = pOperator, Value = pValue, CountDelta = 1 };

            // ActionRequired is evaluated against what was persisted; the sensor's current data is
            // the same lLast record.
            Assert.Equal(pExpected, lCondition.ActionRequired(lSensor, new ConditionEventArgs(lSensor)));
        }

        [Fact]
        public void ConditionRelation_ChangedOnDateTime_MatchesOnlyOnTheChange()
        {
            var lSensor = new FileSensor { Name = "changed" };
            // Only this older record, ten seconds before the current one, is saved; the current
            // data is never saved.
            SensorData lStored = lSensor.SensorData;
            lStored.CheckTime = new DateTime(2020, 1, 1, 12, 0, 0);
            lSensor.SensorData = null;
            lSensor.SensorData.CheckTime = new DateTime(2020, 1, 1, 12, 0, 10);
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            using (ITransaction lTransaction = lSession.BeginTransaction())
            {
                lSession.Save(lSensor);
                lSession.Save(lStored);
                lTransaction.Commit();
            }

            var lCondition = new ConditionRelation { PropertyName = "CheckTime", Operator = ConditionOperator.CHANGED };

            // The first call sees a CheckTime different from the stored one and matches. The
            // second call, with nothing changed, must not match again.
            Assert.True(lCondition.ActionRequired(lSensor, new ConditionEventArgs(lSensor)));
            Assert.False(lCondition.ActionRequired(lSensor, new ConditionEventArgs(lSensor)));
        }

        [Fact]
        public void CountCurrentStatus_DataStoredOutOfCheckTimeOrder_CountsSinceTheLatestOtherStatus()
        {
            // Stored: error 12:20, ok 12:30, then an older error of 12:00; now ok again: ok twice in a row.
            var lSensor = new FileSensor { Name = "status count" };
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            using (ITransaction lTransaction = lSession.BeginTransaction())
            {
                lSession.Save(lSensor);
                // Pairs of (minute, status) for the stored checks, deliberately saved out of
                // CheckTime order.
                foreach (var lCheck in new[] { (20, SensorStatus.ERROR), (30, SensorStatus.OK), (0, SensorStatus.ERROR) })
                {
                    // Each null assignment gives the sensor a new data object, which is saved with
                    // its check time and status.
                    lSensor.SensorData = null;
                    lSensor.SensorData.CheckTime = new DateTime(2020, 1, 1, 12, lCheck.Item1, 0);
                    lSensor.SensorData.StatusFlag = lCheck.Item2;
                    lSession.Save(lSensor.SensorData);
                }
                lTransaction.Commit();
            }
            // The current data stays unsaved and has status OK. By check time, the latest
            // different status is the error at minute 20; after it come the stored OK at minute 30
            // and the current OK, which makes "2". The error at minute 0 is older and does not
            // count.
            lSensor.SensorData = null;
            lSensor.SensorData.StatusFlag = SensorStatus.OK;

            // CountCurrentStatus returns the count as a string.
            Assert.Equal("2", lSensor.CountCurrentStatus);
        }

        [Fact]
        public void DetermineAvailability_SameSensorTypeOnSeveralThreads_AllAnswer()
        {
            var lSensor = m_Fixture.Save(new FileSensor { Name = "availability", Active = true });
            // The private static m_SensorDataDictionary of SensorHelper, reached by reflection.
            // The ?. allows for the dictionary not having been created yet.
            var lTypes = typeof(SensorHelper).GetField("m_SensorDataDictionary", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            for (int lRound = 0; lRound < 50; lRound++)
            {
                ((System.Collections.IDictionary)lTypes.GetValue(null))?.Clear();
                var lErrors = new System.Collections.Concurrent.ConcurrentBag<Exception>();
                // Each of the 8 threads opens its session and then waits at the barrier, so all
                // eight call DetermineAvailability at the same moment.
                using (var lStart = new System.Threading.Barrier(8))
                {
                    var lThreads = Enumerable.Range(0, 8).Select(i => new System.Threading.Thread(() =>
                    {
                        try
                        {
                            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                            {
                                lStart.SignalAndWait();
                                SensorHelper.DetermineAvailability(lSession, lSensor);
                            }
                        }
                        catch (Exception lException)
                        {
                            // An exception on a worker thread would not fail the test by itself,
                            // so each one is collected here and the bag is asserted empty after
                            // Join.
                            lErrors.Add(lException);
                        }
                    })).ToList();
                    lThreads.ForEach(t => t.Start());
                    lThreads.ForEach(t => t.Join());
                }
                Assert.Empty(lErrors);
            }
        }

        [Fact]
        public void SensorDataChangeNotification_ListenerReadsTheNewValue()
        {
            SensorData lData = new FileSensor { Name = "notified" }.SensorData;
            var lMessage = new SensorCheckExceptionMessage(new InvalidOperationException("failed"));
            string lStatus = null;
            SensorCheckExceptionMessage lRead = null;
            // The handler reads the properties back from inside PropertyChanged, so the asserts
            // fail if the event is raised before the new value is stored.
            lData.PropertyChanged += (s, e) => { lStatus = lData.Status; lRead = lData.CheckExceptionMessage; };

            lData.Status = "new status";
            Assert.Equal("new status", lStatus);
            lData.CheckExceptionMessage = lMessage;
            Assert.Same(lMessage, lRead);
        }
    }
}
