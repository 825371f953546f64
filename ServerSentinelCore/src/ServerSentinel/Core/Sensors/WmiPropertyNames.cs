// Names of the WMI class and properties the DNS sensor reads the DNS servers of this machine from.
namespace Cysaren.ServerSentinel.Core.Sensors
{
    internal static class WMIProperty
    {
        internal const string WMIPropertyNetworkAdapterConfiguration = "Win32_NetworkAdapterConfiguration";
    }

    internal static class WMIPropertyNetworkAdapterConfiguration
    {
        internal const string WMIPropertyIPEnabled = "IPEnabled";

        internal const string WMIPropertyDNSServerSearchOrder = "DNSServerSearchOrder";
    }
}
