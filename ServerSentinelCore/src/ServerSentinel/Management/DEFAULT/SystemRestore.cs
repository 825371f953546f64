using System.Collections.Generic;
using Cysaren.ServerSentinel.Core.Management;


namespace Cysaren.ServerSentinel.Management.DEFAULT
{
    /// <summary>
    /// Maps the SystemRestore class.
    /// </summary>
    [Namespace("ROOT\\DEFAULT")]
    public class SystemRestore : WmiWrapperBase
    {
        public SystemRestore(System.Management.ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) { }


        /// <summary>
        /// Date and time of the creation of the restore point in format: 123456789.222233-420
        /// </summary>
        public string
        CreationTime
        {
            get
            {
                return (string)GetValue("CreationTime");
            }
        }

        /// <summary>
        /// Description of the restore point.
        /// </summary>
        public string
        Description
        {
            get
            {
                return (string)GetValue("Description");
            }
        }

        /// <summary>
        /// Event type:
        /// - BEGIN_NESTED_SYSTEM_CHANGE (8)
        /// - BEGIN_SYSTEM_CHANGE (100)
        /// - CANCELLED_OPERATION (110)
        /// - END_NESTED_SYSTEM_CHANGE (9)
        /// - END_SYSTEM_CHANGE (101)
        /// </summary>
        public EventType
        EventType
        {
            get
            {
                return (EventType)(uint)GetValue("EventType");
            }
        }

        /// <summary>
        /// Type of restore point:
        /// - APPLICATION_INSTALL (0)
        /// - APPLICATION_UNINSTALL (1)
        /// - DEVICE_DRIVER_INSTALL (10)
        /// - MODIFY_SETTINGS (12)
        /// </summary>
        public RestorePointType
        RestorePointType
        {
            get
            {
                return (RestorePointType)(uint)GetValue("RestorePointType");
            }
        }

        /// <summary>
        /// Sequence number that specifies the order that the restore point is performed relative to other restore points.
        /// </summary>
        [Key]
        public uint
        SequenceNumber
        {
            get
            {
                return (uint)GetValue("SequenceNumber");
            }
        }

        #region WMI Only Methods (Create, Enable, Disable, GetLastRestoreStatus, Restore)
        /// <summary>
        /// Use this method to initiate a new restore point.
        /// </summary>
        public static void
        CreateRestorePoint(WmiSession pWmiSession, string pDescription, EventType pEventType, RestorePointType pRestorePointType)
        {
            IDictionary<string, object> wParameters = new Dictionary<string, object>();
            wParameters.Add("Description", pDescription);
            wParameters.Add("EventType", (uint)pEventType);
            wParameters.Add("RestorePointType", (uint)pRestorePointType);

            var wResult = pWmiSession.InvokeStaticMethod<SystemRestore>("CreateRestorePoint", wParameters);
            ThrowExceptionOnError(wResult);
        }

        /// <summary>
        /// Use this method to turn on System Restore.
        /// In Windows Vista should cause a restore point to be created as well, but until you restart Windows the indicator on the Restore Points screen does not change to show System Restore is turned on.
        /// </summary>
        public static uint
        Enable(WmiSession pWmiSession, string pDrive, bool pWaitTillEnabled)
        {
            IDictionary<string, object> wParameters = new Dictionary<string, object>();
            wParameters.Add("Drive", pDrive);
            wParameters.Add("WaitTillEnabled", pWaitTillEnabled);

            var wResult = pWmiSession.InvokeStaticMethod<SystemRestore>("Enable", wParameters);
            return (uint)wResult["ReturnValue"];
        }

        /// <summary>
        /// Use this method to turn off System Restore.
        /// </summary>
        public static uint
        Disable(WmiSession pWmiSession, string pDrive)
        {
            IDictionary<string, object> wParameters = new Dictionary<string, object>();
            wParameters.Add("Drive", pDrive);

            var wResult = pWmiSession.InvokeStaticMethod<SystemRestore>("Disable", wParameters);
            return (uint)wResult["ReturnValue"];
        }

        /// <summary>
        /// Use this method to restore the system to the specified restore point.
        /// </summary>
        public static uint
        Restore(WmiSession pWmiSession, uint pSequenceNumber)
        {
            IDictionary<string, object> wParameters = new Dictionary<string, object>();
            wParameters.Add("SequenceNumber", pSequenceNumber);

            var wResult = pWmiSession.InvokeStaticMethod<SystemRestore>("Restore", wParameters);
            return (uint)wResult["ReturnValue"];
        }

        /// <summary>
        /// Retrieves the return code from the last restore operation.
        /// </summary>
        public static uint
        GetLastRestoreStatus(WmiSession pWmiSession)
        {
            var wResult = pWmiSession.InvokeStaticMethod<SystemRestore>("GetLastRestoreStatus", null);
            var wReturnValue = (uint)wResult["ReturnValue"];

            return wReturnValue;
        }
        #endregion
    }
}
