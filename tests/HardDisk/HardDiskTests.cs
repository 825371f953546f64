/*
 * Exercises the hard disk library in four ways: SMART parsing and evaluation on hand-built byte
 * tables plus a live WMI read, VDS volume health read from a software RAID list file, marshalling
 * of partition properties, and persistence of the library's sensors. HardDiskRuntime copies the
 * library's assembly into the test directory before it creates the database fixture, so the
 * runtime finds the assembly as a plug-in. It removes the copy after disposing the fixture. For
 * each test instance, VdsTests writes the array list and points VDS_MDSTAT at it, and on dispose
 * it clears the variable and deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.VDS;
using Cysaren.DataModel.VDS.COM.Structures;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Libraries;
using Cysaren.ServerSentinel.HarddiskLibrary.Sensors;
using NHibernate;
using Xunit;
using Health = Cysaren.DataModel.VDS.COM.Enumerations.Health;

namespace Cysaren.Tests.HardDisk
{
    public class SmartTests
    {
        /// <summary>
        /// SMART data and thresholds as a drive gives them: revision, then 12-byte records from offset 2.
        /// </summary>
        private static void Put(byte[] pData, byte[] pThresholds, int pIndex, SmartAttributeType pType, byte pValue, byte pWorst, byte pThreshold)
        {
            // Trace for index 2: the offset is 2 + 24 = 26. The attribute id goes to byte 26 of
            // both tables, the value to byte 29 and the worst to byte 30 of the data table, and
            // the threshold to byte 27 of the threshold table.
            int lOffset = 2 + pIndex * 12;
            pData[lOffset] = (byte)pType;
            pData[lOffset + 3] = pValue;
            pData[lOffset + 4] = pWorst;
            pThresholds[lOffset] = (byte)pType;
            pThresholds[lOffset + 1] = pThreshold;
        }

        private static SmartData Data(params byte[][] pAttributes)
        {
            // Each attribute array is read as type, value, worst and threshold. Records past the
            // given ones stay all zero.
            var lData = new byte[512];
            var lThresholds = new byte[512];
            for (int i = 0; i < pAttributes.Length; i++)
                Put(lData, lThresholds, i, (SmartAttributeType)pAttributes[i][0], pAttributes[i][1], pAttributes[i][2], pAttributes[i][3]);
            return new SmartData(lData, lThresholds);
        }

        [Fact]
        public void SmartData_ParsesValueWorstAndThresholdAndSkipsEmptyRecords()
        {
            var lData = new byte[512];
            var lThresholds = new byte[512];
            Put(lData, lThresholds, 0, SmartAttributeType.ReallocatedSectorCount, 100, 98, 36);
            Put(lData, lThresholds, 2, SmartAttributeType.Temperature, 64, 55, 0);
            // With this id byte cleared, the temperature has no matching threshold record, and the
            // parser reports its threshold as -1. Record 1 stays all zero and is skipped, so two
            // attributes are expected.
            lThresholds[2 + 2 * 12] = 0; // no threshold record for the temperature

            var lValues = new SmartData(lData, lThresholds).Attributes.ToList();

            Assert.Equal(2, lValues.Count);
            var lReallocated = lValues.Single(x => x.AttributeType == SmartAttributeType.ReallocatedSectorCount);
            Assert.Equal(new[] { 100, 98, 36 }, new[] { lReallocated.Value, lReallocated.Worst, lReallocated.Threshold });
            Assert.Equal(-1, lValues.Single(x => x.AttributeType == SmartAttributeType.Temperature).Threshold);
        }

        [Fact]
        public void Evaluate_AttributeAtItsThresholdFailsAndIsNamed_ThresholdZeroNeverFails()
        {
            var lSensor = new SmartSensor { DiskName = "disk" };

            // Here the first attribute's value of 100 is above its threshold of 36, and the second
            // attribute has threshold 0. The data class's Result text must then show the first
            // attribute's status as OK.
            CheckResult lHealthy = lSensor.Evaluate(Data(new byte[] { 5, 100, 100, 36 }, new byte[] { 194, 1, 1, 0 }), false);
            Assert.Equal(SensorStatus.OK, lHealthy.Status);
            Assert.Contains("ReallocatedSectorCountStatus|VALUE|" + SensorStatus.OK, ((SmartSensorData)lSensor.SensorData).Result);

            // In the failing case the first attribute's value of 36 equals its threshold of 36, so
            // it fails. The second attribute has value 1 and threshold 0, and a zero threshold
            // never fails, so the message names only the first attribute.
            CheckResult lFailing = lSensor.Evaluate(Data(new byte[] { 5, 36, 36, 36 }, new byte[] { 194, 1, 1, 0 }), false);
            Assert.Equal(SensorStatus.ERROR, lFailing.Status);
            Assert.Contains("ReallocatedSectorCount", lFailing.Message);
            Assert.DoesNotContain("Temperature", lFailing.Message);
            // the generated data class carries each attribute's status for the conditions
            Assert.True(new ConditionRelation { PropertyName = "ReallocatedSectorCountStatus", Operator = ConditionOperator.Equal, Value = SensorStatus.ERROR.ToString() }.ActionRequired(lSensor, lSensor.SensorData));
        }

        [Fact]
        public void Evaluate_PredictedFailureIsCriticalWithHealthyAttributes()
        {
            // The predicted-failure flag alone makes the result ERROR, even though the only
            // attribute is well above its threshold.
            Assert.Equal(SensorStatus.ERROR, new SmartSensor { DiskName = "disk" }.Evaluate(Data(new byte[] { 5, 100, 100, 36 }), true).Status);
        }

        [Fact]
        public void Check_ReadsTheDriveThroughWmiAndReportsItHealthy()
        {
            string lDisk;
            using (var lSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive"))
                lDisk = lSearcher.Get().Cast<ManagementBaseObject>().Select(x => (string)x["PNPDeviceID"]).FirstOrDefault();
            Assert.NotNull(lDisk);
            var lSensor = new SmartSensor { Host = "localhost", DiskName = lDisk };

            CheckResult lResult = lSensor.Check();

            Assert.Equal(SensorStatus.OK, lResult.Status);
            Assert.Contains("PowerOnHoursCount|VALUE|", ((SmartSensorData)lSensor.SensorData).Result);
            // A disk name that WMI doesn't know must give ERROR instead of throwing.
            Assert.Equal(SensorStatus.ERROR, new SmartSensor { Host = "localhost", DiskName = "NO_SUCH_DISK" }.Check().Status);
        }
    }

    /// <summary>
    /// The runtime of a fresh database with this library in its plug-in folder (Execute persists the check result).
    /// </summary>
    public sealed class HardDiskRuntime : IDisposable
    {
        /// <summary>
        /// The copy goes into the test directory under the library assembly's own file name.
        /// </summary>
        private readonly string m_Library = Path.Combine(Globals.TestDirectory, Path.GetFileName(typeof(VDSSensor).Assembly.Location));

        public HardDiskRuntime()
        {
            // The copy is made before the fixture exists and overwrites an earlier copy, so the
            // runtime the fixture starts loads the library as a plug-in.
            File.Copy(typeof(VDSSensor).Assembly.Location, m_Library, true);
            Core = new Cysaren.Tests.Core.CoreDatabaseFixture();
        }

        public Cysaren.Tests.Core.CoreDatabaseFixture Core { get; private set; }

        public void Dispose()
        {
            // Teardown runs in the reverse order of the constructor: the fixture goes first, then
            // the copied library.
            Core.Dispose();
            File.Delete(m_Library);
        }
    }

    public class VdsTests : IClassFixture<HardDiskRuntime>, IDisposable
    {
        private readonly HardDiskRuntime m_Runtime;
        /// <summary>
        /// A new name for each test instance, so an earlier instance's file isn't reused.
        /// </summary>
        private readonly string m_MdStat = Path.Combine(Path.GetTempPath(), "vds-mdstat-" + Guid.NewGuid().ToString("N"));

        public VdsTests(HardDiskRuntime pRuntime)
        {
            m_Runtime = pRuntime;
            WriteArrays(m_MdStat);
        }

        /// <summary>
        /// Software RAID arrays as /proc/mdstat lists them: md0 healthy, md1 degraded (a failed member); the VDS stand-in reads them from VDS_MDSTAT.
        /// </summary>
        internal static void WriteArrays(string pPath)
        {
            File.WriteAllText(pPath, "Personalities : [raid1]\n" +
                "md0 : active raid1 vdb1[1] vdc1[0]\n      1048512 blocks [2/2] [UU]\n\n" +
                "md1 : active raid1 vdd1[1](F) vde1[0]\n      1048512 blocks [2/1] [U_]\n\n" +
                "unused devices: <none>\n");
            // The variable is set for the whole process, which is why Dispose clears it.
            Environment.SetEnvironmentVariable("VDS_MDSTAT", pPath);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("VDS_MDSTAT", null);
            File.Delete(m_MdStat);
        }

        private static VDSSensor Observing(string pFriendlyName)
        {
            var lSensor = new VDSSensor();
            // Single throws unless the sensor offers exactly one item with that friendly name.
            // That item becomes the sensor's only observed object.
            VDSSensor_Observable lObservable = lSensor.QueryAllObservableItems().Single(x => x.FriendlyName == pFriendlyName);
            lSensor.ObservedObjects.Add(lObservable);
            return lSensor;
        }

        [Fact]
        public void Execute_HealthyVolumeIsOk_DegradedVolumeIsCriticalAndMeetsTheHealthCondition()
        {
            // This condition is met whenever the health is anything other than Healthy.
            var lCondition = new ConditionRelation { PropertyName = VDSSensorData.cPropertyHealth, Operator = ConditionOperator.NotEqual, Value = Health.Healthy.ToString() };

            VDSSensor lHealthy = Observing("md0");
            lHealthy.Execute(false);
            Assert.Equal(SensorStatus.OK, lHealthy.SensorData.StatusFlag);
            Assert.Equal(Health.Healthy, ((VDSSensorData)lHealthy.SensorData).Health);
            Assert.False(lCondition.ActionRequired(lHealthy, lHealthy.SensorData));

            VDSSensor lDegraded = Observing("md1");
            lDegraded.Execute(false);
            Assert.Equal(SensorStatus.ERROR, lDegraded.SensorData.StatusFlag);
            Assert.True(lCondition.ActionRequired(lDegraded, lDegraded.SensorData));
        }

        /// <summary>
        /// A partition's properties as the service writes them: an MBR record of type, boot flag, recognized flag and hidden sectors.
        /// </summary>
        [Fact]
        public void PartitionProperties_MbrInfoReadsTheBootFlag()
        {
            // Builds the native layout byte by byte at the offset the marshaller uses for Info,
            // then reads it back with PtrToStructure. Pinning keeps the array from moving while
            // its address is used, and the handle is freed in the finally block.
            var lNative = new byte[Marshal.SizeOf(typeof(PartitionProperties))];
            int lInfo = (int)Marshal.OffsetOf(typeof(PartitionProperties), "Info");
            lNative[lInfo] = 0x07;
            lNative[lInfo + 1] = 1;
            lNative[lInfo + 2] = 1;
            BitConverter.GetBytes(2048u).CopyTo(lNative, lInfo + 4);
            GCHandle lHandle = GCHandle.Alloc(lNative, GCHandleType.Pinned);
            try
            {
                var lProperties = (PartitionProperties)Marshal.PtrToStructure(lHandle.AddrOfPinnedObject(), typeof(PartitionProperties));
                Assert.Equal(0x07, lProperties.Info.PartitionInfoMbr.PartitionType);
                Assert.Equal(1, (int)lProperties.Info.PartitionInfoMbr.BootIndicator);
            }
            finally
            {
                lHandle.Free();
            }
        }

        [Fact]
        public void Check_NothingObservedFails_ControllerIsObservable()
        {
            var lSensor = new VDSSensor();
            // A sensor with no observed objects fails its check. It must still offer a controller
            // among the items it could observe.
            Assert.Equal(SensorStatus.ERROR, lSensor.Check().Status);
            Assert.Contains(lSensor.QueryAllObservableItems(), x => x.Type == Cysaren.DataModel.VDS.COM.Enumerations.ObjectType.Controller);
        }

        /// <summary>
        /// The library in the plug-in folder is loaded by the runtime, its sensors and sensor data map and load back.
        /// </summary>
        [Fact]
        public void PluginFolder_SensorsAndTheirDataPersist()
        {
            // The runtime must have loaded the copied library before its types can be mapped and
            // saved.
            Assert.Contains(LibraryManager.LoadedLibraries, x => x.GetName().Name == typeof(VDSSensor).Assembly.GetName().Name);
            long lVdsId, lSmartId, lDataId;
            using (ISession lSession = m_Runtime.Core.Instance.SessionFactory.OpenSession())
            using (ITransaction lTransaction = lSession.BeginTransaction())
            {
                var lVds = new VDSSensor { Name = "vds" };
                // Only the sensor itself is saved; the reload below expects its observed object to
                // come back with it.
                lVds.ObservedObjects.Add(new VDSSensor_Observable { FriendlyName = "md1", Type = Cysaren.DataModel.VDS.COM.Enumerations.ObjectType.Lun });
                lSession.Save(lVds);
                var lSmart = new SmartSensor { Name = "smart", Host = "localhost", DiskName = "DISK", Username = "user" };
                lSession.Save(lSmart);
                ((VDSSensorData)lVds.SensorData).Health = Health.Degraded;
                // The sensor data is saved separately after its health is set, and in the same
                // transaction.
                lSession.Save(lVds.SensorData);
                lTransaction.Commit();
                lVdsId = lVds.Id;
                lSmartId = lSmart.Id;
                lDataId = lVds.SensorData.Id;
            }
            // A second session reads the rows from the database instead of the first session's
            // cache.
            using (ISession lSession = m_Runtime.Core.Instance.SessionFactory.OpenSession())
            {
                Assert.Equal("md1", lSession.Get<VDSSensor>(lVdsId).ObservedObjects.Single().FriendlyName);
                Assert.Equal("user", lSession.Get<SmartSensor>(lSmartId).Username);
                Assert.Equal(Health.Degraded, lSession.Get<VDSSensorData>(lDataId).Health);
            }
        }
    }
}
