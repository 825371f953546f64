using Cysaren.ServerSentinel.Core.Management;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
    /// <summary>
    /// Maps the Win32_DependentService class.
    /// </summary>
    [Namespace("ROOT\\CIMV2")]
    public class Win32_DependentService : WmiWrapperBase
    {
        public Win32_DependentService(System.Management.ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) { }


        /// <summary>
        /// Service to check.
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
        /// Service impacted by the failure of the first.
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

        /// <summary>
        /// Enables applications and services to relate the current failure of one service to the state of another service.
        /// </summary>
        public ushort
        TypeOfDependency
        {
            get
            {
                return (ushort)GetValue("TypeOfDependency");
            }
        }
    }
}
