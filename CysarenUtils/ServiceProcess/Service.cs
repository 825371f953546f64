/*
 * Wraps ServiceController to query, start, stop and pause Windows services on this machine or on a
 * named one. Every call resolves the machine through Open or the same rule, where null, empty or
 * "." means local. The status changers all go through ChangeStatus, which issues one control call
 * and then waits for the target status. The query methods catch InvalidOperationException, while
 * ChangeStatus lets it propagate.
 */
using System;
using System.Linq;
using System.ServiceProcess;

namespace Cysaren.ServiceProcess
{
    /// <summary>
    /// Service control helpers over the service control manager. A service it does not know counts as stopped, and
    /// starting or stopping it throws <see cref="InvalidOperationException"/>.
    /// </summary>
    public static class Service
    {
        /// <summary>
        /// The value is in milliseconds and is also used when a caller passes zero or less.
        /// </summary>
        private const int cDefaultTimeout = 30000;

        private static ServiceController Open(string pServiceName, string pMachineName)
        {
            return string.IsNullOrEmpty(pMachineName) || pMachineName == "."
                ? new ServiceController(pServiceName)
                : new ServiceController(pServiceName, pMachineName);
        }

        public static bool IsServiceInstalled(string pServiceName)
        {
            return IsServiceInstalled(pServiceName, ".");
        }

        public static bool IsServiceInstalled(string pServiceName, string pMachineName)
        {
            try
            {
                // An InvalidOperationException from listing the services makes the method return
                // false.
                var vServices = string.IsNullOrEmpty(pMachineName) || pMachineName == "." ? ServiceController.GetServices() : ServiceController.GetServices(pMachineName);
                // The name match ignores case, so "spooler" finds "Spooler", and it is compared
                // with the service name, not the display name.
                return vServices.Any(s => string.Equals(s.ServiceName, pServiceName, StringComparison.OrdinalIgnoreCase));
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        public static ServiceControllerStatus GetServiceStatus(string pServiceName, int pTimeout)
        {
            return GetServiceStatus(pServiceName, ".");
        }

        public static ServiceControllerStatus GetServiceStatus(string pServiceName, string pMachineName)
        {
            try
            {
                // The controller is disposed after a single Status read, and Status throws
                // InvalidOperationException for a name the manager does not know.
                using (var vController = Open(pServiceName, pMachineName))
                    return vController.Status;
            }
            catch (InvalidOperationException)
            {
                return ServiceControllerStatus.Stopped;
            }
        }

        public static bool SimpleStartService(string pServiceName, int pTimeout)
        {
            return ChangeStatus(pServiceName, ".", ServiceControllerStatus.Running, pTimeout);
        }

        public static bool SimpleStartService(string pServiceName, string pMachineName)
        {
            return ChangeStatus(pServiceName, pMachineName, ServiceControllerStatus.Running, cDefaultTimeout);
        }

        public static bool SimpleStopService(string pServiceName, int pTimeout)
        {
            return ChangeStatus(pServiceName, ".", ServiceControllerStatus.Stopped, pTimeout);
        }

        public static bool SimpleStopService(string pServiceName, string pMachineName)
        {
            return ChangeStatus(pServiceName, pMachineName, ServiceControllerStatus.Stopped, cDefaultTimeout);
        }

        /// <summary>
        /// Brings the local service to the status (Running or Stopped; Paused pauses it).
        /// </summary>
        public static bool ActOnService(string pServiceName, ServiceControllerStatus pStatus)
        {
            // This overload always acts on the local machine.
            return ChangeStatus(pServiceName, ".", pStatus, cDefaultTimeout);
        }

        private static bool ChangeStatus(string pServiceName, string pMachineName, ServiceControllerStatus pStatus, int pTimeout)
        {
            using (var vController = Open(pServiceName, pMachineName))
            {
                // When the service is already in the target status, no control call is made and
                // the method returns true at once.
                if (vController.Status == pStatus)
                    return true;
                switch (pStatus)
                {
                    case ServiceControllerStatus.Running:
                        // A paused service is resumed with Continue, and any other status gets
                        // Start.
                        if (vController.Status == ServiceControllerStatus.Paused)
                            vController.Continue();
                        else
                            vController.Start();
                        break;
                    case ServiceControllerStatus.Stopped:
                        vController.Stop();
                        break;
                    case ServiceControllerStatus.Paused:
                        vController.Pause();
                        break;
                    default:
                        // A pending status such as StartPending is rejected before any control
                        // call is made.
                        throw new ArgumentOutOfRangeException("pStatus");
                }
                // Examples: a timeout of 0 or -1 waits 30000 ms (30 s), and 5000 waits 5 s.
                // WaitForStatus throws System.ServiceProcess.TimeoutException if the status is not
                // reached in time.
                vController.WaitForStatus(pStatus, TimeSpan.FromMilliseconds(pTimeout > 0 ? pTimeout : cDefaultTimeout));
                // WaitForStatus has refreshed the cached status, so this compares the service's
                // current state.
                return vController.Status == pStatus;
            }
        }
    }
}
