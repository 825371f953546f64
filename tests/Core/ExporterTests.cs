/*
 * Tests the import of sensors through the exporter's private static PerformItemImport, reached by
 * reflection, against the fixture's database. The imported sensors carry references, by
 * identifier, to sensors or groups; two of those targets are absent and one is another sensor in
 * the same list. The test checks that all three sensors are stored and that the reference to the
 * imported sensor is rebuilt.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cysaren.DataModel;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using NHibernate;
using NHibernate.Linq;
using Xunit;

namespace Cysaren.Tests.Core
{
    public class ExporterTests : IClassFixture<CoreDatabaseFixture>
    {
        private readonly CoreDatabaseFixture m_Fixture;

        public ExporterTests(CoreDatabaseFixture pFixture)
        {
            m_Fixture = pFixture;
        }

        /// <summary>
        /// Imports selected sensors as an export of them has them: one depends on a sensor, one lies in a group, neither
        /// in the file; a third depends on the second, which is.
        /// </summary>
        [Fact]
        public void ImportOfSelectedSensorsGoesOnPastADependencyAndAGroupNotInTheFile()
        {
            // 4711 and 55 refer to a sensor and a group that are not in the list; 102 is
            // lGrouped's Id, so lDependent refers to a sensor in the same import.
            var lLone = new TCPSensor { Id = 101, Name = "import depends on a missing one", RemoteIp = "127.0.0.1", RemotePort = 8099, SerializableDependsOnSensor = 4711 };
            var lGrouped = new TCPSensor { Id = 102, Name = "import in a missing group", RemoteIp = "127.0.0.1", RemotePort = 8099, SerializableGroup = 55 };
            var lDependent = new TCPSensor { Id = 103, Name = "import depends on the grouped one", RemoteIp = "127.0.0.1", RemotePort = 8099, SerializableDependsOnSensor = 102 };

            // The import runs against the GUI model; SetUpModel stops any earlier model and sets
            // one up on this thread.
            CoreDatabaseFixture.SetUpModel();
            typeof(Exporter).GetMethod("PerformItemImport", BindingFlags.NonPublic | BindingFlags.Static)
                            .Invoke(null, new object[] { new List<IIdentifiable> { lLone, lGrouped, lDependent } });

            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            {
                // The name prefix picks out these three sensors among the rows other tests left in
                // the shared database.
                List<TCPSensor> lSensors = lSession.Query<TCPSensor>().Where(s => s.Name.StartsWith("import ")).ToList();
                Assert.Equal(3, lSensors.Count);
                TCPSensor lStored = lSensors.Single(s => s.Name == lDependent.Name);
                Assert.NotNull(lStored.DependsOnSensor);
                // The reference must point to the Id the grouped sensor received when it was
                // stored.
                Assert.Equal(lSensors.Single(s => s.Name == lGrouped.Name).Id, lStored.DependsOnSensor.Id);
            }
        }
    }
}
