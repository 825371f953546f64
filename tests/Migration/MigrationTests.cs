/*
 * Tests the database migration and the database configuration control on the SQLite database of
 * CoreDatabaseFixture. The first test saves an action, a condition using it, a sensor with that
 * rule and its data, a group and an action log, all in the fixture's database. It then migrates to
 * a new SQLite file and reads each kind back through the target session factory. Finally it writes
 * the target as the hibernate config file and parses it back. The second test drives
 * UserControlDatabaseConfig to check SQLite validity when file creation is off.
 */
using System;
using System.IO;
using System.Linq;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Management;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.DatabaseMigration;
using Cysaren.ServerSentinel.GUI.UserControls;
using Cysaren.Tests.Core;
using NHibernate;
using Xunit;
using MigrationConfiguration = Cysaren.ServerSentinel.DatabaseMigration.Configuration;

namespace Cysaren.Tests.Migration
{
    public class MigrationTests : IClassFixture<CoreDatabaseFixture>
    {
        private readonly CoreDatabaseFixture m_Fixture;

        public MigrationTests(CoreDatabaseFixture pFixture)
        {
            m_Fixture = pFixture;
        }

        [Fact]
        public void StartMigration_SQLiteToNewSQLite_CopiesSensorsActionsGroupsDataAndLogs()
        {
            // All objects are committed in one transaction before the migration, so the source
            // file already holds them when the migration reads it.
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            using (ITransaction lTransaction = lSession.BeginTransaction())
            {
                var lAction = new ActionWriteToFile { Name = "write", FilePath = Path.Combine(m_Fixture.Directory, "out.txt") };
                lSession.Save(lAction);
                var lCondition = new ConditionRelation { Name = "big", PropertyName = "Size", Operator = ConditionOperator.GREATER, Value = "3" };
                lCondition.AssociatedActions.Add(lAction);
                lSession.Save(lCondition);
                var lSensor = new FileSensor { Name = "migrated" };
                lSensor.Rules.Add(lCondition);
                // A new FileSensor already carries a FileSensorData; it is filled here and saved
                // on its own after the sensor.
                var lData = (FileSensorData)lSensor.SensorData;
                lData.Size = 42;
                lData.CheckTime = new DateTime(2020, 1, 1, 12, 0, 0);
                lSession.Save(lSensor);
                lSession.Save(lData);
                lSession.Save(new SensorGroup { Name = "group" });
                lSession.Save(new ActionLog { SensorName = "migrated", ActionName = "write" });
                lTransaction.Commit();
            }

            // The source must be the file the fixture's session factory just wrote, sentinel.db in
            // the fixture directory. The target is a new file beside it.
            var lSource = new ConfigurationSQLite { Filename = Path.Combine(m_Fixture.Directory, "sentinel.db") };
            var lTarget = new ConfigurationSQLite { Filename = Path.Combine(m_Fixture.Directory, "target.db") };
            Cysaren.ServerSentinel.DatabaseMigration.Migration.StartMigration(lSource, lTarget, false);

            // Reads go through the migration configuration's target session factory, not the
            // fixture's, so they see only what was copied.
            using (ISession lSession = MigrationConfiguration.SessionFactoryTarget.OpenSession())
            {
                Sensor lSensor = Assert.Single(lSession.GetSensors(), x => x.Name == "migrated");
                Assert.Equal("big", Assert.Single(lSensor.Rules).Name);
                // The data is queried by the FileSensorData entity name. Exactly one row must
                // exist, and its Size of 42 must have survived the copy.
                Assert.Equal(42, Assert.IsAssignableFrom<FileSensorData>(Assert.Single(lSession.QueryOver<SensorData>(typeof(FileSensorData).FullName).List())).Size);
                Assert.Contains(lSession.GetGroups(), x => x.Name == "group");
                Assert.Contains(lSession.GetActionLogs(), x => x.SensorName == "migrated");
                Assert.Contains(lSession.GetActions(), x => x.Name == "write");
            }

            // The wizard saves the target as the configuration the runtime reads.
            string lConfigFile = Path.Combine(m_Fixture.Directory, "hibernate.cfg.xml");
            MigrationConfiguration.Save(lConfigFile, lTarget);
            // Round trip: parsing the saved file must yield a ConfigurationSQLite with the same
            // Filename as the target.
            Assert.Equal(lTarget.Filename, Assert.IsType<ConfigurationSQLite>(ConfigurationFactory.CreateConfigurator(lConfigFile)).Filename);
        }

        [Fact]
        public void DatabaseConfig_SQLite_SourceMustExistWhereCreationIsOff()
        {
            using (var lControl = new UserControlDatabaseConfig())
            {
                string lMissing = Path.Combine(m_Fixture.Directory, "missing.db");
                lControl.CurrentConfiguration = new ConfigurationSQLite { Filename = lMissing };
                // CreateEnabled is set after CurrentConfiguration, because the configurator it
                // applies to is the one the control selected for that configuration.
                lControl.SelectedSettingsConfigurator.CreateEnabled = false;
                Assert.False(lControl.SelectedSettingsConfigurator.SettingsValid);
                // Validating a missing file with creation off must not create the file.
                Assert.False(File.Exists(lMissing));

                lControl.CurrentConfiguration = new ConfigurationSQLite { Filename = Path.Combine(m_Fixture.Directory, "sentinel.db") };
                lControl.SelectedSettingsConfigurator.CreateEnabled = false;
                // An existing file is valid with creation off, and reading CurrentConfiguration
                // back must keep its Filename.
                Assert.True(lControl.SelectedSettingsConfigurator.SettingsValid);
                Assert.Equal(Path.Combine(m_Fixture.Directory, "sentinel.db"), ((ConfigurationSQLite)lControl.CurrentConfiguration).Filename);
            }
        }
    }
}
