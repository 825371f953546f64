/*
 * Prepares the environment the OS library's actions run against, once for every test class in the
 * "OSLibrary machine" collection, then drives several actions and checks the traces they leave.
 * OSLibraryMachine's constructor points environment variables at journal and spool files in a
 * per-user temp directory. It finds the sound configuration by walking up from the test binaries
 * and holds loopback port 135 while the collection runs. Each test executes an action, then reads
 * the WMI journal, the speech spool or the sound device file to see that the action reached the
 * host. One test saves a service action through the plug-in database fixture and loads it back
 * through a fresh session before executing it.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.OSLibrary.Actions;
using Cysaren.Tests.Core;
using Xunit;

namespace Cysaren.Tests.OSLibrary
{
    /// <summary>
    /// The machine the OS library acts on: the WMI host's endpoint port (135) on loopback, the journal of the WMI stand-in,
    /// the sound device stand-in (stubs/SoundDevice) and the speech spool, all set before the library first uses them.
    /// </summary>
    public sealed class OSLibraryMachine : IDisposable
    {
        /// <summary>
        /// The user name in the directory keeps runs under different accounts on one machine apart;
        /// the journal and spool files both live in it.
        /// </summary>
        public static readonly string Directory = Path.Combine(Path.GetTempPath(), "sentinel-oslibrary-tests-" + Environment.UserName);
        public static readonly string Journal = Path.Combine(Directory, "wmi-journal.log");
        public static readonly string Spoken = Path.Combine(Directory, "spoken.log");
        /// <summary>
        /// The file the play test deletes first and then watches until it holds more than a bare
        /// WAV header.
        /// </summary>
        public const string SoundFile = "/tmp/sound-device.wav";

        /// <summary>
        /// Held for the fixture's lifetime and stopped in Dispose.
        /// </summary>
        private readonly TcpListener m_Endpoint;

        public OSLibraryMachine()
        {
            // Created before the environment variables point into it, so the logs they name have a
            // folder to go to.
            System.IO.Directory.CreateDirectory(Directory);
            Environment.SetEnvironmentVariable("WMI_JOURNAL", Journal);
            Environment.SetEnvironmentVariable("SPEECH_SPOOL", Spoken);
            var vRoot = AppDomain.CurrentDomain.BaseDirectory;
            // Starting at the test binaries' folder, each pass strips one directory level until a
            // folder holding stubs/SoundDevice/asound.conf is reached.
            while (vRoot != null && !File.Exists(Path.Combine(vRoot, "stubs", "SoundDevice", "asound.conf")))
                vRoot = Path.GetDirectoryName(vRoot.TrimEnd(Path.DirectorySeparatorChar));
            // The colon-separated list names the system ALSA configuration first and the one under
            // stubs second, so the second file is read after the defaults.
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", "/usr/share/alsa/alsa.conf:" + Path.Combine(vRoot, "stubs", "SoundDevice", "asound.conf"));
            WatchConfig.WatchConfigTestEnvironment = true;
            // Loopback only, on the fixed port the WMI host's endpoint uses; started once per
            // collection, not once per test.
            m_Endpoint = new TcpListener(IPAddress.Loopback, 135);
            try
            {
                m_Endpoint.Start();
            }
            catch (SocketException)
            {
                // Port 135 is taken (an endpoint already answers) or needs rights this run does not have.
            }
        }

        public void Dispose()
        {
            // Frees port 135 when the collection ends.
            m_Endpoint.Stop();
        }
    }

    /// <summary>
    /// Shares the one OSLibraryMachine with the other classes of this collection, which do not run
    /// in parallel with it.
    /// </summary>
    [Collection("OSLibrary machine")]
    public class OSLibraryActionTests
    {
        /// <summary>
        /// Gives the actions a triggering sensor whose data has just been reset.
        /// </summary>
        private static Sensor CheckedSensor()
        {
            var vSensor = new DNSSensor { Name = "dns" };
            vSensor.ResetSensorData();
            return vSensor;
        }

        [Fact]
        public void RestorePointActionAsksTheHostToCreateTheRestorePoint()
        {
            // The Guid makes the name unique, so the journal line found below comes from this call
            // and not from an earlier test or run.
            var vAction = new ActionCreateRestorePoint { UncHost = "localhost", RestorePointName = "before update " + Guid.NewGuid().ToString("N") };

            var vResult = vAction.Execute(CheckedSensor(), new ConditionRelation { Name = "condition" });

            Assert.Equal(ActionResultTypes.Successful, vResult.Type);
            // Passes only if a journal line names both the SystemRestore method and this run's
            // restore point name.
            Assert.Contains(File.ReadAllLines(OSLibraryMachine.Journal), x => x.Contains("SystemRestore.CreateRestorePoint") && x.Contains(vAction.RestorePointName));
        }

        [Fact]
        public void PlayWavActionPlaysTheStoredSoundOnTheSoundDevice()
        {
            var vWave = Path.Combine(OSLibraryMachine.Directory, "alarm.wav");
            // 16000 samples at the header's 8000 samples per second make two seconds of tone.
            File.WriteAllBytes(vWave, Wave(16000));
            // Removing an earlier recording means the wait below can only end on sound from this
            // test.
            File.Delete(OSLibraryMachine.SoundFile);
            var vAction = new ActionPlayWav { SoundToPlay = vWave };
            // The file is deleted before the action runs, so the test passes only if the action
            // plays from what it already holds rather than from this path.
            File.Delete(vWave);

            bool vHandle;
            // Test is called with no sensor or condition; its out flag is not checked.
            Assert.Equal(ActionResultTypes.Successful, vAction.Test(null, null, out vHandle).Type);

            // Polls every 100 ms for up to 10 s (100 passes) until the device file exists and is
            // longer than 44 bytes, the size of the header Wave writes, so it holds at least one
            // sample.
            for (var i = 0; i < 100 && !(File.Exists(OSLibraryMachine.SoundFile) && new FileInfo(OSLibraryMachine.SoundFile).Length > 44); i++)
                Thread.Sleep(100);
            Assert.True(new FileInfo(OSLibraryMachine.SoundFile).Length > 44);
        }

        [Fact]
        public void SpeechActionSpeaksItsMessage()
        {
            // The Guid suffix ties the spool line to this call.
            var vMessage = "disk almost full " + Guid.NewGuid().ToString("N");
            var vAction = new ActionSpeechSynthesis { Message = vMessage };

            // The spool is read right after without waiting, so the test expects speaking to be
            // done when Notify returns.
            vAction.NotificationItem.Notify();

            // EndsWith allows whatever the spool writes before the message on its line.
            Assert.Contains(File.ReadAllLines(OSLibraryMachine.Spoken), x => x.EndsWith(vMessage));
        }

        [Fact]
        public void AssociationLinksNameBothEndsByTheirPaths()
        {
            // Verbatim strings: the doubled quotes are C# escapes, and each value is a WMI object
            // path with host, namespace, class and key.
            var vNeeded = @"\\HOST\root\cimv2:Win32_Service.Name=""dbus""";
            var vDependent = @"\\HOST\root\cimv2:Win32_Service.Name=""procps""";
            // The wrapper is built over an unsaved class object filled by Link; the asserts check
            // that Antecedent and Dependent come back exactly as set.
            var vService = new Win32_DependentService(Link("Win32_DependentService", vNeeded, vDependent), WmiSession.Default);
            Assert.Equal(vNeeded, vService.Antecedent);
            Assert.Equal(vDependent, vService.Dependent);

            // The key's backslashes stay doubled as written; the assert compares the whole string
            // unchanged.
            var vDrive = @"\\HOST\root\cimv2:Win32_DiskDrive.DeviceID=""\\\\.\\PHYSICALDRIVE0""";
            var vPartition = @"\\HOST\root\cimv2:Win32_DiskPartition.DeviceID=""Disk #0, Partition #0""";
            var vDisk = new Win32_DiskDriveToDiskPartition(Link("Win32_DiskDriveToDiskPartition", vDrive, vPartition), WmiSession.Default);
            Assert.Equal(vDrive, vDisk.Antecedent);
            Assert.Equal(vPartition, vDisk.Dependent);
        }

        private static ManagementClass Link(string pClass, string pAntecedent, string pDependent)
        {
            var vLink = new ManagementClass(pClass);
            // Get loads the named class's definition first, so the object has the Antecedent and
            // Dependent properties the next two lines set.
            vLink.Get();
            vLink["Antecedent"] = pAntecedent;
            vLink["Dependent"] = pDependent;
            return vLink;
        }

        /// <summary>
        /// Builds an 8-bit mono PCM WAV in memory: a 44-byte header followed by pSamples sample
        /// bytes.
        /// </summary>
        private static byte[] Wave(int pSamples)
        {
            using (var vStream = new MemoryStream())
            using (var vWriter = new BinaryWriter(vStream))
            {
                // The RIFF size is the file length minus the 8 bytes of "RIFF" and the size field
                // itself: 36 more header bytes plus the data, so 16036 for 16000 samples.
                vWriter.Write("RIFF".ToCharArray()); vWriter.Write(36 + pSamples); vWriter.Write("WAVEfmt ".ToCharArray());
                // A 16-byte fmt chunk: format 1 (PCM), 1 channel, 8000 samples per second, and
                // 8000 bytes per second because each sample is one byte.
                vWriter.Write(16); vWriter.Write((short)1); vWriter.Write((short)1); vWriter.Write(8000); vWriter.Write(8000);
                // Block alignment 1 and 8 bits per sample, then the data chunk, whose size equals
                // the sample count.
                vWriter.Write((short)1); vWriter.Write((short)8); vWriter.Write("data".ToCharArray()); vWriter.Write(pSamples);
                // Unsigned 8-bit samples centre on 128; 128 ± 100 keeps every value within
                // 28..228, and i/4 gives a period of about 25 samples, roughly 318 Hz at 8000 per
                // second.
                for (var i = 0; i < pSamples; i++) vWriter.Write((byte)(128 + 100 * Math.Sin(i / 4.0)));
                // Flushed before ToArray so every byte the writer holds is in the stream.
                vWriter.Flush();
                return vStream.ToArray();
            }
        }
    }

    /// <summary>The service-management action stored in the runtime's database (the OS library in its plug-in folder).</summary>
    [Collection("OSLibrary machine")]
    public class OSLibraryStoredActionTests : IClassFixture<PluginDatabaseFixture<WindowsServiceManagementAction>>
    {
        private readonly PluginDatabaseFixture<WindowsServiceManagementAction> m_Fixture;

        public OSLibraryStoredActionTests(PluginDatabaseFixture<WindowsServiceManagementAction> pFixture)
        {
            m_Fixture = pFixture;
        }

        [Fact]
        public void StoredServiceActionLoadsBackAndStartsTheStoppedService()
        {
            // Only the Id of the saved entity is kept, so the action is read back fresh below.
            var vId = m_Fixture.Save(new WindowsServiceManagementAction { Name = "start", UncHost = "localhost", ServiceName = "binfmt-support", TypeOfOperation = ServiceOperation.Start }).Id;

            using (var vSession = m_Fixture.Instance.SessionFactory.OpenSession())
            {
                // Loading through the base Action type in a new session checks that the stored row
                // comes back as the concrete WindowsServiceManagementAction with its settings.
                var vAction = Assert.IsType<WindowsServiceManagementAction>(vSession.Get<Cysaren.ServerSentinel.Core.Actions.Action>(vId));
                Assert.Equal(ActionResultTypes.Successful, vAction.Execute(new DNSSensor { Name = "dns" }, new ConditionRelation { Name = "condition" }).Type);
            }

            // A journal line with StartService and the service name shows the loaded action called
            // the host's start method.
            Assert.Contains(File.ReadAllLines(OSLibraryMachine.Journal), x => x.Contains("StartService") && x.Contains("binfmt-support"));
        }
    }
}
