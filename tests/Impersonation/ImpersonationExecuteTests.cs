using System;
using Cysaren.DataModel;
using Cysaren.ServiceModel;
using Xunit;

namespace Cysaren.Tests.Impersonation
{
    public class ImpersonationExecuteTests
    {
        [Fact]
        public void ClientRunsACommandThroughTheHostedExecuteHelper()
        {
            // Hosted as the impersonation service's Main hosts it (its own names come from hidden strings).
            var lHost = new WCFServiceHost(WCFServiceHost.WcfBindingType.NetNamedPipe) { ProductName = "SentinelTest", Server = ".", InstanceIdentifier = Guid.NewGuid().ToString("N") };
            lHost.AddService<IImpersonationExecuteHelper>(typeof(ImpersonationExecuteHelper));
            lHost.StartServices();
            try
            {
                var lClient = WCFClientChannelFactory.GetWFCObject<IImpersonationExecuteHelper>(lHost);
                ImpersonationExecuteResult lResult = lClient.Execute("/bin/sh", "-c \"echo out; echo err >&2; exit 3\"", "/tmp", true);
                Assert.Equal("out\n", lResult.Output);
                Assert.Equal("err\n", lResult.Error);
                Assert.Equal(3, lResult.ExitCode);
                Assert.Equal(-1, lClient.Execute("/nonexistent/program", string.Empty, "/tmp", true).ExitCode);
            }
            finally
            {
                lHost.StopServices();
            }
        }
    }
}
