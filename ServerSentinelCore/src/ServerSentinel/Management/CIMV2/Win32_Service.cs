namespace Cysaren.ServerSentinel.Management.CIMV2
{
    using Cysaren.ServerSentinel.Core.Management;

    using System;


    using System.Collections.Generic;

    using System.ComponentModel;

    using System.Management;



    [Namespace("ROOT\\CIMV2")]

    public class Win32_Service : Cysaren.ServerSentinel.Core.Management.WmiWrapperBase
    {

        /// <summary>Initializes a new instance of the <see cref = "Win32_Service"/> class.</summary>

        /// <param name = "pManagementObject">The management object.</param>
        public Win32_Service(ManagementBaseObject pManagementObject, Cysaren.ServerSentinel.Core.Management.WmiSession pSession) :

            base(pManagementObject, pSession)
        {
        }

        /// <summary>
        ///            <para>Gets a value indicating whether accept pause.</para>
        ///            <para>If True, the service can be paused. See the Control function in the Methods section, or the ControlService function in the Win32 API for more information.</para>
        ///        </summary>
        /// <remarks>Gets a value indicating whether accept pause.</remarks>
        public bool AcceptPause
        {

            get
            {

                return (bool) this.GetValue("AcceptPause");
            }
        }

        /// <summary>
        ///            <para>Gets a value indicating whether accept stop.</para>
        ///            <para>If True, the service can receive a stop command.</para>
        ///        </summary>
        /// <remarks>Gets a value indicating whether accept stop.</remarks>
        public bool AcceptStop
        {

            get
            {

                return (bool) this.GetValue("AcceptStop");
            }
        }

        /// <summary>
        ///            <para>Gets the caption for this object.</para>
        ///            <para>Caption is a short textual description (one- line string) of the object.</para>
        ///        </summary>
        /// <remarks>Gets the caption for this object.</remarks>
        public System.String Caption
        {

            get
            {

                return (System.String) this.GetValue("Caption");
            }
        }

        /// <summary>
        ///            <para>Gets the check point.</para>
        ///            <para>Value specifying the check-point for the service. The calling program should increment that value as it proceeds through a long-running operation (for example, starting). Calling programs use this value when the calling program receives a W ait H int.</para>
        ///        </summary>
        /// <remarks>Gets the check point.</remarks>
        public uint CheckPoint
        {

            get
            {

                return (uint) this.GetValue("CheckPoint");
            }
        }

        /// <summary>
        ///            <para>Gets the class of the object.</para>
        ///            <para> For CIM Classes, this property returns the name of the CIM class in which an object is created.</para>
        ///        </summary>
        /// <remarks>Gets the class of the object.</remarks>
        public System.String CreationClassName
        {

            get
            {

                return (System.String) this.GetValue("CreationClassName");
            }
        }

        /// <summary>
        ///            <para>Gets the  description.</para>
        ///            <para>Provides a textual description of the object.</para>
        ///        </summary>
        /// <remarks>Gets the  description.</remarks>
        public System.String Description
        {

            get
            {

                return (System.String) this.GetValue("Description");
            }
        }

        /// <summary>
        ///            <para>Gets a value indicating whether desktop interact.</para>
        ///            <para>If True, the service can create or communicate with a window on the desktop. Otherwise, the service runs in a non-interactive window manager. All other service instances on this window manager share one non-interactive desktop. If you set the Desktop Interact property to True, you must also set the Type property to either Win32 Own Process or Win32 Share Process since interactive services cannot be of type Kernel Driver or File System Driver.</para>
        ///        </summary>
        /// <remarks>Gets a value indicating whether desktop interact.</remarks>
        public bool DesktopInteract
        {

            get
            {

                return (bool) this.GetValue("DesktopInteract");
            }
        }

        /// <summary>
        ///            <para>Gets the display name.</para>
        ///            <para>User interfaces use the display name to identify the service. User interfaces that support replacing the underlying service identifier, their service name, use this if the service name (Name) is too long to display. For example, the Microsoft Windows NT operating system uses this to display services in display names, which are names longer than 256 characters.</para>
        ///        </summary>
        /// <remarks>Gets the display name.</remarks>
        public System.String DisplayName
        {

            get
            {

                return (System.String) this.GetValue("DisplayName");
            }
        }

        /// <summary>
        ///            <para>Gets the error control.</para>
        ///            <para>Severity if the start of the service fails. If ignored, local services might cause the computer to start using the Last Known Good setting. If normal, the error message is displayed. Severe causes the computer to start using the Last Known Good configu ration, if one is available; Critical also causes the computer to start using the Last Known Good configuration, but only if one is available. For information about setting this property, see the ChangeStartMode method in the "Methods" section.</para>
        ///        </summary>
        /// <remarks>Gets the error control.</remarks>
        public System.String ErrorControl
        {

            get
            {

                return (System.String) this.GetValue("ErrorControl");
            }
        }

        /// <summary>
        ///            <para>Gets the exit code.</para>
        ///            <para>Win32 error code that the service uses to report an error on start or stop. If this value is nonzero, then it indicates a service-specific error condition, or to the value of Service Specific Exit Code, if Exit Code is equal to the value ERROR_SERVICE_SPECIFIC_ERROR, or 1066.</para>
        ///        </summary>
        /// <remarks>Gets the exit code.</remarks>
        public uint ExitCode
        {

            get
            {

                return (uint) this.GetValue("ExitCode");
            }
        }

        /// <summary>
        ///            <para>Gets the install date.</para>
        ///            <para>Indicates when the object was installed. Lack of a value does not indicate that the object is not installed.</para>
        ///        </summary>
        /// <remarks>Gets the install date.</remarks>
        public System.DateTime InstallDate
        {

            get
            {

                return (System.DateTime) this.GetValue("InstallDate");
            }
        }

        /// <summary>
        ///            <para>Gets the name.</para>
        ///            <para>Specifies the name of the service. The Name property is a "soft key" index, which means that any program can use it to retrieve an instance of Win32_BaseService.</para>
        ///        </summary>
        /// <remarks>Gets the name.</remarks>
        [Key]
        public System.String Name
        {

            get
            {

                return (System.String) this.GetValue("Name");
            }
        }

        /// <summary>
        ///            <para>Gets the path name.</para>
        ///            <para>Fully qualified path to the service binary file. The path can also include arguments for an auto-start service.</para>
        ///        </summary>
        /// <remarks>Gets the path name.</remarks>
        public System.String PathName
        {

            get
            {

                return (System.String) this.GetValue("PathName");
            }
        }

        /// <summary>
        ///            <para>Gets the process id.</para>
        ///            <para>Process ID of the service. This value is returned only for running or paused services.</para>
        ///        </summary>
        /// <remarks>Gets the process id.</remarks>
        public uint ProcessId
        {

            get
            {

                return (uint) this.GetValue("ProcessId");
            }
        }

        /// <summary>
        ///            <para>Gets the service specific exit code.</para>
        ///            <para>Service-specific error code that the service uses to report an error on start or stop.</para>
        ///        </summary>
        /// <remarks>Gets the service specific exit code.</remarks>
        public uint ServiceSpecificExitCode
        {

            get
            {

                return (uint) this.GetValue("ServiceSpecificExitCode");
            }
        }

        /// <summary>
        ///            <para>Gets the type.</para>
        ///            <para>Type of services. Kernel driver and File System driver are types of driver services, and Share Process and Own Process are types of Win32 services.</para>
        ///        </summary>
        /// <remarks>Gets the type.</remarks>
        public System.String ServiceType
        {

            get
            {

                return (System.String) this.GetValue("ServiceType");
            }
        }

        /// <summary>
        ///            <para>Gets a value indicating whether started.</para>
        ///            <para>If True, the service has been started.</para>
        ///        </summary>
        /// <remarks>Gets a value indicating whether started.</remarks>
        public bool Started
        {

            get
            {

                return (bool) this.GetValue("Started");
            }
        }

        /// <summary>
        /// <para>Gets the start mode.</para>
        /// <para>Start mode of the service. For information about setting this property, see the Change Start Mode method in the "Methods" section later in this topic.</para>
        /// </summary>
        /// <remarks>Gets the start mode.</remarks>
        public System.String StartMode
        {

            get
            {

                return (System.String) this.GetValue("StartMode");
            }
        }

        /// <summary>
        ///            <para>Gets the start name.</para>
        ///            <para>Name of the account under which the service should run; for example, Network Service. If the name is not specified, the account is Local System.</para>
        ///        </summary>
        /// <remarks>Gets the start name.</remarks>
        public System.String StartName
        {

            get
            {

                return (System.String) this.GetValue("StartName");
            }
        }

        /// <summary>
        ///            <para>Gets the state.</para>
        ///            <para>Current state of the service. This member contains one of the following values. For information about how the service manages the states, see GetServiceStatus and SetServiceStatus in the Win32 version 2 API. For information about setting states, see the StartService, StopService, PauseService, ResumeService, and InterrogateService methods in the following section.</para>
        ///            <para>"Stopped", "Start Pending", "Stop Pending", "Running", "Continue Pending", "Pause Pending", "Paused", "Unknown"</para>
        ///        </summary>
        /// <remarks>Gets the state.</remarks>
        public ServiceState State
        {

            get
            {

                var value = ((System.String) this.GetValue("State")).Replace(" ",

                string.Empty);


                return (ServiceState) Enum.Parse(typeof(ServiceState), value);
            }
        }

        /// <summary>
        ///            <para>Gets the status.</para>
        ///            <para>Current status of the object. Various operational and nonoperational statuses can be defined. Operational statuses are "OK", "Degraded", and "Pred Fail". "Pred Fail" indicates that an element might be functioning properly but predicting a failure in the near future. An example is a SMART-enabled hard drive. Nonoperational statuses include "Error", "Starting", "Stopping", and "Service". "Service" can apply during mirror-resilvering of a disk, reload of a user permissions list, or other times when the primary function is not available for use. "Unknown" indicates that the operational status of the device is not known.</para>
        ///        </summary>
        /// <remarks>Gets the status.</remarks>
        public System.String Status
        {

            get
            {

                return (System.String) this.GetValue("Status");
            }
        }

        /// <summary>
        ///            <para>Gets the system creation class name.</para>
        ///            <para>System creation class name of the scoping computer.</para>
        ///        </summary>
        /// <remarks>Gets the system creation class name.</remarks>
        public System.String SystemCreationClassName
        {

            get
            {

                return (System.String) this.GetValue("SystemCreationClassName");
            }
        }

        /// <summary>
        ///            <para>Gets the name of the system.</para>
        ///            <para>Name of the scoping computer.</para>
        ///        </summary>
        /// <remarks>Gets the <see cref = "SystemName"/>.</remarks>
        public System.String SystemName
        {

            get
            {

                return (System.String) this.GetValue("SystemName");
            }
        }

        /// <summary>
        ///            <para>Gets the tag id.</para>
        ///            <para>Unique tag value for the service in the group specified by the LoadOrderGroup property. Null if the tag has not been assigned.</para>
        ///        </summary>
        /// <remarks>Gets the tag id.</remarks>
        public uint TagId
        {

            get
            {

                return (uint) this.GetValue("TagId");
            }
        }

        /// <summary>
        ///            <para>Gets the wait hint.</para>
        ///            <para>Estimated time required for a pending start, stop, pause, or continue operation, in milliseconds. Before the specified amount of time has elapsed, the service should make its next call to the SetServiceStatus function with either an incremented CheckPoint value or a change in CurrentState. If the amount of time specified by WaitHint passes, and CheckPoint has not been incremented or CurrentState has not changed, the service control manager or service control program can assume that an error has occurred and the service should be stopped. However, if the service shares a process with other services, the service control manager cannot take any action because it does not know which service it should stop. In this case, rely on your error handling to report the problem.</para>
        ///        </summary>
        /// <remarks>Gets the wait hint.</remarks>
        public uint WaitHint
        {

            get
            {

                return (uint) this.GetValue("WaitHint");
            }
        }

        /// <summary>
        ///            <para>Start the service.</para>
        ///        </summary>
        /// <exception cref = "InvalidOperationException">If function returns a value unequal 0 and unequal 10.</exception>
        /// <exception cref = "ManagementException">Throws an exception if the underlying WMI performs a call to an invalid method.
        ///                                             <para>For more information see http://msdn.microsoft.com/en-us/library/aa393978.aspx.</para>
        ///        </exception>
        /// <exception cref = "UnauthorizedAccessException">If the current WmiSession is not provided with administrative privileges.</exception>
        public void StartService()
        {

            var outParams = this.Session.InvokeMethod<Win32_Service>(this, "StartService", null);


            var resultValue = (uint) outParams["returnValue"];


            if (resultValue != 0 && resultValue != 10)
                throw new InvalidOperationException(Win32_Service.GetReturnCodeDescription(resultValue));
        }

        /// <summary>
        ///            <para>Stop the service.</para>
        ///        </summary>
        /// <exception cref = "InvalidOperationException">If function returns a value unequal 0 and unequal 5.</exception>
        /// <exception cref = "ManagementException">Throws an exception if the underlying WMI performs a call to an invalid method.
        ///                                             <para>For more information see http://msdn.microsoft.com/en-us/library/aa393978.aspx.</para>
        ///        </exception>
        /// <exception cref = "UnauthorizedAccessException">If the current WmiSession is not provided with administrative privileges.</exception>
        public void StopService()
        {

            var outParams = this.Session.InvokeMethod<Win32_Service>(this, "StopService", null);


            var resultValue = (uint) outParams["returnValue"];


            if (resultValue != 0 && resultValue != 5)
                throw new InvalidOperationException(Win32_Service.GetReturnCodeDescription(resultValue));
        }

        /// <summary>
        ///            <para>Pause the service.</para>
        ///        </summary>
        /// <exception cref = "InvalidOperationException">If function returns a value unequal 0 and unequal 24.</exception>
        /// <exception cref = "ManagementException">Throws an exception if the underlying WMI performs a call to an invalid method.
        ///                                             <para>For more information see http://msdn.microsoft.com/en-us/library/aa393978.aspx.</para>
        ///        </exception>
        /// <exception cref = "UnauthorizedAccessException">If the current WmiSession is not provided with administrative privileges.</exception>
        public void PauseService()
        {

            var outParams = this.Session.InvokeMethod<Win32_Service>(this, "PauseService", null);


            var resultValue = (uint) outParams["returnValue"];


            if (resultValue != 0 && resultValue != 24)
                throw new InvalidOperationException(Win32_Service.GetReturnCodeDescription(resultValue));
        }

        /// <summary>
        ///            <para>Resume the service.</para>
        ///        </summary>
        /// <exception cref = "InvalidOperationException">If function returns a value unequal 0 and unequal 10.</exception>
        /// <exception cref = "ManagementException">Throws an exception if the underlying WMI performs a call to an invalid method.
        ///                                             <para>For more information see http://msdn.microsoft.com/en-us/library/aa393978.aspx.</para>
        ///        </exception>
        /// <exception cref = "UnauthorizedAccessException">If the current WmiSession is not provided with administrative privileges.</exception>
        public void ResumeService()
        {

            var outParams = this.Session.InvokeMethod<Win32_Service>(this, "ResumeService", null);


            var resultValue = (uint) outParams["returnValue"];


            if (resultValue != 0 && resultValue != 10)
                throw new InvalidOperationException(Win32_Service.GetReturnCodeDescription(resultValue));
        }

        /// <summary>
        ///            <para>Interrogate the service.</para>
        ///        </summary>
        public uint InterrogateService()
        {

            var outParams = this.Session.InvokeMethod<Win32_Service>(this, "InterrogateService", null);


            return (uint) outParams["returnValue"];
        }

        /// <summary>
        ///            <para>Execute a User Control to the service.</para>
        ///        </summary>
        /// <param name = "pControlCode">UserControl code to send to the service.</param>
        /// <returns>The return value contains a service error control result for the method call.</returns>
        public uint UserControlService(byte pControlCode)
        {

            var inParams = new System.Collections.Generic.Dictionary<string, object>();


            inParams.Add("controlCode",

            pControlCode);


            var outParams = this.Session.InvokeMethod<Win32_Service>(this, "UserControlService", inParams);


            return (uint) outParams["returnValue"];
        }

        /// <summary>
        ///            <para>Create an instance of Win32_Service with the given parameters.</para>
        ///        </summary>
        /// <exception cref = "ManagementException">Throws an exception if the underlying WMI performs a call to an invalid method.
        ///                                             <para>For more information see http://msdn.microsoft.com/en-us/library/aa393978.aspx.</para>
        ///        </exception>
        /// <exception cref = "UnauthorizedAccessException">If the current WmiSession is not provided with administrative privileges.</exception>
        /// <param name = "pWmiSession">Instance of WmiSession.</param>
        /// <param name = "pDesktopInteract">If True, the service can create or communicate with a window on the desktop. Otherwise, the service runs in a non-interactive window manager. All other service instances on this window manager share one non-interactive desktop. If you set the Desktop Interact property to True, you must also set the Type property to either Win32 Own Process or Win32 Share Process since interactive services cannot be of type Kernel Driver or File System Driver.</param>
        /// <param name = "pDisplayName">User interfaces use the display name to identify the service. User interfaces that support replacing the underlying service identifier, their service name, use this if the service name (Name) is too long to display. For example, the Microsoft Windows NT operating system uses this to display services in display names, which are names longer than 256 characters.</param>
        /// <param name = "pErrorControl">Severity if the start of the service fails. If ignored, local services might cause the computer to start using the Last Known Good setting. If normal, the error message is displayed. Severe causes the computer to start using the Last Known Good configuration, if one is available; Critical also causes the computer to start using the Last Known Good configuration, but only if one is available. For information about setting this property, see the ChangeStartMode method in the "Methods" section.</param>
        /// <param name = "pLoadOrderGroup">Group to which the service belongs.</param>
        /// <param name = "pLoadOrderGroupDependencies">Load order group that must start before this service can start.</param>
        /// <param name = "pName">Specifies the name of the service. The Name property is a "soft key" index, which means that any program can use it to retrieve an instance of Win32_BaseService.</param>
        /// <param name = "pPathName">Fully qualified path to the service binary file. The path can also include arguments for an auto-start service.</param>
        /// <param name = "pServiceDependencies">List of services or load ordering groups that must start before this service.</param>
        /// <param name = "pServiceType">Type of services. Kernel driver and File System driver are types of driver services, and Share Process and Own Process are types of Win32 services.</param>
        /// <param name = "pStartMode">Start mode of the service. For information about setting this property, see the Change Start Mode method in the "Methods" section later in this topic.</param>
        /// <param name = "pStartName">Name of the account under which the service should run; for example, Network Service. If the name is not specified, the account is Local System.
        ///                                             <para>If service type is not WIN32_SHARE_PROCESS or WIN32_OWN_PROCESS, valid combinations for the UserName and Password parameters include:</para>
        ///                                             <para>If the UserName is null, the provider sets the parameter to Local System.</para>
        ///        </param>
        /// <param name = "pStartPassword">Password for the account under which the service will run. If the account doesn't have a password, the parameter is an empty string. Any parameters in any command you use to install the service should be changed as part of a strategy to increase password security and must be changed if the password is changed.
        ///                                             <para>User account rights are explicitly set by the provider when the account is updated. The accounts have the rights of a service, access to the desktop, and access to file shares.</para>
        ///        </param>
        /// <returns>The return value contains a service error control result for the method call.</returns>
        public static uint Create(Cysaren.ServerSentinel.Core.Management.WmiSession pWmiSession, bool pDesktopInteract,

                                  string pDisplayName, byte pErrorControl, string pLoadOrderGroup,

                                  string[] pLoadOrderGroupDependencies, string pName, string pPathName,

                                  string[] pServiceDependencies, byte pServiceType, string pStartMode,

                                  string pStartName, string pStartPassword)
        {

            var inParams = new System.Collections.Generic.Dictionary<string, object>();


            inParams.Add("desktopInteract",

            pDesktopInteract);


            inParams.Add("displayName",

            pDisplayName);


            inParams.Add("errorControl",

            pErrorControl);


            inParams.Add("loadOrderGroup",

            pLoadOrderGroup);


            inParams.Add("loadOrderGroupDependencies",

            pLoadOrderGroupDependencies);


            inParams.Add("name",

            pName);


            inParams.Add("pathName",

            pPathName);


            inParams.Add("serviceDependencies",

            pServiceDependencies);


            inParams.Add("serviceType",

            pServiceType);


            inParams.Add("startMode",

            pStartMode);


            inParams.Add("startName",

            pStartName);


            inParams.Add("startPassword",

            pStartPassword);


            var outParams = pWmiSession.InvokeStaticMethod<Win32_Service>("Create", inParams);


            return (uint) outParams["returnValue"];
        }

        /// <summary>
        ///            <para>Change properties of the service - if properties cannot be supplied use named methods ChangeStartMode.</para>
        ///        </summary>
        /// <exception cref = "ManagementException">Throws an exception if the underlying WMI performs a call to an invalid method.
        ///                                             <para>For more information see http://msdn.microsoft.com/en-us/library/aa393978.aspx.</para>
        ///        </exception>
        /// <exception cref = "UnauthorizedAccessException">If the current WmiSession is not provided with administrative privileges.</exception>
        /// <param name = "pDesktopInteract">If True, the service can create or communicate with a window on the desktop. Otherwise, the service runs in a non-interactive window manager. All other service instances on this window manager share one non-interactive desktop. If you set the Desktop Interact property to True, you must also set the Type property to either Win32 Own Process or Win32 Share Process since interactive services cannot be of type Kernel Driver or File System Driver.</param>
        /// <param name = "pDisplayName">User interfaces use the display name to identify the service. User interfaces that support replacing the underlying service identifier, their service name, use this if the service name (Name) is too long to display. For example, the Microsoft Windows NT operating system uses this to display services in display names, which are names longer than 256 characters.</param>
        /// <param name = "pErrorControl">Severity if the start of the service fails. If ignored, local services might cause the computer to start using the Last Known Good setting. If normal, the error message is displayed. Severe causes the computer to start using the Last Known Good configuration, if one is available; Critical also causes the computer to start using the Last Known Good configuration, but only if one is available. For information about setting this property, see the ChangeStartMode method in the "Methods" section.</param>
        /// <param name = "pLoadOrderGroup">Group to which the service belongs.</param>
        /// <param name = "pLoadOrderGroupDependencies">Load order group that must start before this service can start.</param>
        /// <param name = "pPathName">Fully qualified path to the service binary file. The path can also include arguments for an auto-start service.</param>
        /// <param name = "pServiceDependencies">List of services or load ordering groups that must start before this service.</param>
        /// <param name = "pServiceType">Type of services. Kernel driver and File System driver are types of driver services, and Share Process and Own Process are types of Win32 services.</param>
        /// <param name = "pStartMode">Start mode of the service. For information about setting this property, see the Change Start Mode method in the "Methods" section later in this topic.</param>
        /// <param name = "pStartName">Name of the account under which the service should run; for example, Network Service. If the name is not specified, the account is Local System.
        ///                                             <para>If service type is not WIN32_SHARE_PROCESS or WIN32_OWN_PROCESS, valid combinations for the UserName and Password parameters include:</para>
        ///                                             <para>If the UserName is null, the provider sets the parameter to Local System.</para>
        ///        </param>
        /// <param name = "pStartPassword">Password for the account under which the service will run. If the account doesn't have a password, the parameter is an empty string. Any parameters in any command you use to install the service should be changed as part of a strategy to increase password security and must be changed if the password is changed.
        ///                                             <para>User account rights are explicitly set by the provider when the account is updated. The accounts have the rights of a service, access to the desktop, and access to file shares.</para>
        ///        </param>
        /// <returns>The return value contains a service error control result for the method call.</returns>
        public uint Change(bool pDesktopInteract, string pDisplayName, byte pErrorControl, string pLoadOrderGroup,

                           string[] pLoadOrderGroupDependencies, string pPathName, string[] pServiceDependencies,

                           byte pServiceType, string pStartMode, string pStartName, string pStartPassword)
        {

            var inParams = new System.Collections.Generic.Dictionary<string, object>();


            inParams.Add("desktopInteract",

            pDesktopInteract);


            inParams.Add("displayName",

            pDisplayName);


            inParams.Add("errorControl",

            pErrorControl);


            inParams.Add("loadOrderGroup",

            pLoadOrderGroup);


            inParams.Add("loadOrderGroupDependencies",

            pLoadOrderGroupDependencies);


            inParams.Add("pathName",

            pPathName);


            inParams.Add("serviceDependencies",

            pServiceDependencies);


            inParams.Add("serviceType",

            pServiceType);


            inParams.Add("startMode",

            pStartMode);


            inParams.Add("startName",

            pStartName);


            inParams.Add("startPassword",

            pStartPassword);


            var outParams = this.Session.InvokeMethod<Win32_Service>(this, "Change", inParams);


            return (uint) outParams["returnValue"];
        }

        /// <summary>
        ///            <para>Change the start mode of the service.</para>
        ///        </summary>
        /// <exception cref = "ManagementException">Throws an exception if the underlying WMI performs a call to an invalid method.
        ///                                             <para>For more information see http://msdn.microsoft.com/en-us/library/aa393978.aspx.</para>
        ///        </exception>
        /// <exception cref = "UnauthorizedAccessException">If the current WmiSession is not provided with administrative privileges.</exception>
        /// <param name = "pStartMode">Start mode of the service. For information about setting this property, see the Change Start Mode method in the "Methods" section later in this topic.</param>
        /// <returns>The return value contains a service error control result for the method call.</returns>
        public uint ChangeStartMode(string pStartMode)
        {

            var inParams = new System.Collections.Generic.Dictionary<string, object>();


            inParams.Add("startMode",

            pStartMode);


            var outParams = this.Session.InvokeMethod<Win32_Service>(this, "ChangeStartMode", inParams);


            return (uint) outParams["returnValue"];
        }

        /// <summary>
        ///            <para>Delete the service.</para>
        ///        </summary>
        public uint Delete()
        {

            var outParams = this.Session.InvokeMethod<Win32_Service>(this, "Delete", null);


            return (uint) outParams["returnValue"];
        }

        /// <summary>
        ///            <para>Gets the security descriptor.</para>
        ///        </summary>
        /// <param name = "pDescriptor">Win32_SecurityDescriptor object if successful.</param>
        public uint GetSecurityDescriptor(out Cysaren.ServerSentinel.Core.Management.WmiWrapperBase pDescriptor)
        {

            var outParams = this.Session.InvokeMethod<Win32_Service>(this, "GetSecurityDescriptor", null);


            pDescriptor = (Cysaren.ServerSentinel.Core.Management.WmiWrapperBase) outParams["Descriptor"];


            return (uint) outParams["returnValue"];
        }

        /// <summary>
        ///            <para>Sets the security descriptor.</para>
        ///        </summary>
        /// <param name = "pDescriptor">Win32_SecurityDescriptor object with the new property settings for the service.</param>
        public uint SetSecurityDescriptor(object pDescriptor)
        {

            var inParams = new System.Collections.Generic.Dictionary<string, object>();


            inParams.Add("Descriptor",

            pDescriptor);


            var outParams = this.Session.InvokeMethod<Win32_Service>(this, "SetSecurityDescriptor", inParams);


            return (uint) outParams["returnValue"];
        }

        /// <summary>Gets the return code description.</summary>
        /// <remarks>Returns the description for the return code.</remarks>
        /// <param name = "pReturnCode">Return code for method execution.</param>
        /// <returns>A string in human readable format indicating status of the execution.</returns>
        /// <exception cref = "ArgumentException">If the return code does not denote a known status.</exception>
        private static string GetReturnCodeDescription(uint pReturnCode)
        {

            switch (pReturnCode)
            {



                case 1:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_1;


                case 2:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_2;


                case 3:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_3;


                case 4:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_4;


                case 5:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_5;


                case 6:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_6;


                case 7:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_7;


                case 8:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_8;


                case 9:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_9;


                case 10:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_10;


                case 11:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_11;


                case 12:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_12;


                case 13:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_13;


                case 14:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_14;


                case 15:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_15;


                case 16:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_16;


                case 17:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_17;


                case 18:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_18;


                case 19:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_19;


                case 20:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_20;


                case 21:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_21;


                case 22:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_22;


                case 23:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_23;


                case 24:

                    return Cysaren.ServerSentinel.Core.Resources.Win32_Service.Win32_Service_ReturnCodeDescription_24;

            }


            throw new ArgumentException("Win32_Service_ConstUnknown");
        }

    }

}
