/*
 * Sets up named-pipe WCF connection settings for a numeric identifier, points them at the VDS
 * service host executable beside this assembly, and opens client proxies for that host. On the
 * service side, it runs a VDSHelper check of the given observables against a host.
 * CreateWcfServiceInstance must supply the WCFServiceHost that GetWcfObject and
 * GetWcfControlObject take.
 */
using System;
using System.ServiceModel;
using Cysaren.ServiceModel;
using System.Text.RegularExpressions;
using System.Reflection;
using System.IO;

namespace Cysaren.ServerSentinel.HarddiskLibrary.VDS
{
    /// <summary>
    /// Single instance mode makes one object of this class serve every call to the service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public sealed class ImpersonationVDSHelper : IImpersonationVDSHelper, ITestChannel
    {
        private static string m_ExecutablePath = string.Empty;

        public static string ExecutablePath
        {
            get
            {
                // The path is built on the first read while the field is empty, then reused.
                if (string.IsNullOrEmpty(m_ExecutablePath))
                {
                    m_ExecutablePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ServerSentinel.VDSServiceHost.exe");
                }

                return ImpersonationVDSHelper.m_ExecutablePath;
            }
        }

        public static WCFServiceHost CreateWcfServiceInstance(long pIdentifier)
        {
            WCFServiceHost lResult = new WCFServiceHost(WCFServiceHost.WcfBindingType.NetNamedPipeBinding);

            Regex lRegEx = new Regex("[^a-zA-Z0-9]");

            // Non-alphanumeric characters are stripped, so an identifier of -42 gives ProductName
            // "42" while InstanceIdentifier stays "-42".
            lResult.ProductName = lRegEx.Replace(pIdentifier.ToString(), string.Empty);

            lResult.Server = ".";
            lResult.InstanceIdentifier = pIdentifier.ToString(System.Globalization.CultureInfo.InvariantCulture);
            lResult.RemoteEndPointExe = ImpersonationVDSHelper.ExecutablePath;
            return lResult;
        }

        public static IImpersonationVDSHelper GetWcfObject(WCFServiceHost pServiceInstance)
        {
            return WCFClientChannelFactory.GetWFCObject<IImpersonationVDSHelper, CallBackDummy>(pServiceInstance, 600);
        }

        public static IApplicationControl GetWcfControlObject(WCFServiceHost pServiceInstance)
        {
            return WCFClientChannelFactory.GetWFCObject<IApplicationControl, CallBackDummy>(pServiceInstance, 600);
        }

        #region IImpersonationVDSHelper Members

        VDSCheckResult IImpersonationVDSHelper.ImpersonatedCheck(Cysaren.DataModel.VDS.VDSSensor_Observable[] observables, string Host)
        {
            VDSHelper lHelper = new VDSHelper(Host);

            return lHelper.CheckObservedObjects(observables);
        }

        #endregion

        #region ITestChannel Members

        /// <summary>
        /// The body is empty, so a call only completes a round trip over the channel.
        /// </summary>
        void ITestChannel.TestChannel()
        {
        }

        #endregion
    }
}
