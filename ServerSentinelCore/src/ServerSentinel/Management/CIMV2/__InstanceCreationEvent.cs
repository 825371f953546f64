/*
 * Wraps a ROOT\CIMV2 instance-creation event, exposing the security descriptor, created instance
 * and creation time as read-only properties, each read through the base GetValue.
 */
using Cysaren.ServerSentinel.Core.Management;


namespace Cysaren.ServerSentinel.Management.CIMV2
{
    /// <summary>
    /// Maps the __InstanceCreationEvent class.
    /// </summary>
    [Namespace("ROOT\\CIMV2")]
    public class __InstanceCreationEvent : WmiWrapperEventBase
    {
        public __InstanceCreationEvent(System.Management.ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) { }


        /// <summary>
        /// SECURITY_DESCRIPTOR
        /// </summary>
        public byte[]
        SECURITY_DESCRIPTOR
        {
            get
            {
                // A null value from GetValue passes through the byte[] cast as null.
                return (byte[])GetValue("SECURITY_DESCRIPTOR");
            }
        }

        /// <summary>
        /// Target instance.
        /// </summary>
        public object
        TargetInstance
        {
            get
            {
                return (object)GetValue("TargetInstance");
            }
        }

        /// <summary>
        /// TIME_CREATED
        /// </summary>
        public ulong
        TIME_CREATED
        {
            get
            {
                // Unboxing to ulong throws if GetValue returns null or any type other than ulong,
                // unlike the reference casts above.
                return (ulong)GetValue("TIME_CREATED");
            }
        }
    }
}
