/*
 * Stand-in for the Windows service control manager (System.ServiceProcess): Mono's ServiceController throws
 * NotImplementedException. This plain, unsigned assembly of the same name carries the members the project calls
 * and reads the services the way the WMI stand-in (stubs/System.Management) answers Win32_Service: the init
 * scripts of /etc/init.d, running when a process of that name runs. Start, Stop, Pause and Continue go through
 * Win32_Service's StartService, StopService, PauseService and ResumeService, which record the call in the WMI
 * journal (WMI_JOURNAL) and leave this machine's services alone. Only this machine answers.
 */
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;

namespace System.ServiceProcess
{
    /// <summary>
    /// Only four of the seven states of the System.ServiceProcess enum are defined here:
    /// StopPending, ContinuePending and PausePending are missing. The WMI state text with its
    /// spaces removed must name one of these four, or Enum.Parse throws.
    /// </summary>
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        Running = 4,
        Paused = 7
    }

    public class TimeoutException : SystemException
    {
        public TimeoutException(string pMessage) : base(pMessage)
        {
        }
    }

    public class ServiceController : Component
    {
        private string m_ServiceName;
        private string m_MachineName = ".";
        private ServiceControllerStatus? m_Status;

        public ServiceController()
        {
        }

        public ServiceController(string pName)
            : this(pName, ".")
        {
        }

        /// <summary>
        /// The names are stored unchecked. The System.ServiceProcess constructor throws
        /// ArgumentException for an invalid machine name or service name, such as an empty one.
        /// </summary>
        public ServiceController(string pName, string pMachineName)
        {
            m_ServiceName = pName;
            m_MachineName = pMachineName;
        }

        public string ServiceName
        {
            get { return m_ServiceName; }
            set { m_ServiceName = value; Refresh(); }
        }

        public string MachineName
        {
            get { return m_MachineName; }
            set { m_MachineName = value; Refresh(); }
        }

        public ServiceControllerStatus Status
        {
            get
            {
                if (m_Status == null)
                    m_Status = (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), ((string)Find()["State"]).Replace(" ", ""));
                return m_Status.Value;
            }
        }

        public void Refresh()
        {
            m_Status = null;
        }

        public void Start()
        {
            Control("StartService", "start");
        }

        public void Stop()
        {
            Control("StopService", "stop");
        }

        public void Pause()
        {
            Control("PauseService", "pause");
        }

        public void Continue()
        {
            Control("ResumeService", "resume");
        }

        public void WaitForStatus(ServiceControllerStatus pDesiredStatus)
        {
            WaitForStatus(pDesiredStatus, TimeSpan.MaxValue);
        }

        public void WaitForStatus(ServiceControllerStatus pDesiredStatus, TimeSpan pTimeout)
        {
            var lStart = DateTime.UtcNow;
            Refresh();
            while (Status != pDesiredStatus)
            {
                if (DateTime.UtcNow - lStart > pTimeout)
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
                Refresh();
            }
        }

        public static ServiceController[] GetServices()
        {
            return GetServices(".");
        }

        public static ServiceController[] GetServices(string pMachineName)
        {
            return Services(pMachineName).Select(x => new ServiceController((string)x["Name"], pMachineName)).ToArray();
        }

        private static ManagementObject[] Services(string pMachineName)
        {
            try
            {
                using (var lSearcher = new ManagementObjectSearcher(new ManagementScope(new ManagementPath { Server = pMachineName, NamespacePath = @"root\cimv2" }, null),
                    new ObjectQuery("SELECT * FROM Win32_Service")))
                    return lSearcher.Get().Cast<ManagementObject>().ToArray();
            }
            catch (COMException e)
            {
                throw new InvalidOperationException("Cannot open Service Control Manager on computer '" + pMachineName + "'. This operation might require other privileges.",
                    new Win32Exception(e.ErrorCode & 0xFFFF));
            }
        }

        private ManagementObject Find()
        {
            var lService = Services(m_MachineName).FirstOrDefault(x => string.Equals((string)x["Name"], m_ServiceName, StringComparison.OrdinalIgnoreCase));
            if (lService == null)
                throw new InvalidOperationException("Service " + m_ServiceName + " was not found on computer '" + m_MachineName + "'.", new Win32Exception(1060));
            return lService;
        }

        private void Control(string pMethod, string pVerb)
        {
            var lResult = Convert.ToUInt32(Find().InvokeMethod(pMethod, null));
            Refresh();
            if (lResult != 0)
                throw new InvalidOperationException("Cannot " + pVerb + " " + m_ServiceName + " service on computer '" + m_MachineName + "'.");
        }
    }
}
