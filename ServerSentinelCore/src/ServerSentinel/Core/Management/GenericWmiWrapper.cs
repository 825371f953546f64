using System.Collections.Generic;
using System.Management;

namespace Cysaren.ServerSentinel.Core.Management
{
    /// <summary>
    /// The wrapper of a WMI object of a class that has no wrapper of its own.
    /// </summary>
    public class GenericWmiWrapper : WmiWrapperBase
    {
        public GenericWmiWrapper(ManagementBaseObject pManagementObject, WmiSession pSession)
            : base(pManagementObject, pSession)
        {
        }

        public new IDictionary<string, object> Properties { get { return base.Properties; } }
    }
}
