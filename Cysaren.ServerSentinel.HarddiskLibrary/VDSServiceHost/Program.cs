using System;
using System.Threading;
using Cysaren.ServiceModel;
using Settings = Cysaren.ServerSentinel.Core.Configuration.ApplicationSettings;

namespace Cysaren.ServerSentinel.HarddiskLibrary.VDS
{
    /// <summary>
    /// Hosts the impersonated VDS check of one sensor (its id is the only argument) until the sensor shuts it down or the timeout has elapsed.
    /// </summary>
    internal static class Program
    {
        private static readonly ManualResetEvent m_Done = new ManualResetEvent(false);
        private static Timer m_Timer;

        private static void Main(string[] pArgs)
        {
            m_Timer = new Timer(x => m_Done.Set(), null, Settings.ImpersonationServiceTimeout, TimeSpan.FromMilliseconds(-1d));
            long lId;
            if (pArgs.Length != 1 || !long.TryParse(pArgs[0], out lId))
                return;
            WCFServiceHost lHost = ImpersonationVDSHelper.CreateWcfServiceInstance(lId);
            lHost.AddService<IApplicationControl>(typeof(ApplicationControl));
            lHost.AddService<IImpersonationVDSHelper>(typeof(ImpersonationVDSHelper));
            lHost.StartServices();
            m_Done.WaitOne(); // ShutdownApplication ends the process (there is no message loop: a service has no display)
        }
    }
}
