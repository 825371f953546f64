using System;
using System.Diagnostics;
using System.IO;
using Cysaren.DataModel;
using Cysaren.ServerSentinel.HarddiskLibrary.VDS;
using Cysaren.ServiceModel;
using Xunit;

namespace Cysaren.Tests.Impersonation
{
    public class ImpersonationExecuteTests
    {
        [Fact]
        public void ClientRunsACommandThroughTheServicesAsTheImpersonationServiceHostsThem()
        {
            // Hosted as the impersonation service's Main hosts them (its own product name and server are hidden strings).
            string lInstance = Guid.NewGuid().ToString("N");
            var lHost = new WCFServiceHost(WCFServiceHost.WcfBindingType.NetNamedPipe) { ProductName = "SentinelTest", Server = ".", InstanceIdentifier = lInstance };
            lHost.AddService<IApplicationControl>(typeof(ApplicationControl));
            lHost.AddService<IImpersonationExecuteHelper>(typeof(ImpersonationExecuteHelper));
            lHost.StartServices();
            try
            {
                // the client finds the endpoints from the same names, as the VDS sensor finds its host's
                var lClientSide = new WCFServiceHost(WCFServiceHost.WcfBindingType.NetNamedPipeBinding) { ProductName = "SentinelTest", Server = ".", InstanceIdentifier = lInstance };
                var lClient = WCFClientChannelFactory.GetWFCObject<IImpersonationExecuteHelper, CallBackDummy>(lClientSide, 600);
                ImpersonationExecuteResult lResult = lClient.Execute("/bin/sh", "-c \"echo out; echo err >&2; exit 3\"", "/tmp", true);
                Assert.Equal("out\n", lResult.Output);
                Assert.Equal("err\n", lResult.Error);
                Assert.Equal(3, lResult.ExitCode);
                Assert.Equal(-1, lClient.Execute("/nonexistent/program", string.Empty, "/tmp", true).ExitCode);

                // no transaction left behind on this thread: database connections opened later would enlist in it
                Assert.Null(System.Transactions.Transaction.Current);
            }
            finally
            {
                lHost.StopServices();
            }
        }

        [Fact]
        public void ShutdownApplicationEndsAHostProcessWithoutDisplay()
        {
            // The VDS service host started as the VDS sensor starts it (the impersonation service's Main stops on hidden
            // strings), without a display as under the service.
            string lBin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            long lId = new Random().Next(1, int.MaxValue);
            var lInfo = new ImpersonationInfo(string.Empty, "user", "password")
            {
                Application = Path.Combine(lBin, "../../../Cysaren.ServerSentinel.HarddiskLibrary/VDSServiceHost/bin", Path.GetFileName(lBin), "ServerSentinel.VDSServiceHost.exe"),
                Commandline = lId.ToString(System.Globalization.CultureInfo.InvariantCulture)
            };
            string lDisplay = Environment.GetEnvironmentVariable("DISPLAY");
            Environment.SetEnvironmentVariable("DISPLAY", null);
            Process lProcess;
            try
            {
                lProcess = ImpersonatedProcess.CreateProcess(lInfo);
            }
            finally
            {
                Environment.SetEnvironmentVariable("DISPLAY", lDisplay);
            }
            using (lProcess)
            {
                try
                {
                    WCFServiceHost lHost = ImpersonationVDSHelper.CreateWcfServiceInstance(lId);
                    ImpersonationVDSHelper.GetWcfObject(lHost);
                    ImpersonationVDSHelper.GetWcfControlObject(lHost).ShutdownApplication();
                    Assert.True(lProcess.WaitForExit(10000));
                }
                finally
                {
                    if (!lProcess.HasExited)
                        lProcess.Kill();
                }
            }
        }
    }
}
