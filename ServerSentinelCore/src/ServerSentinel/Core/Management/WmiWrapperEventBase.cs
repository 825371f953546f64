/*
 * Shared base for WMI event wrappers; it passes the event object and session to WmiWrapperBase.
 */
using System.Management;


namespace Cysaren.ServerSentinel.Core.Management
{
    public abstract class WmiWrapperEventBase : WmiWrapperBase
    {
        protected WmiWrapperEventBase(ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) { }
    }
}
