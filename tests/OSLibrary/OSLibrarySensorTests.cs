using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.GSM;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.OSLibrary.Actions;
using Cysaren.ServerSentinel.OSLibrary.Sensors;
using Xunit;

namespace Cysaren.Tests.OSLibrary
{
    /// <summary>
    /// The classes that use the machine (its port 135 is held once for all of them, and they run one after the other).
    /// </summary>
    [CollectionDefinition("OSLibrary machine")]
    public class OSLibraryMachineCollection : ICollectionFixture<OSLibraryMachine>
    {
    }

    /// <summary>
    /// The WMI sensors of the OS library against this machine (the WMI stand-in answers from /proc, /etc/init.d and
    /// Mono's local event log), the WMI methods of its actions, and the SMS action against a fake modem on loopback.
    /// </summary>
    [Collection("OSLibrary machine")]
    public class OSLibrarySensorTests
    {
        /// <summary>A copy of sleep under its own name, so that the process (and the init script of that name) is found.</summary>
        private static Process StartNamed(string pName)
        {
            // The copy stays in the shared directory and is made only once, so later tests and
            // runs reuse it.
            var vPath = Path.Combine(OSLibraryMachine.Directory, pName);
            if (!File.Exists(vPath))
                File.Copy("/bin/sleep", vPath);
            // The argument 60 keeps it alive for a minute, longer than any test here waits; the
            // tests kill it earlier.
            var vProcess = Process.Start(new ProcessStartInfo(vPath, "60") { UseShellExecute = false });
            // A short pause so the process is running before a sensor looks for it.
            Thread.Sleep(200);
            return vProcess;
        }

        [Fact]
        public void WmiSensorListsEachPropertyOfTheResult()
        {
            var vPid = Process.GetCurrentProcess().Id;
            // Selects the test's own process by its id, so the row is sure to exist.
            var vSensor = new WmiSensor { UncHost = "localhost", ManagementPath = @"root\cimv2", Query = "SELECT Name, ProcessId FROM Win32_Process WHERE ProcessId = " + vPid };

            Assert.Equal(SensorStatus.OK, vSensor.Check().Status);

            var vResult = ((WmiSensorData)vSensor.SensorData).Result;
            // The result is brace-enclosed text in which each property appears as Name[value],
            // e.g. ProcessId[4321].
            Assert.StartsWith("{", vResult);
            Assert.Contains("ProcessId[" + vPid + "]", vResult);
        }

        [Fact]
        public void WmiSensorTakesASingleNumericValueAsNumber()
        {
            var vPid = Process.GetCurrentProcess().Id;
            // With a single numeric column in the result, the sensor also fills ContentNumeric,
            // which must equal the pid.
            var vSensor = new WmiSensor { UncHost = "localhost", ManagementPath = @"root\cimv2", Query = "SELECT ProcessId FROM Win32_Process WHERE ProcessId = " + vPid };

            vSensor.Check();

            Assert.Equal(vPid, ((WmiSensorData)vSensor.SensorData).ContentNumeric);
        }

        [Fact]
        public void ProcessSensorReadsTheRunningProcess()
        {
            using (var vProcess = StartNamed("sentinelsleep"))
            {
                var vSensor = new WmiProcessSensor { UncHost = "localhost", ProcessName = "sentinelsleep" };
                try
                {
                    Assert.Equal(SensorStatus.OK, vSensor.Check().Status);
                    var vData = (WmiProcessSensorData)vSensor.SensorData;
                    Assert.Equal(vProcess.Id, vData.ProcessId);
                    // Both must be positive for a live process, so a zero from a failed read fails
                    // the test.
                    Assert.True(vData.ThreadCount > 0 && vData.MemoryUsageBytes > 0);
                }
                finally
                {
                    vProcess.Kill();
                }
            }
            // After the process has been killed and disposed, a new sensor for the same name
            // reports ERROR because no such process runs.
            Assert.Equal(SensorStatus.ERROR, new WmiProcessSensor { UncHost = "localhost", ProcessName = "sentinelsleep" }.Check().Status);
        }

        [Fact]
        public void ServiceSensorReadsTheRunningServiceAndWarnsOfAStoppedOne()
        {
            // The copy runs under the name of the procps init script, so the service can be
            // reported as started with this process's id.
            using (var vProcess = StartNamed("procps"))
            {
                var vSensor = new WmiServiceSensor { UncHost = "localhost", ServiceName = "procps" };
                try
                {
                    vSensor.Check();
                    var vData = (WmiServiceSensorData)vSensor.SensorData;
                    Assert.True(vData.Started);
                    Assert.Equal(vProcess.Id, vData.ProcessId);
                }
                finally
                {
                    vProcess.Kill();
                }
            }
            // hwclock.sh has no running process; a stopped service yields WARNING, while a missing
            // process above yields ERROR.
            Assert.Equal(SensorStatus.WARNING, new WmiServiceSensor { UncHost = "localhost", ServiceName = "hwclock.sh" }.Check().Status);
        }

        [Fact]
        public void EventLogSensorReportsANewErrorEntryOfItsLog()
        {
            // Points Mono's local event log at files in this directory; set before the sensor
            // registers and before the entry is written.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Path.GetTempPath(), "sentinel-oslibrary-eventlog-" + Environment.UserName));
            var vMark = Guid.NewGuid().ToString("N");
            var vSensor = new WmiEventLogSensor { UncHost = "localhost", TargetInstanceLogFiles = "Application" };
            var vArrived = new TaskCompletionSource<WmiEventLogSensorData>();
            // AfterCheck may fire for other entries of the Application log; only data whose
            // message ends with this test's mark completes the wait, and TrySetResult ignores
            // later matches.
            vSensor.AfterCheck += (pSender, pArgs) =>
            {
                var vData = vSensor.SensorData as WmiEventLogSensorData;
                if (vData != null && vData.Message != null && vData.Message.EndsWith(vMark))
                    vArrived.TrySetResult(vData);
            };
            // Registration comes before writing the entry, so the entry's creation event is
            // observed.
            vSensor.PerformEventRegistration();
            try
            {
                // Source, message, Error type, event id 1234 and category 5; the asserts check
                // that type, source and id reach the sensor data.
                EventLog.WriteEntry("SentinelSensorTest", "disk failed " + vMark, EventLogEntryType.Error, 1234, 5);

                // Waits at most 10 s for the matching check.
                Assert.True(vArrived.Task.Wait(10000));
                Assert.Equal(SensorStatus.ERROR, vArrived.Task.Result.StatusFlag);
                Assert.Equal("SentinelSensorTest", vArrived.Task.Result.SourceName);
                Assert.Equal(1234, vArrived.Task.Result.EventCode);
            }
            finally
            {
                // Releases the event registration even when an assert fails.
                vSensor.PerformEventLogRelease();
            }
        }

        [Fact]
        public void EventWatchReportsTheHostItCannotReconnectTo()
        {
            var vEndpoint = new TcpListener(IPAddress.Parse("127.0.0.2"), 135);
            vEndpoint.Start();
            var vErrors = new BlockingCollection<Exception>();
            using (var vCancel = new CancellationTokenSource())
            {
                // Polls every second (the query's WITHIN interval) for a class that has no
                // instances, so no events arrive and only errors matter.
                new WmiSession("127.0.0.2", null, null).ObserveEventsAsync<__InstanceCreationEvent>(
                    new WqlEventQuery("__InstanceCreationEvent", TimeSpan.FromSeconds(1), "TargetInstance ISA 'Win32_NoSuchClass'"), x => { }, vErrors.Add, vCancel.Token);
                // Stopping the endpoint after the watch has started leaves the session with a host
                // it can no longer reach.
                vEndpoint.Stop();

                Exception vError;
                // Takes errors until a SocketException arrives; if 10 s pass with none, TryTake
                // fails and vError keeps the last error taken, or null, so the type assert fails.
                while (vErrors.TryTake(out vError, 10000) && !(vError is SocketException)) { }
                // Ends the watch before the token source is disposed.
                vCancel.Cancel();
                Assert.IsType<SocketException>(vError);
            }
        }

        [Fact]
        public void StartProcessActionStartsTheCommandOnTheHost()
        {
            // A unique marker name, so only this run's command can create the file.
            var vMarker = Path.Combine(OSLibraryMachine.Directory, "started-" + Guid.NewGuid().ToString("N"));
            var vAction = new ActionWmiStartProcess { UncHost = "localhost", CommandLine = "touch " + vMarker };

            Assert.Equal(ActionResultTypes.Successful, vAction.Execute(new DNSSensor { Name = "dns" }, new ConditionRelation { Name = "condition" }).Type);

            // Checks every 100 ms for up to 5 s, since the started process may finish after
            // Execute returns.
            for (var i = 0; i < 50 && !File.Exists(vMarker); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(vMarker));
        }
    }

    /// <summary>
    /// The SMS action with its credit kept in the settings of a database (without one, each message would carry the low-credit warning).
    /// </summary>
    public class OSLibrarySmsTests : IClassFixture<Cysaren.Tests.Core.CoreDatabaseFixture>
    {
        /// <summary>
        /// A fake modem on loopback as serial port 7: each command (up to CR, a PDU up to Ctrl-Z) is logged and answered.
        /// </summary>
        private static Task FakeModem(TcpListener pModem, Func<string, string> pAnswer, StringBuilder pLog)
        {
            // Start must come before reading LocalEndpoint: with port 0 the system picks the port,
            // and it is known only once listening.
            pModem.Start();
            // Maps COM7 to this listener's actual port.
            Environment.SetEnvironmentVariable("GSMCOMM_COM7", "tcp://127.0.0.1:" + ((IPEndPoint)pModem.LocalEndpoint).Port);
            return Task.Run(() =>
            {
                // Serves a single client; the task ends when that client closes the connection and
                // Read returns 0.
                using (var vClient = pModem.AcceptTcpClient())
                {
                    var vStream = vClient.GetStream();
                    var vInput = new StringBuilder();
                    var vBuffer = new byte[1024];
                    int vCount, vEnd;
                    while ((vCount = vStream.Read(vBuffer, 0, vBuffer.Length)) > 0)
                    {
                        vInput.Append(Encoding.ASCII.GetString(vBuffer, 0, vCount));
                        // Handles every complete command in the buffer: CR ends an AT command and
                        // Ctrl-Z (0x1A) ends a PDU; an incomplete rest waits for more bytes.
                        while ((vEnd = vInput.ToString().IndexOfAny(new[] { '\r', '\u001a' })) >= 0)
                        {
                            // Trim drops the LF and spaces around the command before it is logged
                            // and answered.
                            var vLine = vInput.ToString(0, vEnd).Trim();
                            vInput.Remove(0, vEnd + 1);
                            // The log is locked because it is written from this background task.
                            lock (pLog) pLog.AppendLine(vLine);
                            var vData = Encoding.ASCII.GetBytes(pAnswer(vLine));
                            vStream.Write(vData, 0, vData.Length);
                        }
                    }
                }
            });
        }

        [Fact]
        public void SmsActionSendsTheMessageToEachRecipientThroughTheModem()
        {
            var vModem = new TcpListener(IPAddress.Loopback, 0);
            var vLog = new StringBuilder();
            // AT+CMGS= is tested before the general AT case because it also begins with AT, and
            // gets the "> " prompt for the PDU; any other line, such as the hex PDU, which cannot
            // begin with AT, gets the +CMGS reference and OK.
            var vModemTask = FakeModem(vModem, x => x.StartsWith("AT+CMGS=") ? "\r\n> " : x.StartsWith("AT") ? "\r\nOK\r\n" : "\r\n+CMGS: 1\r\n\r\nOK\r\n", vLog);
            try
            {
                // Credit 100 at a price of 0.1 per message; one recipient should leave 99.9.
                ApplicationSettings.Credit = 100m;
                ApplicationSettings.Price = 0.1m;
                var vAction = new ActionNotificationSms { ComPort = 7, Timeout = 2000, Recipients = "491701234567", Message = "disk full" };

                Assert.Equal(ActionResultTypes.Successful, vAction.Execute(new DNSSensor { Name = "dns" }, new ConditionRelation { Name = "condition" }).Type);

                // Waits up to 5 s for the modem task, which ends when the action closes its
                // connection, so the whole exchange is in the log.
                vModemTask.Wait(5000);
                // 947110325476 is the recipient 491701234567 with each digit pair swapped, the
                // semi-octet form numbers take in a PDU.
                Assert.Contains("947110325476", vLog.ToString());
                Assert.Equal(99.9m, ApplicationSettings.Credit);
            }
            finally
            {
                vModem.Stop();
            }
        }

        [Fact]
        public void CreditQueryFailsNamingTheUssdCommandWhenTheNetworkEndsTheOperation()
        {
            var vModem = new TcpListener(IPAddress.Loopback, 0);
            var vLog = new StringBuilder();
            // Answers the USSD request with OK and then an unsolicited +CUSD with status 3, which
            // the expected message reports as the network ending the operation.
            FakeModem(vModem, x => x.StartsWith("at+cusd") ? "\r\nOK\r\n\r\n+CUSD: 3,\"\",15\r\n" : "\r\nOK\r\n", vLog);
            var vGsm = new GsmCommImpl();
            try
            {
                // Connects through the fake modem on COM7 with a 2 s timeout.
                Assert.True(vGsm.Connect(new GsmDevice(7, Cysaren.Net.BaudRates.CBR_460800) { Timeout = 2000 }));

                var vException = Assert.Throws<GsmAtCommandException>(() => vGsm.GetCredit());

                // The exception carries the command's format string; the log below shows the
                // command as sent, with the code filled in.
                Assert.Equal("at+cusd=1,\"{0}\",15", vException.AtCommand);
                Assert.Equal("USSD operation terminated by network", vException.Message);
                Assert.Contains("at+cusd=1,\"*133#\",15", vLog.ToString());
            }
            finally
            {
                vGsm.Disconnect();
                vModem.Stop();
            }
        }

        [Theory]
        [InlineData("12,50", 12.50)]
        [InlineData("12,5", 12.5)]
        public void CreditQueryReadsTheCreditFromTheNetworksAnswer(string pCredit, double pExpected)
        {
            var vModem = new TcpListener(IPAddress.Loopback, 0);
            // The network's answer gives the credit with a comma as the decimal separator.
            FakeModem(vModem, x => x.StartsWith("at+cusd") ? "\r\nOK\r\n\r\n+CUSD: 0,\"Guthaben " + pCredit + " EUR\",15\r\n" : "\r\nOK\r\n", new StringBuilder());
            var vGsm = new GsmCommImpl();
            try
            {
                Assert.True(vGsm.Connect(new GsmDevice(7, Cysaren.Net.BaudRates.CBR_460800) { Timeout = 2000 }));

                // Decimal equality ignores scale, so 12.50m and 12.5m both match the 12.5m that
                // the exactly representable double 12.5 casts to.
                Assert.Equal((decimal)pExpected, vGsm.GetCredit());
            }
            finally
            {
                vGsm.Disconnect();
                vModem.Stop();
            }
        }
    }
}
