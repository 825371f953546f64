// Enumerations of CIM property values that the WMI wrappers of this namespace return.
namespace Cysaren.ServerSentinel.Management.CIMV2
{
    /// <summary>The power management capabilities of a device (CIM_LogicalDevice.PowerManagementCapabilities).</summary>
    public enum PowerManagementCapability : ushort
    {
        Unknown = 0,
        NotSupported = 1,
        Disabled = 2,
        Enabled = 3,
        PowerSavingModesEnteredAutomatically = 4,
        PowerStateSettable = 5,
        PowerCyclingSupported = 6,
        TimedPowerOnSupported = 7,
    }

    /// <summary>The state of a service (Win32_Service.State, without its spaces).</summary>
    public enum ServiceState
    {
        Stopped,
        StartPending,
        StopPending,
        Running,
        ContinuePending,
        PausePending,
        Paused,
        Unknown,
    }
}
