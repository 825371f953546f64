using Cysaren.ServerSentinel.Core.Management;


namespace Cysaren.ServerSentinel.Management.CIMV2
{
    /// <summary>
    /// Maps the Win32_SystemDevices class.
    /// </summary>
    [Namespace("ROOT\\CIMV2")]
    public class Win32_SystemDevices : WmiWrapperBase
    {
        public Win32_SystemDevices(System.Management.ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) { }


        /// <summary>
        /// CIM_SystemDevice.
        /// </summary>
        [Key]
        public string
        GroupComponent
        {
            get
            {
                return (string)GetValue("GroupComponent");
            }
        }

        /// <summary>
        /// CIM_LogicalDevice that is hosted by the system.
        /// </summary>
        [Key]
        public string
        PartComponent
        {
            get
            {
                return (string)GetValue("PartComponent");
            }
        }
    }
}
