using Cysaren.ServerSentinel.Core.Management;


namespace Cysaren.ServerSentinel.Management.CIMV2
{
    /// <summary>
    /// Maps the Win32_DiskDriveToDiskPartition class.
    /// </summary>
    [Namespace("ROOT\\CIMV2")]
    public class Win32_DiskDriveToDiskPartition : WmiWrapperBase
    {
        public Win32_DiskDriveToDiskPartition(System.Management.ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) { }


        /// <summary>
        /// CIM_DiskDrive that realizes the partition.
        /// </summary>
        [Key]
        public string
        Antecedent
        {
            get
            {
                return (string)GetValue("Antecedent");
            }
        }

        /// <summary>
        /// CIM_DiskPartition for which the disk drive realizes.
        /// </summary>
        [Key]
        public string
        Dependent
        {
            get
            {
                return (string)GetValue("Dependent");
            }
        }
    }
}
